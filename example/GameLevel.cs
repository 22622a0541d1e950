// Level 1: the game. The road, the runners, the camera and its marks, the managers, the GUI, and
// the prefabs they spawn (items and props come from template children of their managers).
using System;
using UnityEngine;

public static partial class Levels
{
	// ---- prefabs (assets: made once, kept through loads)

	static GameObject s_Seed, s_Boulder, s_PropVanish, s_CrashFX;
	/// <summary>
	/// Filled once by MakePrefabs and kept in static fields; the five trucks and five endings are
	/// built in the same loop pass, so truck i and ending i share an index.
	/// </summary>
	static GameObject[] s_Props, s_Trucks, s_Endings;

	static void MakePrefabs()
	{
		// s_Seed is set first, so it serves as the flag for the whole group: any later call
		// returns at once and the game level reuses the same prefabs instead of building a second
		// set.
		if (s_Seed != null) return;
		s_Seed = Player.MakePrefab(Seed());
		s_Props = new GameObject[] {
			Player.MakePrefab(PropObject("Anvil", new Vector3(2, 2, 2))),
			Player.MakePrefab(PropObject("TNT", new Vector3(2, 2, 2))),
			Player.MakePrefab(PropObject("Crate", new Vector3(2, 2, 2))) };
		s_Boulder = Player.MakePrefab(PropObject("Boulder", new Vector3(2, 2, 2)));
		s_PropVanish = Player.MakePrefab(Effect("PropVanish", 0.3f));
		s_CrashFX = Player.MakePrefab(Effect("CrashFX", 1.0f));
		s_Trucks = new GameObject[5];
		s_Endings = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Trucks get 8x4x4 trigger boxes, larger than the 2x2x2 props, and the loop index goes
			// into the name, e.g. Truck3 for i = 3.
			s_Trucks[i] = Player.MakePrefab(PropObject("Truck" + i, new Vector3(8, 4, 4)));
			GameObject ending = Obj("Ending" + i, null);
			AlternativeEnding a = Add<AlternativeEnding>(ending);
			// Each ending holds one full-canvas image (688x375, the size of every full-screen GUI
			// group here) with one matching time of 2 seconds; the two arrays pair up index by
			// index.
			a.image = new Texture2D[] { Tex("ending_" + i, 688, 375) };
			a.perImageTime = new float[] { 2.0f };
			s_Endings[i] = Player.MakePrefab(ending);
		}
	}

	static GameObject PropObject(string name, Vector3 size)
	{
		// A MeshRenderer, a trigger box of the given size and a Prop component; the caller turns
		// the result into a prefab with Player.MakePrefab.
		GameObject go = Obj(name, null, typeof(MeshRenderer));
		Box(go, size, true);
		Add<Prop>(go);
		return go;
	}

	// A cloud that fades in, stays a moment, fades out and goes.
	static GameObject Effect(string name, float stay)
	{
		// Both renderers are added up front so the Cycler can be handed each one; fades in and out
		// run at speed 5, and stay is the time before the fade, 0.3 for the prop vanish and 1.0
		// for the crash cloud.
		GameObject go = Obj(name, null, typeof(MeshRenderer), typeof(ParticleRenderer));
		Cycler c = Add<Cycler>(go);
		c.rend = Get<MeshRenderer>(go);
		c.rendParticle = Get<ParticleRenderer>(go);
		c.speed = 1.0f;
		c.timeTillFade = stay;
		c.fadeInSpeed = 5.0f;
		c.fadeOutSpeed = 5.0f;
		return go;
	}

	static GameObject Seed()
	{
		GameObject go = Obj("Seed", null);
		// A 2x2x1.5 trigger box on the root, while the mesh lives on the SeedMesh child that the
		// Item keeps as son.
		Box(go, new Vector3(2, 2, 1.5f), true);
		Item item = Add<Item>(go);
		item.son = Obj("SeedMesh", go.transform, typeof(MeshRenderer));
		return go;
	}

	// An instance of a prefab placed in the level, below parent.
	static void Place(GameObject prefab, Transform parent)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		// Setting the name keeps the copy under the prefab's own name, whatever the instantiation
		// gave it; the zeroed local position puts it at the parent's origin.
		go.name = prefab.name;
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
	}

	static void Scenery(string name, Vector3 pos, int layer)
	{
		GameObject go = Obj(name, null, pos);
		OffroadObject o = Add<OffroadObject>(go);
		o.Layer = layer;
		// Three child meshes, each at the scenery object's origin, listed in the order cactus,
		// rock, mesa.
		o.ChildGOs = new GameObject[] {
			Obj("Cactus", go.transform, typeof(MeshRenderer)),
			Obj("Rock", go.transform, typeof(MeshRenderer)),
			Obj("Mesa", go.transform, typeof(MeshRenderer)) };
		// Indices 0..2 point into ChildGOs, so either layer can use all three; the chained
		// assignment makes both layer fields the same array object, so changing one changes the
		// other.
		o.Layer1Objects = o.Layer2Objects = new int[] { 0, 1, 2 };
		o.Layer1Speed = o.Layer2Speed = 1.0f;
	}

	static AudioClip[] Clips()
	{
		// One clip per SndId name, stored at the index of its enum value so a SndId cast to int
		// finds its clip; the enum's values must lie in 0..count-1 or the store goes out of range.
		string[] names = Enum.GetNames(typeof(SndId));
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			string n = names[i];
			// || binds tighter than ?:, so a name ending in BACKGROUND or equal to SND_SCORE_TITLE
			// gets 60 s, else a name starting with SND_GUI gets 0.2 s, and anything else 1 s.
			float length = n.EndsWith("BACKGROUND") || n == "SND_SCORE_TITLE" ? 60 : n.StartsWith("SND_GUI") ? 0.2f : 1.0f;
			// Substring(4) drops the first four characters (the SND_ of those names) and
			// lower-cases the rest for the clip name; every name needs at least four characters.
			clips[(int)Enum.Parse(typeof(SndId), n)] = Player.MakeClip(n.Substring(4).ToLower(), length);
		}
		return clips;
	}

	// ---- level 1: Game

	public static void BuildGame()
	{
		// Must run before anything below reads s_Seed, s_Props, s_Boulder, s_Trucks, s_Endings,
		// s_CrashFX or s_PropVanish.
		MakePrefabs();

		// kept through level loads by their own scripts
		Add<SoundManager>(Obj("SoundManager", null)).clips = Clips();
		Add<ScoreMaster>(Obj("Score", null));

		Add<LocalizationLoader>(Obj("LocalizationLoader", null));
		Add<Splash>(Obj("Splash", null));
		Add<Options>(Obj("Options", null));

		// camera marks: the countdown shots in front of the bird, and the cut-scene's
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 2.5f, -5), typeof(Camera));
		cam.tag = "MainCamera";
		// Marks are bare root objects: only their transforms carry data, a world position and
		// Euler angles in degrees; countdown3 faces back at yaw 180, countdown2 and countdown1
		// look in from either side at 215 and 145.
		Mark("countdown3", new Vector3(0, 1, 3.5f), new Vector3(10, 180, 0));
		Mark("countdown2", new Vector3(2, 1.5f, 3), new Vector3(15, 215, 0));
		Mark("countdown1", new Vector3(-2, 1.5f, 3), new Vector3(15, 145, 0));
		Mark("CameraPos", new Vector3(3, 2.5f, 1), new Vector3(20, 240, 0));

		// the road, the ground beside it and the scenery
		GameObject road = Obj("Road", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider));
		// In FixedUpdate RoadCreator uses depth*2 as its segment length, so depth 1 makes the road
		// jump back every 2 units.
		RoadCreator rc = Add<RoadCreator>(road);
		rc.depth = 1;
		rc.curve = 1.5f;
		// The offroad lies 0.05 below the road and is tied to the road object through
		// RoadCreatorGO.
		GameObject ground = Obj("Offroad", null, new Vector3(0, -0.05f, 0), typeof(MeshFilter), typeof(MeshRenderer));
		OffroadCreator oc = Add<OffroadCreator>(ground);
		oc.RoadCreatorGO = road;
		oc.length = 30;
		oc.depth = 1;
		// Left scenery at x -9 on layer 1, right at x 10 on layer 2, staggered in z at 25 and 50.
		Scenery("SceneryLeft", new Vector3(-9, 0, 25), 1);
		Scenery("SceneryRight", new Vector3(10, 0, 50), 2);
		GameObject mountains = Obj("Mountains", null, new Vector3(0, 10, 200), typeof(MeshRenderer));
		BackgroundMover mover = Add<BackgroundMover>(mountains);
		mover.speed = new Vector3(0, 0, -0.05f);
		// The mountains start disabled; LoseGame.moveBackground enables every BackgroundMover once
		// the bird is caught, after which they drift along -z.
		mover.enabled = false;

		// the bird
		GameObject bird = Obj("Roadrunner", null, new Vector3(0, 0.5f, 0), typeof(MeshRenderer));
		bird.tag = "Player";
		// psm gets its coyote link further down, once the coyote exists.
		PlayerStateMaster psm = Add<PlayerStateMaster>(bird);
		psm.lerpTime = 0.1f;
		psm.turnFactor = 2;
		psm.minDistanceToTrap = 1;
		SpeedStats ss = Add<SpeedStats>(bird);
		// Normal speed runs 10..25, with a turbo ceiling of 35.
		ss.minSpeed = 10;
		ss.maxSpeed = 25;
		ss.speedIncrease = 0.4f;
		ss.speedDecrease = 0.4f;
		ss.focusTurn = 6;
		ss.focusSpeed = 0.5f;
		ss.animMaxSpeed = 1.5f;
		ss.turboMaxSpeed = 35;
		ss.turboSpeedMultiplier = 1;
		ss.minTurn = 5;
		// Anim takes name/length pairs, so this registers four clips: suddenStop 1.0, runMock 0.8,
		// mockery 1.2, net 1.0.
		Anim(bird, "suddenStop", 1.0f, "runMock", 0.8f, "mockery", 1.2f, "net", 1.0f);
		// The bird's box is solid (trigger false), unlike the props, the seed and the net.
		Box(bird, new Vector3(1, 1, 1), false);
		Obj("RoadRunnerLegsMesh", bird.transform, typeof(MeshRenderer));
		Obj("roadRunnerLegsLoop", bird.transform, typeof(MeshRenderer));
		Obj("RoadRunnerTongueMesh", bird.transform, new Vector3(0, 0.3f, 0.5f), typeof(MeshRenderer));
		Obj("Particle System", bird.transform, new Vector3(0, -0.4f, -0.5f), typeof(ParticleRenderer));

		// the coyote, its net and the net's trigger
		GameObject coyote = Obj("Coyote", null, new Vector3(0, 0.5f, -8), typeof(MeshRenderer));
		CoyoteStateMaster csm = Add<CoyoteStateMaster>(coyote);
		CoyoteStats cs = Add<CoyoteStats>(coyote);
		cs.chaseDistance = 8;
		// The five-entry arrays below line up index by index: entry 0 has a 35 s chase cooldown, 2
		// s approach and start distance 6, entry 4 has 6 s, 0.8 s and 4.
		cs.chaseCooldown = new float[] { 35, 8, 8, 6, 6 };
		cs.prepareAttackCooldown = 3;
		cs.prepareAttackSpeed = 1;
		cs.minDistanceToTrap = 1;
		cs.watchingRunnerCooldown = 1.5f;
		cs.approachTime = new float[] { 2, 1.5f, 1.2f, 1, 0.8f };
		cs.alignSpeed = new float[] { 0.6f, 0.5f, 0.4f, 0.3f, 0.25f };
		cs.startDistance = new float[] { 6, 5, 5, 4, 4 };
		cs.crashTimes = new float[] { 0, 1, 1, 2, 2 };
		cs.inputFactor = new float[] { 2, 2, 2, 2, 2 };
		CoyoteAnimTime cat = Add<CoyoteAnimTime>(coyote);
		cat.prepare = new float[] { 0.5f, 0.6f, 0.7f, 0.8f, 1 };
		cat.attack = new float[] { 1, 1.1f, 1.2f, 1.3f, 1.5f };
		cat.toIdle = new float[] { 1, 1, 1, 1, 1 };
		Anim(coyote, "attackPrepare", 1.0f, "attack", 0.8f, "attackToIdle", 0.5f, "crash", 1.0f, "stop", 0.6f, "attackGameOver", 1.0f);
		Box(coyote, new Vector3(2.5f, 1.5f, 1.2f), false);
		// The net trigger sits 1.9 ahead of the coyote as a 1.6x2x1.6 trigger box with a
		// TriggerHandler; net_jnt4 is a bare child transform with no components.
		GameObject net = Obj("FakeNet", coyote.transform, new Vector3(0, 0, 1.9f));
		Box(net, new Vector3(1.6f, 2, 1.6f), true);
		Add<TriggerHandler>(net);
		Obj("net_jnt4", coyote.transform, new Vector3(0, 0.8f, 1.2f));
		// Cross-linked only here, since each refers to the other and both must exist first.
		psm.coyote = coyote;
		csm.roadrunner = bird;

		// The camera follows the bird and takes the coyote as both its second and its cut-scene
		// target; endings and crashFX are prefab assets, not placed copies.
		Follow follow = Add<Follow>(cam);
		follow.cam = cam;
		follow.target = bird.transform;
		follow.secondaryTarget = coyote.transform;
		follow.cutSceneTarget = coyote.transform;
		follow.distance = 4;
		follow.height = 2;
		follow.chaseDistance = 5;
		follow.chaseHeight = 2.5f;
		follow.transitionSpeed = 0.3f;
		follow.backToRoadTime = 0.05f;
		follow.crashTime = 1.5f;
		follow.waveSpeed = 1;
		follow.endings = s_Endings;
		follow.crashFX = s_CrashFX;

		// spawners, with their templates below them out of sight
		GameObject items = Obj("ItemManager", null, new Vector3(0, -100, 0));
		// Both managers sit at y -100, and Place puts each template at that manager's origin.
		ItemManager im = Add<ItemManager>(items);
		im.ItemRandomOffset = 1;
		im.ItemBasePosScale = 0.5f;
		// The seed and the three props are placed as child copies, while the boulder and the
		// trucks go in as prefab arrays.
		Place(s_Seed, items.transform);
		GameObject props = Obj("PropManager", null, new Vector3(0, -100, 0));
		PropManager pm = Add<PropManager>(props);
		pm.FirstAmmountOfSegmentsToStart = 100;
		pm.DecrementAmmountBy = 10;
		pm.MinValueAllowed = 40;
		pm.LeftGuideForSpawns = -1.5f;
		pm.RightGuideForSpawns = 1.5f;
		pm.truckDelay = 1;
		foreach (GameObject prop in s_Props)
			Place(prop, props.transform);
		pm.PropsToUseToHitThePlayer = new GameObject[] { s_Boulder };
		pm.propsToUseInEnding = s_Trucks;
		// The pool holds only the vanish cloud; the crash cloud goes to Follow instead.
		Add<FXManager>(Obj("FXManager", null))._pool = new GameObject[] { s_PropVanish };

		BuildGameGui();
	}

	static void BuildGameGui()
	{
		// Every group below hangs off this root, sized for a 688x375 canvas.
		GuiRoot root = Get<GuiRoot>(GuiRootObject());
		GuiObject.HorizontalPosition right = GuiObject.HorizontalPosition.Right;
		GuiObject.VerticalPosition top = GuiObject.VerticalPosition.Top, bottom = GuiObject.VerticalPosition.Bottom;

		// main menu: the play button, then the how-to-play pages
		GuiGroup menu = Group("MainMenu", root, 0, 0, 688, 375, 0);
		// The top groups use Fade(false); only the how-to-play pages use the reversed fade.
		Fade(menu, false);
		MainMenuManager mm = Add<MainMenuManager>(menu.gameObject);
		GuiGroup title = Group("GroupMainMenu", menu, 0, 0, 688, 375, 1);
		Fade(title, false);
		Pic("MenuBackground", title, 0, 0, 688, 375, 10, "menu_background");
		// Button and label share the centred rect (0,80,160,60); playOverPos is 4 pixels above
		// playOutPos, and the label's over rotation is -5.
		GuiTexture play = Center(Pic("PlayButton", title, 0, 80, 160, 60, 1, "play_normal"));
		play.MouseEnabled = true;
		mm.GroupMainMenu = title.gameObject;
		mm.PlayButton = play.gameObject;
		mm.playTexture = play;
		mm.PlayNormal = play.texture;
		mm.PlayOver = Tex("play_over", 160, 60);
		mm.playText = Center(Label("PlayText", title, 0, 80, 160, 60, 0, StringConsts.STR_PLAY, ""));
		mm.playOutPos = new Vector2(0, 80);
		mm.playOverPos = new Vector2(0, 76);
		mm.playTextOverRotation = -5;

		GuiGroup how = Group("GroupHowToPlay", menu, 0, 0, 688, 375, 0);
		Fade(how, false);
		mm.GroupHowToPlay = how.gameObject;
		Pic("HowToPlayBackground", how, 0, 0, 688, 375, 10, "howtoplay_background");
		mm.TutorialPages = new GameObject[4];
		for (int p = 0; p < 4; p++)
		{
			GuiGroup page = Group("Page" + (p + 1), how, 0, 0, 688, 375, 5);
			Fade(page, true);
			mm.TutorialPages[p] = page.gameObject;
		}
		// The pages' transforms go in a Component array because Label takes a Component parent.
		Component[] pages = { mm.TutorialPages[0].transform, mm.TutorialPages[1].transform, mm.TutorialPages[2].transform, mm.TutorialPages[3].transform };
		Label("Title", pages[0], 40, 30, 608, 40, 0, StringConsts.STR_TUTORIAL_PAGE1_TITLE, "");
		Label("Text", pages[0], 40, 90, 608, 180, 0, StringConsts.STR_TUTORIAL_PAGE1_TEXT, "");
		Label("Title", pages[1], 40, 30, 608, 40, 0, StringConsts.STR_TUTORIAL_PAGE2_TITLE, "");
		Label("Text", pages[1], 40, 90, 608, 180, 0, StringConsts.STR_TUTORIAL_PAGE2_TEXT, "");
		Label("Title", pages[2], 40, 30, 608, 40, 0, StringConsts.STR_TUTORIAL_PAGE3_TITLE, "");
		Label("Text", pages[2], 40, 90, 608, 180, 0, StringConsts.STR_TUTORIAL_PAGE3_TEXT, "");
		Label("Title", pages[3], 40, 30, 608, 40, 0, StringConsts.STR_TUTORIAL_PAGE4_TITLE, "");
		// Page 4 has two columns: four text rows at x 40, y 80/110/140/170, and three detail rows
		// at x 320, y 110/140/170; ids are picked by offset, so TEXT1..4 and DETAIL1..3 must be
		// consecutive in StringConsts.
		for (int i = 0; i < 4; i++)
			Label("Text" + (i + 1), pages[3], 40, 80 + 30 * i, 260, 30, 0, StringConsts.STR_TUTORIAL_PAGE4_TEXT1 + i, "");
		for (int i = 0; i < 3; i++)
			Label("Detail" + (i + 1), pages[3], 320, 110 + 30 * i, 328, 30, 0, StringConsts.STR_TUTORIAL_PAGE4_DETAIL1 + i, "");
		// Right/bottom alignment with offsets of -20 on both axes.
		GuiTexture next = Align(Pic("NextButton", how, -20, -20, 120, 40, 1, "next_normal"), right, bottom);
		next.MouseEnabled = true;
		mm.TutorialButtonNext = next.gameObject;
		mm.NextNormal = next.texture;
		mm.NextRollOver = Tex("next_over", 120, 40);
		// Two labels with the same text share the button's rect; only NextNormal starts visible.
		mm.nextNormal = Align(Label("NextNormal", how, -20, -20, 120, 40, 0, StringConsts.STR_TUTORIAL_NEXT, ""), right, bottom);
		mm.nextOver = Align(Label("NextOver", how, -20, -20, 120, 40, 0, StringConsts.STR_TUTORIAL_NEXT, ""), right, bottom);
		mm.nextOver.visible = false;

		// HUD: score, multiplier, seed-o-meter, radar and the focus and turbo signs
		GuiGroup hud = Group("HUD", root, 0, 0, 688, 375, 5);
		Fade(hud, false);
		HUDManager hm = Add<HUDManager>(hud.gameObject);
		// NOT_DEF labels get no string component, so the score and multiplier start with the
		// literal text 0 and 1.
		hm.ScoreLabel = Label("ScoreLabel", hud, 10, 10, 200, 30, 0, StringConsts.NOT_DEF, "0").gameObject;
		GuiGroup mult = Group("MultiplierGroup", hud, 10, 40, 80, 30, 0);
		Zoom(mult);
		hm.MultiplierGroup = mult.gameObject;
		Label("MultiplierSign", mult, 0, 0, 20, 30, 0, StringConsts.NOT_DEF, "x");
		hm.MultiplierLabel = Label("MultiplierLabel", mult, 20, 0, 60, 30, 0, StringConsts.NOT_DEF, "1").gameObject;
		Align(Pic("SeedOMeterFrame", hud, -10, 60, 40, 200, 1, "seedometer_frame"), right, top);
		// The fill texture and the mask rect both span the frame's full 40x200.
		GuiMaskedTexture mask = Align(Gui<GuiMaskedTexture>("SeedOMeterMask", hud, -10, 60, 40, 200, 0), right, top);
		mask.texture = Tex("seedometer_fill", 40, 200);
		mask.maskRect = new Rect(0, 0, 40, 200);
		hm.SeedOMeterMask = mask.gameObject;
		// Three pictures on one rect, all visible as built, kept in the order far, near, close.
		hm.RadarStatus = new GameObject[] {
			Align(Pic("RadarFar", hud, 0, 10, 120, 40, 0, "radar_far"), GuiObject.HorizontalPosition.Center, top).gameObject,
			Align(Pic("RadarNear", hud, 0, 10, 120, 40, 0, "radar_near"), GuiObject.HorizontalPosition.Center, top).gameObject,
			Align(Pic("RadarClose", hud, 0, 10, 120, 40, 0, "radar_close"), GuiObject.HorizontalPosition.Center, top).gameObject };
		// Zoom returns the AnimInOut, not the GuiTexture, so focusMark and turboMark hold the
		// animators.
		hm.focusMark = Zoom(Center(Pic("FocusSign", hud, 0, -60, 200, 60, 0, "sign_focus")));
		hm.turboMark = Zoom(Center(Pic("TurboSign", hud, 0, -60, 200, 60, 0, "sign_turbo")));
		hm.delayTime = 1;

		// pause menu, with its are-you-sure box on top
		GuiGroup igm = Group("IGM", root, 0, 0, 688, 375, 1);
		Fade(igm, false);
		IGMManager ig = Add<IGMManager>(igm.gameObject);
		Pic("IGMBackground", igm, 0, 0, 688, 375, 10, "igm_background");
		for (int i = 0; i < 3; i++)
			Label("Tip" + (i + 1), igm, 100, 40 + 30 * i, 488, 30, 5, StringConsts.STR_IGM_TIP1 + i, "");
		// Button returns {region, normal label, over label} in that order.
		ig.RestartGO = Button("Restart", igm, 244, 160, 200, 40, StringConsts.STR_IGM_RESTART);
		ig.BackToGameGO = Button("BackToGame", igm, 244, 210, 200, 40, StringConsts.STR_IGM_BACKTOGAME);
		ig.SoundOnIcons = new Texture2D[] { Tex("sound_on", 60, 60), Tex("sound_on_over", 60, 60) };
		ig.SoundOffIcons = new Texture2D[] { Tex("sound_off", 60, 60), Tex("sound_off_over", 60, 60) };
		ig.SoundIcon = Region("SoundIcon", igm, 618, 10, 60, 60, "sound_on").gameObject;
		// The confirmation box sits centred over the pause screen: (688-300)/2 = 194 across and
		// (375-160)/2 = 107.5 down, placed at 110; its depth -10 is the lowest in the pause menu.
		GuiGroup sure = Group("AreYouSure", igm, 194, 110, 300, 160, -10);
		ig.AreYouSure = sure.gameObject;
		Pic("AreYouSureBackground", sure, 0, 0, 300, 160, 10, "areyousure_background");
		Label("AreYouSureText", sure, 10, 20, 280, 40, 5, StringConsts.STR_IGM_AREYOUSURE, "");
		ig.SureOK = Button("OK", sure, 20, 100, 120, 40, StringConsts.STR_IGM_OK);
		ig.SureCancel = Button("Cancel", sure, 160, 100, 120, 40, StringConsts.STR_IGM_CANCEL);

		// messages: countdown 3-2-1-GO and the coyote's level-up sign with its number
		GuiGroup msg = Group("Messages", root, 0, 0, 688, 375, -5);
		MessagesManager mg = Add<MessagesManager>(msg.gameObject);
		string[] counts = { "3", "2", "1", "go" };
		mg.CountDownGO = new GameObject[4];
		for (int i = 0; i < 4; i++)
			mg.CountDownGO[i] = Zoom(Center(Pic("Countdown" + counts[i], msg, 0, 0, 200, 200, 0, "countdown_" + counts[i]))).gameObject;
		mg.LevelUpGO = Zoom(Center(Pic("LevelUp", msg, 0, -60, 300, 80, 0, "level_up"))).gameObject;
		mg.numbers = new Texture2D[10];
		// Ten digit textures, number_0 to number_9, index matching digit.
		for (int i = 0; i < 10; i++)
			mg.numbers[i] = Tex("number_" + i, 60, 80);
		// The left and right slots flank the centred one at x -30 and 30, and all three start on
		// number_0.
		mg.leftDigit = Zoom(Center(Pic("LevelLeftDigit", msg, -30, 30, 60, 80, 0, "number_0"))).gameObject;
		mg.onlyDigit = Zoom(Center(Pic("LevelOnlyDigit", msg, 0, 30, 60, 80, 0, "number_0"))).gameObject;
		mg.riteDigit = Zoom(Center(Pic("LevelRiteDigit", msg, 30, 30, 60, 80, 0, "number_0"))).gameObject;

		GuiManager gm = Add<GuiManager>(Obj("GuiManager", null));
		// Only the main menu, HUD and pause groups are handed over; the messages group is not
		// among them.
		gm.MainMenu = menu.gameObject;
		gm.HUD = hud.gameObject;
		gm.IGM = igm.gameObject;
	}
}
