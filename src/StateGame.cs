/// <summary>
/// The screen the game shows; ManagerStateGame keeps exactly one screen and canvas pair active
/// for it.
/// </summary>
public enum StateGame
{
    Menu,
    Play,
    NewCar
}
