/// <summary>
/// Empty message whose publication makes CreditManager open the credits popup.
/// </summary>
public class OpenCreditPopupMsg
{
}
