/*
 * Drives CallezoBackEnd, the back-end panel and the Score level through the test Player against a
 * real back end run as a child dotnet process. BackEndServer is the xUnit class fixture, so one
 * server starts before the first test and is killed after the last. Scores saved by one test
 * therefore stay on the server for the others, and each test posts its own number. Tests start
 * calls whose callback Done records the result, then pump frames with Until until the result
 * arrives.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The back-end stand-in, run as a child process on a free local port for the tests of this class.
public class BackEndServer : IDisposable
{
	public readonly int Port = FreePort();
	readonly Process m_Process;

	public BackEndServer()
	{
		// DOTNET_HOST_PATH, when set, names the dotnet host running the tests; otherwise dotnet is
		// looked up on the PATH. Two accounts are registered: alice for the score tests and
		// demo_user for the panel.
		ProcessStartInfo psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Backend.dll"), "--port", Port.ToString(),
			"--user", "alice:secret", "--user", "demo_user:YOUR_PASSWORD" })
			psi.ArgumentList.Add(a);
		psi.RedirectStandardOutput = true;
		m_Process = Process.Start(psi);
		string line;
		// Blocks until the child prints a line starting with listening, or its output ends, so no
		// test sends a request before the server accepts connections.
		while ((line = m_Process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening")) { }
		// drain what it logs
		System.Threading.Tasks.Task.Run(() => m_Process.StandardOutput.ReadToEnd());
	}

	public static int FreePort()
	{
		// Port 0 makes the OS pick an unused loopback port. The listener is stopped at once so the
		// port can go to the child server, or to a test that wants a port with nothing listening.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

	// the scores the server holds for the game
	public string Dump()
	{
		using (HttpClient c = new HttpClient())
			return c.GetStringAsync(Url + "games/score/dump?game=" + CallezoBackEnd.GAME_NAME).Result;
	}

	public void Dispose()
	{
		m_Process.Kill();
		m_Process.WaitForExit();
		m_Process.Dispose();
	}
}

// CallezoBackEnd's calls, the back-end panel and the Score level against the back end.
public class BackEndTests : EngineTest, IClassFixture<BackEndServer>
{
	readonly BackEndServer m_Server;
	CommResult? m_Result;
	string m_Msg;
	int m_Calls;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with empty username and sid
	/// cookies and no back-end URI, even though the server and these statics outlive it.
	/// </summary>
	public BackEndTests(BackEndServer server)
	{
		m_Server = server;
		CookieCutter.SetCookie("username", "");
		CookieCutter.SetCookie("sid", "");
		CallezoBackEnd.URI = null;
	}

	void Done(CommResult cr, string msg)
	{
		m_Result = cr;
		m_Msg = msg;
		m_Calls++;
	}

	void Clear()
	{
		m_Result = null;
		m_Msg = null;
		m_Calls = 0;
	}

	// CallezoBackEnd on an object, its URL from the page's query
	void BackEnd()
	{
		Player.SrcValue = "http://localhost/game.html?backEndURL=" + m_Server.Url;
		Obj("CallezoBackEnd", null, typeof(CallezoBackEnd));
		Assert.Equal(m_Server.Url, CallezoBackEnd.URI);
	}

	// runs frames while waiting on the network
	static bool Until(Func<bool> done, double seconds = 15)
	{
		// Pumps a frame every 5 ms so answers reach their callbacks. done is tested once more
		// after the deadline, so a result from the last frame still counts. Until(() => false, t)
		// just runs frames for t seconds.
		Stopwatch w = Stopwatch.StartNew();
		while (!done() && w.Elapsed.TotalSeconds < seconds)
		{
			Player.RunFrame();
			Thread.Sleep(5);
		}
		return done();
	}

	bool Answered() { return Until(() => m_Result != null); }

	static bool Logged(string line) { return Player.Logs.Contains(line); }

	[Fact]
	public void LoginGivesSessionIdAndWrongPasswordOrNoServerAnError()
	{
		BackEnd();
		CallezoBackEnd.Login("alice", "secret", Done);
		Assert.True(Answered());
		Assert.Equal(CommResult.DONE_OK, m_Result);
		// A successful login hands back the session id as the message: 32 lowercase hex digits.
		Assert.Matches("^[0-9a-f]{32}$", m_Msg);

		Clear();
		CallezoBackEnd.Login("alice", "wrong", Done);
		Assert.True(Answered());
		Assert.Equal(CommResult.DONE_ERROR, m_Result);
		Assert.Equal("", m_Msg);

		// nobody listens on the port
		CallezoBackEnd.SetURI("http://127.0.0.1:" + BackEndServer.FreePort() + "/");
		Clear();
		CallezoBackEnd.Login("alice", "secret", Done);
		Assert.True(Answered());
		Assert.Equal(CommResult.DONE_ERROR, m_Result);
		NoErrors();
	}

	[Fact]
	public void ServerThatNeverAnswersTimesOut()
	{
		// The listener is started but never accepts, so the OS completes the connection into its
		// backlog and the request waits for an answer that never comes.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		try
		{
			BackEnd();
			CallezoBackEnd.SetURI("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/");
			Stopwatch w = Stopwatch.StartNew();
			CallezoBackEnd.GetScores(Done);
			// Allows 20 s because the timeout itself must land between 9.5 and 15 s after the
			// call.
			Assert.True(Until(() => m_Result != null, 20));
			Assert.Equal(CommResult.DONE_TIMEOUT, m_Result);
			Assert.InRange(w.Elapsed.TotalSeconds, 9.5, 15);
		}
		finally
		{
			silent.Stop();
		}
	}

	[Fact]
	public void PostScoreSavesForLoggedInUserOnly()
	{
		BackEnd();
		CookieCutter.SetCookie("username", "alice");
		Assert.True(CallezoBackEnd.IsLoguedIn());
		CallezoBackEnd.PostScore(4321, Done);
		Assert.True(Answered());
		Assert.Equal(CommResult.DONE_OK, m_Result);
		Assert.Contains("alice=4321\n", m_Server.Dump());

		// a key the server did not hand out: the save is refused, and so reported
		Clear();
		CallezoBackEnd.PostScore("0", "alice", 4322, Done);
		Assert.True(Answered());
		Assert.Equal(CommResult.DONE_ERROR, m_Result);
		Assert.DoesNotContain("4322", m_Server.Dump());

		// without the page's username cookie: not logged, nothing sent
		CookieCutter.SetCookie("username", "");
		Assert.False(CallezoBackEnd.IsLoguedIn());
		Clear();
		CallezoBackEnd.PostScore(4323, Done);
		// DONE_NOT_LOGGED is checked straight after the call, with no frame run, so it arrives
		// synchronously. The 0.3 s of frames that follow must bring no second callback.
		Assert.Equal(CommResult.DONE_NOT_LOGGED, m_Result);
		Until(() => false, 0.3);
		Assert.Equal(1, m_Calls);
		Assert.DoesNotContain("4323", m_Server.Dump());
		NoErrors();
	}

	[Fact]
	public void GetScoresAnswersTheSavedScores()
	{
		BackEnd();
		CookieCutter.SetCookie("username", "alice");
		CallezoBackEnd.PostScore(777, Done);
		Assert.True(Answered());
		Clear();
		CallezoBackEnd.GetScores(Done);
		Assert.True(Answered());
		Assert.Equal(CommResult.DONE_OK, m_Result);
		// Scores are checked through the log: the answer body appears there after a content:
		// prefix.
		Assert.Contains(Player.Logs, l => l.StartsWith("content: ") && l.Contains("alice=777\n"));
	}

	[Fact]
	public void CancelDropsTheAnswer()
	{
		BackEnd();
		CallezoBackEnd.Login("alice", "secret", Done);
		// The request still completes, as its Ok log line shows, but after Cancel Done must not
		// run. The extra 0.2 s of frames catch a late callback.
		CallezoBackEnd.Cancel();
		Assert.True(Until(() => Logged("[BackEnd][login] Ok")));
		Until(() => false, 0.2);
		Assert.Null(m_Result);
	}

	[Fact]
	public void BackendPanelButtonsLoginSetReadCookiesAndPost()
	{
		BackEnd();
		Obj("BackendGUI", null, typeof(CallezoBackendGUI));
		Player.RunFrame();
		Assert.Equal(new[] { "Get Cookie", "Set Cookie", "Login", "IsLoguedIn", "PostScoreHL" },
			Player.Drawn.Where(d => d.kind == "Button").Select(d => d.text));

		Click(70, 90);
		Assert.True(Until(() => Player.Logs.Any(l => l.StartsWith("Session Id is "))));
		// 14 is the length of the Session Id is prefix with its trailing space, so sid is the bare
		// id.
		string sid = Player.Logs.First(l => l.StartsWith("Session Id is ")).Substring(14);
		Assert.Matches("^[0-9a-f]{32}$", sid);

		// Order matters: this button stores the sid from the login above and the username
		// demo_user as cookies. Reading them back and posting the panel's score of 100 depend on
		// those cookies.
		Click(70, 58);
		Assert.Equal(sid, CookieCutter.GetCookie("sid"));
		Assert.Equal("demo_user", CookieCutter.GetCookie("username"));

		Click(70, 26);
		Assert.True(Logged("[CookieCutter] username=demo_user"));
		Click(70, 154);
		Assert.True(Logged("Username is demo_user"));

		Click(70, 186);
		Assert.True(Until(() => Logged("OnPostScore Ok")));
		Assert.Contains("demo_user=100\n", m_Server.Dump());
		NoErrors();
	}

	[Fact]
	public void ScoreLevelShowsAndPostsTheScoreAndTryAgainRestarts()
	{
		Player.RegisterLevel((int)Scenes.List.Intro, Levels.BuildIntro);
		Player.RegisterLevel((int)Scenes.List.Game, Levels.BuildGame);
		Player.RegisterLevel((int)Scenes.List.Score, Levels.BuildScore);
		Player.SrcValue = "http://localhost/game.html?backEndURL=" + m_Server.Url;
		CookieCutter.SetCookie("username", "alice");

		// what the Game level leaves: the score and the sound manager, kept across loads
		ScoreMaster score = null;
		Player.Build(() =>
		{
			SoundManager sm = (SoundManager)new GameObject("SoundManager").AddComponent(typeof(SoundManager));
			sm.clips = Enum.GetNames(typeof(SndId)).Select(n => Player.MakeClip(n, 1)).ToArray();
			score = (ScoreMaster)new GameObject("Score").AddComponent(typeof(ScoreMaster));
			score.score = 5678.4f;
		});
		Player.LoadLevel((int)Scenes.List.Score);
		Assert.Same(score, ScoreMaster.instance);

		Assert.True(Until(() => Logged("PostScore result: DONE_OK")));
		Assert.True(DrawnText("5678"));
		Assert.Contains("alice=5678\n", m_Server.Dump());
		NoErrors();

		// The Try Again click loads the Game level, which destroys the kept ScoreMaster; the
		// engine's == then compares it as null.
		Click(344, 315);
		Assert.Equal((int)Scenes.List.Game, Application.loadedLevel);
		Assert.True(score == null);
	}
}
