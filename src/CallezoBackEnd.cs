/*
 * Static facade for the backend: the MonoBehaviour instance reads the base URL in Awake and drives
 * the current command in Update. Each public call stores the caller's callback, makes its command
 * current and starts it; the private handler clears the current command and forwards the result
 * unless Cancel was called. The high-level PostScore chains a cookie login check, GetKey and the
 * key-based PostScore, passing score and key through static fields.
 */
using UnityEngine;
using System.Collections;
using StagePack;

public class CallezoBackEnd : MonoBehaviour {

	// Para cada llamada, ponemos una concreta pa los comandos

	public static string URI;
	/// <summary>
	/// Held between the login check and the final post of the high-level PostScore.
	/// </summary>
	private static int scoreToPost;

	// ------------------------------------------------
	public static string GAME_NAME = "wild-about-wile-e";
	public static string HS_CLIENT_DATA_HASH_KEY = "YOUR_HS_CLIENT_DATA_HASH_KEY";


	public static string username = "";
	/// <summary>
	/// Copied from the GetKey command on completion and read when the chain posts the score.
	/// </summary>
	private static string key = "";
	private static ConnStatus status = ConnStatus.NONE;

	// Cancelado
	private static bool cancel = false;

	// Los comandos
	private static BackEndLogin _cmdLogin = new BackEndLogin ();
	private static BackEndGetKey _cmdGetKey = new BackEndGetKey ();
	private static BackEndPostScore _cmdPostScore = new BackEndPostScore ();
	private static BackEndGetScores _cmdGetScores = new BackEndGetScores();

	// Comandos
	private static BackEndCommand _cmdCurCommand;  // El comando activo

	private static event BackEndCallbackStr _onLoguedInDone;
	private static event BackEndCallbackStr _onPostScoreHLDone;
	private static event BackEndCallbackStr _onLoginDone;
	private static event BackEndCallbackStr _onGetKeyDone;
	private static event BackEndCallbackStr _onPostScoreDone;
	private static event BackEndCallbackStr _onGetScoresDone;

	// ------
	public static void SetURI(string uri) {
		// Each command appends its own path to this base address.
		URI = uri;
	}

	// ------
	public void Awake () {
		// Expects a "backEndURL" entry; a missing one leaves URI null.
		Hashtable values = ParserSrcValue.Parse();
		Debug.Log("BackEndURL ======== " + (string)values["backEndURL"] );
		SetURI((string)values["backEndURL"]);
	}

	// ------
	public void Update () {
		// Single slot: only the current command is polled, and only while this component's Update
		// runs; starting another command replaces it.
		if (_cmdCurCommand != null) {
			_cmdCurCommand.Update();
		}
	}

	// ------
	public static void Cancel() {
		// Every public entry point clears this flag, so it only hides the results of the stage in
		// flight.
		cancel = true;
	}

	// ------ 
	public static bool IsLoguedIn() {
		// Also refreshes the static username; an empty cookie means not logged in.
		username = CookieCutter.GetCookie("username");

		return username == "" ? false : true;
	}

	// Mira si estamos logueados llamando al oncomplete con el resultado
	// El usuario debería de devolverlo en el oncomplete
	public static void CheckLoguedIn(BackEndCallbackStr onLoguedInDone) {
		_onLoguedInDone = onLoguedInDone;
		// The result arrives in onCookieReadDone, which stores the user and forwards to the saved
		// callback.
		CookieCutter.ReadCookiesFromBrowser(new BackEndCallbackStr(onCookieReadDone));
	}

	// Llamada cuando CookieCutter lee las cookies
	private static void onCookieReadDone(CommResult cr, string user) {
		username = user;
		_onLoguedInDone(cr, user);
	}

	// Llamada desde el usuario para enviar el score
	public static void PostScore(int score, BackEndCallbackStr cbFn) {
		cancel = false;
		scoreToPost = score;

		_onPostScoreHLDone = cbFn;

		CheckLoguedIn(new BackEndCallbackStr(onPostScoreLoguedInDone));
	}

