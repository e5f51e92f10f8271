/*
 * Build dispatches a scene name to one builder, which creates objects through a few helpers and
 * wires their fields. Obj, Add and Cam place new objects at world positions. Fill and Make walk a
 * component's public fields by reflection and give each still-null one a child object, a nested
 * component that is filled in turn, or a blank asset, so a hand-set field must be assigned before
 * Fill runs or be named in its skip list. Wire sets fields by name where lane classes share field
 * names. The lanes are put together from Ball, Pin, PinSet, RackChildren, Hud and PlayLane; only
 * Global_scene makes a Manager, and BowlingFun looks it up by name when one exists.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code with the plain Unity API since the scene files are not here:
/// objects named as the scripts look them up, public fields set as the inspector would. Prefabs sit
/// under an inactive "Prefabs" holder. Menus and the in-game HUD live in a UI layer around y = 100,
/// seen by a "UICamera"; lanes run toward -z with the ball waiting at the origin.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Names[0] is the scene the host starts in, and every entry must match a case in Build, which
	/// throws for any other name.
	/// </summary>
	public static readonly string[] Names = {
		"MainScreen", "Global_scene", "MainMenu", "SelectLocation", "InfoScreen",
		"Bowling", "BowlingFun", "BowlingSpace",
		"Flick", "FlickRolling", "CatchBall", "GUITest", "Rotate", "Tutorial", "PinSelection"
	};

	/// <summary>
	/// Centre of the UI layer; UICamera and the two selection cameras sit 10 units in front of it
	/// along -z.
	/// </summary>
	static readonly Vector3 ui = new Vector3 (0, 100, 0);

	public static void Build (string name)
	{
		switch (name) {
		case "Global_scene": GlobalScene (); break;
		case "MainScreen": MainScreen (); break;
		case "MainMenu": MainMenu (); break;
		case "SelectLocation": SelectLocation (); break;
		case "InfoScreen": InfoScreen (); break;
		case "Bowling": Bowling (); break;
		case "BowlingFun": BowlingFun (); break;
		case "BowlingSpace": BowlingSpace (); break;
		case "Flick": FlickScene (false); break;
		case "FlickRolling": FlickScene (true); break;
		case "CatchBall": CatchScene (); break;
		case "GUITest": GuiTest (); break;
		case "Rotate": RotateScene (); break;
		case "Tutorial": TutorialScene (); break;
		case "PinSelection": PinSelection (); break;
		default: throw new ArgumentException ("No scene " + name);
		}
	}

	// ---- helpers ----

	static GameObject Obj (string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = new GameObject (name);
		// The parent is set before the position, and position is in world space, so a child lands
		// at the given world point whatever its parent is.
		go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	static T Add<T> (string name, Vector3 pos, Transform parent = null) where T : Component
	{
		return Obj (name, pos, parent).AddComponent<T> ();
	}

	/// <summary>
	/// Creates an asset with only its name set, which is all any clip in these scenes carries.
	/// </summary>
	static T Clip<T> (string name) where T : UnityEngine.Object, new()
	{
		T o = new T ();
		o.name = name;
		return o;
	}

	/// <summary>
	/// size is the orthographic size, and the MainCamera tag is what lets Camera.main find the
	/// camera.
	/// </summary>
	static Camera Cam (string name, Vector3 pos, Vector3 euler, float size, bool main = false)
	{
		Camera cam = Add<Camera> (name, pos);
		// Euler angles are in degrees: (30, 180, 0) turns the camera round to face -z and tips it
		// 30 degrees down.
		cam.transform.rotation = Quaternion.Euler (euler);
		cam.orthographicSize = size;
		if (main)
			cam.gameObject.tag = "MainCamera";
		return cam;
	}

	// Behind the ball, looking down the lane toward -z.
	static Camera LaneCamera () { return Cam ("Main Camera", new Vector3 (0, 6, 6), new Vector3 (30, 180, 0), 10f, true); }

	/// <summary>
	/// Looks along +z at the UI layer from 10 units in front of it.
	/// </summary>
	static Camera UICamera () { return Cam ("UICamera", ui + new Vector3 (0, 0, -10), Vector3.zero, 1f); }

	static GameObject Collide (GameObject go, float radius)
	{
		// Only the radius is set, so the sphere stays centred on the object.
		go.AddComponent<SphereCollider> ().radius = radius;
		return go;
	}

	static UILabel Label (string name, Vector3 pos, Transform parent, string text)
	{
		UILabel label = Add<UILabel> (name, pos, parent);
		label.text = text;
		return label;
	}

	// A 3D menu object's caption, so the screen list shows what it offers.
	static GameObject Caption (GameObject go, string text)
	{
		// The caption is a child UILabel placed on the object itself.
		Label ("caption", go.transform.position, go.transform, text);
		return go;
	}

	/// <summary>
	/// Prefabs parented here inherit the holder's inactive state, so they sit in the scene without
	/// running.
	/// </summary>
	static Transform Holder () { GameObject h = new GameObject ("Prefabs"); h.SetActive (false); return h.transform; }

	/// <summary>
	/// Make never creates these component types or their subclasses; fields of these types stay
	/// null unless a builder sets them.
	/// </summary>
	static readonly Type[] controllers = {
		typeof(BaseBowlingScript), typeof(ObjWithButtons), typeof(Manager), typeof(MainMenuScript),
		typeof(GameControlScript), typeof(Camera), typeof(SliderScript)
	};

	/// <summary>
	/// Fills the component's unset public object fields with new child objects named after the
	/// fields (a GameObject, a Transform, or a child with that component, itself filled), and
	/// blank placeholder assets; controllers and cameras are always set by hand.
	/// </summary>
	static T Fill<T> (T c, params string[] skip) where T : Component
	{
		// Depth 3 lets nested components be filled three levels down; components made at the
		// fourth level stay unfilled.
		Fill (c, 3, skip);
		return c;
	}

	static void Fill (Component c, int depth, string[] skip)
	{
		// Only public instance fields are visited, and a field named in skip is left as it is.
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			object v = f.GetValue (c);
			if (Array.IndexOf (skip, f.Name) >= 0)
				continue;
			// && binds tighter than ||, so this matches an already allocated array of components,
			// or any GameObject[] field. In either case only null slots are filled, named like
			// "pins_1" and "pins_2", and a null array gets nothing.
			if (f.FieldType.IsArray && v is Array && typeof(Component).IsAssignableFrom (f.FieldType.GetElementType ()) || f.FieldType == typeof(GameObject[])) {
				Array a = (Array)v;
				for (int i = 0; a != null && i < a.Length; i++)
					if (a.GetValue (i) == null)
						a.SetValue (Make (f.FieldType.GetElementType (), f.Name + "_" + (i + 1), c.transform, depth), i);
				continue;
			}
			// A value set by hand or by a field initialiser is kept, and arrays of other element
			// types are never touched.
			if (v != null || f.FieldType.IsArray)
				continue;
			// Make returns null for types it does not handle, so such fields stay null.
			f.SetValue (c, Make (f.FieldType, f.Name, c.transform, depth));
		}
	}

	static object Make (Type t, string name, Transform parent, int depth)
	{
		if (t == typeof(GameObject)) {
			GameObject go = Obj (name, parent.position, parent);
			// The suffix decides the label: "player1Input" gets an empty UILabel, "PlayButton" one
			// that reads its own name, and "checkMark" or "mark2" one that reads "on".
			// "loadingLabel" starts hidden, reading "Loading...".
			if (name.EndsWith ("Input") || name.EndsWith ("Group"))
				go.AddComponent<UILabel> ();
			if (name.EndsWith ("Button"))
				go.AddComponent<UILabel> ().text = name;
			if (name == "checkMark" || name.StartsWith ("mark"))
				go.AddComponent<UILabel> ().text = "on";
			if (name == "loadingLabel") {
				go.AddComponent<UILabel> ().text = "Loading...";
				go.SetActive (false);
			}
			return go;
		}
		if (t == typeof(Transform))
			return Obj (name, parent.position, parent).transform;
		// Any other component is made on a new child, labelled if its name ends in "Button", and
		// filled with one less level of depth.
		if (typeof(Component).IsAssignableFrom (t) && !Array.Exists (controllers, x => x.IsAssignableFrom (t))) {
			Component comp = Obj (name, parent.position, parent).AddComponent (t);
			if (name.EndsWith ("Button"))
				comp.gameObject.AddComponent<UILabel> ().text = name;
			if (depth > 0)
				Fill (comp, depth - 1, new string[0]);
			return comp;
		}
		if (t == typeof(Texture2D) || t == typeof(Texture))
			return new Texture2D (1, 1) { name = name };
		if (t == typeof(Material) || t == typeof(AudioClip) || t == typeof(Font) || t == typeof(GUISkin)) {
			// Material, AudioClip, Font and GUISkin are made through their parameterless
			// constructors.
			UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance (t);
			o.name = name;
			return o;
		}
		// Strings, numbers, structs and controller types come back null.
		return null;
	}

	static Material[] Mats (string prefix, int n)
	{
		// Mats("ball", 3) gives materials named ball_1, ball_2 and ball_3.
		Material[] m = new Material[n];
		for (int i = 0; i < n; i++)
			m [i] = new Material (prefix + "_" + (i + 1));
		return m;
	}

	static Transform Ball (Transform prefabs, float mass)
	{
		// The ball waits at the origin under the prefab holder, with a 0.5 sphere collider, a
		// trail and PlaySound's two clips.
		GameObject ball = Obj ("Ball", Vector3.zero, prefabs);
		ball.AddComponent<BallScript> ();
		Rigidbody rb = ball.AddComponent<Rigidbody> ();
		rb.mass = mass;
		Collide (ball, 0.5f);
		ball.AddComponent<MeshRenderer> ();
		ball.AddComponent<TrailRenderer> ();
		ball.AddComponent<AudioSource> ();
		PlaySound sound = ball.AddComponent<PlaySound> ();
		sound.hitSound = Clip<AudioClip> ("ball_hit");
		sound.hitObstacleSound = Clip<AudioClip> ("obstacle_hit");
		return ball.transform;
	}

	static Transform Pin<T> (Transform prefabs, string name, float mass = 1f) where T : Component
	{
		GameObject pin = Obj (name, Vector3.zero, prefabs);
		pin.AddComponent<T> ();
		pin.AddComponent<Rigidbody> ().mass = mass;
		pin.AddComponent<CapsuleCollider> ().radius = 0.2f;
		// Three empty material slots, the same count the PinSelection pins use.
		pin.AddComponent<MeshRenderer> ().materials = new Material[3];
		pin.AddComponent<TrailRenderer> ();
		return pin.transform;
	}

	// Standard rack from the head pin toward -z: rows of 1 to 4, pin 7 on the bowler's left (+x).
	static Vector3 RackSpot (int pin, Vector3 head)
	{
		// Walks the rows until the pin falls in one. Pin 2 gives row 1, i 0, spot (0.5, 0, -0.9);
		// pin 7 gives row 3, i 0, spot (1.5, 0, -2.7); pin 10 gives row 3, i 3, spot (-1.5, 0,
		// -2.7).
		int row = 0, first = 1;
		while (pin >= first + row + 1) {
			first += row + 1;
			row++;
		}
		int i = pin - first;
		// Pins are spaced 1.0 across and 0.9 between rows, all at the head's height.
		return head + new Vector3 ((row * 0.5f - i) * 1.0f, 0, -row * 0.9f);
	}

	static void RackChildren (Transform set, int count, Vector3 head, Vector3[] startLocs)
	{
		for (int p = 1; p <= count; p++) {
			// Pins 11 to 20 form a second rack 4.5 further down -z, and pins from 21 on are also
			// moved 0.25 along +x. Pin 21 is RackSpot(11) = (2, 0, -3.6) from that second head,
			// which is (2.25, 0, -8.1) from the first.
			Vector3 spot = p <= 10 ? RackSpot (p, head) : RackSpot (p - 10, head + new Vector3 (0, 0, -4.5f)) + new Vector3 (p > 20 ? 0.25f : 0, 0, 0);
			Obj ("pin_" + p, spot, set);
			// Each start location is 6 above its spot, and startLocs must hold at least count
			// entries.
			startLocs [p - 1] = spot + new Vector3 (0, 6, 0);
		}
	}

	// ---- scenes ----

	static void GlobalScene ()
	{
		// The Manager's own AudioSource holds the looping music that PlayMusic and StopMusic
		// drive, and it also plays the strike sound.
		Manager manager = Add<Manager> ("Manager", Vector3.zero);
		manager.strikeSound = Clip<AudioClip> ("strike");
		AudioSource music = manager.gameObject.AddComponent<AudioSource> ();
		music.clip = Clip<AudioClip> ("music");
		music.loop = true;
	}

	static void MainScreen ()
	{
		Camera cam = Cam ("Main Camera", new Vector3 (0, 0, -10), Vector3.zero, 5f, true);
		MainScreenScript menu = Add<MainScreenScript> ("MainScreen", Vector3.zero);
		string[] offers = { "MainMenu", "SelectLocation" };
		for (int i = 0; i < offers.Length; i++) {
			// The objects are named after the scenes they offer: MainMenu at y 1.5 with the
			// caption "Play", and SelectLocation at y -1 with the caption "Quick game".
			MenuObjectTouch touch = Caption (Collide (Obj (offers [i], new Vector3 (0, 1.5f - 2.5f * i, 0)), 0.8f), i == 0 ? "Play" : "Quick game").AddComponent<MenuObjectTouch> ();
			touch.menu = menu;
			touch.waitTime = 1f;
		}
		ButtonScript info = Caption (Collide (Obj ("InfoButton", new Vector3 (2.5f, -3.5f, 0)), 0.5f), "Info").AddComponent<ButtonScript> ();
		info.controller = menu;
		info.targetCamera = cam;
	}

	static void InfoScreen ()
	{
		Camera cam = Cam ("Main Camera", new Vector3 (0, 0, -10), Vector3.zero, 5f, true);
		// musicControl is left out of filling and set by hand to the control made next.
		InfoScreenScript info = Fill (Add<InfoScreenScript> ("InfoScreen", Vector3.zero), "musicControl");
		MusicControlScript music = Add<MusicControlScript> ("MusicControl", Vector3.zero);
		info.musicControl = music;
		SoundFXControlScript sound = Add<SoundFXControlScript> ("SoundControl", Vector3.zero);
		ScreenOrientationScript orientation = Add<ScreenOrientationScript> ("OrientationControl", Vector3.zero);
		// Each on/off pair shares one spot, with one caption per state.
		music.musicOnButton = Toggle ("MusicOn", new Vector3 (-1.5f, 2, 0), music, cam);
		music.musicOffButton = Toggle ("MusicOff", new Vector3 (-1.5f, 2, 0), music, cam);
		sound.soundFXOnButton = Toggle ("SoundOn", new Vector3 (1.5f, 2, 0), sound, cam);
		sound.soundFXOffButton = Toggle ("SoundOff", new Vector3 (1.5f, 2, 0), sound, cam);
		orientation.landscapeLeftButton = Toggle ("LandscapeLeft", new Vector3 (0, 0, 0), orientation, cam);
		orientation.landscapeRightButton = Toggle ("LandscapeRight", new Vector3 (0, 0, 0), orientation, cam);
		foreach (string name in new string[] { "ResetButton", "MenuButton" }) {
			ButtonScript b = Caption (Collide (Obj (name, new Vector3 (name == "ResetButton" ? -1.5f : 1.5f, -2.5f, 0)), 0.5f), name == "ResetButton" ? "Reset scores" : "Menu").AddComponent<ButtonScript> ();
			b.controller = info;
			b.targetCamera = cam;
		}
	}

	static Transform Toggle (string name, Vector3 pos, ObjWithButtons controller, Camera cam)
	{
		MusicOptScript opt = Caption (Collide (Obj (name, pos), 0.5f), name).AddComponent<MusicOptScript> ();
		opt.controller = controller;
		opt.targetCamera = cam;
		return opt.transform;
	}

	static void SelectLocation ()
	{
		Cam ("Main Camera", new Vector3 (0, 0, -10), Vector3.zero, 5f, true);
		// The lane choices reuse MainScreenScript, with objects named after the three lane scenes
		// at y 2.5, 0 and -2.5.
		MainScreenScript menu = Add<MainScreenScript> ("SelectLocation", Vector3.zero);
		string[] lanes = { "Bowling", "BowlingFun", "BowlingSpace" };
		for (int i = 0; i < lanes.Length; i++) {
			MenuObjectTouch touch = Caption (Collide (Obj (lanes [i], new Vector3 (0, 2.5f - 2.5f * i, 0)), 0.8f), lanes [i]).AddComponent<MenuObjectTouch> ();
			touch.menu = menu;
			touch.waitTime = 1f;
		}
		Caption (Collide (Obj ("Home", new Vector3 (2.5f, -4f, 0)), 0.5f), "Home").AddComponent<HomeScript> ();
	}

	static void MainMenu ()
	{
		Transform prefabs = Holder ();
		LaneCamera ();
		UICamera ();
		Transform root = Obj ("UI", ui).transform;

		// The demo lane: a ball thrown and re-racked by the menu.
		BowlingSetMenuScript pins = Add<BowlingSetMenuScript> ("MenuPins", Vector3.zero);
		pins.pinPrefab_1 = Pin<BowlingPinScript> (prefabs, "MenuPin");
		// The rack's start locations go into a throwaway array; each spot then gets a 0.2 sphere
		// collider and a Rigidbody.
		RackChildren (pins.transform, 10, new Vector3 (0, 0, -11), new Vector3[10]);
		foreach (Transform spot in pins.transform)
			Collide (spot.gameObject, 0.2f).AddComponent<Rigidbody> ();
		BowlingMenuPlayerScript player = Add<BowlingMenuPlayerScript> ("MenuPlayer", Vector3.zero);
		player.activeObject = Ball (prefabs, 5f);
		player.startObject = Obj ("MenuBallStart", Vector3.zero).transform;
		player.bowlingSet = pins;
		// The demo throw pushes the ball down the lane toward -z.
		player.vectorForce = new Vector3 (0, 0, -2500);
		player.start_kinematic = true;

		// mainMenuScript is left out here and on the other three panels, and all four are set once
		// the menu exists below.
		GameModeScript mode = Fill (Add<GameModeScript> ("GameMode", ui, root), "mainMenuScript");
		Label ("title", ui + new Vector3 (0, 0.8f, 0), mode.transform, "Game mode");
		mode.prompt.AddComponent<UILabel> ().text = "Enter the players' names";
		mode.CPUoptions.AddComponent<UILabel> ().text = "Computer level";
		// These three buttons exist only after the Fill above, and are moved under CPUoptions.
		foreach (ToogleObjectScript level in new ToogleObjectScript[] { mode.CPUeasyButton, mode.CPUchallengingButton, mode.CPUhardToWinButton })
			level.transform.parent = mode.CPUoptions.transform;
		foreach (GameObject input in new GameObject[] { mode.player1Input, mode.player2Input, mode.player3Input, mode.player4Input })
			input.transform.position = ui + new Vector3 (0, -0.2f * (input.name [6] - '1'), 0);
		// gameControlScript stays null in the menu; only the HUD's settings panel gets one.
		SettingsScript settings = Fill (Add<SettingsScript> ("Settings", ui, root), "mainMenuScript", "gameControlScript");
		Label ("title", ui + new Vector3 (0, 0.8f, 0), settings.transform, "Settings");
		ShoppingScript shop = Fill (Add<ShoppingScript> ("Shop", ui, root), "mainMenuScript");
		Label ("title", ui + new Vector3 (0, 0.8f, 0), shop.transform, "Shop");
		QuitAppScript quit = Fill (Add<QuitAppScript> ("QuitDialog", ui, root), "mainMenuScript");
		// content was created by the Fill just above.
		quit.content.text = "Quit the game?";

		MainMenuScript menu = Add<MainMenuScript> ("MainMenu", ui, root);
		menu.gameModeButton = Label ("PlayButton", ui + new Vector3 (0, 0.3f, 0), root, "Play").gameObject;
		menu.settingsButton = Label ("SettingsButton", ui, root, "Settings").gameObject;
		menu.shopButton = Label ("ShopButton", ui - new Vector3 (0, 0.3f, 0), root, "Shop").gameObject;
		menu.gameModePanel = mode;
		menu.settingsPanel = settings;
		menu.shopPanel = shop;
		menu.quitDialog = quit;
		menu.menuPlayer = player;
		mode.mainMenuScript = settings.mainMenuScript = shop.mainMenuScript = quit.mainMenuScript = menu;
	}

	// ---- lanes ----

	// The in-game HUD of the fun and space lanes.
	static GameControlScript Hud (BaseBowlingScript lane)
	{
		Transform root = Obj ("HUD", ui).transform;
		// The HUD controller and all its panels hang under one HUD root at the UI centre.
		GameControlScript hud = Add<GameControlScript> ("GameControl", ui, root);
		hud.bowlingScript = lane;
		hud.scoreDisplay = Obj ("scoreDisplay", ui + new Vector3 (0, 0.6f, 0), root);
		hud.scoreTableMultiPos = Obj ("scoreTableMultiPos", ui + new Vector3 (0, 0.5f, 0), root);
		// The score table hangs under scoreDisplay, at the same spot.
		hud.scoreTableScript = Fill (Add<ScoreTableScript> ("scoreTable", hud.scoreDisplay.transform.position, hud.scoreDisplay.transform));
		hud.optionMenu = Obj ("optionMenu", ui + new Vector3 (0.45f, 0.2f, 0), root);
		string[] options = { "settingButton", "selectBallButton", "selectPinButton", "helpButton", "backToMenuButton" };
		for (int i = 0; i < options.Length; i++)
			Wire (hud, options [i], Label (options [i], hud.optionMenu.transform.position - new Vector3 (0, 0.15f * i, 0), hud.optionMenu.transform, options [i]).gameObject);
		hud.strike = Label ("strike", ui + new Vector3 (1.5f, 0.1f, 0), root, "STRIKE!").gameObject;
		hud.spare = Label ("spare", ui + new Vector3 (1.5f, 0.1f, 0), root, "SPARE!").gameObject;
		hud.gutter = Label ("gutter", ui + new Vector3 (1.5f, 0.1f, 0), root, "GUTTER").gameObject;
		PinsDisplayScript triangle = Fill (Add<PinsDisplayScript> ("trianglePins", ui + new Vector3 (-0.5f, -0.7f, 0), root));
		hud.trianglePins = triangle.gameObject;
		for (int i = 0; i < 10; i++) {
			// The pins array that Fill filled is laid out as a rack scaled by 0.05, so pin 7 sits
			// 0.075 right of the triangle's origin.
			triangle.pins [i].transform.position = triangle.transform.position + RackSpot (i + 1, Vector3.zero) * 0.05f;
			triangle.pins [i].AddComponent<UILabel> ().text = "" + (i + 1);
		}
		hud.pauseButton = Label ("pauseButton", ui + new Vector3 (0.55f, 0.85f, 0), root, "Pause").gameObject;
		hud.loadingLabel = Label ("loadingLabel", ui - new Vector3 (0, 0.95f, 0), root, "Loading...").gameObject;
		hud.tapToPlayButton = Label ("tapToPlayButton", ui + new Vector3 (0, -0.4f, 0), root, "Tap to play").gameObject;
		hud.playerNameTurn = Label ("playerNameTurn", ui + new Vector3 (0, -0.85f, 0), root, "");
		hud.pinCountScript = Fill (Add<PintCountScript> ("pinCount", ui + new Vector3 (0, 0.2f, 0), root));
		// Both counters start at zero scale, with full size as their scaleToSize.
		hud.pinCountScript.countGroup.transform.localScale = Vector3.zero;
		hud.pinCountScript.scaleToSize = Vector3.one;
		hud.strikeNamesScript = Fill (Add<StrikeNamesScript> ("strikeNames", ui + new Vector3 (0, 0.3f, 0), root));
		hud.strikeNamesScript.countGroup.transform.localScale = Vector3.zero;
		hud.strikeNamesScript.scaleToSize = Vector3.one;

		SettingsScript settings = Fill (Add<SettingsScript> ("settings", ui, root), "mainMenuScript", "gameControlScript");
		settings.gameControlScript = hud;
		hud.settings = settings.gameObject;
		// confirm's own fields are set before Fill so that Fill keeps them; the two result screens
		// below follow the same order.
		ConfirmationScript confirm = Add<ConfirmationScript> ("backToMenu", ui, root);
		confirm.gameControl = hud;
		confirm.loadingLabel = hud.loadingLabel;
		Fill (confirm);
		confirm.content.text = "Back to the menu?";
		hud.backToMenu = confirm.gameObject;
		hud.help = Label ("help", ui, root, "Swipe the ball up the lane to throw it; tilt or swipe to steer it.").gameObject;
		ResultSingleScript single = Add<ResultSingleScript> ("resultSingle", ui, root);
		single.loadingLabel = hud.loadingLabel;
		hud.resultSingle = Fill (single).gameObject;
		ResultMultiScript multi = Add<ResultMultiScript> ("resultMulti", ui, root);
		multi.loadingLabel = hud.loadingLabel;
		hud.resultMulti = Fill (multi).gameObject;
		// These screens get their selection scripts and skins later, in PlayLane.
		hud.ballSelectUI = Obj ("ballSelectUI", ui, root);
		hud.ballSelectUIBackButton = Obj ("ballSelectUIBackButton", ui - new Vector3 (0, 0.8f, 0), hud.ballSelectUI.transform);
		hud.pinSelectUI = Obj ("pinSelectUI", ui, root);
		hud.pinSelectUIBackButton = Obj ("pinSelectUIBackButton", ui - new Vector3 (0, 0.8f, 0), hud.pinSelectUI.transform);
		return hud;
	}

	static PinSelectionScript[] Skins (GameObject screen, bool isBall)
	{
		RotateSelectionObject preview = Add<RotateSelectionObject> ("preview", ui + new Vector3 (0, -0.4f, 0), screen.transform);
		preview.ratateY = 1;
		preview.angle = 90;
		PinSelectionScript[] skins = new PinSelectionScript[10];
		for (int i = 0; i < 10; i++) {
			string name = (isBall ? "ball_skin_" : "pin_skin_") + (i + 1);
			// The ten skins form a 5×2 grid, 0.25 apart across and 0.4 down; skin index 7 sits at
			// (0, 0.1) from the UI centre.
			skins [i] = Add<PinSelectionScript> (name, ui + new Vector3 ((i % 5 - 2) * 0.25f, 0.5f - (i / 5) * 0.4f, 0), screen.transform);
			skins [i].isBall = isBall;
			skins [i].skinIndex = i;
			Label ("label", skins [i].transform.position, skins [i].transform, name);
			skins [i].checkMark = Label ("checkMark", skins [i].transform.position - new Vector3 (0, 0.1f, 0), skins [i].transform, "on").gameObject;
		}
		return skins;
	}

	static void SetSkins (Component set)
	{
		// Every public Material field whose name begins with "main_" or "collar1_" gets a material
		// named "pin_" plus the field name.
		foreach (FieldInfo f in set.GetType ().GetFields ())
			if (f.FieldType == typeof(Material) && (f.Name.StartsWith ("main_") || f.Name.StartsWith ("collar1_")))
				f.SetValue (set, new Material ("pin_" + f.Name));
	}

	// The lanes share their field names, so what they share is set by name.
	static void Wire (Component c, params object[] pairs)
	{
		// pairs alternates field name and value; an odd count, or a name the type lacks, throws.
		for (int i = 0; i < pairs.Length; i += 2)
			c.GetType ().GetField ((string)pairs [i]).SetValue (c, pairs [i + 1]);
	}

	static T PinSet<T, P> (BaseBowlingScript lane, Transform prefabs, int count, float headZ, float pinMass) where T : Component where P : Component
	{
		T set = Add<T> ("Pins", Vector3.zero);
		set.gameObject.AddComponent<AudioSource> ();
		// A new rack is made within a second, before the table has come in and a player is asked to
		// tap.
		Wire (set, "bowlingScript", lane, "pinPrefab_high", Pin<P> (prefabs, "Pin", pinMass), "ballCreatedSound", Clip<AudioClip> ("pins_set"), "newFrameWait", 1f);
		SetSkins (set);
		// StartLocs must already be allocated on the set with room for count pins, which is 21 for
		// the fun lane.
		RackChildren (set.transform, count, new Vector3 (0, 0, headZ), (Vector3[])set.GetType ().GetField ("StartLocs").GetValue (set));
		return set;
	}

	// What the fun and space lanes share: cameras, ball, launch base, HUD, selection screens, fireworks.
	static void PlayLane (BaseBowlingScript lane, Transform prefabs, string ballSkin)
	{
		UICamera ();
		GameControlScript hud = Hud (lane);
		Camera main = LaneCamera ();
		// A second camera, inactive at the start; its starting position is also handed to the lane
		// below.
		Camera dest = Cam ("DestCamera", new Vector3 (0, 3, 4), new Vector3 (20, 180, 0), 5f);
		dest.gameObject.SetActive (false);
		lane.gameObject.AddComponent<AudioSource> ().clip = Clip<AudioClip> ("ball_rolling");
		// Both selection screens are components on the HUD's selection objects, each with ten
		// skins.
		BallSetSelectionScript balls = hud.ballSelectUI.AddComponent<BallSetSelectionScript> ();
		balls.bowlingScript = lane;
		balls.pins = Skins (hud.ballSelectUI, true);
		PinSetSelectionScript pins = hud.pinSelectUI.AddComponent<PinSetSelectionScript> ();
		pins.bowlingScript = lane;
		pins.pins = Skins (hud.pinSelectUI, false);
		// The destination camera stops short of the rack, so that the slowest ball (the computer's)
		// reaches it in its life.
		Wire (lane, "mainCamera", main, "destCamera", dest, "scoreDisplayScript", hud, "ballLifeTime", 6f, "followDistance", 8f,
			"destCameraStartPos", dest.transform.position, "destCameraToPos", new Vector3 (0, 3, -2), "destCameraStatic", new Vector3 (0, 4, -6),
			"activeObject", Ball (prefabs, 5f), "ballMaterials", Mats (ballSkin, 10), "startObject", Obj ("Start", Vector3.zero).transform,
			"lauchBase", Collide (Obj ("LaunchBase", new Vector3 (0, 0, 1.5f)), 0.5f).transform,
			"ControlLimitLine", Obj ("ControlLimitLine", new Vector3 (0, 0, -6)).transform,
			"ballSelectingCamera", Cam ("BallSelectingCamera", ui + new Vector3 (0, 0, -10), Vector3.zero, 1f),
			"pinSelectingCamera", Cam ("PinSelectingCamera", ui + new Vector3 (0, 0, -10), Vector3.zero, 1f),
			"ballSetSelectionScript", balls, "pinSetSelectionScript", pins, "fireworkAll", Fireworks (lane, prefabs));
	}

	static void Bowling ()
	{
		Transform prefabs = Holder ();
		Camera main = LaneCamera ();
		Camera uiCam = UICamera ();
		// The classic lane sets its fields directly rather than through PlayLane.
		BowlingScript lane = Add<BowlingScript> ("Bowling", Vector3.zero);
		lane.mainCamera = main;
		lane.destCamera = Cam ("DestCamera", new Vector3 (0, 4, -4), new Vector3 (20, 180, 0), 5f);
		lane.destCamera.gameObject.SetActive (false);
		lane.zoomCamera = Cam ("ZoomCamera", new Vector3 (0, 3, 2), new Vector3 (10, 180, 0), 3f);
		lane.mainCamera_newLoc = new Vector3 (0, 6, 12);
		lane.activeObject = Ball (prefabs, 0.5f);
		lane.materials = Mats ("ball", 3);
		lane.startObject = Obj ("Start", Vector3.zero).transform;
		lane.lauchBase = Collide (Obj ("LaunchBase", new Vector3 (0, 0, 1.5f)), 0.5f).transform;
		lane.timeAtDestCamera = 6f;
		lane.back_light = Add<Light> ("back_light", new Vector3 (0, 5, -14));
		lane.back_light.gameObject.SetActive (false);

		// Ten light pins (mass 0.1) with the head pin at z -14, beyond the -11 of the other lanes.
		lane.bowlingSet = PinSet<BowlingSetScript, BowlingPinScript> (lane, prefabs, 10, -14, 0.1f);

		// The score table the lane writes into, and the firework that marks a strike or spare.
		Transform hud = Obj ("HUD", ui).transform;
		lane.scoreTable = Fill (Add<ScoreTableScript> ("scoreTable", ui + new Vector3 (0, 0.6f, 0), hud));
		fireworkScript firework = Fill (Add<fireworkScript> ("fireWork_left", new Vector3 (-2, 3, -14)));
		firework.strikeEffect.AddComponent<UILabel> ().text = "STRIKE!";
		firework.spareEffect.AddComponent<UILabel> ().text = "SPARE!";
		// Both effects sit in the UI layer, just above its centre.
		firework.strikeEffect.transform.position = firework.spareEffect.transform.position = ui + new Vector3 (0, 0.1f, 0);
		firework.gameObject.AddComponent<AudioSource> ().clip = Clip<AudioClip> ("firework");
		firework.gameObject.SetActive (false);
		lane.fireWork_left = firework.transform;
		lane.strikeLabel = Obj ("strikeLabel", ui, hud).transform;

		// The spin sliders and the option button sit in the UI layer.
		lane.leftSpinSlider = Slider ("spin_slider_left", new Vector3 (-0.55f, -0.3f, 0), lane, uiCam, hud);
		lane.rightSpinSlider = Slider ("spin_slider_right", new Vector3 (0.55f, -0.3f, 0), lane, uiCam, hud);
		// The option button has a small 0.08 collider in the UI layer and is answered by the lane
		// itself.
		ButtonScript option = Caption (Collide (Obj ("option", ui + new Vector3 (0.55f, 0.85f, 0), hud), 0.08f), "Options").AddComponent<ButtonScript> ();
		option.controller = lane;
		option.targetCamera = uiCam;
		option.waitTime = 0.3f;

		lane.bowling_tutorial = Obj ("bowling_tutorial", ui, hud).transform;
		Fill (Add<BowlingTutorialScript> ("tutorial", ui, lane.bowling_tutorial));
		// The tutorial group starts hidden.
		CommonScript.showGroupObject (false, lane.bowling_tutorial);
		// Fill runs after the hand wiring so those values stay, and it supplies the rest,
		// including the four textures renamed below.
		Fill (lane, "scoreTable", "fireWork_left", "leftSpinSlider", "rightSpinSlider");
		lane.musicOnTexture.name = "Music On";
		lane.musicOffTexture.name = "Music Off";
		lane.soundOnTexture.name = "Sound On";
		lane.soundOffTexture.name = "Sound Off";
		SpinTouchedScript spin = Collide (Obj ("spin_touch", ui + new Vector3 (0, -0.3f, 0), hud), 0.05f).AddComponent<SpinTouchedScript> ();
		spin.player = lane;
	}

	static SliderScript Slider (string name, Vector3 offset, BowlingScript lane, Camera cam, Transform parent)
	{
		SliderScript slider = Caption (Collide (Obj (name, ui + offset, parent), 0.1f), "Spin").AddComponent<SliderScript> ();
		slider.bowlingScript = lane;
		slider.targetCamera = cam;
		return slider;
	}

	static void BowlingFun ()
	{
		Transform prefabs = Holder ();
		BowlingScript_fun lane = Add<BowlingScript_fun> ("BowlingFun", Vector3.zero);
		PlayLane (lane, prefabs, "ball");
		// The fun lane has no lower floor, and its low pins use the same prefab as the high ones.
		lane.hasLowerFloor = false;
		// 21 pins, laid out by RackChildren as traced there.
		lane.bowlingSet = PinSet<BowlingSetFunScript, BowlingPinScript_fun> (lane, prefabs, 21, -11, 1f);
		lane.bowlingSet.pinPrefab_low = lane.bowlingSet.pinPrefab_high;

		// A sign over the lane with the first player's name.
		PlayerNameScript sign = Add<PlayerNameScript> ("PlayerName", new Vector3 (0, 4, -16));
		sign.gameObject.AddComponent<TextMesh> ();
		// The sign gets player 1's name only when a Manager object exists; without one, the name
		// is never set.
		GameObject managerObj = GameObject.Find ("Manager");
		if (managerObj)
			sign.SetPlayerName (managerObj.GetComponent<Manager> ().GetScoreCalc ().GetPlayer1Name ());
	}

	// Shown when every player has ended: fireworks for a time set by the score, then the results.
	static GameObject Fireworks (BaseBowlingScript lane, Transform prefabs)
	{
		// The group sits above the rack area at z -14 and is returned inactive.
		GameObject all = Obj ("fireworkAll", new Vector3 (0, 8, -14));
		FireworkGeneratorScript generator = all.AddComponent<FireworkGeneratorScript> ();
		generator.bowlingScript = lane;
		generator.firework_sound = Clip<AudioClip> ("firework");
		// The three firework prefabs live under the inactive holder.
		generator.createThis = new Transform[] { Obj ("firework_red", Vector3.zero, prefabs).transform, Obj ("firework_gold", Vector3.zero, prefabs).transform, Obj ("firework_blue", Vector3.zero, prefabs).transform };
		generator.xWidth = 6;
		generator.yWidth = 3;
		generator.fireworkExtra = Obj ("fireworkExtra", all.transform.position, all.transform);
		all.AddComponent<AudioSource> ();
		FireworkModeScript lights = all.AddComponent<FireworkModeScript> ();
		lights.normal_lights = Add<Light> ("normal_lights", new Vector3 (0, 8, -6)).gameObject;
		lights.firework_lights = Add<Light> ("firework_lights", all.transform.position, all.transform).gameObject;
		lights.firework_lights.SetActive (false);
		Fill (lights);
		// The firework label starts hidden and sits in the UI layer.
		lights.firework.SetActive (false);
		lights.firework.AddComponent<UILabel> ().text = "Fireworks!";
		lights.firework.transform.position = ui + new Vector3 (0, 0.3f, 0);
		all.SetActive (false);
		return all;
	}

	static void BowlingSpace ()
	{
		Transform prefabs = Holder ();
		BowlingScript_space lane = Add<BowlingScript_space> ("BowlingSpace", Vector3.zero);
		PlayLane (lane, prefabs, "space_ball");
		lane.forceDestCamFollowMode = 1200f;
		lane.forceDestCamStaticMode = 300f;
		lane.ballMatScript = Add<BallMatsScript> ("BallMats", Vector3.zero);
		// The ball-material script shares the lane's ten ball materials.
		lane.ballMatScript.mats = lane.ballMaterials;
		lane.ballMatScript.effects = new GameObject[10];
		// i runs 1, 4, 7, so only effects[1], [4] and [7] exist, named ball_effect_2, 5 and 8 and
		// left inactive; the other slots stay null.
		for (int i = 1; i < 10; i += 3) {
			lane.ballMatScript.effects [i] = Obj ("ball_effect_" + (i + 1), Vector3.zero);
			lane.ballMatScript.effects [i].SetActive (false);
		}
		lane.bowlingSet = PinSet<BowlingSetScript, BowlingPinScript> (lane, prefabs, 10, -11, 1f);

		// The lower floor moves into place before play starts.
		MoveLowerFloorScript floor = Add<MoveLowerFloorScript> ("LowerFloor", new Vector3 (0, -5, -10));
		floor.player = lane;
		floor.toLoc = new Vector3 (0, -1, -10);

		// Space around the lane: shooting stars, ships on their paths, an orbiting obstacle.
		ShootingStarsScript stars = Add<ShootingStarsScript> ("ShootingStars", Vector3.zero);
		stars.star = Obj ("star", new Vector3 (0, 20, -40)).transform;
		stars.p1 = new Vector3 (-20, 15, -60);
		stars.p2 = new Vector3 (20, 25, -40);
		SpaceShipScript ship = Add<SpaceShipScript> ("SpaceShip", new Vector3 (-30, 15, -50));
		ship.gameObject.AddComponent<MeshRenderer> ();
		ship.spaceShipMaterials = Mats ("ship", 2);
		// The four path arrays must already hold five points each; for example, p = 2 and i = 2
		// gives (0, 16, -56).
		Vector3[][] paths = { ship.path_1, ship.path_2, ship.path_3, ship.path_4 };
		for (int p = 0; p < 4; p++)
			for (int i = 0; i < 5; i++)
				paths [p] [i] = new Vector3 (-30 + 15 * i, 12 + 2 * p, -50 - 3 * p + (i % 2) * 4);
		// The satellite script names the same path and starts at its first node.
		iTweenPath path = Add<iTweenPath> ("SatellitePath", Vector3.zero);
		path.pathName = "satellite";
		path.nodes.AddRange (new Vector3[] { new Vector3 (25, 10, -30), new Vector3 (0, 18, -45), new Vector3 (-25, 10, -30) });
		ItweenMoveScript satellite = Add<ItweenMoveScript> ("Satellite", new Vector3 (25, 10, -30));
		satellite.path_name = "satellite";
		satellite.orig_pos = new Vector3 (25, 10, -30);
		satellite.materials = Mats ("satellite", 2);
		GameObject obstacle = Collide (Obj ("Obstacle", new Vector3 (0, 0, -8)), 1f);
		// Sits in the lane 8 units down -z with a collider of radius 1.
		obstacle.tag = "Obstacle";
		obstacle.AddComponent<ObstacleScript> ();
	}

	// ---- the prototype screens, each alone so its own input does not clash with a lane ----

	static void FlickScene (bool rolling)
	{
		Camera main = Cam ("Main Camera", new Vector3 (0, 3, 6), new Vector3 (20, 180, 0), 5f, true);
		Camera dest = Cam ("DestCamera", new Vector3 (0, 4, -14), new Vector3 (30, 180, 0), 5f);
		dest.gameObject.SetActive (false);
		// The same object is the ball and carries the Flick or FlickRolling script, which is wired
		// to it as activeObject.
		GameObject ball = Collide (Obj ("attachedBall", Vector3.zero), 0.5f);
		ball.AddComponent<MeshRenderer> ();
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<AudioSource> ();
		GameObject target = Collide (Obj ("JointTarget", new Vector3 (0, 0, -5)), 0.5f);
		target.AddComponent<ConfigurableJoint> ();
		target.AddComponent<RemoveJoint> ();
		GameObject dashboard = Collide (Obj ("Dashboard", new Vector3 (0, 0, -10)), 1f);
		SmoothFollow chase = Add<SmoothFollow> ("ChaseCamera", new Vector3 (0, 2, 8));
		chase.target = ball.transform;
		chase.dest = new Vector3 (0, 2, 20);
		// The chase camera follows the ball from the start.
		chase.SetToFollow (true);
		Component flick = rolling ? (Component)ball.AddComponent<FlickRolling> () : ball.AddComponent<Flick> ();
		// Only the dashboard counts as a hit object, and the ball starts kinematic.
		Wire (flick, "activeObject", ball, "mainCamera", main, "destCamera", dest, "hitObjects", new GameObject[] { dashboard }, "start_kinematic", true);
		if (!rolling) {
			ShowAngle angle = Add<ShowAngle> ("AngleText", Vector3.zero);
			angle.gameObject.AddComponent<GUIText> ();
			// Only Flick shows its vertical angle, read once at build time.
			angle.Display (((Flick)flick).vertAngle);
		}
	}

	static void CatchScene ()
	{
		Cam ("Main Camera", new Vector3 (0, 0, 10), new Vector3 (0, 180, 0), 5f, true);
		GameObject catcher = Collide (Obj ("Catcher", Vector3.zero), 0.5f);
		// The catcher is its own active object.
		catcher.AddComponent<CatchBall> ().activeObject = catcher.transform;
	}

	static void GuiTest ()
	{
		Cam ("Main Camera", new Vector3 (0, 0, -10), Vector3.zero, 5f, true);
		Add<TestGUIScreen> ("EndGameScreen", Vector3.zero).thisGuiSkin = new GUISkin ();
		Add<SecondLevelMenuScript> ("LevelMenu", Vector3.zero);
		CommonButton button = Add<CommonButton> ("CommonButton", Vector3.zero);
		button.target = button.transform;
	}

	static void RotateScene ()
	{
		Cam ("Main Camera", new Vector3 (0, 0, -10), Vector3.zero, 5f, true);
		RotateObject rotator = Add<RotateObject> ("Rotator", Vector3.zero);
		rotator.ratateY = 1;
		rotator.angle = 90;
	}

	static void TutorialScene ()
	{
		Cam ("Main Camera", new Vector3 (0, 0, -10), Vector3.zero, 5f, true);
		TutorialScript_1 tutorial = Fill (Add<TutorialScript_1> ("Tutorial", Vector3.zero));
		// Both device rects get the same Rect.
		tutorial.rect_hints_iphone4 = tutorial.rect_hints_ipad = new Rect (0, 800, 600, 100);
	}

	static void PinSelection ()
	{
		Camera cam = Cam ("Main Camera", new Vector3 (0, 0, -10), Vector3.zero, 5f, true);
		PinSelectionControlScript control = Add<PinSelectionControlScript> ("PinSelectionControl", Vector3.zero);
		for (int i = 1; i <= 10; i++) {
			// Ten pins in a row 0.6 apart, from x -2.7 for pin 1 to 2.7 for pin 10.
			GameObject pin = Collide (Obj ("pin_" + i, new Vector3 ((i - 5.5f) * 0.6f, 2, 0)), 0.25f);
			// Slot 0 gets the main material; slots 1 and 2 get two separate materials that share
			// one collar name.
			pin.AddComponent<MeshRenderer> ().materials = new Material[] { new Material ("pin_main_" + i), new Material ("pin_collar_" + i), new Material ("pin_collar_" + i) };
			ButtonScript button = pin.AddComponent<ButtonScript> ();
			button.controller = control;
			button.targetCamera = cam;
			// Each pin is stored in the control's field of the same name, pin_1 to pin_10.
			Wire (control, "pin_" + i, pin.transform);
		}
		control.pin_selected = Obj ("pin_selected", new Vector3 (0, -2, 0)).transform;
		control.pin_selected.gameObject.AddComponent<MeshRenderer> ().materials = new Material[3];
	}
}
