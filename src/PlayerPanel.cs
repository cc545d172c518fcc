/*
 * Central controller for the play scene, reached through _instance. Hp counts remaining shots and
 * mirrors the Hparr icons: the firing scripts call OnDamage for each shot, arrow sets isDestroy
 * once a projectile goes with Hp at zero, and Update then opens the game-over panel. gameState is
 * paused while the buy or weapon panel is open, and the firing scripts shoot only while it is
 * Running. Diamonds are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 游戏停止枚举
/// </summary>
public enum GameState
{
    Running,
    Puause
}
public enum WeaponState
{
    Open,
    Hide
}

/// <summary>
/// 游戏主要面板，主要控制人物健康值
/// </summary>
public class PlayerPanel : MonoBehaviour
{
		public static PlayerPanel _instance;

		public GameState gameState;
		public WeaponState weaponState;
	public GameObject[] gril, headWeapons;
		public int Hp {
				get {
						return hp;
				}
				set {
						hp = value;
				}
		}

		public int DiamondsCount {
				get {
						return diamondsCount;
				}
				set {
						diamondsCount = value;
				}
		}

		GameObject GameOverUI;
		int hp;
		UIButton btnWeapons;
		UIButton	btnAddDiamonds;
	public UISprite weapon;
		TweenPosition Tweenpos;
		TweenScale TweenS;
		TweenScale TweenSGameOver;
		UILabel CountLabel;
		public AudioClip[] audio;
		AudioSource audioS;
		AudioSource audioSour; 
		public bool isDestroy = false;
		bool isOpenWeapon = false;
		bool isShowAds = true;
		int diamondsCount;

		void Awake ()
		{
				// Set in Awake so that the Start methods of other scripts can already use it.
				_instance = this;
		}
		// Use this for initialization
		void Start ()
		{
				// IsAw marks the first run; only then is the balance seeded with 20 diamonds.
				if (PlayerPrefs.GetInt ("IsAw") != 1) {
						PlayerPrefs.SetInt ("IsAw", 1);
			PlayerPrefs.SetInt("Diamonds",20);
				}
				audioSour = transform.Find ("Bg").GetComponent<AudioSource> ();
				audioS = transform.GetComponent<AudioSource> ();
				Hp = Hparr.Length;
				GameOverUI = transform.Find ("Bg/GameOverUI").gameObject;
				weapon = transform.Find ("Bg/gril/bodySprite/weapon").GetComponent<UISprite> ();
				CountLabel = transform.Find ("Bg/AddDiamonds/CountLabel").GetComponent<UILabel> ();
				ScoreLabel = transform.Find ("Bg/Score/ScoreLabel").GetComponent<UILabel> ();
				btnAddDiamonds = transform.Find ("Bg/BtnAddDiamonds").GetComponent<UIButton> ();
				btnWeapons = transform.Find ("Bg/BtnWeapons").GetComponent<UIButton> ();
				TweenS = transform.Find ("Bg/Buypanel").GetComponent<TweenScale> ();
				Tweenpos = transform.Find ("Bg/selectWeapons").GetComponent<TweenPosition> ();
				TweenSGameOver = transform.Find ("Bg/GameOverUI").GetComponent<TweenScale> ();

				btnAddDiamonds.onClick.Add (new EventDelegate (this, "OnAddDiamonds"));
				btnWeapons.onClick.Add (new EventDelegate (this, "OnWeapons"));
		}
		UISprite boy;

		public UISprite Boy {
				get {
						if (boy == null) {
								boy = transform.Find ("Bg/Boy/body/body").GetComponent<UISprite> ();		
						}
			return boy;
				}
		}

		UISprite head;

		public UISprite Head {
				get {
						if (head == null) {
								head = transform.Find ("Bg/Boy/body/head/head").GetComponent<UISprite> ();		
						}
						return head;
				}
		}

		UISprite footR;

		public UISprite FootR {
				get {
						if (footR == null) {
								footR = transform.Find ("Bg/Boy/foot/footR/footR").GetComponent<UISprite> ();		
						}
						return footR;
				}
		}
		UISprite footL;

		public UISprite FootL {
				get {
						if (footL == null) {
								footL = transform.Find ("Bg/Boy/foot/footL/footL").GetComponent<UISprite> ();
						}
						return footL;
				}
		}
		UILabel ScoreLabel;

		// Update is called once per frame
		void Update ()
		{
				ScoreLabel.text = UIMgr._instance.Score.ToString ();
				// The balance is reread from PlayerPrefs every frame, so the stored value
				// overrides this field; a negative balance is shown as 0.
				DiamondsCount = PlayerPrefs.GetInt ("Diamonds");
				if (DiamondsCount >= 0) {
						CountLabel.text = DiamondsCount.ToString ();
				} else {
						CountLabel.text = 0.ToString ();
				}


				// Game over waits for isDestroy, so the panel opens after the last shot lands. The
				// interstitial is shown only once per instance, and not at all if ads were
				// removed.
				if (Hp <= 0 && GameOverUI.activeSelf == false) {
						if (isDestroy == true) {
								OpenGameOver ();
								isDestroy = false;
						}
						if (isShowAds == true && PlayerPrefs.GetInt ("RemoveAD") != 1) {
								AdSDKHelper.Instance.showChartboostInterstitials ();
								isShowAds = false;
						}
				}
		}

		public void HideAndShow (int index)
		{
				// Shows the head weapon at index and hides all the others; an index outside
				// headWeapons throws.
				headWeapons [index].SetActive (true);
				for (int i = 0; i < headWeapons.Length; i++) {
						if (i != index) {
								headWeapons [i].SetActive (false);
						}
				}
		}

		public void ShowGameOver ()
		{
				TweenSGameOver.PlayForward ();
		}

		public void HideGameOver ()
		{
				TweenSGameOver.PlayReverse ();
				GameOverUI.SetActive (false);
		}

		public void UpdateDiamond (int Count)
		{
				DiamondsCount += Count;
				PlayerPrefs.SetInt ("Diamonds", DiamondsCount);
		}

		public void RemoveDiamond (int Count)
		{
				// There is no lower bound here: GameOver and WeaponsUI check the balance before
				// spending.
				DiamondsCount -= Count;
				PlayerPrefs.SetInt ("Diamonds", DiamondsCount);	
		}

		public void OnAddDiamonds ()
		{
				TweenS.PlayForward ();
				gameState = GameState.Puause;
		}
		/// <summary>
		/// Closing the buy panel resumes play unless the weapon panel is still open.
		/// </summary>
		public void Hide ()
		{
				TweenS.PlayReverse ();
				gameState = GameState.Running;
				if (isOpenWeapon) {
						gameState = GameState.Puause;
				}
		}

		bool isClick = true;

		void OnWeapons ()
		{
				// isClick toggles the weapon panel: the first click pauses and slides it in, and
				// the next click closes it through HideWeapon.
				if (isClick) {
						gameState = GameState.Puause;
						isClick = false;
						Tweenpos.PlayForward ();		
						isOpenWeapon = true;
						weaponState = WeaponState.Open;
				} else {
						HideWeapon ();
				}
		}

		public void HideWeapon ()
		{
				gameState = GameState.Running;
				weaponState = WeaponState.Hide;
				Tweenpos.PlayReverse ();
				isClick = true;
				isOpenWeapon = false;
		}

		public GameObject[] Hparr;

		public void OnDamage ()
		{
				// Hides the icon at position Hp: with Hp 3 and three icons, Hparr[2] is
				// deactivated and Hp becomes 2. When Hp is zero or above the icon count, no icon
				// is hidden, yet Hp still decreases.
				for (int i = 1; i<=Hparr.Length; i++) {
						if (i == Hp) {
								Hparr [i - 1].SetActive (false);
						}
				}
                Hp--;
		}

		void OpenGameOver ()
		{
				GameOverUI.SetActive (true);
				ShowGameOver ();
		}

		public void PlayMusic ()
		{
				// Range(0, 3) yields 0, 1 or 2, so audio[1] plays only on a 2, about one time in
				// three.
				int rand = UnityEngine.Random.Range (0, 3);
				if (rand > 1) {
						audioS.clip = audio [1];
						audioS.Play ();
				} else {
						audioS.clip = audio [0];
						audioS.Play ();
				}
		}

		public void OnPlayAudio ()
		{
				// Needs at least three clips, and plays on the Bg AudioSource rather than the one
				// PlayMusic uses.
				audioSour.clip = audio [2];
				audioSour.Play ();
		}

}
