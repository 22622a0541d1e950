	/// <summary>
	/// Parameterless callback signature for trigger-enter notifications.
	/// </summary>
	public delegate void OnTriggerEnterMsg();
