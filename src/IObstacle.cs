/// <summary>
/// Something the vehicle's DamagedPart can hit; Impact decides what the hit does to it.
/// </summary>
public interface IObstacle
{
    void Impact();
}
