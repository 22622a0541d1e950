/*
 * Replays the Game level until the bird reaches Idle, then drives the vertical and horizontal axes
 * to check speed per state, steering, off-road push-back and how new segments follow the bird.
 * StartRound hooks the road creator's segment and limit events into fields, so later asserts read
 * the latest reported limits and counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Running on the winding road through the Game level.
public class RunningTests : EngineTest
{
	Transform road;
	RoadCreator rc;
	int segments, limits;
	float left, right;

	// A replay of the Game level run until the bird runs, counting the road's events.
	void StartRound()
	{
		Splash.splashOnce = true;
		Player.RegisterLevel((int)Scenes.List.Game, Levels.BuildGame);
		Player.LoadLevel((int)Scenes.List.Game);
		road = GameObject.Find("Road").transform;
		rc = (RoadCreator)road.GetComponent(typeof(RoadCreator));
		rc.SegmentChangeEvent += (s, hw, t, side) => segments++;
		rc.LimitsChangedEvent += (s, l, r) => { limits++; left = l; right = r; };
		// Up to 400 frames are allowed for the start sequence; the assert fails if Idle never
		// comes.
		for (int i = 0; i < 400 && !(PlayerStateMaster.instance.currentState is Idle); i++)
			Player.RunFrame();
		Assert.IsType<Idle>(PlayerStateMaster.instance.currentState);
	}

	static float Speed { get { return PlayerStateMaster.movement.z; } }

	[Fact]
	public void GasBrakeIdleSteeringAndTheRoadKeepingPace()
	{
		StartRound();
		// Idle runs at 10, and gas ramps up to a cap of 25. Braking from 25 loses 3.6 over 10
		// frames, reaching 21.4, and releasing both returns to Idle at 10.
		Assert.Equal(10f, Speed);
		Player.SetAxis("Vertical", 1);
		Player.RunFrames(20);
		Assert.IsType<Accelerate>(PlayerStateMaster.instance.currentState);
		Assert.InRange(Speed, 17f, 19f);
		Player.RunFrames(30);
		Assert.Equal(25f, Speed);

		Player.SetAxis("Vertical", -1);
		Player.RunFrames(10);
		Assert.IsType<Decelerate>(PlayerStateMaster.instance.currentState);
		Assert.Equal(21.4f, Speed, 3);
		Player.SetAxis("Vertical", 0);
		Player.RunFrames(40);
		Assert.IsType<Idle>(PlayerStateMaster.instance.currentState);
		Assert.Equal(10f, Speed);

		float x = road.position.x;
		Player.SetAxis("Horizontal", 1);
		Player.RunFrames(10);
		Assert.Equal(5f, PlayerStateMaster.movement.x);
		// Steering sets a side speed of 5, and the road's x drops by 0.9 over these 10 frames.
		Assert.Equal(x - 0.9f, road.position.x, 3);

		segments = limits = 0;
		Player.SetAxis("Horizontal", 0);
		Player.RunFrames(100);
		// Limits are reported once per frame and a segment roughly every tenth frame, and the
		// width between limits stays 8.
		Assert.Equal(100, limits);
		Assert.InRange(segments, 9, 11);
		Assert.InRange(road.position.z, -2f, 0f);
		Assert.Equal(8f, right - left, 3);
		NoErrors();
	}

	// Shifts the road so its centre at the bird is off to the side; the push one frame later.
	float Off(float off)
	{
		Vector3 p = road.position;
		p.x += PlayerStateMaster.instance.transform.position.x + off - (left + right) / 2;
		road.position = p;
		Player.RunFrame();
		return PlayerStateMaster.movement.x;
	}

	[Fact]
	public void OffRoadPushBackPerStateClampSteeringLimitAndSegmentsShiftingToTheBird()
	{
		StartRound();
		Transform bird = PlayerStateMaster.instance.transform;
		// A centre 3.5 off the bird pushes back at 10 in Idle and Accelerate, but only at 5 once
		// braking puts the bird in Decelerate.
		Assert.Equal(10f, Off(3.5f));
		Assert.Equal(-10f, Off(-3.5f));
		Player.RunFrames(20);
		Assert.Equal(0f, PlayerStateMaster.movement.x);
		Off(6);
		Assert.Equal(0.2f, bird.position.x, 3);
		Player.RunFrames(30);
		Assert.True(left < bird.position.x - 1);

		Player.SetAxis("Horizontal", -1);
		for (int i = 0; i < 60; i++)
		{
			Player.RunFrame();
			Assert.True(left < bird.position.x - 0.5f);
		}
		Assert.True(left > bird.position.x - 1.5f);
		Player.SetAxis("Horizontal", 0);

		Player.SetAxis("Vertical", 1);
		Player.RunFrame();
		Assert.Equal(10f, Off(3.5f));
		Assert.Equal(-10f, Off(-3.5f));
		List<float> far = new List<float>(), centre = new List<float>();
		float newX = 0;
		// Each new segment's far-end offset is recorded; the road centre at the bird reaches that
		// offset about 29 segments later, within 0.15, and the last RoadNewPosX equals the newest
		// offset.
		rc.SegmentChangeEvent += (s, hw, t, side) => far.Add(rc.GetLastPosition().x - road.position.x);
		rc.RoadNewPosX += (s, x, hw) => newX = x;
		for (int i = 0; i < 400 && far.Count < 40; i++)
		{
			Player.RunFrame();
			if (far.Count > centre.Count)
				centre.Add((left + right) / 2 - road.position.x);
		}
		Assert.Equal(far[39], newX, 3);
		for (int k = 0; k < 10; k++)
			Assert.Equal(far[k], centre[k + 29], 0.15);
		Assert.True(far.Max() - far.Min() > 1);

		Player.SetAxis("Vertical", -1);
		Player.RunFrames(2);
		Assert.IsType<Decelerate>(PlayerStateMaster.instance.currentState);
		Assert.Equal(5f, Off(3.5f));
		Assert.Equal(-5f, Off(-3.5f));
		NoErrors();
	}
}
