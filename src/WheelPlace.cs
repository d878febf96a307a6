/// <summary>
/// Left/right, front/back place of a wheel on the vehicle.
/// </summary>
public enum WheelPlace
{
    LF,
    RF,
    LB,
    RB
}
