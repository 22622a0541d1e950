/*
 * Builds small GUI scenes by hand and presses the test panels' buttons at fixed screen points to
 * see what each one changes. The HUD test covers the seed meter mask, radar icons, the multiplier
 * group and the focus and turbo marks. The messages test covers the countdown and level-up images,
 * and the third test covers a group's size and colour animations. Gui and Anim make the objects
 * the managers are wired to inside Player.Build. Click and frame steps then drive the buttons and
 * timers, and the asserts read animation states, mask rectangles and drawn text.
 */
using UnityEngine;
using Xunit;

// The test panels' buttons drive the HUD, the messages and a GUI group.
public class PanelTests : EngineTest
{
	// A visible GUI object, as the Game level makes one (inside Player.Build).
	static T Gui<T>(string name, Component parent) where T : GuiObject
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the scene root, as the score label and message images
		// are.
		if (parent != null) go.transform.parent = parent.transform;
		T g = (T)go.AddComponent(typeof(T));
		g.visible = true;
		g.color = Color.white;
		return g;
	}

	static T Anim<T>(Component c) where T : GuiAnimation
	{
		T a = (T)c.gameObject.AddComponent(typeof(T));
		// Setting both durations to 0.1 s keeps in and out animations within a few frames of the
		// tests' steps.
		a.InDuration = a.OutDuration = 0.1f;
		return a;
	}

	[Fact]
	public void HUDTestButtonsMoveSeedOMeterRadarMultiplierAndSigns()
	{
		GuiMaskedTexture mask = null;
		GuiTexture[] radar = new GuiTexture[3];
		AnimInOut multi = null, focus = null, turbo = null;
		Player.Build(() =>
		{
			GameObject r = new GameObject("GUIRoot", typeof(GuiParameters));
			GuiRoot root = (GuiRoot)r.AddComponent(typeof(GuiRoot));
			root.visible = true;
			root.color = Color.white;
			mask = Gui<GuiMaskedTexture>("SeedOMeter", root);
			mask.maskRect = new Rect(0, 0, 20, 100);
			for (int i = 0; i < 3; i++) radar[i] = Gui<GuiTexture>("Radar" + i, root);
			GuiGroup group = Gui<GuiGroup>("MultiplierGroup", root);
			multi = Anim<AnimInOut>(group);
			focus = Anim<AnimInOut>(Gui<GuiTexture>("Focus", root));
			turbo = Anim<AnimInOut>(Gui<GuiTexture>("Turbo", root));
			HUDManager hud = (HUDManager)new GameObject("HUDManager").AddComponent(typeof(HUDManager));
			hud.SeedOMeterMask = mask.gameObject;
			hud.RadarStatus = new GameObject[] { radar[0].gameObject, radar[1].gameObject, radar[2].gameObject };
			hud.MultiplierGroup = group.gameObject;
			hud.MultiplierLabel = Gui<GuiLabel>("Multiplier", group).gameObject;
			hud.ScoreLabel = Gui<GuiLabel>("Score", null).gameObject;
			hud.focusMark = focus;
			hud.turboMark = turbo;
			hud.delayTime = 0.1f;
			new GameObject("HUDTest").AddComponent(typeof(HUDTest));
		});
		Player.RunFrame();
		Click(150, 125);
		Player.RunFrame();
		// After the first button, the mask keeps the top 10 of its 100 height (y 90); the second
		// button empties it.
		Rect m = GuiMaskedTexture.GetMaskRect(mask.gameObject);
		Assert.Equal(90, m.y);
		Assert.Equal(10, m.height);
		Click(150, 225);
		Player.RunFrame();
		Assert.Equal(0, GuiMaskedTexture.GetMaskRect(mask.gameObject).height);

		// The radar starts on the first icon; the button shows only the third.
		Assert.True(radar[0].visible && !radar[2].visible);
		Click(425, 125);
		Assert.True(radar[2].visible && !radar[0].visible && !radar[1].visible);

		// The multiplier group animates in with its label drawing 2, then goes out on the second
		// button.
		Assert.Equal(GuiAnimation.Automatic.None, multi.GetCurrentState());
		Click(550, 175);
		Player.RunFrame();
		Assert.Equal(GuiAnimation.Automatic.In, multi.GetCurrentState());
		Assert.True(DrawnText("2"));
		Click(550, 275);
		Player.RunFrame();
		Assert.Equal(GuiAnimation.Automatic.Out, multi.GetCurrentState());

		Click(125, 325);
		Player.RunFrame();
		Assert.Equal(GuiAnimation.Automatic.In, focus.GetCurrentState());
		Assert.Equal(GuiAnimation.Automatic.None, turbo.GetCurrentState());
		// After 20 frames, the focus mark has turned Out on its own, without a click, and turbo is
		// untouched until its own button.
		Player.RunFrames(20);
		Assert.Equal(GuiAnimation.Automatic.Out, focus.GetCurrentState());
		Click(225, 325);
		Player.RunFrame();
		Assert.Equal(GuiAnimation.Automatic.In, turbo.GetCurrentState());
		NoErrors();
	}

	[Fact]
	public void MessagesTestButtonsRunCountdownAndLevelUp()
	{
		MessagesManager mm = null;
		AnimInOut[] cd = new AnimInOut[2];
		AnimInOut up = null, only = null;
		Texture2D[] nums = new Texture2D[10];
		Player.Build(() =>
		{
			mm = (MessagesManager)new GameObject("MessagesManager").AddComponent(typeof(MessagesManager));
			for (int i = 0; i < 10; i++) nums[i] = new Texture2D(8, 8);
			for (int i = 0; i < 2; i++) cd[i] = Anim<AnimInOut>(Gui<GuiTexture>("countdown" + i, null));
			up = Anim<AnimInOut>(Gui<GuiTexture>("LevelUp", null));
			only = Anim<AnimInOut>(Gui<GuiTexture>("Only", null));
			mm.CountDownGO = new GameObject[] { cd[0].gameObject, cd[1].gameObject };
			mm.LevelUpGO = up.gameObject;
			mm.onlyDigit = only.gameObject;
			mm.leftDigit = Anim<AnimInOut>(Gui<GuiTexture>("Left", null)).gameObject;
			mm.riteDigit = Anim<AnimInOut>(Gui<GuiTexture>("Right", null)).gameObject;
			mm.numbers = nums;
			mm.CountDownWaitTimeBetween = 0.1f;
			mm.LevelUpWaitTimeToDissapear = 0.2f;
			new GameObject("MessagesTest").AddComponent(typeof(MessagesTest));
		});
		bool go = false;
		// The finished event records that the count reached its end.
		mm.Message321GOFinishedEvent += s => go = true;
		Click(200, 125);
		Player.RunFrame();
		// At first, only the first countdown image is shown; 50 frames later, the event has fired,
		// the state is End and the last image is going out.
		Assert.Equal(GuiAnimation.Automatic.In, cd[0].GetCurrentState());
		Assert.Equal(GuiAnimation.Automatic.None, cd[1].GetCurrentState());
		Player.RunFrames(50);
		Assert.True(go);
		Assert.Equal(MessagesManager.States.End, MessagesManager.s_CountDownState);
		Assert.Equal(GuiAnimation.Automatic.Out, cd[1].GetCurrentState());

		Click(200, 225);
		Player.RunFrame();
		// The level-up button shows the digit 2 as a single-digit texture taken from numbers[2].
		Assert.Same(nums[2], ((GuiTexture)only.GetComponent(typeof(GuiTexture))).texture);
		Assert.Equal(GuiAnimation.Automatic.In, up.GetCurrentState());
		Assert.Equal(GuiAnimation.Automatic.In, only.GetCurrentState());
		// 40 frames later, both level-up images have gone Out and the level-up state reads End.
		Player.RunFrames(40);
		Assert.Equal(MessagesManager.States.End, MessagesManager.s_LevelUpState);
		Assert.Equal(GuiAnimation.Automatic.Out, up.GetCurrentState());
		Assert.Equal(GuiAnimation.Automatic.Out, only.GetCurrentState());
		NoErrors();
	}

	[Fact]
	public void GuiTestManagerButtonsShrinkAndGrowTheGroup()
	{
		GuiGroup g = null;
		Player.Build(() =>
		{
			GameObject m = new GameObject("GuiTestManager");
			m.AddComponent(typeof(GuiTestManager));
			g = Gui<GuiGroup>("GUIGroup", m.transform);
			g.width = 200;
			g.height = 100;
			AnimSizeFromTo s = Anim<AnimSizeFromTo>(g);
			s.OutScale = Vector2.one;
			s.InScale = new Vector2(0.5f, 0.5f);
			AnimColorFromTo c = (AnimColorFromTo)g.gameObject.AddComponent(typeof(AnimColorFromTo));
			c.colorTo = Color.red;
			c.animDurationTo = c.animDurationFrom = 0.1f;
		});
		Player.RunFrame();
		Assert.Equal(200, g.width);
		// The button at (30,15) shrinks the group to its InScale half, 100 by 50, and tints it
		// red; the button at (110,15) returns it to full size and white.
		Click(30, 15);
		Player.RunFrames(10);
		Assert.Equal(100, g.width);
		Assert.Equal(50, g.height);
		Assert.Equal(Color.red, g.color);
		Click(110, 15);
		Player.RunFrames(10);
		Assert.Equal(200, g.width);
		Assert.Equal(Color.white, g.color);
		NoErrors();
	}
}
