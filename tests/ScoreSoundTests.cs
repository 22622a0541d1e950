/*
 * Plays the Game level to check how the score grows per frame with speed and multiplier, how
 * picked-up seeds raise the multiplier, and how a halt at a prop costs points and resets it. It
 * also checks that the score object outlives loading the Score level. A separate scene checks the
 * sound manager's channel reuse, stopping, pausing and master volume. Step and Seeds each run a
 * whole frame, so their asserts see the state after it.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The score through the Game level, and the SoundManager's channels.
public class ScoreSoundTests : EngineTest
{
	// A replay of the Game level (the menu skipped, the first prop due soon) run until the bird runs.
	static void StartRound()
	{
		Splash.splashOnce = true;
		Player.RegisterLevel((int)Scenes.List.Game, Levels.BuildGame);
		Player.RegisterLevel((int)Scenes.List.Score, Levels.BuildScore);
		Player.LoadLevel((int)Scenes.List.Game);
		((PropManager)GameObject.Find("PropManager").GetComponent(typeof(PropManager))).FirstAmmountOfSegmentsToStart = 20;
		for (int i = 0; i < 400 && !(PlayerStateMaster.instance.currentState is Idle); i++)
			Player.RunFrame();
		Assert.IsType<Idle>(PlayerStateMaster.instance.currentState);
	}

	// The points one frame adds.
	static float Step()
	{
		float s = ScoreMaster.instance.score;
		Player.RunFrame();
		return ScoreMaster.instance.score - s;
	}

	// n clones of the level's seed template on the bird: picked up by the next frame's contacts.
	static void Seeds(int n)
	{
		GameObject seed = GameObject.Find("ItemManager").transform.Find("Seed").gameObject;
		for (int i = 0; i < n; i++)
			((GameObject)UnityEngine.Object.Instantiate(seed, PlayerStateMaster.instance.transform.position, Quaternion.identity)).SetActiveRecursively(true);
		Player.RunFrame();
	}

	[Fact]
	public void ScoreGrowsWithSpeedTimesMultiplierOnTheHudAndOutlivesTheLoad()
	{
		StartRound();
		// At Idle speed 10, a frame adds 1 point, and a multiplier of 2 doubles it; at speed z the
		// step is z/10 times the multiplier.
		Assert.Equal(1f, Step(), 3);
		Assert.True(DrawnText(((int)ScoreMaster.instance.score).ToString()));
		ScoreMaster.instance.IncreaseMultiplier();
		Assert.Equal(2f, Step(), 3);
		Player.SetAxis("Vertical", 1);
		Player.RunFrames(20);
		float step = Step();
		Assert.True(PlayerStateMaster.movement.z > 12);
		Assert.Equal(PlayerStateMaster.movement.z / 10 * 2, step, 3);
		NoErrors();

		ScoreMaster kept = ScoreMaster.instance;
		int score = (int)kept.score;
		Player.LoadLevel((int)Scenes.List.Score);
		Player.RunFrame();
		// After the load, the score object is still alive, is the same instance and keeps its
		// whole-number score, which the Score level draws.
		Assert.True(kept);
		Assert.Same(kept, ScoreMaster.instance);
		Assert.Equal(score, (int)kept.score);
		Assert.True(DrawnText(score.ToString()));
	}

	[Fact]
	public void NineSeedsRaiseTheMultiplierAHaltTakesThePenaltyAndResetsIt()
	{
		StartRound();
		foreach (Item it in UnityEngine.Object.FindObjectsOfType(typeof(Item)))
			UnityEngine.Object.Destroy(it.gameObject);
		// itemChain is a private static, so it is reset by reflection after the level's items are
		// removed, leaving only the seeds cloned here.
		FieldInfo chain = typeof(Item).GetField("itemChain", BindingFlags.NonPublic | BindingFlags.Static);
		chain.SetValue(null, 0);
		Seeds(8);
		// Eight seeds leave the multiplier at 1, and the ninth makes it 2.
		Assert.Equal(1f, Step(), 3);
		Seeds(1);
		Assert.Equal(2f, Step(), 3);
		Assert.True(DrawnText("2"));

		// run into the first prop with 150 points and a chain of 8
		for (int i = 0; i < 1000 && !(PlayerStateMaster.instance.currentState is Stop); i++)
		{
			// Score and chain are forced each frame, so the halt takes 100 from 150, leaving 50,
			// and afterwards one seed no longer lifts the multiplier.
			ScoreMaster.instance.score = 150;
			chain.SetValue(null, 8);
			Player.RunFrame();
		}
		Assert.IsType<Stop>(PlayerStateMaster.instance.currentState);
		Assert.Equal(50f, ScoreMaster.instance.score, 3);
		Player.RunFrames(55);
		Assert.IsType<Idle>(PlayerStateMaster.instance.currentState);
		Assert.Equal(1f, Step(), 3);
		Seeds(1);
		Assert.Equal(1f, Step(), 3);
		NoErrors();

		ScoreMaster.instance.score = 30;
		// The penalty stops at zero: 30 becomes 0.
		ScoreMaster.instance.CrashPenalty();
		Assert.Equal(0f, ScoreMaster.instance.score);
	}

	[Fact]
	public void ChannelsEndWithTheirClipLoopStopPauseAndMute()
	{
		SoundManager.MasterVolume = 1;
		GameObject go = null;
		Player.Build(() =>
		{
			go = new GameObject("SoundManager");
			SoundManager sm = (SoundManager)go.AddComponent(typeof(SoundManager));
			sm.clips = new AudioClip[Enum.GetValues(typeof(SndId)).Length];
			for (int i = 0; i < sm.clips.Length; i++)
				sm.clips[i] = Player.MakeClip("c" + i, 0.1f);
		});
		// The two sounds get different channels; once the 0.1 s clip has ended, its channel is
		// free and the next sound reuses its id.
		int pick = SoundManager.PlaySound(Vector3.zero, SndId.SND_ITEM_PICK_UP);
		int run = SoundManager.PlaySound(Vector3.zero, SndId.SND_ROADRUNNER_ACCEL);
		Assert.NotEqual(pick, run);
		AudioSource a = SoundManager.GetChannelById(pick), b = SoundManager.GetChannelById(run);
		Player.RunFrames(4);
		Assert.True(a.isPlaying);
		Player.RunFrames(2);
		Assert.False(a.isPlaying);
		Assert.True(b.isPlaying);
		Assert.Equal(pick, SoundManager.PlaySound(Vector3.zero, SndId.SND_GO));
		SoundManager.StopSound(run);
		Assert.False(b.isPlaying);

		SoundManager.PlayMusic(SndId.SND_GAME_BACKGROUND);
		AudioSource music = (AudioSource)go.GetComponent(typeof(AudioSource));
		Player.RunFrames(20);
		Assert.True(music.isPlaying);
		Assert.Equal(pick, SoundManager.PlaySound(Vector3.zero, SndId.SND_GO));
		// Pause and resume cover music and effects together, and while paused, a new sound does
		// not take the paused channel.
		SoundManager.PauseAll(true);
		Assert.False(music.isPlaying || a.isPlaying);
		Assert.NotEqual(pick, SoundManager.PlaySound(Vector3.zero, SndId.SND_GO));
		SoundManager.PauseAll(false);
		Assert.True(music.isPlaying && a.isPlaying);
		SoundManager.PauseMusic(true);
		Assert.False(music.isPlaying);
		SoundManager.PauseMusic(false);
		Assert.True(music.isPlaying);

		// Master volume 0 silences every source, including a sound started while muted, and 1
		// restores both the music and that sound.
		SoundManager.MasterVolume = 0;
		int late = SoundManager.PlaySound(Vector3.zero, SndId.SND_GO);
		Assert.All(go.GetComponents(typeof(AudioSource)), s => Assert.Equal(0f, ((AudioSource)s).volume));
		SoundManager.MasterVolume = 1;
		Assert.Equal(1f, music.volume);
		Assert.Equal(1f, SoundManager.GetChannelById(late).volume);
		SoundManager.StopMusic();
		Assert.False(music.isPlaying);
	}
}
