/// <summary>
/// Identifiers for visual effects; only a prop-vanish effect is defined.
/// </summary>
public enum FXID
{
	PROP_VANISH = 0,
}
