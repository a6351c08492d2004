/// <summary>
/// The loader's actions an action camera view may follow.
/// </summary>
public enum ActionFlags
{
    None,
    Load,
    Unload
}
