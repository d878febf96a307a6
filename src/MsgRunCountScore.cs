/// <summary>
/// Message with one public isRun flag, false unless set.
/// </summary>
public class MsgRunCountScore
{
    public bool isRun;
    public MsgRunCountScore()
    {
    }
}
