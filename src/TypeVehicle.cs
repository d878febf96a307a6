/// <summary>
/// Vehicles in garage order: prices follow this order and each value names its prefab
/// "Prefabs/&lt;value&gt;". Monster comes first, unlocked and selected on a fresh install.
/// </summary>
public enum TypeVehicle
{
    Monster,
    Jeep,
    Truck
}
