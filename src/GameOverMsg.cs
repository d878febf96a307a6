/// <summary>
/// Carries no data: the vehicle crashed, so the track stops scoring and growing.
/// </summary>
public class GameOverMsg
{
}
