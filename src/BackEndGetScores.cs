/*
 * Sends the score dump request for the game and, on completion, only logs the response body and
 * reports success; no scores are parsed or kept.
 */
using UnityEngine;

public class BackEndGetScores : BackEndCommand {

	public string key;

	// ===
	private string URIPost = "games/score/dump";

	// -------------------------------------

	public BackEndGetScores ()
		: base() 
	{
		_cmdNiceName = "getScores";
	}

	// ------
	public void Dump(BackEndCallbackStr cbFn) {
		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		DumpStart();
	}

	// ------
	private void DumpStart() {
		Debug.Log("<dump send>");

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

		// Any completed request counts as DONE_OK regardless of the body.
		return true;
	}

}
