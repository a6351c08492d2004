/// <summary>
/// The loader's actions an action camera view may follow; only named as a parameter type.
/// </summary>
public enum ActionFlags
{
}
