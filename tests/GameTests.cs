using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds the class anew for each test, so this writer holds one test's prints only.
	/// </summary>
	StringWriter output = new StringWriter ();

	// A fresh launch, the stand-ins unpaid, then the typed commands; returns all that was printed.
	string Launch (params string[] commands)
	{
		// Instance is static, so flags set by an earlier test would otherwise carry over.
		AdSDKHelper.Instance.paying = AdSDKHelper.Instance.videoReady = AdSDKHelper.Instance.videoCompletes = false;
		Console.SetOut (output);
		Example.Start ();
		return Type (commands);
	}

	string Type (params string[] commands)
	{
		foreach (string c in commands) {
			Example.Command (c);
		}
		return output.ToString ();
	}

	// Launches, opens the game scene, then types the commands.
	string Play (params string[] commands)
	{
		// Four seconds is past the 3.5 s after which the menu opens, and the second wait gives the
		// game scene time to start.
		Launch ("wait 4", "click BtnStart", "wait 1");
		return Type (commands);
	}

	// What the screen showed last.
	string Screen ()
	{
		string all = output.ToString ();
		// Each command ends with Print, so the last header starts the latest screen.
		return all.Substring (all.LastIndexOf ("-- scene"));
	}

	static int Count (string text, string part)
	{
		// Counts as pieces minus one: "a,b,a" split on "a" gives three pieces, so two.
		return text.Split (part).Length - 1;
	}

	static PlayerPanel Panel {
		get { return PlayerPanel._instance; }
	}

	[Fact]
	public void LaunchSetsUpBillingClearsScoreAndOpensTheMenuAfterThreeAndAHalfSeconds ()
	{
		Launch ();
		PlayerPrefs.SetInt ("Score", 70);
		// 3.4 s is 170 frames, still in scene 0; the 0.2 s after it brings the menu.
		Assert.Contains ("billing for GooglePlay: killbfremovead", Type ("wait 3.4"));
		Assert.StartsWith ("-- scene 0", Screen ());
		Assert.Equal (0, PlayerPrefs.GetInt ("Score"));
		Type ("wait 0.2");
		Assert.Contains ("ScoreLabel: 0", Screen ());
		Assert.Contains ("BestLabel: 0", Screen ());
	}

	[Theory]
	[InlineData (120, 80, 120)]
	[InlineData (50, 80, 80)]
	public void MenuShowsTheScoreAndKeepsTheHigherBest (int score, int best, int shownBest)
	{
		// Best is the larger of the two: 120 over 80 replaces it, and 50 under 80 keeps 80.
		Launch ("wait 3.4");
		PlayerPrefs.SetInt ("Score", score);
		PlayerPrefs.SetInt ("Best", best);
		Type ("wait 0.2");
		Assert.Contains ("ScoreLabel: " + score, Screen ());
		Assert.Contains ("BestLabel: " + shownBest, Screen ());
		Assert.Equal (shownBest, PlayerPrefs.GetInt ("Best"));
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (1, 0)]
	public void MenuShowsBannerAndInterstitialUnlessAdsAreRemoved (int removeAD, int ads)
	{
		Launch ();
		PlayerPrefs.SetInt ("RemoveAD", removeAD);
		Type ("wait 4");
		// Scene 1 is built twice, after the logo and here, hence two of each ad when ads are kept.
		Application.LoadLevel (1);
		string shown = Type ("wait 0.1");
		Assert.Equal (2 * ads, Count (shown, "ad: AdMob banner"));
		Assert.Equal (2 * ads, Count (shown, "ad: AppLovin interstitial"));
	}

	[Fact]
	public void MenuButtonsOpenTheStorePagesTheGameAndQuit ()
	{
		string shown = Launch ("wait 4", "click Btndandan", "click Btnjijia", "click BtnEvaluation");
		Assert.Contains ("open market://details?id=com.example.gameone", shown);
		Assert.Contains ("open market://details?id=com.example.gametwo", shown);
		Assert.Contains ("open market://details?id=com.example.gamethree", shown);
		Type ("click BtnStart");
		Assert.StartsWith ("-- scene 2", Screen ());
		Launch ("wait 4", "click BtnExit");
		Assert.True (Engine.quit);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void RemoveAdsIsRefusedUnpaidAndSavedWhenPaid (bool paying)
	{
		Launch ("wait 4");
		AdSDKHelper.Instance.paying = paying;
		string shown = Type ("click BtnReMoveAD");
		// Paid, RemoveAD is saved as 1 and the button no longer shows; unpaid, the failure is
		// printed and the button stays.
		Assert.Equal (!paying, shown.Contains ("Purchase products fail!"));
		Assert.Equal (paying ? 1 : 0, PlayerPrefs.GetInt ("RemoveAD"));
		Assert.Equal (!paying, Screen ().Contains ("BtnReMoveAD: button"));
	}

	[Fact]
	public void HudGrantsGemsOnceAndFollowsScoreAndGems ()
	{
		Play ();
		Assert.Contains ("CountLabel: 20", Screen ());
		// 20 gems at start minus 25 gives -5; the label is expected to show 0 and the store -5.
		// Reloading scene 2 must not grant the 20 again.
		UIMgr._instance.Score = 40;
		Panel.RemoveDiamond (25);
		Type ("wait 0.1");
		Assert.Contains ("ScoreLabel: 40", Screen ());
		Assert.Equal (40, PlayerPrefs.GetInt ("Score"));
		Assert.Contains ("CountLabel: 0", Screen ());
		Application.LoadLevel (2);
		Type ("wait 0.1");
		Assert.Equal (-5, PlayerPrefs.GetInt ("Diamonds"));
	}

	[Fact]
	public void WeaponsMenuOpensPausedAndAnyPressClosesIt ()
	{
		Play ("tap 0 0", "click BtnWeapons");
		Assert.Contains ("selectWeapons: open", Screen ());
		Assert.Equal (GameState.Puause, Panel.gameState);
		// The tap that closes the menu must not throw, so the one arrow left is from the first
		// tap.
		Type ("tap 0 0");
		Assert.DoesNotContain ("selectWeapons: open", Screen ());
		Assert.Equal (GameState.Running, Panel.gameState);
		Assert.Single (Engine.Active<arrow> ());
		Type ("click BtnWeapons", "click Btnweapon2");
		Assert.DoesNotContain ("selectWeapons: open", Screen ());
		Assert.Contains ("hand/bat: 棒球杆", Screen ());
	}

	[Fact]
	public void WeaponsAreChosenAndPaidFor ()
	{
		// Traced from 20 gems: weapon 5 costs 10, leaving 10; weapon 4 costs 5, leaving 5; weapon
		// 3 costs 1, leaving 4. The first tap used a life, and each purchase refills Hp to 3.
		Play ("tap 0 0", "click Btnweapon5");
		Assert.Equal (3, Panel.Hp);
		Assert.Contains ("CountLabel: 10", Screen ());
		Assert.Contains ("weapon: 机关炮", Screen ());
		// The three life icons take the fifth shot's sprite name.
		Assert.Equal (3, Count (Screen (), ": 机关炮弹"));
		Type ("click Btnweapon4");
		Assert.Contains ("CountLabel: 5", Screen ());
		Assert.Contains ("weapon: 炮", Screen ());
		Assert.Equal (0, WeaponsUI._instance.scoketTypt);
		Type ("tap 0 0", "click Btnweapon3");
		Assert.Equal (3, Panel.Hp);
		Assert.Contains ("CountLabel: 4", Screen ());
		Assert.Contains ("hand/bomb: 炸弹", Screen ());
		Assert.DoesNotContain ("weapon: 炮", Screen ());
		Assert.Equal (2, WeaponsUI._instance.ballTypt);
		// Weapon 1 refills nothing: the bomb throw leaves Hp 2 and two icons.
		Type ("wait 1", "tap 0 0", "click Btnweapon1");
		Assert.Equal (2, Panel.Hp);
		Assert.Equal (2, Count (Screen (), "Bg/Hp"));
		Assert.Contains ("hand/axe: 斧头", Screen ());
		Assert.DoesNotContain ("hand/bomb", Screen ());
		Assert.Equal (100, Panel.Hparr [0].GetComponent<UISprite> ().width);
	}

	[Theory]
	[InlineData (0, "Btnweapon3")]
	[InlineData (4, "Btnweapon4")]
	[InlineData (9, "Btnweapon5")]
	public void TooFewGemsOpenTheBuyPanel (int gems, string button)
	{
		// Each case is one gem short of its price, 0 for 1, 4 for 5 and 9 for 10, so nothing is
		// spent and the axe stays in hand.
		Play ();
		PlayerPrefs.SetInt ("Diamonds", gems);
		Type ("wait 0.1", "click " + button);
		Assert.Contains ("Buypanel: open", Screen ());
		Assert.Equal (gems, PlayerPrefs.GetInt ("Diamonds"));
		Assert.Contains ("hand/axe: 斧头", Screen ());
	}

	[Fact]
	public void BuyPanelOpensPausedClosesAndAddsGems ()
	{
		Play ("click BtnAddDiamonds");
		Assert.Contains ("Buypanel: open", Screen ());
		Assert.Equal (GameState.Puause, Panel.gameState);
		Type ("click BtnClose");
		Assert.DoesNotContain ("Buypanel: open", Screen ());
		Assert.Equal (GameState.Running, Panel.gameState);
		Type ("click BtnWeapons");
		// Hide called while the weapons menu is open leaves the game paused.
		Panel.Hide ();
		Assert.Equal (GameState.Puause, Panel.gameState);
		Panel.UpdateDiamond (5);
		Assert.Equal (25, PlayerPrefs.GetInt ("Diamonds"));
		Assert.Contains ("CountLabel: 25", Type ("wait 0.1"));
	}

	[Fact]
	public void ThrowFliesTowardTheClickAndUsesALife ()
	{
		string shown = Play ("tap 100 50");
		Rigidbody shot = Engine.Active<Rigidbody> ().Single ();
		Assert.Equal ("Axe(Clone)", shot.name);
		Assert.Equal ("Bg", shot.transform.parent.name);
		// The hand is at (-300, -100), so the click is 400 right and 150 up; five times that gives
		// (2000, 750).
		Assert.Equal (new Vector3 (2000, 750, 0), shot.velocity);
		Assert.False (shot.isKinematic);
		Assert.Equal (2, Panel.Hp);
		Assert.DoesNotContain ("Hp3", Screen ());
		Assert.Contains ("sound knife", shown);
		// Off every collider the throw still goes toward the click.
		Type ("wait 1", "tap 600 0");
		// 600 lies beyond the Screen box's x range of -480 to 480.
		Assert.Equal (1, Panel.Hp);
	}

	[Fact]
	public void ThrowsComeAtMostOnceASecond ()
	{
		// 0.9 s after the first throw the second tap is refused; 1.1 s after it another throw is
		// allowed.
		Play ("tap 0 0", "wait 0.9", "tap 0 0");
		Assert.Single (Engine.Active<arrow> ());
		Type ("wait 0.2", "tap 0 0");
		Assert.Equal (2, Engine.Active<arrow> ().Count);
	}

	[Fact]
	public void GunFiresWithFactorsSevenAndNineAndTiltsTheGun ()
	{
		string shown = Play ("click Btnweapon4", "tap 100 50");
		Rigidbody shot = Engine.Active<Rigidbody> ().Single ();
		Assert.Equal ("Shell(Clone)", shot.name);
		// The muzzle is at (-300, -100) plus (40, 40), that is (-260, -60). The click is 360 right
		// and 110 up, and 360 × 7 = 2520, 110 × 9 = 990.
		Assert.Equal (2520, shot.velocity.x, 1);
		Assert.Equal (990, shot.velocity.y, 1);
		Assert.Equal (0, shot.velocity.z);
		Assert.True (Panel.weapon.transform.eulerAngles.z > 0);
		Assert.Equal (2, Panel.Hp);
		Assert.Contains ("sound shot", shown);
		Type ("tap 100 -50");
		Assert.True (Panel.weapon.transform.eulerAngles.z < 0);
		// Off every collider there is no target: nothing is fired.
		Type ("tap 600 0");
		Assert.Equal (1, Panel.Hp);
	}

	[Theory]
	[InlineData ("Btnweapon1", "btn")]
	[InlineData ("Btnweapon1", "hp0")]
	[InlineData ("Btnweapon1", "paused")]
	[InlineData ("Btnweapon5", "btn")]
	[InlineData ("Btnweapon5", "hp0")]
	[InlineData ("Btnweapon5", "paused")]
	public void NothingIsShotOnAButtonAtHpZeroOrPaused (string weapon, string when)
	{
		Play ("click " + weapon, when == "paused" ? "click BtnAddDiamonds" : "wait 1");
		if (when == "hp0") {
			Panel.Hp = 0;
		}
		// (-420, 280) lies on BtnWeapons, a collider tagged Btn.
		string tap = when == "btn" ? "tap -420 280" : "tap 0 0";
		Type (tap, tap);
		Assert.Empty (Engine.Active<arrow> ());
		Assert.Equal (when == "hp0" ? 0 : 3, Panel.Hp);
	}

	[Theory]
	[InlineData ("body", 30)]
	[InlineData ("head", 50)]
	[InlineData ("foot", 20)]
	[InlineData ("Screen", 0)]
	public void HitsScoreOnceEachAndExplode (string part, int score)
	{
		Play ("tap 0 0");
		GameObject shot = GameObject.Find ("Axe(Clone)");
		Collision contact = new Collision (GameObject.Find (part).GetComponent<Collider> ());
		// Sent twice to check that a projectile scores only once.
		shot.SendMessage ("OnCollisionEnter", contact);
		shot.SendMessage ("OnCollisionEnter", contact);
		Type ("wait 0.02");
		Assert.Equal (score, UIMgr._instance.Score);
		Assert.Null (GameObject.Find ("Axe(Clone)"));
		Assert.NotNull (GameObject.Find ("Prefab/BigExplosion0(Clone)"));
		Assert.Equal (score > 0, GameObject.Find ("Prefab/Blood(Clone)") != null);
		UISprite coloured = part == "body" ? Panel.Boy : part == "head" ? Panel.Head : Panel.FootL;
		Assert.Equal (score > 0 ? new Color (1, 0, 0, 1) : new Color (), coloured.color);
		Type ("wait 1");
		Assert.Null (GameObject.Find ("Prefab/BigExplosion0(Clone)"));
	}

	[Fact]
	public void HammerDropsOnceAndScoresItsFirstHit ()
	{
		Play ("tap 0 0", "wait 1", "tap 0 0", "hit Axe(Clone) Hammer");
		GameObject hammer = GameObject.Find ("Hammer");
		Assert.Null (hammer.GetComponent<TweenPosition> ());
		// 3 × 0.02 s gives a velocity of (0, -0.06, 0).
		Assert.Equal (Vector3.down * 3 * Time.deltaTime, hammer.GetComponent<Rigidbody> ().velocity);
		Type ("hit Axe(Clone) Hammer");
		Assert.Equal (1, Engine.Active<Rigidbody> ().Count (r => r.name == "Hammer"));
		Assert.Equal (0, UIMgr._instance.Score);
		float headY = Panel.Head.transform.localPosition.y;
		Type ("hit Hammer head", "hit Hammer body");
		Assert.Equal (100, UIMgr._instance.Score);
		Assert.Equal (headY - 33, Panel.Head.transform.localPosition.y);
		Assert.Equal (new Color (1, 0, 0, 1), Panel.Head.color);
	}

	// Three throws, then the last life's projectile lands.
	string[] lastLife = { "tap 0 0", "wait 1", "tap 0 0", "wait 1", "tap 0 0", "wait 1" };

	[Theory]
	[InlineData (0, 1)]
	[InlineData (1, 0)]
	public void GameOverOpensOnceTheLastProjectileIsGone (int removeAD, int ads)
	{
		Play ();
		PlayerPrefs.SetInt ("RemoveAD", removeAD);
		Type (lastLife);
		Assert.DoesNotContain ("GameOverUI: open", Screen ());
		// Three throws leave Hp 0, yet the game-over panel waits until the last axe has hit and is
		// gone.
		string shown = Type ("hit Axe(Clone) head", "wait 1");
		Assert.Contains ("GameOverUI: open", Screen ());
		Assert.Equal (ads, Count (shown, "ad: Chartboost interstitial"));
	}

	[Theory]
	[InlineData (20, false, false, true, 17)]
	[InlineData (2, false, false, false, 2)]
	[InlineData (20, true, true, true, 20)]
	[InlineData (20, true, false, false, 20)]
	public void GameOverRevivesForAVideoOrThreeGems (int gems, bool videoReady, bool videoCompletes, bool revived, int gemsLeft)
	{
		// With no video, 20 gems revive for 3 and leave 17, while 2 gems are too few and open the
		// buy panel. A completed video revives for free; a video that does not complete revives
		// nothing.
		Play (lastLife);
		PlayerPrefs.SetInt ("Diamonds", gems);
		AdSDKHelper.Instance.videoReady = videoReady;
		AdSDKHelper.Instance.videoCompletes = videoCompletes;
		Type ("hit Axe(Clone) Screen", "wait 0.1");
		// The video button's sprite shows whether a video is ready.
		Assert.Contains ("BtnVideo/Sprite: " + (videoReady ? "字1" : "字3"), Screen ());
		Type ("click BtnVideo");
		Assert.Equal (!revived, Screen ().Contains ("GameOverUI: open"));
		Assert.Equal (revived ? 3 : 0, Panel.Hp);
		Assert.Equal (revived ? 3 : 0, Count (Screen (), "Bg/Hp"));
		Assert.Equal (gemsLeft, PlayerPrefs.GetInt ("Diamonds"));
		Assert.Equal (gems < 3, Screen ().Contains ("Buypanel: open"));
	}

	[Fact]
	public void BackReturnsToTheMenuWithTheRoundsScore ()
	{
		Play (lastLife);
		// A body hit scores 30, which the menu shows as both score and best.
		Type ("hit Axe(Clone) body", "wait 0.1", "click BtnBack", "wait 0.1");
		Assert.Contains ("ScoreLabel: 30", Screen ());
		Assert.Contains ("BestLabel: 30", Screen ());
	}

	[Fact]
	public void EscapeTwiceQuits ()
	{
		// One press followed by two seconds does not quit; the second press does.
		Play ("key Escape", "wait 2");
		Assert.False (Engine.quit);
		Type ("key Escape");
		Assert.True (Engine.quit);
	}
}
