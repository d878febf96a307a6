/// <summary>
/// Shared compile-time constants: four tag strings, three effect lifetimes, a daily-gift count of
/// 30, and the names of the menu, play and new-car scenes.
/// </summary>
public class ConstantValue
{
	public const string TagCube = "Cube";

	public const string TagItem = "Item";

	public const string TagGrass = "Grass";

	public const string TagStone = "Stone";

	public const int LifeTimeEffectShield = 10;

	public const int LifeTimeEffectSpeed = 10;

	public const int LifeTimeEffectCoin = 3;

	public const int NumberGiftDay = 30;

	public const string SceneMenuName = "MenuScreen";

	public const string ScenePlayName = "PlayScreen";

	public const string SceneNewCar = "NewCarScreen";
}
