/*
 * Builds a small scene for each test and checks what each effect component leaves after a counted
 * number of frames. The expected values treat 50 frames as one second: a texture speed of 1 moves
 * the offset 0.2 in 10 frames. Near accepts a difference of up to 0.01, for single numbers and as
 * a vector distance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Scene effects over a few frames.
public class EffectsTests : EngineTest
{
	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }
	static void Near(float e, float a) { Assert.InRange(a, e - 0.01f, e + 0.01f); }
	static void Near(Vector3 e, Vector3 a) { Assert.True(Vector3.Distance(e, a) < 0.01f, e + " != " + a); }

	[Fact]
	public void MoversOffsettersRotatorAndScrollingText()
	{
		GameObject bg = null, sky = null, sand = null, rot = null, txt = null;
		Player.Build(() =>
		{
			bg = new GameObject("Background");
			Add<BackgroundMover>(bg).speed = new Vector3(0, 0, 1);
			sky = new GameObject("Sky", typeof(MeshRenderer));
			TextureOffseter t = Add<TextureOffseter>(sky);
			t.go = sky;
			t.valx = 1;
			t.valy = 2;
			t.c = Color.red;
			sand = new GameObject("Sand", typeof(MeshRenderer));
			offset o = Add<offset>(sand);
			o.go = sand;
			o.valy = 1;
			rot = new GameObject("Wheel");
			Add<RotatorObj>(rot).rot = new Vector3(0, 90, 0);
			txt = new GameObject("Credits");
			Add<AnimScrollingText>(txt);
		});
		Player.RunFrames(50);
		// A z speed of 1 gives z 50 after 50 frames. Another frame at time scale 0 leaves it at
		// 50.
		Near(new Vector3(0, 0, 50), bg.transform.position);
		Near(new Vector3(1, 2, 0), sky.renderer.material.mainTextureOffset);
		Assert.Equal(Color.red, sky.renderer.material.color);
		Near(new Vector3(0, 1, 0), sand.renderer.material.mainTextureOffset);
		// 90 degrees a second about y, for one second, turns forward onto right.
		Near(Vector3.right, rot.transform.forward);
		Near(new Vector3(0, 0, -5), txt.transform.position);
		Time.timeScale = 0;
		Player.RunFrame();
		Near(new Vector3(0, 0, 50), bg.transform.position);
		NoErrors();
	}

	[Fact]
	public void CyclerFadesInCyclesFadesOutAndIsDestroyed()
	{
		GameObject go = null;
		Cycler c = null;
		Player.Build(() =>
		{
			go = new GameObject("Sandstorm", typeof(MeshRenderer), typeof(ParticleRenderer));
			c = Add<Cycler>(go);
			c.rend = (Renderer)go.GetComponent(typeof(MeshRenderer));
			c.rendParticle = (ParticleRenderer)go.GetComponent(typeof(ParticleRenderer));
			c.speed = 1;
			c.timeTillFade = 0.2f;
		});
		Player.RunFrames(10);
		// After 10 frames (0.2 s), alpha is 0.4 on both renderers and the offset is 0.2 at speed
		// 1. By 30 frames it is fully opaque, at 50 it is fading, and by 70 the object is
		// destroyed.
		Near(0.4f, c.rend.material.color.a);
		Near(0.4f, c.rendParticle.material.color.a);
		Near(0.2f, c.rend.material.mainTextureOffset.y);
		Player.RunFrames(20);
		Assert.Equal(1f, c.rend.material.color.a);
		Assert.Equal(1f, c.rendParticle.material.color.a);
		Player.RunFrames(20);
		Assert.InRange(c.rendParticle.material.color.a, 0.1f, 0.9f);
		Assert.False(go == null);
		Player.RunFrames(20);
		Assert.True(go == null);
		NoErrors();
	}

	[Fact]
	public void RandomScaleSwingsBetweenItsScales()
	{
		GameObject go = null;
		Player.Build(() =>
		{
			go = new GameObject("Bush");
			RandomScale r = Add<RandomScale>(go);
			r.scale1 = Vector3.one;
			r.scale2 = 2 * Vector3.one;
		});
		Player.RunFrames(26);
		// The scale swings toward scale2 and back: halfway (1.5) at 26 frames, at scale2 by 51,
		// and halfway again at 77.
		Near(1.5f * Vector3.one, go.transform.localScale);
		Player.RunFrames(25);
		Near(2 * Vector3.one, go.transform.localScale);
		Player.RunFrames(26);
		Near(1.5f * Vector3.one, go.transform.localScale);
		NoErrors();
	}

	[Fact]
	public void ArmsStretchBetweenEndsAndCameraTakesStartPose()
	{
		ArmsController a = null;
		GameObject cam = null;
		Transform mark = null;
		Player.Build(() =>
		{
			a = Add<ArmsController>(new GameObject("Arms"));
			for (int i = 0; i < 2; i++)
			{
				a.arm[i] = new GameObject("arm" + i);
				a.from[i] = new GameObject("hand" + i);
				a.to[i] = new GameObject("shoulder" + i);
				a.from[i].transform.position = new Vector3(i, i, 0);
				// Arm 0 runs from the origin to (0, 0, 4), length 4; arm 1 runs from (1, 1, 0) to
				// (4, 1, 4), length 5. Each arm is expected at its midpoint, with a y scale of
				// half its length (2 and 2.5) and up pointing from the to end toward the from end.
				a.to[i].transform.position = new Vector3(i + 3 * i, i, 4);
			}
			mark = new GameObject("CameraStart").transform;
			mark.position = new Vector3(1, 2, 3);
			mark.rotation = Quaternion.Euler(10, 20, 0);
			cam = new GameObject("Main Camera", typeof(Camera));
			CameraHandler h = Add<CameraHandler>(cam);
			h.startPos = mark;
			h.startFov = 30;
		});
		Player.RunFrame();
		for (int i = 0; i < 2; i++)
		{
			Vector3 f = a.from[i].transform.position, t = a.to[i].transform.position;
			Transform arm = a.arm[i].transform;
			Near((f + t) / 2, arm.position);
			Near(new Vector3(0.08f, (f - t).magnitude / 2, 0.08f), arm.localScale);
			Near(1, Vector3.Dot(arm.up, (f - t).normalized));
		}
		// One frame is enough for the camera to take the mark's position, direction and field of
		// view.
		Near(mark.position, cam.transform.position);
		Near(mark.forward, cam.transform.forward);
		Near(30, cam.camera.fieldOfView);
		NoErrors();
	}

	[Fact]
	public void OffroadStripFollowsRoadAndObjectsRespawnAtItsEnd()
	{
		RoadCreator road = null;
		OffroadCreator oc = null;
		GameObject cactus = null;
		MeshRenderer[] r = new MeshRenderer[3];
		Player.Build(() =>
		{
			GameObject rg = new GameObject("Road", typeof(MeshFilter), typeof(MeshCollider));
			road = Add<RoadCreator>(rg);
			oc = Add<OffroadCreator>(new GameObject("Offroad", typeof(MeshFilter)));
			oc.RoadCreatorGO = rg;
			cactus = new GameObject("Cactus");
			cactus.transform.position = new Vector3(8, 0, 0);
			OffroadObject o = Add<OffroadObject>(cactus);
			o.ChildGOs = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				o.ChildGOs[i] = new GameObject("Cactus" + i, typeof(MeshRenderer));
				o.ChildGOs[i].transform.parent = cactus.transform;
				r[i] = (MeshRenderer)o.ChildGOs[i].renderer;
			}
			o.Layer1Objects = new int[] { 0, 1, 2 };
			o.Layer1Speed = 10;
		});
		// movement is static, so it is set before the frames that read it and reset to zero at the
		// end for later tests.
		PlayerStateMaster.movement = new Vector3(0, 0, 10);
		List<float> xs = new List<float>();
		road.RoadNewPosX += (s, x, hw) => xs.Add(x);
		Player.RunFrame();
		// Only one of the three child renderers is shown at a time.
		Assert.Single(r, m => m.enabled);
		while (cactus.transform.position.z < 50) Player.RunFrame();
		// The loop ends when the cactus jumps to the road's last position. It keeps its x offset
		// of 8 and still shows a single child.
		Near(road.GetLastPosition() + new Vector3(8, 0, 0), cactus.transform.position);
		Assert.Single(r, m => m.enabled);

		Player.RunFrames(90);
		Vector3[] v = ((MeshFilter)oc.GetComponent(typeof(MeshFilter))).mesh.vertices;
		Assert.Equal(36, v.Length);
		Assert.InRange(oc.transform.position.z, -16, 0);
		// The last two vertices are the strip's far edge. Their mid x must be off centre and equal
		// an x the road reported, so the strip bends with the road.
		float far = (v[34].x + v[35].x) / 2;
		Assert.True(Math.Abs(far) > 0.1f);
		Assert.Contains(xs, x => Math.Abs(x - far) < 1e-4f);

		bool[] seen = new bool[3];
		// Over 1500 frames of respawns, each of the three children must be shown at least once.
		for (int i = 0; i < 1500; i++)
		{
			Player.RunFrame();
			for (int k = 0; k < 3; k++) seen[k] |= r[k].enabled;
		}
		Assert.All(seen, Assert.True);
		PlayerStateMaster.movement = Vector3.zero;
		NoErrors();
	}

	[Fact]
	public void CoyoteAndRoadRunnerTextsPickAPhrase()
	{
		GuiTextField c = null, rr = null;
		Player.Build(() =>
		{
			c = Add<GuiTextField>(new GameObject("CoyoteName"));
			Add<CoyoteText>(c.gameObject);
			rr = Add<GuiTextField>(new GameObject("RoadRunnerName"));
			Add<RRText>(rr.gameObject);
		});
		Player.RunFrame();
		// Each picked phrase is wrapped in parentheses and starts with a capital; the coyote's
		// ends in us.
		Assert.Matches(@"^\([A-Z][\w -]+us\)$", c.text);
		Assert.Matches(@"^\([A-Z][\w -]+\)$", rr.text);
		NoErrors();
	}

	[Fact]
	public void FXManagerSpawnsPooledEffects()
	{
		GameObject fx = Player.MakePrefab(new GameObject("Vanish"));
		Player.Build(() => Add<FXManager>(new GameObject("FXManager"))._pool = new GameObject[] { fx });
		Player.RunFrame();
		FXManager.instance.GetFX(FXID.PROP_VANISH, new Vector3(1, 2, 3), Quaternion.identity);
		GameObject copy = FXManager.instance.GetFXWithCopy(FXID.PROP_VANISH, new Vector3(4, 5, 6), Quaternion.identity);
		Assert.Equal("Vanish(Clone)", copy.name);
		Near(new Vector3(4, 5, 6), copy.transform.position);
		// GetFX also makes an object named Vanish(Clone); Find returns that earlier one at (1, 2,
		// 3), not the copy at (4, 5, 6).
		Near(new Vector3(1, 2, 3), GameObject.Find("Vanish(Clone)").transform.position);
		NoErrors();
	}
}
