/*
 * Plays the Game level through the test Player and follows the coyote's states: Chase, Tailgate,
 * StayBehind, Brake, Attack and LoseCutScene. StartRound loads the level with the coyote's waits
 * set from its arguments and runs frames until the bird is Idle. Tests then steer with axes, seed
 * amounts and moved props, and step frames until the coyote's state reaches the expected type. The
 * static cs holds the round's CoyoteStats, so tests can change distances during a round.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The coyote through the Game level.
public class CoyoteTests : EngineTest
{
	static CoyoteStats cs;

	// A replay of the Game level run until the bird runs; the coyote's waits made short.
	static void StartRound(float chase, float prepare, int firstProp = 100)
	{
		Splash.splashOnce = true;
		Player.SrcValue = "http://localhost/game.html?language=strings-en.xml&backEndURL=http://127.0.0.1:1/";
		Player.RegisterLevel((int)Scenes.List.Intro, Levels.BuildIntro);
		Player.RegisterLevel((int)Scenes.List.Game, Levels.BuildGame);
		Player.RegisterLevel((int)Scenes.List.Score, Levels.BuildScore);
		Player.LoadLevel((int)Scenes.List.Game);
		cs = (CoyoteStats)GameObject.Find("Coyote").GetComponent(typeof(CoyoteStats));
		cs.chaseCooldown[0] = chase;
		cs.prepareAttackCooldown = prepare;
		PropManager pm = (PropManager)GameObject.Find("PropManager").GetComponent(typeof(PropManager));
		pm.FirstAmmountOfSegmentsToStart = firstProp;
		pm.MinValueAllowed = 5;
		for (int i = 0; i < 400 && !(PlayerStateMaster.instance.currentState is Idle); i++)
			Player.RunFrame();
		Assert.IsType<Idle>(PlayerStateMaster.instance.currentState);
	}

	static BaseState Coyote()
	{
		// currentState is non-public on CoyoteStateMaster, so it is read by reflection from the
		// singleton.
		return (BaseState)typeof(CoyoteStateMaster).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CoyoteStateMaster.instance);
	}

	static bool Radar(string name)
	{
		return Player.Drawn.Exists(d => d.texture == "radar_" + name);
	}

	// Runs frames until the coyote's state is T, at most n.
	static int Until<T>(int n)
	{
		int i = 0;
		for (; i < n && !(Coyote() is T); i++)
			Player.RunFrame();
		Assert.IsType<T>(Coyote());
		return i;
	}

	[Fact]
	public void ChaseTailgateAttackCatchCutSceneTruckEndingThenScore()
	{
		StartRound(1, 0.5f);
		Assert.IsType<Chase>(Coyote());
		Player.RunFrame();
		Assert.True(Radar("far"));
		Until<Tailgate>(60);
		Player.RunFrame();
		Assert.True(Radar("near"));
		for (int i = 0; i < 100 && !Radar("close"); i++)
			Player.RunFrame();
		Assert.True(Radar("close"));
		Until<Attack>(200);
		Assert.True(GameObject.Find("FakeNet"));
		Until<LoseCutScene>(60);
		Assert.IsType<LoseGame>(PlayerStateMaster.instance.currentState);
		Transform bird = PlayerStateMaster.instance.transform;
		Player.RunFrame();
		// After the catch, the bird sits exactly at the net joint net_jnt4.
		Assert.Equal(GameObject.Find("net_jnt4").transform.position, bird.position);
		Assert.True(((BackgroundMover)GameObject.Find("Mountains").GetComponent(typeof(BackgroundMover))).enabled);
		// the truck sent down the road hits the coyote; the camera then puts up the ending
		for (int i = 0; i < 400 && GameObject.Find("ending") == null; i++)
			Player.RunFrame();
		Assert.True(GameObject.Find("ending"));
		Player.RunFrame();
		// The ending fills the screen in the Game level; after the Score level loads, it is drawn
		// again 688 wide.
		Assert.Contains(Player.Drawn, d => d.kind == "DrawTexture" && d.texture.StartsWith("ending_") && d.rect == new Rect(0, 0, Screen.width, Screen.height));
		for (int i = 0; i < 200 && Application.loadedLevel != (int)Scenes.List.Score; i++)
			Player.RunFrame();
		Assert.Equal((int)Scenes.List.Score, Application.loadedLevel);
		Player.RunFrame();
		Assert.Contains(Player.Drawn, d => d.texture.StartsWith("ending_") && d.rect.width == 688);
		NoErrors();
	}

	static void Seeds(float v)
	{
		Item.seedAmount = v;
		HUDManager.SetSeedOMeter(v);
	}

	static float Gap()
	{
		// Positive while the bird is ahead of the coyote along z.
		return PlayerStateMaster.instance.transform.position.z - CoyoteStateMaster.instance.transform.position.z;
	}

	[Fact]
	public void TurboLeavesTheCoyoteBehindOnlyWhenTailgatingWithGreenSeedsUntilTheyRunOut()
	{
		StartRound(1, 100);
		Player.SetAxis("Vertical", 1);
		Player.SetAxis("Turbo1", 1);
		Seeds(70);
		Player.RunFrames(20);
		Assert.IsType<Chase>(Coyote());
		// With seeds while the coyote still chases, turbo pushes the bird's z movement past 25 but
		// leaves the coyote in Chase. With no seeds, as below, turbo does not affect a tailgating
		// coyote.
		Assert.True(PlayerStateMaster.movement.z > 25);
		Player.SetAxis("Turbo1", 0);
		Until<Tailgate>(60);
		Player.RunFrames(100);
		float gap = Gap();

		Seeds(0);
		Player.SetAxis("Turbo1", 1);
		Player.RunFrames(5);
		Assert.IsType<Tailgate>(Coyote());
		Seeds(68);
		Player.RunFrames(2);
		// Two frames after the seeds return, the coyote drops to StayBehind, and ten more frames
		// widen the gap by over 2.
		Assert.IsType<StayBehind>(Coyote());
		Assert.True(Radar("far"));
		Player.RunFrames(10);
		Assert.True(Gap() > gap + 2);
		Until<Tailgate>(20);
		Assert.True(Item.seedAmount < 66.66f);
		Player.SetAxis("Turbo1", 0);
		Player.RunFrame();
		Assert.True(Radar("near"));
		Player.RunFrames(150);
		// 150 frames without turbo bring the gap back to tailgateDistance within 0.05.
		Assert.Equal(cs.tailgateDistance, Gap(), 0.05);
		NoErrors();
	}

	/// <summary>
	/// Counts the props already used. Each test gets a new instance, so Halt looks for Prop0, then
	/// Prop1, and so on.
	/// </summary>
	int props;

	// Moves the next prop (spawned at the road's far end) just ahead of the bird: the bird halts.
	void Halt()
	{
		GameObject prop = null;
		for (int i = 0; i < 500 && !(prop = GameObject.Find("Prop" + props)); i++)
			Player.RunFrame();
		props++;
		prop.transform.position = PlayerStateMaster.instance.transform.position + new Vector3(0, 0, 1.6f);
		Player.RunFrames(2);
		Assert.IsType<Stop>(PlayerStateMaster.instance.currentState);
	}

	[Fact]
	public void HaltBrakesTheCoyoteOnlyWhenTailgatingAndAMissedNetGoesBackToTailgate()
	{
		StartRound(5, 100, 20);
		Halt();
		Assert.IsType<Chase>(Coyote());
		Until<Tailgate>(300);
		Player.RunFrames(60);
		Halt();
		Assert.IsType<Brake>(Coyote());
		// Until returns the frames it ran. At 0.02 s per frame, the Brake must last 0.6 s, about
		// 30 frames, within 0.05 s.
		Assert.Equal(0.6f, Until<Tailgate>(40) * 0.02f, 0.05);
		Assert.True(Gap() < 3);

		// Tailgating at 4, inside the attack distance of 5, with waitForAttackTime zeroed, makes
		// the coyote attack. The FakeNet then disappears and the bird does not lose.
		cs.tailgateDistance = 4;
		cs.minDistanceToAttack = 5;
		Player.RunFrames(100);
		((Tailgate)Coyote()).waitForAttackTime = 0;
		Until<Attack>(200);
		Assert.True(GameObject.Find("FakeNet"));
		Player.RunFrames(45);
		Assert.False(GameObject.Find("FakeNet"));
		Until<Tailgate>(30);
		Assert.IsNotType<LoseGame>(PlayerStateMaster.instance.currentState);
		NoErrors();
	}
}
