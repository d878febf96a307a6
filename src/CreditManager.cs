/*
 * Shows the credits popup when an OpenCreditPopupMsg is published and hides it from the close
 * button, both by scaling the shared credit popup over 0.1 seconds.
 */
using UnityEngine;

public class CreditManager : MonoBehaviour
{
	[SerializeField]
	private GameObject inforGameObject;

	public void OnClickClose()
	{
		PopupManagement.Instance.creditPopup.transform.ScaleObject(0f, 0.1f, null);
	}

	private void Start()
	{
		GameManager.instance.register(this);
	}

	private void OnDestroy()
	{
		GameManager.instance.unregister(this);
	}

	private void MovePanelInforDevGame()
	{
	}

	[Subscribe]
	public void OpenCreditPopup(OpenCreditPopupMsg msg)
	{
		PopupManagement.Instance.creditPopup.transform.ScaleObject(1f, 0.1f, null);
		this.MovePanelInforDevGame();
	}
}
