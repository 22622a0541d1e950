// Stand-in for the game engine (not the engine itself): time, input, screen, application and the
// debug log, as the host sets and advances them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Space, M }
	public enum RuntimePlatform { OSXEditor, WindowsWebPlayer, WindowsEditor }

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance()
		{
			deltaTime = fixedDeltaTime * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += fixedDeltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			deltaTime = 0;
			time = timeSinceLevelLoad = realtimeSinceStartup = 0;
		}
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> nextPressed = new HashSet<string>(), pressed = new HashSet<string>();
		internal static Vector2 mouse;
		internal static bool mouseDown, mouseWasDown, mouseDownBefore;
		internal static string nextInputString = "";
		public static string inputString { get; private set; } = "";

		internal static void BeginFrame()
		{
			pressed = nextPressed;
			nextPressed = new HashSet<string>();
			inputString = nextInputString;
			nextInputString = "";
			mouseWasDown = mouseDownBefore;
			mouseDownBefore = mouseDown;
		}

		internal static void Reset()
		{
			axes.Clear();
			nextPressed.Clear();
			pressed.Clear();
			mouse = Vector2.zero;
			mouseDown = mouseWasDown = mouseDownBefore = false;
			nextInputString = inputString = "";
		}

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key.ToString()); }
		public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown && !mouseWasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseDown && mouseWasDown; }
	}

	public static class Screen
	{
		public static int width = 688;
		public static int height = 375;
		public static bool fullScreen;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string dataPath { get; internal set; } = "";
		public static string srcValue { get; internal set; } = "";
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsWebPlayer; } }

		public static void LoadLevel(int index) { Scene.pendingLevel = index; }
		public static float GetStreamProgressForLevel(int levelIndex) { return Scene.levels.ContainsKey(levelIndex) ? 1 : 0; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Player.Logs.Add(line);
			Console.WriteLine(line);
		}
		public static void LogException(Exception e)
		{
			Player.Errors.Add(e);
			Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
		public static void DrawLine(Vector3 start, Vector3 end) { Player.Lines.Add(new Vector3[] { start, end }); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { DrawLine(start, end); }
	}
}
