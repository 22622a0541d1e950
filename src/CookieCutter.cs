/*
 * Keeps cookies in a static in-memory dictionary: SetCookie stores, GetCookie returns the value or
 * "" for a missing or null entry, and ReadCookiesFromBrowser logs them all and, given a callback,
 * reports DONE_NOT_LOGGED without a username cookie, DONE_OK with the name otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class CookieCutter {

	// Las cookies de la pagina, en memoria
	private static Dictionary<string, string> _cookies = new Dictionary<string, string>();

	// ------
	public static void SetCookie(string name, string value) {
		_cookies[name] = value;
	}

	// ------
	public static string GetCookie(string name) {
		string value;
		if (_cookies.TryGetValue(name, out value) && value != null)
			return value;
		return "";
	}

	// ------
	public static void ReadCookiesFromBrowser() {
		foreach (KeyValuePair<string, string> cookie in _cookies) {
			Debug.Log(string.Format("[CookieCutter] {0}={1}", cookie.Key, cookie.Value));
		}
	}

	// ------
	public static void ReadCookiesFromBrowser(BackEndCallbackStr onDone) {
		ReadCookiesFromBrowser();

		string user = GetCookie("username");
		onDone(user == "" ? CommResult.DONE_NOT_LOGGED : CommResult.DONE_OK, user);
	}
}
