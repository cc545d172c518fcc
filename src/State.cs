/*
 * Holds one public static flag that starts out true.
 */
using UnityEngine;

public class State
{
        public static bool state=true;
}
