/*
 * Main menu. Unless the RemoveAD flag is set, it shows a banner and an interstitial. It then looks
 * up its labels and buttons, wires each button to a handler and shows the last score against the
 * stored best. OnStart loads scene 2, OnExit quits, three buttons open store pages, and OnReMoveAd
 * buys the ad-removal product.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 主菜单
/// </summary>
public class Main : MonoBehaviour
{	//申明
	public static Main _instance;
		UILabel ScoreLabel;
		UILabel BestLabel;

		UIButton BtnReMoveAD;
		UIButton BtnStart;
		UIButton BtnExit;
		UIButton Btnjijia;
		UIButton Btndandan;
		UIButton BtnEvaluation;

		int bestNum; 

		/// <summary>
		/// Nothing calls SetInstance, so _instance stays unset.
		/// </summary>
		private void SetInstance(){
				_instance = this;

		}

		// Use this for initialization
		void Start ()
		{
			
		if (PlayerPrefs.GetInt ("RemoveAD") != 1) {
						AdSDKHelper.Instance.showAdmobBanner ();
			AdSDKHelper.Instance.showApplovinInterstitials ();
				} 

				ScoreLabel = transform.Find ("Bg/Score/ScoreLabel").GetComponent<UILabel> ();
				BestLabel = transform.Find ("Bg/Best/BestLabel").GetComponent<UILabel> ();
				BtnStart = transform.Find ("Bg/BtnStart").GetComponent<UIButton> ();
				BtnExit = transform.Find ("Bg/BtnExit").GetComponent<UIButton> ();
				BtnReMoveAD = transform.Find ("Bg/BtnReMoveAD").GetComponent<UIButton> ();
				Btndandan = transform.Find ("Bg/Btndandan").GetComponent<UIButton> ();
				Btnjijia = transform.Find ("Bg/Btnjijia").GetComponent<UIButton> ();
				BtnEvaluation = transform.Find ("Bg/BtnEvaluation").GetComponent<UIButton> ();

				BtnStart.onClick.Add (new EventDelegate (this, "OnStart"));
				BtnExit.onClick.Add (new EventDelegate (this, "OnExit"));
				BtnReMoveAD.onClick.Add (new EventDelegate (this, "OnReMoveAd"));
				Btndandan.onClick.Add (new EventDelegate (this, "OnDandan"));
				Btnjijia.onClick.Add (new EventDelegate (this, "OnJijia"));
				BtnEvaluation.onClick.Add (new EventDelegate (this, "OnEvaluation"));
	
				// Score is the value UIMgr writes every frame during play. Logo deletes it at
				// launch, so the first menu shows 0, because GetInt returns 0 for a missing key.
				bestNum = PlayerPrefs.GetInt ("Best");
				int s = PlayerPrefs.GetInt ("Score");
				// The best only rises: with Best 500 and Score 700 it becomes 700 and is saved,
				// while a Score of 300 leaves it at 500.
				if (s > bestNum) {
						bestNum = s;
						PlayerPrefs.SetInt ("Best", bestNum);
				}
		
				BestLabel.text = bestNum.ToString ();
		ScoreLabel.text = s.ToString ();
		}

		void OnDandan ()
		{
				Application.OpenURL ("market://details?id=com.example.gameone");
		}

		void OnJijia ()
		{
				Application.OpenURL ("market://details?id=com.example.gametwo");
		}

		void OnEvaluation ()
		{
				Application.OpenURL ("market://details?id=com.example.gamethree");
		}


		void OnStart ()
		{
				Application.LoadLevel (2);
		}

		void OnReMoveAd ()
		{
				// On success this sets the RemoveAD flag, which both this Start and
				// PlayerPanel.Update check, and removes the button; on failure only a log line is
				// written.
				AdSDKHelper.Instance.purchaseProduct ("killbfremovead", (string sku) => {
						PlayerPrefs.SetInt ("RemoveAD", 1);
						Destroy (BtnReMoveAD.gameObject);					
				}, (string err) => {
						Debug.Log ("Purchase products fail!");
				});
		}

		void OnExit ()
		{
				Application.Quit ();
		}

}
