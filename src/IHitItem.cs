/// <summary>
/// A pick-up: DamagedPart never counts a hit on it as damage.
/// </summary>
public interface IHitItem
{
    void OnHitItem();
}
