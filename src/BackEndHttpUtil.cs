/*
 * Sends one GET request at a time and lets callers poll it: GetMethod escapes keys and values into
 * the query (a null value becomes empty), starts the request and restarts a stopwatch; IsDone
 * reports completion, error, or a timeout after 10 s of real time; GetData returns the body or an
 * empty string. A new request replaces the previous one in the shared static field.
 */
using UnityEngine;

public class BackEndHttpUtil {

	// Segundos reales de espera antes de dar timeout
	private const double TIMEOUT_SECS = 10.0;

	// Una sola peticion a la vez
	private static WWW _www;
	private static System.Diagnostics.Stopwatch _watch = new System.Diagnostics.Stopwatch();

	// ------
	public static void GetMethod(string url, string key, string value) {
		GetMethod(url, new string[] { key }, new string[] { value });
	}

	// ------
	public static void GetMethod(string url, string[] keys, string[] values) {
		string query = string.Empty;
		for (int i = 0; i < keys.Length; i++) {
			query += (i == 0 ? "?" : "&") + System.Uri.EscapeDataString(keys[i]) + "=" + System.Uri.EscapeDataString(values[i] ?? string.Empty);
		}

		_www = new WWW(url + query);
		_watch.Reset();
		_watch.Start();
	}

	// ------
	public static bool IsDone(out bool timeout, out bool error) {
		bool done = _www != null && _www.isDone;
		error = done && _www.error != null;
		timeout = !done && _watch.Elapsed.TotalSeconds > TIMEOUT_SECS;
		return done;
	}

	// ------
	public static string GetData() {
		return _www != null && _www.text != null ? _www.text : string.Empty;
	}
}
