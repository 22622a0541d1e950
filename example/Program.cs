// The host's part: loads the game's levels into the stand-in engine, runs frames at real time and
// feeds input from a script (a file, or standard input).
// Usage: dotnet run --project example -- [--src URL] [SCRIPT]
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	// The page the game is loaded from: its query names the strings file and the back end.
	const string DefaultSrc = "http://localhost/game.html?language=strings-en.xml&backEndURL=http://127.0.0.1:8080/";

	/// <summary>
	/// Frame pacing in Frames measures against this clock, which starts when the class is first
	/// used.
	/// </summary>
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static long frameCount;

	public static int Main(string[] args)
	{
		string src = DefaultSrc;
		string script = null;
		// --src takes the next argument; any other -- option prints usage and exits with 2; a bare
		// argument is the script path, and the last one given wins.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--src" && i + 1 < args.Length) src = args[++i];
			else if (args[i].StartsWith("--")) { Console.Error.WriteLine("usage: Example [--src URL] [SCRIPT]"); return 2; }
			else script = args[i];
		}

		// the same round for the same script
		UnityEngine.Random.seed = 1;
		// All three levels are registered before the first load, and Intro is loaded before any
		// script line runs.
		Player.DataPath = FindDeploy();
		Player.SrcValue = src;
		Player.RegisterLevel((int)Scenes.List.Intro, Levels.BuildIntro);
		Player.RegisterLevel((int)Scenes.List.Game, Levels.BuildGame);
		Player.RegisterLevel((int)Scenes.List.Score, Levels.BuildScore);
		Player.LoadLevel((int)Scenes.List.Intro);

		// Without a script path, commands come from standard input until it ends.
		TextReader input = script == null ? Console.In : new StreamReader(script);
		string line;
		int lineNo = 0;
		while ((line = input.ReadLine()) != null)
		{
			lineNo++;
			line = line.Trim();
			// Blank lines and # lines are skipped but still counted, so errors report the script's
			// own line number.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try
			{
				Command(line);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
			{
				Console.Error.WriteLine("line " + lineNo + ": bad command: " + line);
			}
		}
		return 0;
	}

	// Application.dataPath: the Deploy folder of the repo, found above the program or the current directory.
	static string FindDeploy()
	{
		// Searches upward from the program's folder first, then from the current directory; with
		// no Deploy ancestor in either, it falls back to ./Deploy.
		foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				if (Directory.Exists(Path.Combine(d.FullName, "Deploy")))
					return Path.Combine(d.FullName, "Deploy");
			}
		}
		return Path.Combine(Directory.GetCurrentDirectory(), "Deploy");
	}

	static void Command(string line)
	{
		// Splits on any whitespace; a missing word throws IndexOutOfRangeException, which Main
		// reports as a bad command.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
		case "frames":
			Frames(int.Parse(words[1]));
			break;
		case "hold":
			// hold only sets the axis and runs no frame; the value takes effect on later frames.
			Player.SetAxis(words[1], Number(words[2]));
			break;
		case "key":
			// Pause goes through the button path; any other word must be a KeyCode name or
			// Enum.Parse throws ArgumentException. One frame follows.
			if (words[1] == "Pause") Player.PressButton("Pause");
			else Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			Frames(1);
			break;
		case "mouse":
			Player.SetMouse(Number(words[1]), Number(words[2]));
			break;
		case "click":
			// Move, frame, press, frame, release, frame: three frames, so the press and the
			// release land in separate frames.
			Player.SetMouse(Number(words[1]), Number(words[2]));
			Frames(1);
			Player.SetMouseButton(true);
			Frames(1);
			Player.SetMouseButton(false);
			Frames(1);
			break;
		case "type":
			// type and cookie take the rest of the line, inner spaces included.
			Player.SetInputString(Rest(line, 1));
			break;
		case "cookie":
			CookieCutter.SetCookie(words[1], Rest(line, 2));
			break;
		case "show":
			Show();
			break;
		default:
			throw new FormatException();
		}
	}

	// The line after its first n words.
	static string Rest(string line, int n)
	{
		// A count of n+1 leaves the remainder unsplit in the last part; e.g. "cookie name a b"
		// with n = 2 gives "a b", and a line with only n words gives "".
		string[] parts = line.Split(new char[] { ' ', '\t' }, n + 1, StringSplitOptions.RemoveEmptyEntries);
		return parts.Length > n ? parts[n].Trim() : "";
	}

	static float Number(string s)
	{
		// The invariant culture makes "0.5" parse the same under any locale.
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	// Runs n frames, each taking 0.02 s of real time.
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Player.RunFrame();
			frameCount++;
			// Frame k is due at k*20 ms after the clock started; when behind, there is no sleep,
			// so late frames run back to back until caught up. E.g. frame 50 reached at 900 ms
			// waits 100 ms.
			long wait = frameCount * 20 - clock.ElapsedMilliseconds;
			if (wait > 0) Thread.Sleep((int)wait);
		}
	}

	static void Show()
	{
		Console.WriteLine("--- frame " + frameCount + ", level " + Application.loadedLevel + ", time " + Time.time.ToString("F2"));
		// The implicit bool of a Unity object is false for null or destroyed objects.
		if (Application.loadedLevel == (int)Scenes.List.Game && PlayerStateMaster.instance)
		{
			// Read by reflection, so non-public fields work; gives null when the object or the
			// field is missing.
			object coyote = Field(CoyoteStateMaster.instance, "currentState");
			Console.WriteLine("  bird " + PlayerStateMaster.instance.currentState.GetType().Name
				+ " speed " + PlayerStateMaster.movement.z.ToString("F1")
				+ " | coyote " + (coyote == null ? "-" : coyote.GetType().Name)
				+ " crashed " + CoyoteStateMaster.instance.timesCrashed
				+ " | seeds " + Item.seedAmount.ToString("F1") + " " + HUDManager.GetSeedOMeterStatus()
				+ " | camera " + Field(Follow.instance, "currentState"));
		}
		if (ScoreMaster.instance)
			Console.WriteLine("  score " + (int)ScoreMaster.instance.score + " multiplier x" + Field(ScoreMaster.instance, "multiplier"));
		Console.WriteLine("  pause " + Options.OnPause + " timeScale " + Time.timeScale + " volume " + SoundManager.MasterVolume);
		// Drawn items with zero width or height are counted, not printed.
		int empty = 0;
		foreach (Player.DrawnItem d in Player.Drawn)
		{
			if (d.rect.width > 0 && d.rect.height > 0)
				Console.WriteLine("  " + d);
			else
				empty++;
		}
		if (empty > 0)
			Console.WriteLine("  (and " + empty + " drawn with no size)");
	}

	static object Field(object o, string name)
	{
		if (o == null) return null;
		// Looks only at the runtime type, so a private field declared in a base class is not
		// found.
		FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return f == null ? null : f.GetValue(o);
	}
}
