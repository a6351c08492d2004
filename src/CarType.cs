/// <summary>
/// The in-game vehicles, in the order of the vehicle button's states.
/// </summary>
public enum CarType
{
    Truck,
    Loader,
    Digger
}
