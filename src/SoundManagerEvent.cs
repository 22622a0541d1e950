/// <summary>
/// Parameterless callback signature for sound manager notifications.
/// </summary>
public delegate void SoundManagerCallback();
