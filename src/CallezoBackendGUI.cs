/*
 * Debug panel drawn with immediate-mode GUI: buttons read or write browser cookies, log in, check
 * login and run the high-level score post, logging each result.
 */
using UnityEngine;

public class CallezoBackendGUI : MonoBehaviour {

	private string key;
	private string username;

	private string sid = "";

	// ------
	void Awake () {
	}

	// ------
	void OnGUI () {
		// ===============
		Rect rectGetCookie = new Rect(10, 10, 120, 32);
 		// GUI.Button is true only in the OnGUI pass where the click happens, so each action runs
 		// once per click.
 		if (GUI.Button(rectGetCookie, "Get Cookie")) {
			CookieCutter.ReadCookiesFromBrowser();
		}

		// ===============
		Rect rectSetCookie = new Rect(10, 42, 120, 32);
		if (GUI.Button(rectSetCookie, "Set Cookie")) {
			// Writes the session id from the last Login reply, empty before any login.
			CookieCutter.SetCookie("sid", sid);
			CookieCutter.SetCookie("username", "demo_user");
		}

		// ===============
		Rect rectLogin = new Rect(10, 74, 120, 32);
		if (GUI.Button(rectLogin, "Login")) {
			// The callback stores the returned sid for the Set Cookie button.
			CallezoBackEnd.Login("demo_user", "YOUR_PASSWORD", new BackEndCallbackStr(onLoginDone));
		}

		// ===============
		Rect rectIsLogin = new Rect(10, 138, 120, 32);
 		if (GUI.Button(rectIsLogin, "IsLoguedIn")) {
			CallezoBackEnd.CheckLoguedIn(new BackEndCallbackStr(onIsLoginDone));
		}

		// ===============
		Rect rectPostScoreHL = new Rect(10, 170, 120, 32);
		if (GUI.Button(rectPostScoreHL, "PostScoreHL")) {
			// Posts a score of 100 through the login check, key and save chain.
			CallezoBackEnd.PostScore(100, new BackEndCallbackStr(onPostScoreHLDone));
		}
	}

	// ------
	private void onLoginDone(CommResult cr, string sessionid) {
		sid = sessionid;

		Debug.Log(string.Format("Session Id is {0}", sid));
	}

	// ------
	private void onIsLoginDone (CommResult cr, string user) {
		Debug.Log(string.Format("Username is {0}", user));
	}

	// ------
	private void onPostScoreHLDone (CommResult cr, string msg) {
		// Logs the same text for any result; cr is not checked.
		Debug.Log("OnPostScore Ok");
	}

}
