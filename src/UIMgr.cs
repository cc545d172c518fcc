/*
 * Keeps the running score, saves it every frame for the main menu, and quits on a repeated Escape.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 主要的脚本
/// </summary>
public class UIMgr : MonoBehaviour
{

	 
		public static UIMgr _instance;
		public int Score {
				get {
						return score;
				}
				set {
						score = value;
				}
		}

		int score = 0;
		int exitTime=0; 
		void Awake ()
		{
				_instance = this;
		}
		// Update is called once per frame
		void Update ()
		{
		PlayerPrefs.SetInt ("Score", Score);
		if (Input.GetKeyDown (KeyCode.Escape)) {
			exitTime++;
			StartCoroutine(resetTime());
			// The first press moves exitTime from 0 to 1; resetTime only sets it back to 1, so any
			// later press exceeds 1 and quits.
			if (exitTime>1) {
				Application.Quit();
			}

		}
		
		}

		IEnumerator resetTime ()
		{
			yield return new WaitForSeconds(1.0f);
			exitTime=1;
				
		}


}
