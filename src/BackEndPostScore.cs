/*
 * Saves a score by sending the game, score and key with an MD5 hash; success is judged only by
 * "result=success" in the reply.
 */
using UnityEngine;

public class BackEndPostScore : BackEndCommand {

	public string key;

	// ===
	private string URIPost = "games/score/save";

	// -------------------------------------

	public BackEndPostScore ()
		: base() 
	{
		_cmdNiceName = "postScore";
	}

	// ------
	public void PostScore(string key, string username, int score, BackEndCallbackStr cbFn) {
		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		PostScoreStart(key, username, score);
	}

	// ------
	private void PostScoreStart(string key, string username, int score) {
		// Hash input is key, game name, username, score digits, the literal "000" and
		// HS_CLIENT_DATA_HASH_KEY in that order, e.g. key "k", game "g", user "u", score 100 and
		// hash key "s" give "kgu100000s"; username goes into the hash but is not sent as a
		// parameter.
		string hash = Md5.hash( string.Format( "{0}{1}{2}{3}000{4}", key, CallezoBackEnd.GAME_NAME, username, score.ToString(), CallezoBackEnd.HS_CLIENT_DATA_HASH_KEY ) );

		Debug.Log(string.Format("<post-score send> key: {0} username: {1} score: {2} hash: {3}", key, username, score, hash));

		// Preparamos todo
		BackEndHttpUtil.GetMethod(
			CallezoBackEnd.URI + URIPost, new string[] { "game", "score", "k", "h"}, new string[] {CallezoBackEnd.GAME_NAME, score.ToString(), key, hash}
		);
	}

	// ------
	protected override bool CommandEnd(out string resultMsg) {
		resultMsg = string.Empty;
		string content = BackEndHttpUtil.GetData();

		Debug.Log(string.Format("content: {0}", content ));

		// The message stays empty, so every failure becomes DONE_ERROR in the base Update.
		return content.Contains("result=success");
	}

}
