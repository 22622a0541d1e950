// Stand-in for the game engine's player (not engine API): what the host program and the tests call
// to register and load levels, run frames, make prefabs, feed input and read what GUI drew.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Player
	{
		public class DrawnItem
		{
			public string kind;
			public Rect rect;
			public string text;
			public string texture;
			public override string ToString()
			{
				return kind + " " + rect + (text != null ? " \"" + text + "\"" : "") + (texture != null ? " [" + texture + "]" : "");
			}
		}

		public static List<DrawnItem> Drawn = new List<DrawnItem>();
		public static List<string> Logs = new List<string>();
		public static List<Exception> Errors = new List<Exception>();
		// Debug.DrawLine's lines, from and to
		public static List<Vector3[]> Lines = new List<Vector3[]>();

		public static string DataPath { get { return Application.dataPath; } set { Application.dataPath = value; } }
		public static string SrcValue { get { return Application.srcValue; } set { Application.srcValue = value; } }

		public static void Reset()
		{
			Scene.Clear();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Resources.table.Clear();
			Logs.Clear();
			Errors.Clear();
			Drawn.Clear();
			Lines.Clear();
			Screen.width = 688;
			Screen.height = 375;
			Screen.fullScreen = false;
			Application.loadedLevel = 0;
			Application.dataPath = "";
			Application.srcValue = "";
		}

		public static void RegisterLevel(int index, Action build) { Scene.levels[index] = build; }
		public static void LoadLevel(int index) { Scene.LoadLevel(index); }
		public static void Build(Action setup) { Scene.Build(setup); }

		public static void RunFrame() { Scene.Frame(); }
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Scene.Frame();
		}

		public static GameObject MakePrefab(GameObject go)
		{
			if (go.transform.parent != null) go.transform.parent = null;
			Scene.MakeAsset(go);
			return go;
		}

		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		public static void PressKey(KeyCode key) { Input.nextPressed.Add(key.ToString()); }
		public static void PressButton(string name) { Input.nextPressed.Add(name); }
		public static void SetMouse(float x, float y) { Input.mouse = new Vector2(x, y); }
		public static void SetMouseButton(bool down) { Input.mouseDown = down; }
		public static void SetInputString(string s) { Input.nextInputString = s; }
		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void AddResource(string path, Object obj) { Resources.table[path] = obj; }

		public static AudioClip MakeClip(string name, float length)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = length;
			return clip;
		}

		public static void SetClipLength(Animation animation, string state, float length)
		{
			animation[state].length = length;
		}
	}
}
