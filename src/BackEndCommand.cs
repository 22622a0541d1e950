/*
 * Base for one backend request: a subclass starts an HTTP call through BackEndHttpUtil and sets
 * the status to IN_PROGRESS, then Update, called each frame by its owner, polls for the outcome,
 * fixes the final CommResult and fires the stored callback. On completion, CommandEnd's result
 * chooses DONE_OK; otherwise a message equal to BackEndLogin.NOT_LOGGED_IN gives DONE_NOT_LOGGED
 * and any other gives DONE_ERROR.
 */
using UnityEngine;

public class BackEndCommand {

	// Nombre de este comando. Es para debug
	protected string _cmdNiceName;

	protected string msg;

	protected CommResult _status;
	protected bool _timeout;
	protected bool _error;
	protected float _sendStartTime;

	// Para done
	protected BackEndCallbackStr _onCommandDone;

	public BackEndCommand() {
	}

	// ------
	public CommResult GetStatus() {
		return _status;
	}

	// ------
	public virtual void Update() {
		// Only an in-progress command polls; after a final status Update does nothing until a
		// subclass starts it again.
		if (_status == CommResult.IN_PROGRESS) {
			// Error is tested before timeout and both before completion, so an error wins even
			// when the request also reports done.
			bool httpIsDone = BackEndHttpUtil.IsDone(out _timeout, out _error);

			// Miramos error
			if (_error) {
				// Error
				Debug.Log(string.Format("[BackEnd][{0}] Error: {1}", _cmdNiceName, _error));
				_status = CommResult.DONE_ERROR;

				if (_onCommandDone != null) {
					_onCommandDone( _status, string.Empty );
					// Cleared after firing so the callback runs once per request.
					_onCommandDone = null;
				}
			}

			else if (_timeout) {
				// Error
				Debug.Log(string.Format("[BackEnd][{0}] Timeout: {1}", _cmdNiceName, _timeout));
				_status = CommResult.DONE_TIMEOUT;

				if (_onCommandDone != null) {
					_onCommandDone( _status, string.Empty );
					_onCommandDone = null;
				}
			}

			else if (httpIsDone) {
				// Aqui solo si ha terminado correctamente
				Debug.Log( string.Format("[BackEnd][{0}] Ok", _cmdNiceName ) );

				// Aqui se lee la respuesta del comando
				if (CommandEnd(out msg))
					_status = CommResult.DONE_OK;
				else if (msg == BackEndLogin.NOT_LOGGED_IN)
					_status = CommResult.DONE_NOT_LOGGED;
				else
					_status = CommResult.DONE_ERROR;

				if (_onCommandDone != null) {
					_onCommandDone( _status, msg );
					_onCommandDone = null;
				}
			}
		}
	}

	// ------
	protected virtual bool CommandEnd(out string msg) {
		// Default is success with an empty message.
		msg = string.Empty;
		return true;
	}
}
