/*
 * Builds switchers from hand-made stages and runs frames to check that stages play in order, that
 * a multi stage runs its tweens together, and that begin and end activation lists switch objects.
 * Activator starts its switcher on its own, and SwitcherTriggerActivator starts it once when a
 * Player-tagged collider enters its trigger. The other tests start a switcher with Play to check
 * looping and frame-counted tweens.
 */
using System.Collections.Generic;
using StagePack;
using UnityEngine;
using Xunit;

// Switcher stage sequences, started by Activator or SwitcherTriggerActivator.
public class StageTests : EngineTest
{
	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	[Fact]
	public void ActivatorPlaysWaitMultiStageAndTweensInOrderThenEnds()
	{
		Switcher sw = null;
		GameObject target = null, end = null, marker = null;
		AudioSource src = null;
		Animation anim = null;
		Player.Build(() =>
		{
			GameObject st = new GameObject("Stages");
			sw = Add<Switcher>(st);
			marker = new GameObject("Marker");
			marker.active = false;
			StageWait wait = Add<StageWait>(st);
			wait.seconds = 0.1f;
			wait.activateBegin = new GameObject[] { marker };
			target = new GameObject("Target");
			end = new GameObject("End");
			end.transform.position = new Vector3(0, 0, 10);
			end.transform.rotation = Quaternion.Euler(0, 90, 0);
			StageTweenPositionRotation move = Add<StageTweenPositionRotation>(st);
			move.target = target;
			move.endTarget = end;
			move.tweenDuration = 0.1f;
			src = Add<AudioSource>(target);
			src.clip = Player.MakeClip("wind", 10);
			StageTweenVolumePitch vol = Add<StageTweenVolumePitch>(st);
			vol.target = src;
			vol.startVolume = 0;
			vol.endVolume = 0.5f;
			vol.endPitch = 2;
			vol.tweenDuration = 0.1f;
			StageMultiStage multi = Add<StageMultiStage>(st);
			multi.stages = new StageImpl[] { move, vol };
			anim = Add<Animation>(target);
			Player.SetClipLength(anim, "run", 10);
			StageTweenAnimSpeed speed = Add<StageTweenAnimSpeed>(st);
			speed.anim = anim;
			speed.endSpeed = 2;
			speed.tweenDuration = 0.1f;
			speed.deactivateEnd = new GameObject[] { marker };
			sw.stages = new StageImpl[] { wait, multi, speed };
			Add<global::Activator>(st).switcher = sw;
		});
		// After 4 frames, the wait stage has activated the marker but the tweens have not begun:
		// the target is still at the origin and the sound is silent.
		Player.RunFrames(4);
		Assert.True(marker.active);
		Assert.Equal(Vector3.zero, target.transform.position);
		Assert.False(src.isPlaying);
		// The multi stage moves and turns the target onto End while raising the sound to volume
		// 0.5 and pitch 2; the animation-speed stage only runs after that.
		for (int n = 0; n < 50 && target.transform.position != end.transform.position; n++) Player.RunFrame();
		Assert.True(target.transform.position == end.transform.position);
		Assert.True(target.transform.rotation == end.transform.rotation);
		Assert.True(src.isPlaying);
		Assert.InRange(src.volume, 0.499f, 0.5f);
		Assert.InRange(src.pitch, 1.999f, 2f);
		Assert.False(anim.isPlaying);
		// The final stage plays the run animation at speed 2 and its end list hides the marker;
		// the switcher then rests back at stage 0.
		Player.RunFrames(20);
		Assert.True(anim.isPlaying);
		Assert.Equal(2f, anim["run"].speed);
		Assert.False(marker.active);
		Assert.Equal(0u, sw.currentStage);
		// played again once ended: from the first stage
		sw.Play();
		Assert.True(marker.active);
		NoErrors();
	}

