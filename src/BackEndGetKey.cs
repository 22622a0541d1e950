/*
 * Requests a score key for the game named by CallezoBackEnd.GAME_NAME and, on a successful reply,
 * stores it in the public key field for the caller to read after the done callback.
 */
using UnityEngine;

public class BackEndGetKey : BackEndCommand {

	public string key;

	// ===
	private string URIPost = "games/score/get-key";

	// -------------------------------------

	public BackEndGetKey ()
		: base() 
	{
		_cmdNiceName = "getKey";
	}

	// ------
	public void GetKey(BackEndCallbackStr cbFn) {
		// Added with += and cleared by the base Update after it fires.
		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		GetKeyStart();
	}

	// ------
	private void GetKeyStart() {
		Debug.Log("<get-key send>");

		// Preparamos todo
		BackEndHttpUtil.GetMethod(
			CallezoBackEnd.URI + URIPost, "game", CallezoBackEnd.GAME_NAME
		);
	}

	// ------
	protected override bool CommandEnd(out string resultMsg) {
		resultMsg = string.Empty;
		string content = BackEndHttpUtil.GetData();

		Debug.Log(string.Format("content: {0}", content ));		

		// Success is any body containing "result=success"; pairs are then split on "&" and "=", so
		// "result=success&key=ab12" sets key to "ab12", with the name matched regardless of case.
		if (content.Contains("result=success")) {
			string[] valuesRes = content.Split(new string[] {"&"} , System.StringSplitOptions.RemoveEmptyEntries);
		 	foreach (string strRes in valuesRes)
			{
				string[] pair = strRes.Split(new string[] {"="} , System.StringSplitOptions.RemoveEmptyEntries);

				// Tiene que haber valor para el parámetro y el valor
				if(pair.Length == 2) {
					if (string.Compare(pair[0], "key", true) == 0) {
						key = pair[1];
					}
				}
			}
		} else {
			key = "";
			Debug.Log("Invalid data from BackEndHttpUtil.GetData.");
			return false;
		}

		return true;
	}

}
