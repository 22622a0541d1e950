/*
 * Logs a user in with username and password and, when the reply contains "res=ok", fills the
 * public username and sid fields from its name=value pairs. The base command fires the done
 * callback, and callers read sid afterwards.
 */
using UnityEngine;

public class BackEndLogin : BackEndCommand {

	/// <summary>
	/// Compared with a failed command's message by the base Update to choose DONE_NOT_LOGGED.
	/// </summary>
	public const string NOT_LOGGED_IN = "NOT_LOGGED_IN";

	public string username;
	public string sid;

	// ===
	private string URIPost = "user/login";

	// -------------------------------------

	public BackEndLogin ()
		: base() 
	{
		_cmdNiceName = "login";
	}

	// ------
	public void Login(string user, string passwd, BackEndCallbackStr callbackFn) {
		_onCommandDone += callbackFn;
		_status = CommResult.IN_PROGRESS;

		LoginStart(user, passwd);
	}

	// ------
	private void LoginStart(string user, string passwd) {
		Debug.Log("<login send>");

		// Preparamos todo
		BackEndHttpUtil.GetMethod(
			CallezoBackEnd.URI + URIPost, new string[] { "username", "password"}, new string[] { user, passwd}
		);
	}

	// ------
	protected override bool CommandEnd(out string resultMsg) {
		resultMsg = string.Empty;
		string content = BackEndHttpUtil.GetData();

		if (content.Contains("res=ok")) {

			// El formato del content es res=ok&username=<usuario>&sid=<sesion>
			string[] valuesRes = content.Split(new string[] {"&"} , System.StringSplitOptions.RemoveEmptyEntries);
		 	foreach (string strRes in valuesRes)
			{
				// For "res=ok&username=u1&sid=s1" this gives username "u1" and sid "s1"; names
				// match regardless of case, and pairs without exactly two parts are skipped.
				string[] pair = strRes.Split(new string[] {"="} , System.StringSplitOptions.RemoveEmptyEntries);

				// Tiene que haber valor para el parámetro y el valor
				if(pair.Length == 2) {
					if (string.Compare(pair[0], "username", true) == 0) {
						username = pair[1];
					} else if (string.Compare(pair[0], "sid", true) == 0) {
						sid = pair[1];
					}
				}
			}
		} else {
			// Any other reply empties both fields, so earlier session values are not left behind.
			username = "";
			sid = "";
			Debug.Log("Invalid data from BackEndHttpUtil.GetData.");
			return false;
		}

		return true;
	}

}
