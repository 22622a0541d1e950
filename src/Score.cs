/*
 * On start, posts the current score as an integer to the back end when a ScoreMaster exists, then
 * plays the score music. The post result is only logged.
 */
using UnityEngine;

public class Score : MonoBehaviour
{

	public void Start()
	{
		if (ScoreMaster.instance != null) {
			Debug.Log("Sending score to the CallezoBackEnd");
			CallezoBackEnd.PostScore (System.Convert.ToInt32 (ScoreMaster.instance.score), onPostScoreDone);
		}
	
		SoundManager.PlayMusic(SndId.SND_SCORE_TITLE);
	}

	/// <summary>
	/// Called when PostScore finishes through the PostScore callback.
	/// </summary>
	/// <param name="cr">Communication Result</param>
	/// <param name="msg">Message result</param>
	private static void onPostScoreDone(CommResult cr, string msg)
	{
		Debug.Log (string.Format("PostScore result: {0}", cr));
	}
}
