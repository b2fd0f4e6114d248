// The start's scenes. Unity's scenes are engine assets and are not written: each block below makes only the objects,
// names, tags, components and inspector fields that the scripts look up (blank art), laid out so that each can be reached.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every scene is built in code: Install hands Runner the scene names and Build, and Build picks
/// one builder per name. The helpers below make objects, colliders, GUI textures and prefabs, so
/// each builder reads as a list of placements.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each name becomes its own AudioSource prefab in Control, and GameControl.sounds gets their
	/// transforms in this order, so inserting a name shifts the index of every later sound.
	/// </summary>
	private static readonly string[] sounds = { "Trigger", "Pop", "Pooff", "Blast", "TeleIn", "TeleOut", "Sheep", "Plingeling", "DoggieHurt",
		"AttackChicken", "AttackCloud", "AttackTrap", "Spring", "Rustle", "Splash", "Brick", "Splat" };
	/// <summary>
	/// Each name likewise becomes a prefab with EffectScript and ParticleSystem, kept in this order
	/// as GameControl.emitters.
	/// </summary>
	private static readonly string[] effects = { "Trigger", "Pooff", "Blast", "Spawn", "Hurt", "AttackCloud", "Splash", "Splatter" };

	public static void Install()
	{
		// This gives 45 names in this order: sponsor, language, main, level1 to level40 (Range(1,
		// 40) counts 1 to 40), then help and sponsor_da.
		Runner.levels = new[] { "sponsor", "language", "main" }.Concat(Enumerable.Range(1, 40).Select(i => "level" + i)).Concat(new[] { "help", "sponsor_da" }).ToArray();
		Runner.build = Build;
	}

	private static void Build(string scene)
	{
		// StartsWith covers both sponsor and sponsor_da. level40 must be tested before the last
		// branch, since every other name, including level1 to level39 and any name not listed,
		// gets the sample level.
		if (scene.StartsWith("sponsor")) Sponsor();
		else if (scene == "language") Language();
		else if (scene == "main") MainMenu();
		else if (scene == "level40") Credits();
		else if (scene == "help") Help();
		else Level();
	}

	// an object with a name, parent, place and components
	private static GameObject O(string name, GameObject parent, float x, float y, float z, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the root. The parent is set before localPosition, so
		// the given coordinates count in the parent's space.
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	private static GameObject Tagged(this GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	private static T C<T>(this GameObject go) where T : Component { return go.GetComponent<T>(); }

	/// <summary>
	/// The box collider is centred on the object and sized sx by sy by sz; with trigger set it
	/// reports overlaps instead of blocking.
	/// </summary>
	private static GameObject Box(string name, GameObject parent, float x, float y, float z, float sx, float sy, float sz, bool trigger, params Type[] components)
	{
		GameObject go = O(name, parent, x, y, z, components);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return go;
	}

	// a GUITexture (with its animation) at a viewport point, w by h pixels about it
	private static GameObject Tex(string name, GameObject parent, float vx, float vy, float w, float h, params Type[] components)
	{
		// The viewport point becomes the position, and the inset centres the pixels on it: w 120
		// and h 80 give Rect(-60, -40, 120, 80). Extra components are added after GUITexture and
		// Animation.
		GameObject go = O(name, parent, vx, vy, 0, typeof(GUITexture), typeof(Animation));
		go.C<GUITexture>().pixelInset = new Rect(-w / 2, -h / 2, w, h);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	private static GameObject Prefab(GameObject go)
	{
		// Returns the same object it was given, so a whole O call can be wrapped in one
		// expression.
		Runner.Prefab(go);
		return go;
	}

	private static void Sponsor()
	{
		// The tagged Butler is what moves on from here: on the sponsor scenes its Start waits and
		// then loads main or language.
		O("Black", null, 0.5f, 0.5f, 0, typeof(GUITexture), typeof(sponsorclick));
		O("Butler", null, 0, 0, 0, typeof(Butler)).Tagged("Butler");
	}

	private static void Language()
	{
		GameObject screen = O("languageScreen", null, 0, 0, 0, typeof(languageScreen));
		string[] buttons = { "DAbtn", "DEbtn", "ENbtn", "ESbtn", "FRbtn" };
		// Five 120 by 80 buttons cross the middle of the screen, with centres at x 0.1, 0.3, 0.5,
		// 0.7 and 0.9 (i = 4 gives 0.1 + 0.8).
		for (int i = 0; i < buttons.Length; i++) Tex(buttons[i], screen, 0.1f + 0.2f * i, 0.5f, 120, 80);
		O("Butler", null, 0, 0, 0, typeof(Butler)).Tagged("Butler");
	}

	// what GameControl.Start looks up: its camera and music, the butler, the light, and its prefabs
	private static GameControl Control(Transform target)
	{
		// Screens and Butler find this component through the GameController tag.
		GameObject root = O("GameControl", null, 0, 0, 0, typeof(GameControl)).Tagged("GameController");
		GameObject cam = O("Camera", root, 0, 0, 0, typeof(Camera), typeof(GUILayer), typeof(SmoothFollow), typeof(AudioSource)).Tagged("MainCamera");
		// The camera looks along (-1, -1, 0), 45 degrees down. This puts +z to the screen's right
		// and -x toward the screen's top, the layout that Level assumes.
		cam.transform.rotation = Quaternion.LookRotation(new Vector3(-1, -1, 0));
		// The target may be null here: Level passes null and sets the player once it exists.
		cam.C<SmoothFollow>().target = target;
		O("Batched", root, 0, 0, 0, typeof(AudioSource));
		O("Butler", null, 0, 0, 0, typeof(Butler)).Tagged("Butler");
		O("Light", null, 0, 10, 0, typeof(Light)).Tagged("Light");
		GameControl control = root.C<GameControl>();
		control.sounds = sounds.Select(n => Prefab(O(n, null, 0, 0, 0, typeof(AudioSource))).transform).ToArray();
		control.emitters = effects.Select(n => Prefab(O(n, null, 0, 0, 0, typeof(EffectScript), typeof(ParticleSystem))).transform).ToArray();
		control.cannonBall = Ball("cannonBall", typeof(CannonBall)).C<CannonBall>();
		control.eggBall = Ball("eggBall", typeof(EggBall)).C<EggBall>();
		GameObject flash = Prefab(O("flash", null, 0, 0, 0, typeof(FlashScript)));
		O("group", flash, 0, 0, 0, typeof(Animation));
		control.flash = flash.C<FlashScript>();
		// Button names must be among the six that Screens checks, or clicks on them go unnoticed.
		// pauseScreen has five of them, and looseScreen and sysScreen two each.
		control.pauseScreen = Dialog("pauseScreen", "playbtn", "homebtn", "replaybtn", "soundbtn", "musicbtn");
		control.looseScreen = Dialog("looseScreen", "homebtn", "replaybtn");
		control.sysScreen = Dialog("sysScreen", "playbtn", "quitbtn");
		GameObject win = Prefab(O("winScreen", null, 0, 0, 0, typeof(winScreen), typeof(AudioSource)));
		string[] parts = { "homebtn", "homeico", "replaybtn", "replayico", "playbtn", "playico", "coinico" };
		// Integer division pairs each button with its icon. i / 2 puts homebtn and homeico at x
		// 0.3, replay at 0.5 and play at 0.7; coinico (i = 6) goes to x 0.9, alone at y 0.7.
		for (int i = 0; i < parts.Length; i++) Tex(parts[i], win, 0.3f + 0.2f * (i / 2), i == 6 ? 0.7f : 0.3f, 100, 100);
		foreach (string badge in new[] { "heartspos", "heartsneg", "starspos", "starsneg", "sheeppos" }) O(badge, win, 0, 0, 0, typeof(Animation));
		control.winScreen = win.transform;
		return control;
	}

	private static GameObject Ball(string name, Type script)
	{
		GameObject ball = Prefab(O(name, null, 0, 0, 0, script, typeof(Rigidbody), typeof(SphereCollider), typeof(Renderer)));
		ball.C<SphereCollider>().radius = 0.25f;
		// Because the body is kinematic, forces and collisions do not move the ball; only scripts
		// do.
		ball.C<Rigidbody>().isKinematic = true;
		return ball;
	}

	// a screen prefab with its buttons in a row across the middle
	private static Transform Dialog(string name, params string[] buttons)
	{
		GameObject screen = Prefab(O(name, null, 0, 0, 0, typeof(Screens)));
		// The centres split the width into n + 1 equal gaps, so two buttons land at 1/3 and 2/3
		// and five at 1/6 to 5/6. The 1f keeps the division in floats.
		for (int i = 0; i < buttons.Length; i++) Tex(buttons[i], screen, (i + 1f) / (buttons.Length + 1), 0.5f, 100, 100);
		return screen.transform;
	}

	// the main menu: a screen at each camera marker, its buttons as colliders in front of it
	private static void MainMenu()
	{
		GameObject ui = O("MainUI", null, 0, 0, 0, typeof(MainUI));
		// Eleven markers, mrk0 to mrk10, stand 100 apart along z (mrk3 is at z 300).
		GameObject[] mrk = Enumerable.Range(0, 11).Select(i => O("mrk" + i, ui, 0, 0, 100 * i)).ToArray();
		// This sets MainUI's public fields by name, and mrk0 and mrk5 get none. A name that is not
		// a public field makes GetField return null, and SetValue then throws.
		foreach (int i in new[] { 1, 2, 3, 4, 6, 7, 8, 9, 10 }) typeof(MainUI).GetField("mrk" + i).SetValue(ui.C<MainUI>(), mrk[i].transform);
		Control(mrk[1].transform);
		// Buttons are solid 1 by 1 by 1 boxes and texts carry a TextMesh. Both sit at x 0 in the
		// marker's space, so a screen's items differ only in height y and sideways z.
		Func<string, GameObject, float, float, GameObject> button = (name, parent, y, z) => Box(name, parent, 0, y, z, 1, 1, 1, false, typeof(Animation));
		Func<string, GameObject, float, float, GameObject> text = (name, parent, y, z) => O(name, parent, 0, y, z, typeof(TextMesh), typeof(Animation));
		button("ui_play", mrk[1], 1, 0);
		button("ui_settings", mrk[1], -1, -3);
		button("ui_credits", mrk[1], -1, 3);
		button("ui_share", O("btn_share", mrk[1], 0, 0, 0), -1, 0);
		text("txt", mrk[2], 3, 0);
		text("lvl", mrk[2], 2, 0);
		foreach (var badge in new[] { "ui_youtube", "ui_sheep", "ui_hearts", "ui_stars" }.Select((n, i) => new { n, i })) O(badge.n, mrk[2], 0, 1, 2 * badge.i - 3, typeof(Animation));
		button("ui_sub", O("btn_sub", mrk[2], 0, 0, 0), 0, -3);
		button("ui_add", O("btn_add", mrk[2], 0, 0, 0), 0, 3);
		button("ui_select", mrk[2], -1, 0);
		button("ui_music", mrk[3], 1, -2);
		O("ui_stop", mrk[3], 0, 1.5f, -2);
		button("ui_locale", mrk[3], 1, 2);
		text("iso", mrk[3], 2, 2);
		button("ui_control", mrk[3], -1, 2);
		text("txt_connect", mrk[4], 3, 0);
		text("txt_ticker", mrk[4], 2, 0);
		for (int i = 1; i <= 3; i++) button("ui_iap" + i, mrk[4], 0, 3 * i - 6);
		button("ui_coupon", O("btn_coupon", mrk[4], 0, 0, 0), -1, 0);
		// rate, like and share each get a text and two buttons on markers 6, 7 and 8: the one
		// ending in 1 at z -2 and the one ending in 0 at z 2.
		foreach (var offer in new[] { new { n = "rate", m = 6 }, new { n = "like", m = 7 }, new { n = "share", m = 8 } })
		{
			text("txt_" + offer.n, mrk[offer.m], 2, 0);
			button("ui_" + offer.n + "1", mrk[offer.m], 0, -2);
			button("ui_" + offer.n + "0", mrk[offer.m], 0, 2);
		}
		text("txt_output", mrk[10], 1, 0);
		foreach (int i in new[] { 2, 3, 4, 10 }) button("ui_back", mrk[i], -2, -3);
	}

	// the credits (level40): the camera visits its markers; the home button rides in front of the camera
	private static void Credits()
	{
		GameObject credits = O("Credits", null, 0, 0, 0);
		Transform[] mrk = Enumerable.Range(0, 18).Select(i => O("mrk" + i, credits, 0, 0, 50 * i).transform).ToArray();
		// Control makes a child named Camera under GameControl, whose target is the first marker;
		// Find fetches it so that CreditsUI is added to that same camera.
		GameObject cam = Control(mrk[1]).transform.Find("Camera").gameObject;
		CreditsUI ui = (CreditsUI)cam.AddComponent(typeof(CreditsUI));
		// CreditsUI must have public fields mrk1 to mrk17; each gets the marker with its number,
		// and mrk0 is left out.
		for (int i = 1; i <= 17; i++) typeof(CreditsUI).GetField("mrk" + i).SetValue(ui, mrk[i]);
		Box("ui_home", O("btn_home", cam, 0, 0, 5), 0, 0, 0, 1, 1, 1, false, typeof(Animation));
	}

	private static void Help()
	{
		O("Butler", null, 0, 0, 0, typeof(Butler)).Tagged("Butler");
		// Help has no GameControl, so it makes its own MainCamera 5 back along -z, facing the
		// origin along its default forward +z.
		O("Camera", null, 0, 0, -5, typeof(Camera)).Tagged("MainCamera");
		O("HelpUI", null, 0, 0, 0, typeof(HelpUI));
		O("txt", null, 0, 1, 0, typeof(TextMesh), typeof(Animation));
		O("img", null, 0, 0, 0, typeof(Renderer));
	}

	// the sample level (level1 ... level39), seen from above with screen right along +z and screen up along -x:
	// the player starts on the goal; the objects stand in rows 6 apart up and down the screen, 6 to its left and right.
	// The HUD is made first so that GameScreen has started when GameControl.Start hides it.
	private static void Level()
	{
		GameObject hud = O("HUD", null, 0, 0, 0).Tagged("HUD");
		GameObject game = O("GameScreen", hud, 0, 0, 0, typeof(GameScreen)).Tagged("GameScreen");
		string[] items = { "Heart", "Sheep", "Star", "Fart" };
		for (int i = 0; i < items.Length; i++)
		{
			GUIimg img = Tex(items[i], game, 0, 0, 64, 64, typeof(GUIimg)).C<GUIimg>();
			// Image margins step by 140 (10, 150, 290 and 430), and each count text sits 70
			// further along (80, 220, 360 and 500), with a vertical margin of 40 against the
			// images' 10.
			img.Hoz_margin = 10 + 140 * i;
			img.Vert_margin = 10;
			GUItxt txt = O(items[i] + "Count", game, 0, 0, 0, typeof(GUIText), typeof(GUItxt)).C<GUItxt>();
			txt.Hoz_margin = 80 + 140 * i;
			txt.Vert_margin = 40;
		}
		GUIimg pause = Tex("Pause", game, 0, 0, 64, 64, typeof(GUIimg)).C<GUIimg>();
		pause.Hoz_align = alignX.right;
		pause.Hoz_margin = pause.Vert_margin = 10;
		// The camera target stays null until the player is made below.
		GameObject root = Control(null).gameObject;
		hud.transform.parent = root.transform;
		// The player is placed at (0, 1, 0), the goal trigger's centre, so it begins inside the
		// goal's 3 by 2 by 3 box.
		GameObject player = O("Player", root, 0, 1, 0, typeof(CharacterController), typeof(CharacterMotor), typeof(doggie), typeof(PlatformJoystickController), typeof(Animation)).Tagged("Player");
		foreach (string part in new[] { "DoggieBones_Reference", "shadow", "spine" }) O(part, player, 0, 0.8f, 0);
		O("fart", player, 0, 0, -0.5f, typeof(ParticleSystem));
		root.transform.Find("Camera").GetComponent<SmoothFollow>().target = player.transform;

		PlatformJoystickController stick = player.C<PlatformJoystickController>();
		// The joystick textures are centred on viewport (0, 0), the bottom-left corner, and Pause
		// doubles as the stick's pause button.
		stick.circle = Tex("circle", hud, 0, 0, 128, 128).guiTexture;
		stick.knob = Tex("knob", hud, 0, 0, 64, 64).guiTexture;
		stick.jump = Tex("jump", hud, 0, 0, 64, 64).guiTexture;
		stick.pauseButton = pause.guiTexture;

		// The ground's top face is at y 0 (centre -0.5, one thick). It reaches x -27 to 27 and z
		// -9 to 9, covering the rows at x -24 to 24 and z ±6.
		Box("ground", root, 0, -0.5f, 0, 54, 1, 18, false);
		O("arrow", Box("d_Goal", root, 0, 1, 0, 3, 2, 3, true, typeof(d_Goal)), 0, 2, 0);
		Box("d_Sheep", root, 0, 1, 6, 2, 2, 2, true, typeof(d_Sheep)).Tagged("Sheep");
		Box("d_Sheep", root, 0, 1, -6, 2, 2, 2, true, typeof(d_Sheep)).Tagged("Sheep").C<d_Sheep>().isBlack = true;
		Box("d_Heart", root, -6, 1, 6, 2, 2, 2, true, typeof(d_Heart));
		Box("d_Star", root, -6, 1, -6, 2, 2, 2, true, typeof(d_Star)).Tagged("Star");
		Box("d_Spikey", root, -12, 1, 6, 2, 2, 2, true, typeof(d_Spikey));
		Box("d_Trap", root, -12, 0.5f, -6, 2, 1, 2, true, typeof(d_Trap), typeof(Animation));
		Box("d_Cloud", root, -18, 1.5f, 6, 2, 1, 2, true, typeof(d_Cloud), typeof(Animation));
		GameObject chicken = Box("d_Chicken", root, -18, 1, -8, 4, 2, 4, true, typeof(d_Chicken));
		O("chicken", chicken, 0, 0, 0, typeof(Animation));
		O("exitpoint", chicken, 0, 0.5f, 0.8f);
		d_Tutorial tutorial = Box("d_Tutorial", root, -24, 1, 6, 2, 2, 2, true, typeof(d_Tutorial)).C<d_Tutorial>();
		tutorial.screen = Tutorial();
		tutorial.tutorial = "tut_stickmove";
		GameObject magnet = O("d_Magnet", root, -24, 1, -7, typeof(d_Magnet), typeof(SphereCollider));
		magnet.C<SphereCollider>().radius = 2;
		magnet.C<SphereCollider>().isTrigger = true;

		Box("d_Jump", root, 6, 0.5f, 6, 2, 1, 2, true, typeof(d_Jump), typeof(Animation)).C<d_Jump>().rebound = 12;
		Box("d_Bush", root, 6, 1, -6, 2, 2, 2, true, typeof(d_Bush), typeof(Animation));
		Box("d_Tree", root, 12, 1, 6, 2, 2, 2, true, typeof(d_Tree), typeof(Animation));
		GameObject cannon = O("cannon", root, 12, 3.6f, -27, typeof(tr_Cannon)).Tagged("Triggered");
		cannon.C<tr_Cannon>().power = 2;
		O("cannon", cannon, 0, 0, 0, typeof(Animation));
		O("exitPoint", cannon, 0, 0, 1);
		Box("d_Switch", root, 12, 0.5f, -6, 2, 1, 2, true, typeof(d_Switch), typeof(Animation)).C<d_Switch>().target = cannon.transform;

		GameObject platform = Box("platform", root, 24, -0.5f, 12, 3, 1, 3, false, typeof(Waypoint), typeof(tr_Rainbow)).Tagged("Triggered");
		Waypoint way = platform.C<Waypoint>();
		// Both waypoints sit at the platform's height (x 24, y -0.5), at z 12 and z 18, beyond the
		// ground's edge at z 9.
		way.waypoint = new[] { O("wp0", root, 24, -0.5f, 12).transform, O("wp1", root, 24, -0.5f, 18).transform };
		way.speed = 2;
		platform.C<tr_Rainbow>().speed = 5;
		// The pad is a child at y 0.5 of a holder at (18, 0, 6), which puts it at world (18, 0.5,
		// 6).
		Box("d_Trigger", O("trigger", root, 18, 0, 6), 0, 0.5f, 0, 2, 1, 2, true, typeof(d_Trigger), typeof(Animation)).C<d_Trigger>().target = platform.transform;
		tr_Portal portal = Box("portal", root, 18, 1, -6, 2, 2, 2, true, typeof(tr_Portal)).C<tr_Portal>();
		portal.isEnabled = true;
		portal.spawnPoint = O("spawnPoint", root, 24, 1, -6).transform;
		foreach (string ring in new[] { "ring1", "ring2" }) O(ring, portal.gameObject, 0, 0, 0, typeof(Renderer));

		// The brick has a solid box and a trigger sphere. It hangs at y 4, inside the water box's
		// z span of -21 to -9.
		GameObject brick = Box("d_Brick", root, -6, 4, -12, 1, 1, 1, false, typeof(d_Brick), typeof(Rigidbody), typeof(SphereCollider));
		brick.C<SphereCollider>().isTrigger = true;
		// The water spans x -30 to 30, y -10.5 to -1.5 and z -21 to -9; its top at -1.5 matches
		// the WaterPlane's height.
		Box("water", root, 0, -6, -15, 60, 9, 12, true, typeof(TriggerDeath)).C<TriggerDeath>().drown = true;
		O("WaterPlane", root, 0, -1.5f, -15).Tagged("WaterPlane");
		Box("fall", root, 0, -20, 0, 200, 10, 200, true, typeof(TriggerDeath));
	}

	private static Transform Tutorial()
	{
		GameObject screen = Prefab(O("tutorialScreen", null, 0, 0, 0, typeof(tutScreen), typeof(Screens)));
		// acceptbtn is not one of Screens' six button names, so Screens.Update ignores clicks on
		// it.
		Tex("acceptbtn", screen, 0.5f, 0.3f, 100, 100);
		O("txt", screen, 0.5f, 0.6f, 0, typeof(GUIText));
		return screen.transform;
	}
}
