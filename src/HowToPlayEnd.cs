/// <summary>
/// Parameterless callback signature for the end of the how-to-play sequence.
/// </summary>
public delegate void HowToPlayEnd();
