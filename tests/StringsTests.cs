/*
 * Each test resets the loader with Page, builds a scene and waits in Load. It then checks the
 * chosen file name, the loaded flag, the error text and which label text is drawn, covering the
 * default English file, a query-named file and a malformed one.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The strings file the page names (language=, else strings-en.xml) loads and labels take their texts.
public class StringsTests : EngineTest
{
	// The loader keeps its state in statics: clear it and the table, then point the page and data folder.
	static void Page(string dataPath, string src)
	{
		foreach (string f in new[] { "m_StringsLoaded", "_strWWW", "_strError" })
			typeof(LocalizationLoader).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, f == "m_StringsLoaded" ? (object)false : null);
		Strings.LoadFromStream(Encoding.UTF8.GetBytes("<strings/>"));
		Player.DataPath = dataPath;
		Player.SrcValue = src;
	}

	// Frames, sleeping a little while the file is read in the background.
	static void Load()
	{
		for (int i = 0; i < 200 && !LocalizationLoader.IsDone(); i++)
		{
			Player.RunFrame();
			Thread.Sleep(5);
		}
		// A few frames after loading let labels pick up the new text.
		Player.RunFrames(3);
	}

	// A GUI root with a label set from STR_PLAY, and the loader.
	static void LabelScene()
	{
		Player.Build(() =>
		{
			GameObject r = new GameObject("GUIRoot", typeof(GuiParameters));
			GuiRoot root = (GuiRoot)r.AddComponent(typeof(GuiRoot));
			root.visible = true;
			root.color = Color.white;
			GameObject go = new GameObject("PlayText");
			go.transform.parent = r.transform;
			GuiLabel label = (GuiLabel)go.AddComponent(typeof(GuiLabel));
			label.visible = true;
			label.color = Color.white;
			label.text = "-";
			StringSetOnTalrovikGUI s = (StringSetOnTalrovikGUI)go.AddComponent(typeof(StringSetOnTalrovikGUI));
			s.LabelToModify = go;
			s.StringToUse = StringConsts.STR_PLAY;
			new GameObject("LocalizationLoader").AddComponent(typeof(LocalizationLoader));
		});
	}

	static string Temp(string name, string xml)
	{
		string dir = Path.Combine(Path.GetTempPath(), "strings-test");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, name), xml);
		return dir;
	}

	[Fact]
	public void GameLevelReadsEnglishWithoutQueryAndTheMenuShowsIt()
	{
		string repoDir = AppContext.BaseDirectory;
		// Walks up from the test output folder until Deploy/strings-en.xml is found.
		while (!File.Exists(Path.Combine(repoDir, "Deploy", "strings-en.xml")))
			repoDir = Path.GetDirectoryName(repoDir);
		Page(Path.Combine(repoDir, "Deploy"), "http://localhost/game.html");
		Splash.splashOnce = false;
		Player.RegisterLevel((int)Scenes.List.Game, Levels.BuildGame);
		Player.LoadLevel((int)Scenes.List.Game);
		Load();
		// Without a language value, the English file is chosen and the menu's play label reads
		// Play.
		Assert.Equal("strings-en.xml", LocalizationLoader.GetConfigFileName());
		Assert.True(LocalizationLoader.AreStringsLoaded());
		Assert.True(DrawnText("Play"));
		NoErrors();
	}

	[Fact]
	public void LanguageInTheQueryNamesTheFile()
	{
		Page(Temp("strings-xx.xml", "<strings><string id=\"STR_PLAY\">Jugar</string></strings>"), "http://localhost/game.html?backEndURL=http://b/&language=strings-xx.xml");
		LabelScene();
		Load();
		Assert.True(DrawnText("Jugar"));
		// The placeholder "-" is gone once the label takes the translated text.
		Assert.False(DrawnText("-"));
		NoErrors();
	}

	[Fact]
	public void MalformedFileKeepsItsErrorAndSetsNoText()
	{
		Page(Temp("bad.xml", "<strings><string id=\"STR_PLAY\">Jugar</strings>"), "http://localhost/game.html?language=bad.xml");
		LabelScene();
		Load();
		// An unclosed element leaves the strings unloaded, with an error starting "Strings Parsing
		// (", and the label still shows "-".
		Assert.False(LocalizationLoader.AreStringsLoaded());
		Assert.StartsWith("Strings Parsing (", LocalizationLoader.GetErrorMsg());
		Assert.True(DrawnText("-"));
		Assert.False(DrawnText("Jugar"));
	}
}