	// ------
	private static void onPostScoreLoguedInDone (CommResult cr, string msg) {
		// After a Cancel the chain stops with no callback to the caller.
		if (cancel)
			return;
		if (cr == CommResult.DONE_OK) {
			// Login state here comes from the cookie read, not from the Login command.
			GetKey(new BackEndCallbackStr(onPostScoreGetKeyDone));
		} else {
			Debug.Log("The user is not logued in.");
			_onPostScoreHLDone(cr, msg);
		}
	}

	// Cuando el getkey nos devuelve la clave
	private static void onPostScoreGetKeyDone(CommResult cr, string msg) {
		if (cr == CommResult.DONE_OK) {
			// Uses the static key that onGetKeyDone stored before this callback ran, and reuses
			// the high-level callback as the final one.
			PostScore(key, username, scoreToPost, _onPostScoreHLDone);
		} else {
			Debug.Log("Fail on GetKey");
			_onPostScoreHLDone(cr, msg);
		}
	}

	// ------
	public static void Login(string user, string passwd, BackEndCallbackStr cbFn) {
		cancel = false;
		_onLoginDone = cbFn;

		status = ConnStatus.LOGIN;

		_cmdCurCommand = _cmdLogin;
		_cmdLogin.Login(user, passwd, new BackEndCallbackStr(onLoginDone));
	}

	// ------
	private static void onLoginDone(CommResult cr, string msg) {
		status = ConnStatus.NONE;
		// Cleared before the caller's callback so a callback that starts another command keeps it
		// current; this is how the high-level PostScore moves from GetKey to PostScore.
		_cmdCurCommand = null;

		// Forwards the session id from the login command rather than msg.
		if (!cancel)
			_onLoginDone(cr, _cmdLogin.sid);
	}

	// ------
	public static void GetKey(BackEndCallbackStr cbFn) {
		cancel = false;
		_onGetKeyDone = cbFn;

		status = ConnStatus.GET_KEY;

		_cmdCurCommand = _cmdGetKey;
		_cmdGetKey.GetKey(new BackEndCallbackStr(onGetKeyDone));
	}

	// ------
	private static void onGetKeyDone(CommResult cr, string msg) {
		status = ConnStatus.NONE;
		_cmdCurCommand = null;

		// Stored before the callback because onPostScoreGetKeyDone reads this field.
		key = _cmdGetKey.key;

		if (!cancel)
			_onGetKeyDone(cr, _cmdGetKey.key);
	}

	// ------
	public static void PostScore(string key, string username, int score, BackEndCallbackStr cbFn) {
		cancel = false;
		_onPostScoreDone = cbFn;

		status = ConnStatus.POST_SCORE;

		_cmdCurCommand = _cmdPostScore;
		_cmdPostScore.PostScore(key, username, score, new BackEndCallbackStr(onPostScoreDone));
	}

	// ------
	private static void onPostScoreDone(CommResult cr, string msg) {
		status = ConnStatus.NONE;
		_cmdCurCommand = null;

		if (!cancel)
			_onPostScoreDone(cr, string.Empty);
	}

	// ------
	public static void GetScores(BackEndCallbackStr cbFn) {
		cancel = false;
		_onGetScoresDone = cbFn;

		status = ConnStatus.DUMP_SCORES;

		_cmdCurCommand = _cmdGetScores;
		_cmdGetScores.Dump(new BackEndCallbackStr(onDumpScoreDone));
	}

	// ------
	private static void onDumpScoreDone(CommResult cr, string msg) {
		status = ConnStatus.NONE;
		_cmdCurCommand = null;

		if (!cancel)
			_onGetScoresDone(cr, string.Empty);
	}

	private enum ConnStatus {
		NONE,
		LOGIN,
		GET_KEY,
		POST_SCORE,
		DUMP_SCORES
	}

}
