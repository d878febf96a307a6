/// <summary>
/// Message carrying an open flag, score and coin count to PopupGameOverManager.OpenClosePopup.
/// </summary>
public class OpenPopupGameOver
{
	public bool isOpenPopup;

	public int score;

	public int coint;
}
