// The host's part that Unity plays from scene files and devices: the three scenes built in code with just what the scripts look up, and typed commands.
using System;
using AnimationOrTween;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// Clears the saved values, registers the scene builders by index (0 logo, 1 menu, 2 game),
	/// clears the quit mark and builds scene 0 before any frame has run, then prints it.
	/// Engine.frames is not reset, so Time.time keeps counting from earlier launches in the same
	/// process.
	/// </summary>
	public static void Start ()
	{
		// Without this, a second launch in one process, as each test makes, would begin with the
		// previous run's scores, gems and RemoveAD mark.
		PlayerPrefs.DeleteAll ();
		Engine.scenes = new Action[] { LogoScene, MenuScene, GameScene };
		Engine.quit = false;
		Engine.Load (0);
		Print ();
	}

	// click NAME, tap X Y, hit A B, key NAME, wait S; then what the screen shows.
	public static void Command (string line)
	{
		// A doubled space gives an empty word, and the command is not understood. a and b are the
		// first active objects with the second and third word as name, searched parents first;
		// hidden objects are never found.
		string[] words = line.Split (' ');
		GameObject a = words.Length > 1 ? GameObject.Find (words [1]) : null;
		GameObject b = words.Length > 2 ? GameObject.Find (words [2]) : null;
		float x = 0, y = 0;
		// True when the second word is a number and the third is either absent or a number: "tap
		// 100 50" gives x 100 and y 50; "wait 3.4" gives x 3.4 and leaves y at 0.
		bool numbers = words.Length > 1 && float.TryParse (words [1], out x) && (words.Length < 3 || float.TryParse (words [2], out y));
		KeyCode key;
		// The press comes first, so scripts that poll the mouse in Update also see the click as a
		// tap at the object. OnClick is sent outside any frame, and Engine.Frame loads a queued
		// scene only at its end, so the extra frame is what lets a scene change from the click
		// take place.
		if (words [0] == "click" && a != null) {
			Press (a.transform.position);
			a.SendMessage ("OnClick", null);
			Engine.Frame ();
		} else if (words [0] == "tap" && words.Length == 3 && numbers) {
			Press (new Vector3 (x, y, 0));
		} else if (words [0] == "hit" && a != null && b != null && a.GetComponent<Collider> () != null && b.GetComponent<Collider> () != null) {
			a.SendMessage ("OnCollisionEnter", new Collision (b.GetComponent<Collider> ()));
			b.SendMessage ("OnCollisionEnter", new Collision (a.GetComponent<Collider> ()));
			Engine.Frame ();
		} else if (words [0] == "key" && words.Length == 2 && Enum.TryParse (words [1], out key)) {
			Input.held.Add (key);
			Input.pressedAt = Engine.frames;
			Engine.Run (0.1f);
			Input.held.Clear ();
		} else if (words [0] == "wait" && words.Length == 2 && numbers) {
			// Engine.Run rounds seconds times 50 to whole frames: "wait 3.4" runs 170 frames and
			// "wait 0.02" runs one. It stops early once the game quits.
			Engine.Run (x);
		} else {
			Console.WriteLine ("not understood (or no such object on screen): " + line);
		}
		Print ();
	}

	/// <summary>
	/// The button is down for exactly one frame, so GetMouseButtonDown reports one press per tap.
	/// </summary>
	static void Press (Vector3 position)
	{
		Input.mousePosition = position;
		Input.mouseDown = true;
		Engine.Frame ();
		Input.mouseDown = false;
	}

	/// <summary>
	/// Objects below an inactive parent are left out, because Engine.Active stops at them. Labels
	/// and sprites with empty text or name are skipped as well.
	/// </summary>
	static void Print ()
	{
		Console.WriteLine ("-- scene " + Engine.scene + " at " + Time.time + " s" + (Engine.quit ? ", quit" : ""));
		foreach (UIWidget w in Engine.Active<UIWidget> ()) {
			string shown = w is UILabel ? ((UILabel)w).text : ((UISprite)w).spriteName;
			if (!string.IsNullOrEmpty (shown)) {
				Console.WriteLine ("   " + Path (w.transform) + ": " + shown);
			}
		}
		foreach (UITweener t in Engine.Active<UITweener> ()) {
			if (t.direction == Direction.Forward) {
				Console.WriteLine ("   " + Path (t.transform) + ": open");
			}
		}
	}

	/// <summary>
	/// Builds the full path from the root, such as UI Root/PlayerPanel/Bg/Hp1. The tests pick
	/// screen lines out by these paths.
	/// </summary>
	static string Path (Transform t)
	{
		return t.parent == null ? t.name : Path (t.parent) + "/" + t.name;
	}

	static void LogoScene ()
	{
		new GameObject ("Logo").AddComponent<Logo> ();
	}

	static void MenuScene ()
	{
		Transform menu = new GameObject ("Menu").transform;
		menu.gameObject.AddComponent<Main> ();
		Make (menu, "Bg/Score/ScoreLabel", 0, 200).AddComponent<UILabel> ();
		Make (menu, "Bg/Best/BestLabel", 0, 140).AddComponent<UILabel> ();
		string[] buttons = { "BtnStart", "BtnExit", "BtnReMoveAD", "Btndandan", "Btnjijia", "BtnEvaluation" };
		for (int i = 0; i < buttons.Length; i++) {
			// The six buttons are 60 apart: y 60 for BtnStart down to -240 for BtnEvaluation.
			Button (menu, "Bg/" + buttons [i], 0, 60 - 60 * i);
		}
	}

	static void GameScene ()
	{
		Transform root = new GameObject ("UI Root").transform;
		// Camera is added before UICamera, so UICamera.Awake finds it in the first frame.
		GameObject camera = Make (root, "Camera", 0, 0);
		camera.AddComponent<Camera> ();
		camera.AddComponent<UICamera> ();
		// Behind everything, the whole screen.
		Make (root, "Screen", 0, 0).AddComponent<Collider> ().size = new Vector3 (960, 640, 0);

		Transform prefabs = Make (root, "Prefabs", 0, 0).transform;
		// Templates under an inactive parent are never listed, found, hit by rays or run.
		// Instantiate makes each copy a root of its own, so the copies are active.
		prefabs.gameObject.SetActive (false);
		string[,] shots = { { "Axe", "斧头" }, { "Bat", "棒球杆" }, { "Bomb", "炸弹" }, { "Shell", "弹" }, { "Bullet", "机关炮弹" } };
		GameObject[] shot = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Indices 0 to 2 go to the thrower's hand, and 3 and 4 go to the gun's muzzle.
			shot [i] = Solid (prefabs, shots [i, 0], 0, 0, 40, 40);
			shot [i].AddComponent<Rigidbody> ().isKinematic = true;
			shot [i].AddComponent<arrow> ().color = new Color (1, 0, 0, 1);
			shot [i].AddComponent<UISprite> ().spriteName = shots [i, 1];
		}

		GameObject panelObject = Make (root, "PlayerPanel", 0, 0);
		PlayerPanel panel = panelObject.AddComponent<PlayerPanel> ();
		// The weapons menu starts hidden.
		panel.weaponState = WeaponState.Hide;
		panelObject.AddComponent<UIMgr> ();
		panelObject.AddComponent<AudioSource> ();
		Transform bg = Make (panelObject.transform, "Bg", 0, 0).transform;
		bg.gameObject.AddComponent<AudioSource> ();
		panel.audio = new AudioClip[] { new AudioClip { name = "hit1" }, new AudioClip { name = "hit2" }, new AudioClip { name = "scream" } };
		Make (bg, "Score/ScoreLabel", 0, 280).AddComponent<UILabel> ();
		Make (bg, "AddDiamonds/CountLabel", 330, 280).AddComponent<UILabel> ();
		Button (bg, "BtnAddDiamonds", 420, 280);
		Button (bg, "BtnWeapons", -420, 280);
		panel.Hparr = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Life icons Hp1 to Hp3 sit at x -200, -140 and -80.
			panel.Hparr [i] = Sprite (bg, "Hp" + (i + 1), "斧头", -200 + 60 * i, 280);
		}

		GameObject select = Make (bg, "selectWeapons", 0, 0);
		select.AddComponent<TweenPosition> ();
		select.AddComponent<WeaponsUI> ();
		for (int i = 1; i <= 5; i++) {
			Button (select.transform, "Btnweapon" + i, -420, 260 - 80 * i);
		}
		// The close button's path below passes through this Buypanel, and Make finds it again, so
		// the button ends up inside the panel.
		Make (bg, "Buypanel", 0, 0).AddComponent<TweenScale> ();
		// The scene wires the buy panel's close button to PlayerPanel.Hide.
		Button (bg, "Buypanel/BtnClose", 0, 200).onClick.Add (new EventDelegate (panel, "Hide"));
		GameObject gameOver = Make (bg, "GameOverUI", 0, 0);
		gameOver.AddComponent<TweenScale> ();
		gameOver.AddComponent<GameOver> ();
		Button (gameOver.transform, "BtnVideo", -100, -100);
		Make (gameOver.transform, "BtnVideo/Sprite", 0, 0).AddComponent<UISprite> ();
		Button (gameOver.transform, "BtnBack", 100, -100);
		// Hidden only after its buttons are built. Transform.Find does not check activity, so Make
		// could still reach children here.
		gameOver.SetActive (false);

		// The thrower, gril[0]: test sits five levels below Bg, which receives the throws.
		GameObject thrower = Make (bg, "gril3", -300, -100);
		// Only the fire trigger leads to another state; SetTrigger with any other name leaves the
		// state Idle.
		thrower.AddComponent<Animator> ().transitions ["fire"] = "Fire";
		test hand = Make (thrower.transform, "bodySprite/arm/hand/test", 0, 0).AddComponent<test> ();
		hand.gameObject.AddComponent<AudioSource> ().clip = new AudioClip { name = "knife" };
		hand.Scoket = new GameObject[] { shot [0], shot [1], shot [2] };
		// The three held weapons share the hand path made above. Only the axe starts visible.
		panel.headWeapons = new GameObject[] { Sprite (thrower.transform, "bodySprite/arm/hand/axe", "斧头", 0, 0), Sprite (thrower.transform, "bodySprite/arm/hand/bat", "棒球杆", 0, 0), Sprite (thrower.transform, "bodySprite/arm/hand/bomb", "炸弹", 0, 0) };
		panel.headWeapons [1].SetActive (false);
		panel.headWeapons [2].SetActive (false);
		// The gunner, gril[1]: Weapon tilts its parent, the gun.
		GameObject gunner = Make (bg, "gril", -300, -100);
		gunner.AddComponent<Animator> ();
		Sprite (gunner.transform, "bodySprite/weapon", "炮", 40, 40);
		GameObject muzzle = Make (gunner.transform, "bodySprite/weapon/muzzle", 0, 0);
		muzzle.AddComponent<AudioSource> ().clip = new AudioClip { name = "shot" };
		muzzle.AddComponent<Weapon> ().Scoket = new GameObject[] { shot [3], shot [4] };
		gunner.SetActive (false);
		panel.gril = new GameObject[] { thrower, gunner };

		// The boy: colliders named body, head and foot around his sprites.
		Transform boy = Make (bg, "Boy", 300, -100).transform;
		Transform body = Solid (boy, "body", 0, 0, 100, 160).transform;
		Make (body, "body", 0, 0).AddComponent<UISprite> ();
		Make (Solid (body, "head", 0, 120, 80, 80).transform, "head", 0, 0).AddComponent<UISprite> ();
		Transform foot = Solid (boy, "foot", 0, -110, 100, 60).transform;
		Make (foot, "footR/footR", 0, 0).AddComponent<UISprite> ();
		Make (foot, "footL/footL", 0, 0).AddComponent<UISprite> ();
		GameObject hammer = Solid (bg, "Hammer", 300, 150, 60, 60);
		hammer.AddComponent<TweenPosition> ();
		hammer.AddComponent<Hammer> ().color = new Color (1, 0, 0, 1);
	}

	// Finds or makes the objects along path below parent, and places the last one.
	static GameObject Make (Transform parent, string path, float x, float y)
	{
		// Each part is looked up below the previous one and is made only if missing. new
		// GameObject registers it as a root, and the parent setter moves it under t. Only the last
		// part takes x and y, so Make (bg, "Score/ScoreLabel", 0, 280) leaves Score at zero.
		Transform t = parent;
		foreach (string name in path.Split ('/')) {
			Transform child = t.Find (name);
			if (child == null) {
				child = new GameObject (name).transform;
				child.parent = t;
				child.localPosition = Vector3.zero;
			}
			t = child;
		}
		t.localPosition = new Vector3 (x, y, 0);
		return t.gameObject;
	}

	// An object with a box collider in front of the screen.
	static GameObject Solid (Transform parent, string path, float x, float y, float width, float height)
	{
		// Depth 2 puts the box's front at z -1, ahead of the flat Screen box at z 0. A camera ray
		// from z -10 meets a solid at distance 9 and the Screen at 10, so Raycast picks the solid
		// where the two overlap.
		GameObject go = Make (parent, path, x, y);
		go.AddComponent<Collider> ().size = new Vector3 (width, height, 2);
		return go;
	}

	// NGUI buttons carry a sprite and a collider tagged Btn.
	static UIButton Button (Transform parent, string path, float x, float y)
	{
		// Each button is an 80 by 60 box.
		GameObject go = Solid (parent, path, x, y, 80, 60);
		go.tag = "Btn";
		go.AddComponent<UISprite> ().spriteName = "button";
		return go.AddComponent<UIButton> ();
	}

	static GameObject Sprite (Transform parent, string path, string spriteName, float x, float y)
	{
		GameObject go = Make (parent, path, x, y);
		go.AddComponent<UISprite> ().spriteName = spriteName;
		return go;
	}
}
