/*
 * Tests the GUI animation components on small trees built with GuiToolkitTests' Root, Gui and Tex
 * helpers inside Player.Build, then runs frames and compares rects, colours, visibility or
 * animation values. The frame counts assume 0.02 s a frame: a linear 0.2 s easing stands at 0.5
 * after 5 frames, so a 0.1 s animation ends within 6. Each test starts from reset GUI statics and
 * finds drawings in Player.Drawn by texture name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GuiToolkitTests;

public class GuiAnimationTests : EngineTest
{
	/// <summary>
	/// GUI statics such as the focused control and the previous mouse object outlive a test, so
	/// each test clears them first.
	/// </summary>
	public GuiAnimationTests() { ResetGui(); }

	/// <summary>
	/// Adds component T to the GameObject behind c and returns it typed.
	/// </summary>
	static T Add<T>(Component c) where T : Component { return (T)c.gameObject.AddComponent(typeof(T)); }

	// The splash: logo group (colour, position) around the logo picture (size), the character, the continue button.
	static GuiSplashManager Splash(out GuiGroup logo)
	{
		GuiGroup l = null;
		GuiSplashManager s = null;
		Player.Build(() =>
		{
			// The splash group fades to clear over 0.2 s when hidden; the logo group fades in from
			// clear and moves to (100, 50) over 0.5 s.
			GuiGroup splash = Gui<GuiGroup>("SplashElements", Root(), 0, 0, 688, 375, 0);
			AnimColorFromTo fade = Add<AnimColorFromTo>(splash);
			fade.colorTo = Color.clear;
			fade.animDurationTo = 0.2f;
			l = Gui<GuiGroup>("Logo", splash, 0, 0, 200, 100, 1);
			AnimColorFromTo show = Add<AnimColorFromTo>(l);
			show.colorFrom = Color.clear;
			AnimPositionFromTo move = Add<AnimPositionFromTo>(l);
			move.positionTo = new Vector3(100, 50, 0);
			move.positionToDuration = 0.5f;
			GuiTexture p = Gui<GuiTexture>("Logo", l, 0, 0, 200, 100, 0);
			p.texture = Tex("logo", 200, 100);
			// The size animation grows the picture from its pivot, so it starts as a zero rect at
			// (100, 50).
			p.pivot = new Vector2(100, 50);
			Add<AnimSizeFromTo>(p).InScale = Vector2.one;
			GuiTexture c = Gui<GuiTexture>("Character", splash, 400, 100, 100, 200, 1);
			c.texture = Tex("character", 100, 200);
			Add<AnimSizeFromTo>(c).InScale = Vector2.one;
			s = Add<GuiSplashManager>(splash);
			// The continue box spans the bottom 75 pixels; the tests click it at (344, 340).
			s.continueButton = Gui<GuiBox>("Continue", splash, 0, 300, 688, 75, 0);
		});
		logo = l;
		return s;
	}

	static Rect RectOf(GuiObject g) { return new Rect(g.x, g.y, g.width, g.height); }

	static Rect At(string texture) { return Player.Drawn.Single(d => d.texture == texture).rect; }

	[Fact]
	public void SplashSequenceGrowsShowsAndMovesTheLogo()
	{
		Splash(out GuiGroup logo);
		// On the first frame the picture is collapsed at its pivot.
		Player.RunFrame();
		Assert.Equal(new Rect(100, 50, 0, 0), At("logo"));
		// Then, in order, the picture grows to full size in 1 s, the group fades from clear to
		// white, and then it moves to (100, 50); only after that does the character grow.
		Player.RunFrames(49);
		Assert.Equal(new Rect(0, 0, 200, 100), At("logo"));
		Assert.Equal(Color.clear, logo.color);
		Player.RunFrames(50);
		Assert.Equal(Color.white, logo.color);
		Player.RunFrames(50);
		Assert.Equal(new Rect(100, 50, 200, 100), At("logo"));
		Assert.Equal(0, At("character").width);
		Player.RunFrames(200);
		Assert.Equal(new Rect(400, 100, 100, 200), At("character"));
		NoErrors();
	}

	[Fact]
	public void ContinueSkipsTheSplashThenHidesIt()
	{
		GuiSplashManager s = Splash(out GuiGroup logo);
		Player.RunFrame();
		// A first click finishes every step at once; the second fades the whole splash to clear
		// within 15 frames and turns the button off.
		Click(344, 340);
		Player.RunFrames(60);
		Assert.Equal(new Rect(100, 50, 200, 100), At("logo"));
		Assert.Equal(Color.white, logo.color);
		Assert.Equal(new Rect(400, 100, 100, 200), At("character"));
		GuiObject splash = s.GetComponent(typeof(GuiObject)) as GuiObject;
		Assert.Equal(Color.white, splash.color);
		Click(344, 340);
		Player.RunFrames(15);
		Assert.Equal(Color.clear, splash.color);
		Assert.False(s.continueButton.MouseEnabled);
		NoErrors();
	}

	[Fact]
	public void EachEasingRunsFromBeginToFinish()
	{
		AnimInOut[] a = new AnimInOut[16];
		Player.Build(() =>
		{
			GuiRoot root = Root();
			for (int i = 0; i < 16; i++)
			{
				a[i] = Add<AnimInOut>(Gui<GuiBox>("E" + i, root, 0, 0, 10, 10, 0));
				a[i].Type = AnimInOut.AnimationTypes.Color;
				// The enum is cast from the loop index, so this covers values 0 to 15 in order.
				a[i].InEasing = (Tweenable.easings)i;
				a[i].InDuration = 0.2f;
			}
		});
		foreach (AnimInOut x in a) x.In();
		Player.RunFrames(5);
		// Value 0 is linear, at 0.5 after 5 frames; from 1 the easings go in threes: behind linear
		// at the midpoint, ahead of it, then level with it.
		Assert.Equal(0.5f, a[0].value, 3);
		for (int i = 1; i < 16; i += 3)
		{
			Assert.True(a[i].value < 0.45f, a[i].InEasing.ToString());
			Assert.True(a[i + 1].value > 0.55f, a[i + 1].InEasing.ToString());
			Assert.InRange(a[i + 2].value, 0.49f, 0.51f);
		}
		// 11 frames in all pass 0.2 s, so every easing ends exactly at 1.
		Player.RunFrames(6);
		Assert.All(a, x => Assert.Equal(1f, x.value));
	}

	[Fact]
	public void AnimInOutMovesScalesAndFadesWithAuto()
	{
		AnimInOut move = null, zoom = null, fade = null;
		GuiBox child = null;
		Player.Build(() =>
		{
			GuiRoot root = Root();
			move = Add<AnimInOut>(Gui<GuiBox>("P", root, 0, 0, 10, 10, 0));
			move.Type = AnimInOut.AnimationTypes.Position;
			// With both automatic, the move plays in and then out by itself; over 30 frames only
			// those two states show while x stays within 0 to 100.
			move.Auto = GuiAnimation.Automatic.Both;
			move.OutPosition = new Vector2(100, 50);
			move.InDuration = move.OutDuration = 0.1f;
			GuiGroup g = Gui<GuiGroup>("Z", root, 0, 0, 100, 50, 0);
			g.pivot = new Vector2(50, 25);
			zoom = Add<AnimInOut>(g);
			zoom.InScale = Vector2.one;
			child = Gui<GuiBox>("c", g, 10, 10, 20, 20, 0);
			fade = Add<AnimInOut>(Gui<GuiBox>("F", root, 0, 0, 10, 10, 0));
			fade.Type = AnimInOut.AnimationTypes.Color;
			fade.OutColor = Color.white;
			zoom.InDuration = zoom.OutDuration = fade.InDuration = fade.OutDuration = 0.1f;
		});
		List<string> seen = new List<string>();
		for (int f = 0; f < 30; f++)
		{
			Player.RunFrame();
			string state = move.GetCurrentState().ToString();
			if (seen.Count == 0 || seen.Last() != state) seen.Add(state);
			Assert.InRange(move.m_GuiObject.x, 0, 100);
		}
		Assert.Equal("In,Out", string.Join(",", seen));
		// The zoom group, never played in, sits collapsed at its pivot (50, 25).
		Assert.Equal(new Rect(50, 25, 0, 0), RectOf(zoom.m_GuiObject));
		GuiUtils.In(zoom.gameObject);
		GuiUtils.In(fade.gameObject);
		Player.RunFrames(6);
		Assert.Equal(new Rect(0, 0, 100, 50), RectOf(zoom.m_GuiObject));
		// The child is sized with its group: full at (10, 10, 20, 20) after In, zero width after
		// Out.
		Assert.Equal(new Rect(10, 10, 20, 20), RectOf(child));
		Assert.Equal(Color.white, fade.m_GuiObject.color);
		GuiUtils.Out(zoom.gameObject);
		GuiUtils.Out(fade.gameObject);
		Player.RunFrames(6);
		Assert.Equal(0, child.width);
		Assert.Equal(Color.clear, fade.m_GuiObject.color);
	}

	[Fact]
	public void SizeAndScaleAnimationsResizeTheirObject()
	{
		GuiBox box = null;
		GuiTexture bar = null;
		Player.Build(() =>
		{
			GuiRoot root = Root();
			box = Gui<GuiBox>("S", root, 0, 0, 100, 40, 0);
			AnimSizeFromTo size = Add<AnimSizeFromTo>(box);
			size.InScale = Vector2.one;
			// Starting at the out scale, the box is 100 × 0.5 = 50 wide on the first frame.
			size.OutScale = new Vector2(0.5f, 0.5f);
			size.InDuration = size.OutDuration = 0.1f;
			bar = Gui<GuiTexture>("G", root, 0, 0, 10, 10, 0);
			AnimScaleFromTo grow = Add<AnimScaleFromTo>(bar);
			grow.minHeight = 10;
			grow.maxHeight = 12;
			grow.speed = 1;
		});
		Player.RunFrame();
		Assert.Equal(50, box.width);
		// The message names the object to act on: X matches nothing and the box stays put, S grows
		// it to full size, and comeFromSize shrinks it back to 40 × 0.5 = 20 high.
		box.BroadcastMessage("goToSize", "X");
		Player.RunFrames(6);
		Assert.Equal(50, box.width);
		box.BroadcastMessage("goToSize", "S");
		Player.RunFrames(6);
		Assert.Equal(new Rect(0, 0, 100, 40), RectOf(box));
		box.BroadcastMessage("comeFromSize", "S");
		Player.RunFrames(6);
		Assert.Equal(20, box.height);

		// The scale animation keeps the texture hidden until StartScale, reaches the maximum
		// height 12 in two frames and hides it again on the next.
		Assert.False(bar.visible);
		bar.SendMessage("StartScale");
		Assert.True(bar.visible);
		Player.RunFrames(2);
		Assert.Equal(12, bar.height);
		Player.RunFrame();
		Assert.False(bar.visible);
		NoErrors();
	}

	[Fact]
	public void ColorAnimationsGoThereAndBack()
	{
		AnimColorFromTo once = null;
		AnimColorFromToChild yoyo = null;
		GuiBox c = null, k = null;
		Player.Build(() =>
		{
			GuiRoot root = Root();
			once = Add<AnimColorFromTo>(c = Gui<GuiBox>("C", root, 0, 0, 10, 10, 0));
			yoyo = Add<AnimColorFromToChild>(k = Gui<GuiBox>("K", root, 0, 0, 10, 10, 0));
			once.colorFrom = yoyo.colorFrom = Color.clear;
			once.colorTo = yoyo.colorTo = Color.red;
			once.animDurationTo = once.animDurationFrom = yoyo.animDurationTo = yoyo.animDurationFrom = 0.1f;
			once.AutoOut = true;
			yoyo.yoyoLoop = true;
		});
		Player.RunFrame();
		once.gameObject.BroadcastMessage("goToColor", "C");
		yoyo.StartIn();
		// Each frame adds C while c is full red, K while k is full red and k while k is clear:
		// once goes red for exactly one frame and returns to clear, while the yoyo swings both
		// ways more than once.
		string seen = "";
		for (int f = 0; f < 40; f++)
		{
			Player.RunFrame();
			seen += (c.color.r == 1 ? "C" : "") + (k.color.r == 1 ? "K" : "") + (k.color.r == 0 ? "k" : "");
		}
		Assert.Equal(0f, c.color.r);
		Assert.Matches("^C?K.*k.*K.*k.*K", seen);
		Assert.Single(seen.Where(x => x == 'C'));
		// set at once to either end
		yoyo.yoyoLoop = false;
		Player.RunFrames(15);
		foreach (GuiBox x in new[] { c, k })
		{
			// setColorTo and setColorFrom, addressed by the object's name, jump to an end in one
			// frame.
			x.gameObject.BroadcastMessage("setColorTo", x.name);
			Player.RunFrame();
			Assert.Equal(Color.red, x.color);
			x.gameObject.BroadcastMessage("setColorFrom", x.name);
			Player.RunFrame();
			Assert.Equal(Color.clear, x.color);
		}
		NoErrors();
	}

	[Fact]
	public void PositionFromToMovesBetweenItsPoints()
	{
		GuiBox box = null;
		AnimPositionFromTo move = null;
		Player.Build(() =>
		{
			box = Gui<GuiBox>("M", Root(), 5, 5, 10, 10, 0);
			move = Add<AnimPositionFromTo>(box);
			move.positionTo = new Vector3(100, 40, 0);
			move.positionToDuration = 0.1f;
			// positionFrom is not set, and the out move ends at (0, 0).
			move.positionFromDuration = 0.2f;
		});
		Player.RunFrame();
		Assert.Equal(new Rect(5, 5, 10, 10), RectOf(box));
		box.BroadcastMessage("goToPosition", "M");
		Player.RunFrames(6);
		Assert.Equal(new Rect(100, 40, 10, 10), RectOf(box));
		// Out over 0.2 s from x 100 to 0 is halfway after 5 frames, so x is near 50.
		move.StartOut();
		Player.RunFrames(5);
		Assert.InRange(box.x, 40, 60);
		Player.RunFrames(6);
		Assert.Equal(new Rect(0, 0, 10, 10), RectOf(box));
		// Reset goes back to the position the box was built at.
		move.Reset();
		Player.RunFrame();
		Assert.Equal(new Rect(5, 5, 10, 10), RectOf(box));
	}

	[Fact]
	public void IntermitenceBlinksAndLabelTypesItsText()
	{
		GuiBox blink = null, fader = null, quick = null;
		AnimIntermitence fade = null, cut = null;
		AnimLabelTextType type = null;
		Player.Build(() =>
		{
			GuiRoot root = Root();
			blink = Gui<GuiBox>("B", root, 0, 0, 10, 10, 0);
			AnimIntermitence a = Add<AnimIntermitence>(blink);
			a.playOnStart = true;
			// At 10 fps and 0.02 s a frame, the blink shows for five frames and hides for five.
			a.playFPS = 10;
			fader = Gui<GuiBox>("F", root, 0, 0, 10, 10, 0);
			fade = Add<AnimIntermitence>(fader);
			// Fading at 50 fps toggles every frame during the 0.1 s fade in and fade out, with
			// steady on or off in between.
			fade.fadeFPS = 50;
			fade.fadeDuration = 0.1f;
			quick = Gui<GuiBox>("Q", root, 0, 0, 10, 10, 0);
			cut = Add<AnimIntermitence>(quick);
			cut.fadeDuration = 0.1f;
			cut.playFPS = 10;
			GuiLabel l = Gui<GuiLabel>("T", root, 0, 0, 10, 10, 0);
			l.text = "abc";
			type = Add<AnimLabelTextType>(l);
			type.playFPS = 10;
		});
		Player.RunFrame();
		fade.StartIn();
		cut.StartIn();
		type.StartIn();
		string b = "", f = "", q = "";
		List<string> t = new List<string>();
		for (int n = 0; n < 40; n++)
		{
			Player.RunFrame();
			b += blink.visible ? 1 : 0;
			f += fader.visible ? 1 : 0;
			q += quick.visible ? 1 : 0;
			t.Add(Player.Drawn.Single(d => d.kind == "Label").text);
			if (n == 20) fade.StartOut();
			// cut is sent out at n 2 while still fading in; fade is sent out only at n 20, once
			// fully in.
			if (n == 2) cut.StartOut();
		}
		Assert.Matches("^0+(1{5}0{5}){3}", b);
		Assert.Matches("^(01)+1{10,}(01)+0{10,}$", f);
		// faded out while still fading in: stays hidden
		Assert.Matches("0{30}$", q);
		// Typing at 10 fps adds one letter every five frames.
		Assert.Equal("a,ab,abc", string.Join(",", t.Distinct()));
		NoErrors();
	}

	[Fact]
	public void PendulumSwingsAndLevelSignShowsItsDigit()
	{
		GuiTexture pendulum = null;
		GuiAnimation sign = null;
		GuiTexture[] digits = new GuiTexture[3];
		Player.Build(() =>
		{
			GuiRoot root = Root();
			pendulum = Gui<GuiTexture>("Pendulum", root, 0, 0, 10, 10, 0);
			Add<PendulumBehaviour>(pendulum);
			LevelNumberSetter setter = Add<LevelNumberSetter>(root);
			// Digit textures n0 to n9 are 20 + i wide, so n1 draws 21 wide.
			setter.numbers = Enumerable.Range(0, 10).Select(i => Tex("n" + i, 20 + i, 30)).ToArray();
			for (int i = 0; i < 3; i++)
			{
				digits[i] = Gui<GuiTexture>("Digit" + i, root, 0, 0, 0, 0, 0);
				AnimInOut a = Add<AnimInOut>(digits[i]);
				a.InScale = Vector2.one;
				a.InDuration = 0.1f;
			}
			setter.leftDigit = digits[0].gameObject;
			setter.onlyDigit = digits[1].gameObject;
			setter.riteDigit = digits[2].gameObject;
			sign = Add<AnimInOut>(Gui<GuiTexture>("LevelSign", root, 0, 0, 100, 30, 0));
			setter.levelSign = sign.gameObject;
		});
		Player.RunFrame();
		// The pendulum reads -10 on the first frame, near -9.2 sixty-two frames on, and back near
		// -10 sixty-three frames after that.
		Assert.Equal(-10f, pendulum.rotation);
		Player.RunFrames(62);
		Assert.InRange(pendulum.rotation, -9.25f, -9.15f);
		Player.RunFrames(63);
		Assert.InRange(pendulum.rotation, -10.05f, -9.95f);
		// The first In shows level 1 in the only-digit slot.
		sign.In();
		Player.RunFrames(15);
		Assert.Equal(new Rect(0, 0, 21, 30), At("n1"));
		// each level sign counts one up: one digit up to 9, then two
		for (int level = 2; level <= 11; level++)
		{
			sign.In();
			Player.RunFrames(15);
			if (level == 2)
				Assert.Equal("n2", digits[1].texture.name);
		}
		// At 11 both the left and the right digit show n1.
		Assert.Equal("n1", digits[0].texture.name);
		Assert.Equal("n1", digits[2].texture.name);
		NoErrors();
	}
}
