/// <summary>
/// Message with one public int score, zero unless set.
/// </summary>
public class OpenPopupCountTimeMsg
{
    public int score;
    public OpenPopupCountTimeMsg()
    {
    }
}
