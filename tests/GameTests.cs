/*
 * Drives the whole game through Player, which registers level builders, loads a level, steps
 * frames and records in Player.Drawn each item GUI drew with its rect, text and texture name. Each
 * test calls Game first. Game points the data path at the repository's Deploy folder, registers
 * the three levels and clears static flags left by earlier tests. The test then runs frames with
 * Until until a state or a drawn item appears. Private and static fields are read and written
 * through reflection by Get and Set, and the bird and coyote are checked by the type of their
 * current state object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static StringConsts;
using Object = UnityEngine.Object;

// Boot, menu, countdown, seeds, props and the pause menu through the example's levels, checked on what GUI draws.
public class GameTests : EngineTest
{
	/// <summary>
	/// Static fields are reached by passing null as the object; a misspelt field name makes
	/// GetField return null, so Get or Set throws NullReferenceException.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	static object Get(Type t, object o, string f) => t.GetField(f, All).GetValue(o);
	static void Set(Type t, object o, string f, object v) => t.GetField(f, All).SetValue(o, v);

	// The example's levels, Deploy folder and page, the strings to be read again; the Game level loaded.
	static void Game(bool replay, bool load = true)
	{
		// Walks up from the test binary's folder until a parent holds Deploy; at the file system
		// root GetDirectoryName returns null and Path.Combine throws, so a tree without Deploy
		// fails here.
		string repoDir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(repoDir, "Deploy")))
			repoDir = Path.GetDirectoryName(repoDir);
		Player.DataPath = Path.Combine(repoDir, "Deploy");
		Player.SrcValue = "http://localhost/game.html?language=strings-en.xml";
		Player.RegisterLevel((int)Scenes.List.Intro, Levels.BuildIntro);
		Player.RegisterLevel((int)Scenes.List.Game, Levels.BuildGame);
		Player.RegisterLevel((int)Scenes.List.Score, Levels.BuildScore);
		// The loader keeps this flag in a static field that outlives a test, so it is cleared for
		// the strings to be fetched again; StringsIn then waits for it.
		Set(typeof(LocalizationLoader), null, "m_StringsLoaded", false);
		// With true the tests skip the menu and tutorial and go straight to the countdown, as the
		// replay tests show; the menu test passes false.
		Splash.splashOnce = replay;
		// The pause test mutes, so the volume is put back to full for the next test.
		SoundManager.MasterVolume = 1;
		// The boot test passes false and lets the Intro level's preloader load the Game level
		// itself.
		if (load)
			Player.LoadLevel((int)Scenes.List.Game);
	}

	/// <summary>
	/// done is checked before every frame, so nothing runs when it already holds; if it still fails
	/// after frames frames, the assert fails the test.
	/// </summary>
	static void Until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++)
			Player.RunFrame();
		Assert.True(done());
	}

	/// <summary>
	/// The 2 ms sleep on each check gives the strings load wall-clock time, for up to 300 frames.
	/// </summary>
	static void StringsIn() => Until(() => { Thread.Sleep(2); return LocalizationLoader.AreStringsLoaded(); }, 300);
	/// <summary>
	/// One frame runs after the press so the game reads the key.
	/// </summary>
	static void Key(KeyCode k) { Player.PressKey(k); Player.RunFrame(); }
	// drawn with a size (hidden or shrunk widgets are drawn with none)
	static Player.DrawnItem Shown(string s) => Player.Drawn.FirstOrDefault(d => (d.text == s || d.texture == s) && d.rect.width > 0);
	/// <summary>
	/// Matches the localized text of the constant, so it finds the widget only once the strings are
	/// in.
	/// </summary>
	static Player.DrawnItem Shown(StringConsts s) => Shown(Strings.Get(s));
	// a frame first: a group shown by the last click is drawn in place from the next frame on
	static void ClickOn(StringConsts s) { Player.RunFrame(); Rect r = Shown(s).rect; Click(r.center.x, r.center.y); }
	/// <summary>
	/// The tests take index 0 as the music channel: its clip is splash_background on the menu and
	/// game_background in play.
	/// </summary>
	static AudioSource[] Channels() => GameObject.Find("SoundManager").GetComponents(typeof(AudioSource)).Cast<AudioSource>().ToArray();
	static BaseState Bird() => PlayerStateMaster.instance.currentState;
	/// <summary>
	/// The coyote's state is a non-public field, read through reflection.
	/// </summary>
	static object Coyote() => Get(typeof(CoyoteStateMaster), CoyoteStateMaster.instance, "currentState");
	static Vector3 BirdAt() => PlayerStateMaster.instance.transform.position;
	static IEnumerable<Item> Items() => Object.FindObjectsOfType(typeof(Item)).Cast<Item>();
	/// <summary>
	/// GameObject.Find returns null for a missing name, so this throws rather than returning null.
	/// </summary>
	static T Find<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));

	// n seeds on the bird, picked up in the next frame; other seeds gone first.
	static void Seeds(int n)
	{
		// Clearing first means only the n new seeds can be picked up; Seeds(0) just clears and
		// runs a frame.
		foreach (Item it in Items())
			Object.Destroy(it.gameObject);
		// SetActiveRecursively turns on each clone and its children, whatever state the template
		// under ItemManager is in.
		GameObject seed = GameObject.Find("ItemManager").transform.Find("Seed").gameObject;
		for (int i = 0; i < n; i++)
			((GameObject)Object.Instantiate(seed, BirdAt(), Quaternion.identity)).SetActiveRecursively(true);
		Player.RunFrame();
	}

	[Fact]
	public void BootDrawsTheProgressBarAndLoadsTheGameLevelOnceStreamed()
	{
		Player.RegisterLevel((int)Scenes.List.Intro, Levels.BuildIntro);
		Player.LoadLevel((int)Scenes.List.Intro);
		// Before Game sets the data path and levels, two frames draw the preloader background but
		// no bar.
		Player.RunFrames(2);
		Assert.True(Application.loadedLevel == (int)Scenes.List.Intro && Shown("preloader_background") != null && Shown("preloader_bar") == null);
		// Once Game has set the path and registered the levels, one frame draws the full 400 pixel
		// bar and swaps Intro for the Game level, with its Intro and Preloader objects gone; the
		// next frame draws the menu.
		Game(false, false);
		Player.RunFrame();
		Assert.Equal(new Rect(144, 320, 400, 20), Shown("preloader_bar").rect);
		Assert.True(Application.loadedLevel == (int)Scenes.List.Game && !GameObject.Find("Intro") && !GameObject.Find("Preloader"));
		Player.RunFrame();
		Assert.NotNull(Shown("menu_background"));
		NoErrors();
	}

	[Fact]
	public void MenuPlayThenHowToPlayByNextOrSpaceStartsTheRoundAndAReplaySkipsIt()
	{
		Game(false);
		StringsIn();
		// The menu plays splash_background on the music channel.
		Assert.Equal("splash_background", Channels()[0].clip.name);
		Rect play = Shown("play_normal").rect;
		// Hovering for two frames swaps Play to its over image without starting the tutorial.
		Player.SetMouse(play.center.x, play.center.y);
		Player.RunFrames(2);
		Assert.True(Shown("play_over") != null && Shown(STR_TUTORIAL_PAGE1_TITLE) == null);
		Click(play.center.x, play.center.y);
		Player.RunFrames(5);
		Assert.NotNull(Shown(STR_TUTORIAL_PAGE1_TITLE));
		// Page one is left by clicking Next and pages two to four by Space; the bird stays
		// Inactive on each page.
		ClickOn(STR_TUTORIAL_NEXT);
		foreach (StringConsts page in new[] { STR_TUTORIAL_PAGE2_TITLE, STR_TUTORIAL_PAGE3_TITLE, STR_TUTORIAL_PAGE4_TITLE })
		{
			Player.RunFrames(5);
			Assert.NotNull(Shown(page));
			Assert.IsType<Inactive>(Bird());
			Key(KeyCode.Space);
		}
		Player.RunFrames(20);
		AudioSource music = Channels()[0];
		// The first pass checks the round started from the tutorial; ResetGame then starts a
		// replay, and the second pass checks it goes straight to the countdown with options on,
		// the meter up and the game music playing.
		foreach (bool replay in new[] { false, true })
		{
			Assert.True(Bird() is Countdown && Options.optionsEnabled && Shown("seedometer_frame") != null && Shown("menu_background") == null);
			Assert.True(Channels()[0].isPlaying && Channels()[0].clip.name == "game_background");
			GameMaster.ResetGame();
			Player.RunFrames(3);
		}
		// The music source taken before the reset compares false as a destroyed Unity object, so
		// the reset replaced it.
		Assert.False(music);
		NoErrors();
	}

	[Fact]
	public void CountdownThreeTwoOneGoFromItsCameraMarksThenBothRunnersStart()
	{
		Game(true);
		Transform cam = Camera.main.transform;
		Transform[] marks = new[] { "countdown3", "countdown2", "countdown1" }.Select(n => GameObject.Find(n).transform).ToArray();
		List<string> shots = new List<string>(), signs = new List<string>();
		// Runs until the bird is Idle, at most 400 frames, noting each countdown mark the camera
		// sits exactly on (a mark only once in a row) and each countdown sign the first time it is
		// drawn with a size.
		for (int i = 0; i < 400 && !(Bird() is Idle); i++)
		{
			Player.RunFrame();
			foreach (Transform m in marks)
				if (cam.position == m.position && cam.rotation == m.rotation && shots.LastOrDefault() != m.name)
					shots.Add(m.name);
			foreach (Player.DrawnItem d in Player.Drawn)
				if (d.rect.width > 0 && d.texture?.StartsWith("countdown_") == true && !signs.Contains(d.texture))
					signs.Add(d.texture);
			// While the bird counts down, the coyote must count down too.
			if (Bird() is Countdown)
				Assert.IsType<Countdown>(Coyote());
		}
		Assert.Equal(marks.Select(m => m.name), shots);
		Assert.Equal(new[] { "countdown_3", "countdown_2", "countdown_1", "countdown_go" }, signs);
		// After go the bird is Idle at forward speed 10, the coyote chases and the camera is
		// behind the bird.
		Assert.True(Bird() is Idle && Coyote() is Chase && cam.position.z < BirdAt().z && PlayerStateMaster.movement.z == 10);
		NoErrors();
	}

	[Fact]
	public void SeedsSpawnAlongTheRoadFillTheMeterWithSignsAndOverflowTurboAndFocusSpendThem()
	{
		Game(true);
		Player.RunFrame();
		RoadCreator road = Find<RoadCreator>("Road");
		int spawned = 0;
		// On each segment change, counts the items 5 units short of the new last road position and
		// within its half width hw, which are the seeds laid along that segment.
		road.SegmentChangeEvent += (s, hw, t, side) =>
		{
			Vector3 last = road.GetLastPosition();
			spawned += Items().Count(it => it.transform.position.z == last.z - 5 && Mathf.Abs(it.transform.position.x - last.x) <= hw);
		};
		Until(() => Bird() is Idle, 400);
		Assert.True(spawned > 5);

		// the meter: 2 pixels a seed, a sign on reaching yellow and green, a bonus once full
		Set(typeof(Item), null, "itemChain", 0);
		foreach (int seeds in new[] { 33, 66 })
		{
			// The picked seed adds one: at 33 the fill is 2 × 34 = 68 pixels tall from y 192, at
			// 66 it is 134 tall from y 126, its bottom staying at 260.
			Item.seedAmount = seeds;
			Seeds(1);
			Assert.Equal(new Rect(638, 258 - 2 * seeds, 40, 2 + 2 * seeds), Shown("seedometer_fill").rect);
			Player.RunFrames(3);
			Assert.NotNull(Shown(seeds == 33 ? "sign_focus" : "sign_turbo"));
		}
		// 99 plus one fills the meter; the next seed overflows and adds 51 to the score.
		Item.seedAmount = 99;
		Seeds(1);
		float score = ScoreMaster.instance.score;
		Seeds(1);
		Assert.Equal(score + 51, ScoreMaster.instance.score, 3);

		// Turbo spends 0.1 a frame on green only; Focus 0.05 on yellow or green, not on red
		Seeds(0);
		Player.SetAxis("Vertical", 1);
		Player.RunFrames(40);
		// Each row is seeds set, axis held, seeds left after 10 frames, forward speed. Turbo from
		// 100 spends 10 × 0.1 = 1 and runs at 35. Focus from 50 spends 10 × 0.05 = 0.5 and slows
		// to 6. Turbo on yellow, Focus on red or nothing held leave the seeds and keep 25.
		foreach (var (seeds, axis, left, speed) in new[] { (100f, "Turbo1", 99f, 35f), (50f, "Turbo1", 50f, 25f), (20f, "Focus", 20f, 25f), (50f, "Focus", 49.5f, 6f), (50f, "", 50f, 25f) })
		{
			Item.seedAmount = seeds;
			HUDManager.SetSeedOMeter(seeds);
			Player.SetAxis("Turbo1", axis == "Turbo1" ? 1 : 0);
			Player.SetAxis("Focus", axis == "Focus" ? 1 : 0);
			Player.RunFrames(10);
			Assert.Equal(left, Item.seedAmount, 3);
			Assert.Equal(speed, PlayerStateMaster.movement.z, 3);
		}
		NoErrors();
	}

	[Fact]
	public void PropsSpawnInTheirModesHaltTheBirdAndCrashTheCoyoteWhichLevelsUp()
	{
		Game(true);
		PropManager pm = Find<PropManager>("PropManager");
		// All three are set to 2 so both prop modes appear within a few segments.
		pm.FirstAmmountOfSegmentsToStart = pm.MinValueAllowed = pm.SegmentsToSwitchBetweenModes = 2;
		CoyoteStats cs = Find<CoyoteStats>("Coyote");
		// Short chase cooldowns get the coyote to its tailgate state soon in the crash loop below.
		cs.chaseCooldown = new float[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };
		cs.prepareAttackCooldown = 1000;
		Player.RunFrame();
		RoadCreator road = Find<RoadCreator>("Road");
		List<int> modes = new List<int>();
		road.SegmentChangeEvent += (s, hw, t, side) =>
		{
			// m_Count and m_Mode are private; the handler returns when no prop was added on this
			// segment, and otherwise checks the newest one, named Prop with the count less one.
			int n = (int)Get(typeof(PropManager), pm, "m_Count"), mode = (int)Get(typeof(PropManager), pm, "m_Mode");
			if (modes.Count == n) return;
			float dx = GameObject.Find("Prop" + (n - 1)).transform.position.x - road.GetLastPosition().x;
			// Mode 0 puts the prop 1.5 to one side of the road's end; mode 1 follows a sine of the
			// seconds since load read as degrees, so at 90 s it sits at +1.55.
			Assert.Equal(mode == 0 ? 1.5f * Mathf.Sign(dx) : Mathf.Sin(Time.timeSinceLevelLoad * Mathf.Deg2Rad) * 1.55f, dx, 3);
			modes.Add(mode);
		};
		Until(() => modes.Count >= 6 && Bird() is Idle, 400);
		Assert.True(modes.Contains(0) && modes.Contains(1));
		// A goal no segment count reaches stops new props, and the queued ones are moved 500 ahead
		// so only the props placed below are hit.
		Set(typeof(PropManager), pm, "m_SegmentGoal", 99999);
		foreach (Prop p in (Queue)Get(typeof(PropManager), null, "s_List"))
			p.transform.position += new Vector3(0, 0, 500);

		// the bird runs into one: halt, the prop gone, the vanish effect there, the chain-broken sound after
		// (penalty, multiplier and chain reset: ScoreSoundTests)
		Prop hit = PropManager.GetCrashedProp();
		hit.transform.position = BirdAt();
		Until(() => Bird() is Stop, 5);
		// !hit is true once Unity has destroyed the prop.
		Assert.True(PlayerStateMaster.movement.z == 0 && !hit);
		Assert.Equal(BirdAt(), GameObject.Find("PropVanish(Clone)").transform.position);
		Until(() => Bird() is Idle, 60);
		Assert.Contains(Channels(), a => a.clip.name == "chain_broken" && a.isPlaying);

		// the coyote runs into three: it levels up on the first and the third, with the message
		foreach (int level in new[] { 1, 1, 2 })
		{
			// timesCrashed before each crash is 0, then 1, then 1, so up is true for the first and
			// third crash and false for the second.
			bool up = level != CoyoteStateMaster.instance.timesCrashed;
			Until(() => Coyote() is Tailgate, 200);
			hit = PropManager.GetCrashedProp();
			hit.transform.position = CoyoteStateMaster.instance.transform.position;
			Until(() => Coyote() is Crash, 5);
			hit.transform.position = new Vector3(0, 0, -30); // gone next frame
			Assert.Equal(level, CoyoteStateMaster.instance.timesCrashed);
			Until(() => Coyote() is Chase, 200);
			Player.RunFrames(15);
			// The sign pairs level_up with the number one above the crash count.
			Assert.Equal(up, Shown("level_up") != null && Shown("number_" + (level + 1)) != null);
			// Waiting for the sign to go keeps the next pass from seeing this one.
			Until(() => Shown("level_up") == null, 200);
		}
		NoErrors();
	}

	[Fact]
	public void PauseStopsTimeAndSoundMutesRestartsThroughAreYouSure()
	{
		Game(true);
		StringsIn();
		Until(() => Bird() is Idle, 400);
		AudioSource music = Channels()[0];
		// M toggles: the first press mutes and stops the music, the second restores both.
		foreach (bool on in new[] { false, true })
		{
			Key(KeyCode.M);
			Assert.Equal(on, SoundManager.MasterVolume == 1 && music.isPlaying);
		}

		// paused: time, the runners and the sound stand still; the menu is shown
		Player.PressButton("Pause");
		Player.RunFrame();
		// Time and score are taken a frame after the press, once the pause holds.
		float time = Time.time, score = ScoreMaster.instance.score;
		Player.RunFrames(20);
		Assert.True(Options.OnPause && Time.timeScale == 0 && Time.time == time && ScoreMaster.instance.score == score);
		Assert.DoesNotContain(Channels(), a => a.isPlaying);
		Assert.True(Shown("igm_background") != null && Shown("seedometer_frame") == null);

		// M and the sound icon each mute and unmute; the music waits for the game
		Key(KeyCode.M);
		Assert.True(SoundManager.MasterVolume == 0 && Shown("sound_off") != null);
		// The sound icon is the first drawn texture starting sound_; under the mouse after the
		// click it shows its over image, on after the first click and off after the second.
		foreach (string icon in new[] { "sound_on_over", "sound_off_over" })
		{
			Rect r = Player.Drawn.First(d => d.texture?.StartsWith("sound_") == true).rect;
			Click(r.center.x, r.center.y);
			Assert.True(Shown(icon) != null && SoundManager.MasterVolume == (icon == "sound_on_over" ? 1 : 0));
		}
		// Unmuting while paused leaves the music stopped until play resumes.
		Key(KeyCode.M);
		Assert.True(SoundManager.MasterVolume == 1 && !music.isPlaying);

		// Restart asks; Cancel closes the box; back to the game
		ClickOn(STR_IGM_RESTART);
		Assert.NotNull(Shown(STR_IGM_AREYOUSURE));
		ClickOn(STR_IGM_CANCEL);
		// One more frame lets the closed box stop being drawn.
		Player.RunFrame();
		Assert.Null(Shown(STR_IGM_AREYOUSURE));
		ClickOn(STR_IGM_BACKTOGAME);
		Player.RunFrames(20);
		Assert.True(!Options.OnPause && Time.timeScale == 1 && Time.time > time && music.isPlaying);
		Assert.True(Shown("seedometer_frame") != null && Shown("igm_background") == null);

		// Restart, OK: the round starts again, unpaused, straight into the countdown
		GameObject bird = PlayerStateMaster.instance.gameObject;
		Player.PressButton("Pause");
		Player.RunFrames(20);
		ClickOn(STR_IGM_RESTART);
		ClickOn(STR_IGM_OK);
		Player.RunFrames(5);
		Assert.True(!bird && !Options.OnPause && Time.timeScale == 1 && Shown("igm_background") == null);
		Assert.IsType<Countdown>(Bird());
		NoErrors();
	}
}
