/// <summary>
/// Callback signatures taking only a sender, for message events and options.
/// </summary>
public delegate void MessageEventHandler(object sender);
public delegate void OptionsHandler(object sender);
