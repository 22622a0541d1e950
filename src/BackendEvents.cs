/// <summary>
/// Callback signatures for backend results, with or without an accompanying message string.
/// </summary>
public delegate void BackEndCallbackStr(CommResult cr, string msg);
public delegate void BackEndCallback(CommResult cr);
