// Stand-in for the game's high-score back end: a plain HTTP server on 127.0.0.1 that logs users in,
// hands out score keys, saves MD5-signed scores and dumps them, in the answer formats the game reads.
// Usage: Backend --port 8080 [--user name:password ...] [--hashkey KEY]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

public static class Program {

	static Dictionary<string, string> users = new Dictionary<string, string>();
	static Dictionary<string, string> keys = new Dictionary<string, string>();          // key -> game
	static List<KeyValuePair<string, string>> scores = new List<KeyValuePair<string, string>>(); // game -> "user=score"
	static string hashKey = "YOUR_HS_CLIENT_DATA_HASH_KEY";

	public static int Main(string[] args) {
		int port = 0;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
			case "--port": port = int.Parse(args[i + 1]); break;
			case "--hashkey": hashKey = args[i + 1]; break;
			case "--user":
				string[] nameAndPassword = args[i + 1].Split(':', 2);
				users[nameAndPassword[0]] = nameAndPassword.Length > 1 ? nameAndPassword[1] : "";
				break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		if (port <= 0) {
			Console.Error.WriteLine("usage: Backend --port PORT [--user name:password ...] [--hashkey KEY]");
			return 2;
		}

		string prefix = "http://127.0.0.1:" + port + "/";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		Console.WriteLine("listening on " + prefix);

		while (true) {
			HttpListenerContext ctx = listener.GetContext();
			string path = ctx.Request.Url.AbsolutePath.Trim('/');
			NameValueCollection query = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
			int status = 200;
			string answer;
			switch (path) {
			case "user/login": answer = Login(query["username"], query["password"]); break;
			case "games/score/get-key": answer = GetKey(query["game"]); break;
			case "games/score/save": answer = Save(query["game"], query["score"], query["k"], query["h"]); break;
			case "games/score/dump": answer = Dump(query["game"]); break;
			default: status = 404; answer = "not found"; break;
			}
			Console.WriteLine(ctx.Request.HttpMethod + " /" + path + " -> " + status + " " + answer.Replace("\n", "\\n"));

			byte[] body = Encoding.UTF8.GetBytes(answer);
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}

	// res=ok&username=U&sid=S, or res=error
	static string Login(string user, string password) {
		string known;
		if (user == null || !users.TryGetValue(user, out known) || known != password)
			return "res=error&msg=bad-login";
		return "res=ok&username=" + user + "&sid=" + Guid.NewGuid().ToString("N");
	}

	// result=success&key=K (a fresh key, good for one save of this game)
	static string GetKey(string game) {
		if (string.IsNullOrEmpty(game))
			return "result=error&msg=no-game";
		string key = Guid.NewGuid().ToString("N");
		keys[key] = game;
		return "result=success&key=" + key;
	}

	// accepted when k is an issued key of this game and h = md5(k + game + user + score + "000" + hashkey) for a known user
	static string Save(string game, string score, string k, string h) {
		string keyGame;
		int points;
		if (game == null || k == null || h == null || !keys.TryGetValue(k, out keyGame) || keyGame != game)
			return "result=error&msg=bad-key";
		if (!int.TryParse(score, out points))
			return "result=error&msg=bad-score";
		string user = users.Keys.FirstOrDefault(u => Md5(k + game + u + score + "000" + hashKey) == h.ToLowerInvariant());
		if (user == null)
			return "result=error&msg=bad-hash";
		keys.Remove(k);
		scores.Add(new KeyValuePair<string, string>(game, user + "=" + points));
		return "result=success";
	}

	// one user=score line per saved score of the game, in the order saved
	static string Dump(string game) {
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, string> s in scores)
			if (s.Key == game)
				sb.Append(s.Value).Append('\n');
		return sb.ToString();
	}

	static string Md5(string s) {
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
	}
}
