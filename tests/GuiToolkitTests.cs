/*
 * Tests the GUI toolkit: GuiRoot draws a tree of GuiObjects built from GameObject children, routes
 * the mouse to them and lays them out against the screen, alongside widgets, fades, animated
 * textures and the HUD meter. Each test builds a tree with Root, Gui and Tex inside Player.Build,
 * sets the mouse, typed text or screen size through Player, runs frames and checks Player.Drawn.
 * Root, Gui, Tex and ResetGui are internal so GuiAnimationTests builds its trees the same way; the
 * layout numbers are against a 688 × 375 reference screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Pos = GuiObject.ProportionalPos;
using Sca = GuiObject.ProportionalSca;

public class GuiToolkitTests : EngineTest
{
	public GuiToolkitTests() { ResetGui(); }

	/// <summary>
	/// The toolkit keeps the mouse target, focus, scale factors and fade texture in statics, which
	/// would otherwise carry over from one test to the next.
	/// </summary>
	internal static void ResetGui()
	{
		GuiParameters.previousMouseObject = null;
		GuiParameters.previousMouseInteraction = MouseInteraction.Nothing;
		GuiParameters.focusedControl = null;
		GuiParameters.scaleFactorX = GuiParameters.scaleFactorY = 1;
		GuiObject.s_GuiFadeTexture = null;
	}

	internal static GuiRoot Root()
	{
		// GuiParameters sits on the root's GameObject together with GuiRoot.
		GuiRoot r = (GuiRoot)new GameObject("GUIRoot", typeof(GuiParameters), typeof(GuiRoot)).GetComponent(typeof(GuiRoot));
		r.visible = true; r.color = Color.white;
		return r;
	}

	internal static T Gui<T>(string name, GuiObject parent, int x, int y, int w, int h, int depth) where T : GuiObject
	{
		GameObject go = new GameObject(name);
		// Parenting through the transform is what puts the object in the tree; its rect is
		// relative to the parent's.
		go.transform.parent = parent.transform;
		T g = (T)go.AddComponent(typeof(T));
		g.x = x; g.y = y; g.width = w; g.height = h; g.depth = depth;
		// Visible and white, so it draws unless a test changes that.
		g.visible = true; g.color = Color.white;
		return g;
	}

	/// <summary>
	/// The name is what Player.Drawn reports as the texture, so the tests look drawings up by it.
	/// </summary>
	internal static Texture2D Tex(string name, int w, int h) { Texture2D t = new Texture2D(w, h); t.name = name; return t; }

	static void Mouse(float x, float y, bool down) { Player.SetMouse(x, y); Player.SetMouseButton(down); Player.RunFrame(); }

	/// <summary>
	/// Throws if nothing drawn matches.
	/// </summary>
	static Rect At(string textOrTexture) { return Player.Drawn.First(d => d.text == textOrTexture || d.texture == textOrTexture).rect; }

	[Fact]
	public void RootDrawsTreeInDepthOrderAndClickReachesButton()
	{
		GuiButton play = null;
		Player.Build(() =>
		{
			GuiRoot root = Root();
			Gui<GuiTexture>("Back", root, 0, 0, 688, 375, 10).texture = Tex("back", 688, 375);
			GuiGroup panel = Gui<GuiGroup>("Panel", root, 100, 50, 300, 200, 5);
			Gui<GuiLabel>("Title", panel, 10, 10, 200, 30, 0).text = "Hi";
			play = Gui<GuiButton>("Play", panel, 10, 100, 100, 40, 1);
			play.text = "Play";
			play.MouseEnabled = true;
			Gui<GuiBox>("Frame", root, 0, 0, 50, 50, 20).text = "box";
		});
		List<string> events = new List<string>();
		play.MouseEvent += (s, e) => events.Add(e.Type.ToString());
		// Higher depth draws first, so in the root Frame (20) comes before Back (10) and the panel
		// (5), and in the panel the button (1) comes before the label (0). The click at (160, 170)
		// lands on Play, drawn at the panel's (100, 50) plus (10, 100).
		Click(160, 170);
		Assert.Equal("Box box,DrawTexture back,Button Play,Label Hi", string.Join(",", Player.Drawn.Select(d => d.kind + " " + (d.texture ?? d.text))));
		Assert.Equal(new Rect(110, 150, 100, 40), At("Play"));
		Assert.Equal("MouseOver,MouseDown,MouseUp", string.Join(",", events));
		// the panel taken out to the scene root: no longer drawn
		GameObject.Find("Panel").transform.parent = null;
		Player.RunFrames(2);
		Assert.Equal("Box box,DrawTexture back", string.Join(",", Player.Drawn.Select(d => d.kind + " " + (d.texture ?? d.text))));
		NoErrors();
	}

	[Fact]
	public void MouseEventsGoToTheTopmostObjectUnderTheMouse()
	{
		GuiBox a = null, b = null;
		Player.Build(() =>
		{
			GuiRoot root = Root();
			a = Gui<GuiBox>("A", root, 0, 0, 100, 100, 0);
			b = Gui<GuiBox>("B", root, 50, 0, 100, 100, 1);
		});
		List<string> events = new List<string>();
		foreach (GuiBox g in new[] { a, b })
		{
			g.MouseEnabled = true;
			g.MouseEvent += (s, e) => events.Add(((GuiObject)s).name + e.Type);
		}
		Click(75, 50); // over both: A is on top
		Mouse(125, 50, false); // B only
		// Pressing in B, leaving and coming back gives DragOut and DragOver instead of MouseOut
		// and MouseOver, and the release inside gives MouseUp.
		Mouse(125, 50, true);
		Mouse(200, 50, true); // dragged out
		Mouse(125, 50, true); // dragged back in
		Mouse(125, 50, false);
		Mouse(300, 300, false);
		Assert.Equal("AMouseOver,AMouseDown,AMouseUp,AMouseOut,BMouseOver,BMouseDown,BDragOut,BDragOver,BMouseUp,BMouseOut", string.Join(",", events));
	}

	[Fact]
	public void ProportionalLayoutScalesAndAligns()
	{
		// Twice the 688 reference width at the same height, so the horizontal factor is 2 and the
		// vertical 1.
		Player.SetScreen(1376, 375);
		Player.Build(() =>
		{
			GuiRoot root = Root();
			GuiObject g = Gui<GuiBox>("both", root, 10, 20, 100, 50, 0);
			g.ProportionalPosition = Pos.Both;
			g.ProportionalScale = Sca.Both;
			g = Gui<GuiBox>("aspect", root, 10, 20, 100, 50, 0);
			g.ProportionalPosition = Pos.Horizontal_Mantaining_Aspect_Ratio;
			g.ProportionalScale = Sca.Vertical_Mantaining_Aspect_Ratio;
			g = Gui<GuiBox>("corner", root, -10, -5, 100, 50, 0);
			g.ProportionalScale = Sca.Horizontal_Mantaining_Aspect_Ratio;
			g.HorizontalPositioning = GuiObject.HorizontalPosition.Right;
			g.VerticalPositioning = GuiObject.VerticalPosition.Bottom;
			g = Gui<GuiBox>("centre", root, 0, 0, 100, 50, 0);
			g.HorizontalPositioning = GuiObject.HorizontalPosition.Center;
			g.VerticalPositioning = GuiObject.VerticalPosition.Middle;
			Gui<GuiBox>("stretch", root, 5, 5, -20, -10, 0).ProportionalScale = Sca.StretchBoth;
		});
		foreach (GuiBox box in GameObject.Find("GUIRoot").GetComponentsInChildren(typeof(GuiBox))) box.text = box.name;
		Player.RunFrame();
		// both: x 10 × 2 = 20 and width 200, with y and height unchanged. aspect scales the
		// position by the horizontal factor (20, 40) and the size by the vertical one. corner is
		// 200 × 100 with its right and bottom 10 and 5 in: 1376 − 200 − 10 = 1166, 375 − 100 − 5 =
		// 270. centre x is (1376 − 100) / 2 = 638. stretch takes negative sizes as margins: 1376 −
		// 20 = 1356 by 365.
		Assert.Equal(new Rect(20, 20, 200, 50), At("both"));
		Assert.Equal(new Rect(20, 40, 100, 50), At("aspect"));
		Assert.Equal(new Rect(1166, 270, 200, 100), At("corner"));
		Assert.Equal(new Rect(638, 162.5f, 100, 50), At("centre"));
		Assert.Equal(new Rect(5, 5, 1356, 365), At("stretch"));
	}

	[Fact]
	public void FadeOutThenInCoversTheScreen()
	{
		Player.AddResource("PixelNegro", Tex("PixelNegro", 1, 1));
		Player.Build(() => Root());
		Player.RunFrame();
		// FadeOut(10) raises the cover's alpha 10 a second: 2 frames of 0.02 s give 0.4, and it is
		// done and NONE by frame 8; FadeIn takes it back to 0 the same way.
		GuiObjectContainer.FadeOut(10);
		Player.RunFrames(2);
		Assert.Equal(GuiObjectContainer.FadeType.OUT, GuiObjectContainer.GetFadeStatus());
		Assert.Equal(0.4f, GUI.color.a, 3);
		Assert.Equal(new Rect(0, 0, 688, 375), At("PixelNegro"));
		Player.RunFrames(6);
		Assert.Equal(GuiObjectContainer.FadeType.NONE, GuiObjectContainer.GetFadeStatus());
		Assert.Equal(1f, GUI.color.a);
		GuiObjectContainer.FadeIn(10);
		Player.RunFrames(8);
		Assert.Equal(GuiObjectContainer.FadeType.NONE, GuiObjectContainer.GetFadeStatus());
		Assert.Equal(0f, GUI.color.a);
	}

	[Fact]
	public void WidgetsDrawLabelsCursorSliderAndTiles()
	{
		GuiHorizontalSlider slider = null;
		GuiTileableTexture tile = null;
		Texture2D pattern = Tex("pattern", 4, 4);
		Color[] px = new Color[16];
		for (int i = 0; i < 16; i++) px[i] = new Color(i / 16f, 0, 0, 1);
		pattern.SetPixels(px);
		Player.Build(() =>
		{
			GuiRoot root = Root();
			GuiLabel l = Gui<GuiLabel>("Spaced", root, 0, 0, 100, 20, 0);
			l.text = "ab";
			l.SpacesBetweenCharacters = 1;
			l.DropShadow = true;
			l.DropShadowX = 2;
			l.DropShadowY = 3;
			Gui<GuiLabel>("Pic", root, 0, 30, 10, 10, 0).texture = Tex("labelpic", 10, 10);
			Gui<GuiLabel>("Empty", root, 0, 50, 10, 10, 0);
			Gui<GuiCursor>("Cursor", root, 200, 0, 0, 0, 0).texture = Tex("cursor", 16, 24);
			slider = Gui<GuiHorizontalSlider>("Slider", root, 300, 0, 200, 20, 0);
			tile = Gui<GuiTileableTexture>("Tile", root, 100, 100, 10, 6, 0);
			tile.texture = pattern;
		});
		// Pressing at x 350 on the slider from 300, 200 wide, sets (350 − 300) / 200 = 0.25.
		Player.SetMouse(350, 10);
		Player.SetMouseButton(true);
		Player.RunFrame();
		// One space after each character makes a b with a trailing space; the shadow copy is drawn
		// first, offset by (2, 3).
		Assert.Equal(new[] { new Rect(2, 3, 100, 20), new Rect(0, 0, 100, 20) }, Player.Drawn.Where(d => d.text == "a b ").Select(d => d.rect));
		Assert.Equal(new Rect(0, 30, 10, 10), At("labelpic"));
		Assert.Equal(new Rect(200, 0, 16, 24), At("cursor"));
		Assert.Equal(0.25f, slider.currentValue);
		Assert.Equal(new Rect(100, 100, 10, 6), Player.Drawn.Single(d => d.texture == "").rect);
		// The tiled copy repeats the 4 × 4 pattern: pixel (9, 5) takes pattern (9 mod 4, 5 mod 4)
		// = (1, 1) and (7, 2) takes (3, 2), indexed y × 4 + x.
		Texture2D tiled = (Texture2D)typeof(GuiTileableTexture).GetField("tileableTexture", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tile);
		Assert.Equal(px[1 * 4 + 1], tiled.GetPixels(9, 5, 1, 1)[0]);
		Assert.Equal(px[2 * 4 + 3], tiled.GetPixels(7, 2, 1, 1)[0]);
		NoErrors();
	}

	[Fact]
	public void TextFieldsTakeTypingWhileFocused()
	{
		GuiTextField a = null, b = null, c = null;
		Player.Build(() =>
		{
			GuiRoot root = Root();
			a = Gui<GuiTextField>("A", root, 0, 0, 100, 20, 0);
			b = Gui<GuiTextField>("B", root, 0, 30, 100, 20, 0);
			a.Editable = b.Editable = true;
			a.OnlyUppercase = true;
			b.MaxLength = 3;
			c = Gui<GuiTextField>("C", root, 0, 60, 100, 20, 0);
			c.Editable = c.PasswordField = true;
		});
		// Blurring a after b took focus leaves b focused; disabling b later clears the focus.
		a.focus();
		Player.RunFrame();
		// Each string is fed one frame after focus: a uppercases it, and b keeps only the first 3
		// characters, its MaxLength.
		Player.SetInputString("ab");
		Player.RunFrame();
		b.focus();
		a.blur();
		Assert.Same(b, GuiParameters.focusedControl);
		Player.RunFrame();
		Player.SetInputString("cdef");
		Player.RunFrame();
		Assert.Equal("AB", a.text);
		Assert.Equal("cde", b.text);
		b.enabled = false;
		Assert.Null(GuiParameters.focusedControl);
		// a password field takes typing and shows one * a character
		c.focus();
		Player.RunFrame();
		Player.SetInputString("pw");
		Player.RunFrame();
		Assert.Equal("pw", c.text);
		Assert.Contains(Player.Drawn, d => d.kind == "PasswordField" && d.text == "**");
		NoErrors();
	}

	[Fact]
	public void AnimatedTextureStepsFramesInEachPlayMode()
	{
		// Frames come from resources under the path anim, f0 to f2; o is the texture shown before
		// and after playing.
		for (int i = 0; i < 3; i++) Player.AddResource("anim/f" + i, Tex("f" + i, 8, 8));
		List<GuiAnimatedTexture> all = new List<GuiAnimatedTexture>();
		Player.Build(() =>
		{
			GuiRoot root = Root();
			for (int m = 0; m < 5; m++)
			{
				GuiAnimatedTexture g = Gui<GuiAnimatedTexture>("Anim" + m, root, m * 10, 0, 8, 8, 0);
				// Play modes are cast from 0 to 4; at 10 fps each image holds for five 0.02 s
				// frames.
				g.playMode = (GuiAnimatedTexture.playModes)m;
				g.texture = Tex("o", 8, 8);
				g.animatedTexturePath = "anim";
				g.FPS = 10;
				all.Add(g);
			}
		});
		List<string>[] seen = null;
		void Watch(int frames)
		{
			seen = all.Select(g => new List<string>()).ToArray();
			for (int f = 0; f < frames; f++)
			{
				Player.RunFrame();
				for (int m = 0; m < 5; m++)
				{
					string tex = Player.Drawn.Single(d => d.rect.x == m * 10).texture;
					if (seen[m].Count == 0 || seen[m].Last() != tex) seen[m].Add(tex);
				}
			}
		}
		Watch(60);
		// Once ends on o, loop repeats f0 to f2, bounce goes back down to f0 and then o, bounce
		// loop keeps turning, and mode 4 changes image 11 times in 60 frames.
		Assert.Equal("o,f0,f1,f2,o", string.Join(",", seen[0]));
		Assert.Equal("o,f0,f1,f2,f0,f1,f2,f0,f1,f2,f0,f1", string.Join(",", seen[1]));
		Assert.Equal("o,f0,f1,f2,f1,f0,o", string.Join(",", seen[2]));
		Assert.StartsWith("o,f0,f1,f2,f1,f0,f1,f2", string.Join(",", seen[3]));
		Assert.Equal(11, seen[4].Count - 1);
		// a bounce played again runs its frames again
		all[2].Play();
		Watch(40);
		Assert.Equal("o,f0,f1,f2,f1,f0,o", string.Join(",", seen[2]));
		NoErrors();
	}

	[Fact]
	public void SeedOMeterMaskShrinksWithTheSeeds()
	{
		GuiMaskedTexture mask = null;
		Player.Build(() =>
		{
			GuiRoot root = Root();
			HUDManager hm = (HUDManager)root.gameObject.AddComponent(typeof(HUDManager));
			// The score label, multiplier group and radar are filled in along with the mask; only
			// the mask is checked.
			hm.ScoreLabel = Gui<GuiLabel>("Score", root, 0, 0, 100, 20, 0).gameObject;
			GuiGroup mult = Gui<GuiGroup>("Mult", root, 0, 30, 80, 30, 0);
			mult.gameObject.AddComponent(typeof(AnimInOut));
			hm.MultiplierGroup = mult.gameObject;
			hm.RadarStatus = new[] { Gui<GuiBox>("Radar", root, 0, 0, 10, 10, 0).gameObject };
			mask = Gui<GuiMaskedTexture>("Meter", root, 600, 60, 40, 200, 0);
			mask.texture = Tex("fill", 40, 200);
			mask.maskRect = new Rect(0, 0, 40, 200);
			hm.SeedOMeterMask = mask.gameObject;
		});
		Player.RunFrame();
		// 25 shows a quarter of the 200 high mask, 50 pixels kept at the bottom (260 − 50 = 210);
		// 140 is capped at the full 200.
		HUDManager.SetSeedOMeter(25);
		Player.RunFrame();
		Assert.Equal(new Rect(600, 210, 40, 50), At("fill"));
		HUDManager.SetSeedOMeter(140);
		Player.RunFrame();
		Assert.Equal(new Rect(600, 60, 40, 200), At("fill"));
		NoErrors();
	}
}