	[Fact]
	public void TriggerActivatorStartsOnceWhenPlayerEnters()
	{
		GameObject marker = null, rock = null, bird = null;
		SwitcherTriggerActivator act = null;
		Player.Build(() =>
		{
			marker = new GameObject("Marker");
			marker.active = false;
			GameObject st = new GameObject("Stages");
			Switcher sw = Add<Switcher>(st);
			StageWait w = Add<StageWait>(st);
			w.seconds = 100;
			w.activateBegin = new GameObject[] { marker };
			sw.stages = new StageImpl[] { w };
			GameObject zone = new GameObject("Zone");
			BoxCollider box = Add<BoxCollider>(zone);
			box.isTrigger = true;
			act = Add<SwitcherTriggerActivator>(zone);
			act.switcher = sw;
			act.trigger = box;
			rock = new GameObject("Rock", typeof(BoxCollider));
			rock.transform.position = new Vector3(10, 0, 0);
			bird = new GameObject("Roadrunner", typeof(BoxCollider));
			bird.tag = "Player";
			bird.transform.position = new Vector3(20, 0, 0);
		});
		Player.RunFrame();
		// An untagged collider entering the trigger does not start the switcher.
		rock.transform.position = Vector3.zero;
		Player.RunFrame();
		Assert.False(marker.active);
		bird.transform.position = Vector3.zero;
		Player.RunFrame();
		Assert.True(marker.active);
		// Starting destroys the trigger activator, so leaving and re-entering does nothing more.
		Assert.True(act == null);
		marker.active = false;
		bird.transform.position = new Vector3(20, 0, 0);
		Player.RunFrame();
		bird.transform.position = Vector3.zero;
		Player.RunFrame();
		Assert.False(marker.active);
		NoErrors();
	}

	// A looping switcher begins its stage again; each run gets a fresh tween helper.
	[Fact]
	public void LoopingSwitcherRerunsTweenStage()
	{
		GameObject st = null;
		AudioSource src = null;
		Switcher sw = null;
		Player.Build(() =>
		{
			st = new GameObject("Stages");
			sw = Add<Switcher>(st);
			sw.loop = true;
			src = Add<AudioSource>(st);
			StageTweenVolumePitch vol = Add<StageTweenVolumePitch>(st);
			vol.target = src;
			vol.startVolume = 0;
			vol.tweenDuration = 0.1f;
			sw.stages = new StageImpl[] { vol };
		});
		// This switcher has no activator, so Play starts it.
		sw.Play();
		List<float> v = new List<float>();
		for (int i = 0; i < 30; i++)
		{
			Player.RunFrame();
			v.Add(src.volume);
			// Each frame holds exactly one tween helper on the object, so a rerun replaces the
			// helper rather than adding one.
			Assert.Single(st.GetComponents(typeof(StageTweenableHelper)));
		}
		// Volume must reach 1, fall back to 0 and reach 1 again, showing the stage restarted from
		// startVolume.
		int top = v.IndexOf(1f), low = v.IndexOf(0f, top + 1);
		Assert.True(top >= 0 && low > top && v.LastIndexOf(1f) > low, string.Join(" ", v));
		NoErrors();
	}

	[Fact]
	public void TweenStageNotInSecondsCountsFrames()
	{
		AudioSource src = null;
		Switcher sw = null;
		Player.Build(() =>
		{
			GameObject st = new GameObject("Stages");
			sw = Add<Switcher>(st);
			src = Add<AudioSource>(st);
			StageTweenVolumePitch vol = Add<StageTweenVolumePitch>(st);
			vol.target = src;
			vol.startVolume = 0;
			vol.tweenDuration = 5;
			vol.tweenUseSeconds = false;
			sw.stages = new StageImpl[] { vol };
		});
		sw.Play();
		// With tweenUseSeconds false, the duration of 5 counts frames, so 8 frames finish the fade
		// at full volume.
		Player.RunFrames(8);
		Assert.Equal(1f, src.volume);
	}
}
