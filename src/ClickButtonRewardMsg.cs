/// <summary>
/// Message with no data; its type alone is the signal.
/// </summary>
public class ClickButtonRewardMsg
{
    public ClickButtonRewardMsg()
    {
    }
}
