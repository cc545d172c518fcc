/*
 * Drives the game-over panel. Start wires its two buttons and picks the revive button's sprite
 * based on whether a Chartboost video is ready, and OnVideo later reads that sprite name as the
 * revive mode. A revive comes from a completed video or from three diamonds, and the buy panel
 * opens when fewer are held; OnBack loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 游戏结束面板
/// </summary>
public class GameOver : MonoBehaviour
{
		UIButton BtnVideo;
	 	UIButton BtnBack;
		UISprite video;
		// Use this for initialization
		void Start ()
		{
				video = transform.Find ("BtnVideo/Sprite").GetComponent<UISprite> ();
				BtnVideo = transform.Find ("BtnVideo").GetComponent<UIButton> ();
				BtnBack = transform.Find ("BtnBack").GetComponent<UIButton> ();

				BtnVideo.onClick.Add (new EventDelegate (this, "OnVideo"));
				BtnBack.onClick.Add (new EventDelegate (this, "OnBack"));

				if (AdSDKHelper.Instance.hasChartboostVideo ()) {
						
						video.spriteName = "字1";
				} else {
					
						video.spriteName = "字3";
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		void OnVideo ()
		{
				if (video.spriteName == "字1") {
						AdSDKHelper.Instance.showChartboostVideo ((bool isComplete) => {
								if (isComplete == true) {
										Revive ();
								}
						});
				} else {
						if (PlayerPanel._instance.DiamondsCount >= 3) {
								Revive ();
					PlayerPanel._instance.RemoveDiamond(3);
						} else {
								PlayerPanel._instance.OnAddDiamonds ();
						}
				}
		}

		void OnBack ()
		{
				Application.LoadLevel (1);
		}

		/// <summary>
		/// Reactivates every ammo icon, refills Hp to 3 and hides the panel; once Hp is above zero,
		/// PlayerPanel.Update no longer reopens it.
		/// </summary>
		void Revive ()
		{
		for (int i = 0; i<PlayerPanel._instance.Hparr.Length; i++) {
			PlayerPanel._instance.Hparr[i].SetActive(true);
		}
		PlayerPanel._instance.Hp = 3;
		PlayerPanel._instance.HideGameOver ();
		}
}
