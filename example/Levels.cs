// The levels as the engine loads them from scene files: the objects, their components and the
// values set on them. Art and sound are blank placeholders made here.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Levels
{
	// ---- helpers

	static Dictionary<string, Texture2D> s_Textures = new Dictionary<string, Texture2D>();

	// A blank placeholder texture, one per name.
	static Texture2D Tex(string name, int w, int h)
	{
		Texture2D t;
		// A repeated name returns the first texture even if w and h differ; the cache is static,
		// so textures persist across level builds.
		if (!s_Textures.TryGetValue(name, out t))
		{
			t = new Texture2D(w, h);
			t.name = name;
			s_Textures[name] = t;
		}
		return t;
	}

	static GameObject Obj(string name, Transform parent, params Type[] comps)
	{
		// Shorthand that puts the object at its parent's origin, or at the world origin without a
		// parent.
		return Obj(name, parent, Vector3.zero, comps);
	}

	static GameObject Obj(string name, Transform parent, Vector3 localPos, params Type[] comps)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position so localPos is taken relative to the parent;
		// with no parent it is the world position.
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = localPos;
		foreach (Type t in comps) go.AddComponent(t);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	static T Get<T>(GameObject go) where T : Component
	{
		return (T)go.GetComponent(typeof(T));
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider c = Add<BoxCollider>(go);
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	static Transform Mark(string name, Vector3 pos, Vector3 euler)
	{
		// A root object placed by world position and rotated by Euler angles in degrees.
		Transform t = new GameObject(name).transform;
		t.position = pos;
		t.rotation = Quaternion.Euler(euler);
		return t;
	}

	static Animation Anim(GameObject go, params object[] clips)
	{
		Animation a = Add<Animation>(go);
		// clips is read as name, length pairs, and a trailing unpaired name is ignored; lengths
		// must be boxed floats such as 1.0f, because a boxed int like 1 fails the float cast with
		// InvalidCastException.
		for (int i = 0; i + 1 < clips.Length; i += 2)
			Player.SetClipLength(a, (string)clips[i], (float)clips[i + 1]);
		return a;
	}

	// ---- GUI helpers

	static T Gui<T>(string name, Component parent, int x, int y, int w, int h, int depth) where T : GuiObject
	{
		// Every element starts visible and white at the given rect and depth.
		T g = Add<T>(Obj(name, parent.transform));
		g.x = x;
		g.y = y;
		g.width = w;
		g.height = h;
		g.depth = depth;
		g.visible = true;
		g.color = Color.white;
		return g;
	}

	static T Align<T>(T g, GuiObject.HorizontalPosition h, GuiObject.VerticalPosition v) where T : GuiObject
	{
		g.HorizontalPositioning = h;
		g.VerticalPositioning = v;
		return g;
	}

	static T Center<T>(T g) where T : GuiObject
	{
		return Align(g, GuiObject.HorizontalPosition.Center, GuiObject.VerticalPosition.Middle);
	}

	static GuiGroup Group(string name, Component parent, int x, int y, int w, int h, int depth)
	{
		return Gui<GuiGroup>(name, parent, x, y, w, h, depth);
	}

	static GuiTexture Pic(string name, Component parent, int x, int y, int w, int h, int depth, string texture)
	{
		GuiTexture g = Gui<GuiTexture>(name, parent, x, y, w, h, depth);
		g.texture = Tex(texture, w, h);
		return g;
	}

	static GuiTexture Region(string name, Component parent, int x, int y, int w, int h, string texture)
	{
		// A mouse-enabled picture at depth 2.
		GuiTexture g = Pic(name, parent, x, y, w, h, 2, texture);
		g.MouseEnabled = true;
		return g;
	}

	// A label; its text comes from the strings file unless str is NOT_DEF.
	static GuiLabel Label(string name, Component parent, int x, int y, int w, int h, int depth, StringConsts str, string text)
	{
		GuiLabel g = Gui<GuiLabel>(name, parent, x, y, w, h, depth);
		g.text = text;
		// Only real string ids get a StringSetOnTalrovikGUI; NOT_DEF labels keep their literal
		// text.
		if (str != StringConsts.NOT_DEF)
		{
			StringSetOnTalrovikGUI s = Add<StringSetOnTalrovikGUI>(g.gameObject);
			s.LabelToModify = g.gameObject;
			s.StringToUse = str;
		}
		return g;
	}

	// A button of the pause menu: mouse region, normal and roll-over labels.
	static GameObject[] Button(string name, Component parent, int x, int y, int w, int h, StringConsts str)
	{
		// Region and labels share one rect; the labels sit at depth 1, the region at 2, and only
		// the normal label starts visible.
		GuiTexture region = Region(name + "Region", parent, x, y, w, h, "button_region");
		GuiLabel normal = Label(name + "Normal", parent, x, y, w, h, 1, str, "");
		GuiLabel over = Label(name + "Over", parent, x, y, w, h, 1, str, "");
		over.visible = false;
		return new GameObject[] { region.gameObject, normal.gameObject, over.gameObject };
	}

	// Fades in on In and out on Out; reversed (shown until In) for the how-to-play pages.
	static AnimInOut Fade(GuiObject g, bool reversed)
	{
		AnimInOut a = Add<AnimInOut>(g.gameObject);
		a.Type = AnimInOut.AnimationTypes.Color;
		// Not reversed: In colour clear and Out colour white; reversed swaps them, and both
		// durations are 0.3 s.
		a.InColor = reversed ? Color.white : Color.clear;
		a.OutColor = reversed ? Color.clear : Color.white;
		a.InDuration = a.OutDuration = 0.3f;
		return a;
	}

	// Grows from nothing around its centre on In, shrinks back on Out.
	static AnimInOut Zoom(GuiObject g)
	{
		// The pivot is set at half the size before the scale animation is added; e.g. 200x60 gives
		// (100,30).
		g.pivot = new Vector2(g.width / 2, g.height / 2);
		AnimInOut a = Add<AnimInOut>(g.gameObject);
		a.Type = AnimInOut.AnimationTypes.Scale;
		a.OutScale = Vector2.zero;
		a.InScale = Vector2.one;
		a.InDuration = a.OutDuration = 0.25f;
		a.InEasing = Tweenable.easings.BackEaseOut;
		return a;
	}

	static GameObject GuiRootObject()
	{
		// The root object carries GuiParameters alongside the GuiRoot.
		GameObject root = Obj("GUIRoot", null, typeof(GuiParameters));
		GuiRoot r = Add<GuiRoot>(root);
		r.visible = true;
		r.color = Color.white;
		return root;
	}

	// ---- level 0: Intro

	public static void BuildIntro()
	{
		Add<Intro>(Obj("Intro", null));
		Preloader p = Add<Preloader>(Obj("Preloader", null));
		p.BackgroundImage = Tex("preloader_background", 688, 375);
		p.BackgroundRect = new Rect(0, 0, 688, 375);
		p.ProgressBarImage = Tex("preloader_bar", 400, 20);
		// The bar is centred across the canvas: (688-400)/2 = 144.
		p.ProgressBarRect = new Rect(144, 320, 400, 20);
		p.SceneToSwitch = Scenes.List.Game;
	}

	// ---- level 2: Score

	public static void BuildScore()
	{
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 1, -10), typeof(Camera));
		cam.tag = "MainCamera";

		GuiRoot root = Get<GuiRoot>(GuiRootObject());
		Pic("GUITexture", root, 0, 0, 688, 375, 10, "score_background");
		Label("ScoreTitle", root, 0, 40, 688, 40, 5, StringConsts.STR_SCORE_TITLE, "");
		GuiLabel score = Label("ScoreLabel", root, 0, 100, 688, 60, 5, StringConsts.NOT_DEF, "");
		// The Try Again region and label share rect (244,290,200,50), centred: (688-200)/2 = 244.
		GuiTexture again = Region("TryAgainRegion", root, 244, 290, 200, 50, "button_region");
		Label("TryAgainLabel", root, 244, 290, 200, 50, 1, StringConsts.STR_SCORE_TRYAGAIN, "");

		GameObject manager = Obj("ScoreManager", null);
		ScoreManager sm = Add<ScoreManager>(manager);
		sm.TryAgainRegion = again.gameObject;
		sm.ScoreLabel = score.gameObject;
		Add<Score>(manager);
		Add<CallezoBackEnd>(Obj("CallezoBackEnd", null));
	}
}
