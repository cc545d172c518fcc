// Starts at scene 0 and plays the commands typed on standard input, one a line, until its end or Quit.
using System;
using UnityEngine;

Example.Start ();
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null) {
	Example.Command (line);
}
