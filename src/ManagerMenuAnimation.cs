/*
 * Drives the menu header, the menu footer and the car-selection footer through SetAnimation:
 * enabling this object opens the menu, the car button swaps the menu for car selection, and the
 * home button swaps back.
 */
using UnityEngine;

public class ManagerMenuAnimation : MonoBehaviour
{
	private void OnEnable()
	{
		this.OpenCloseMenu(true);
	}

	private void OpenCloseMenu(bool value)
	{
		PopupManagement.Instance.FooterMenu.SetAnimation(value, "IsOpen", null);
		PopupManagement.Instance.HeaderMenu.SetAnimation(value, "IsOpen", null);
	}

	private void OpenCloseSelectCar(bool value)
	{
		PopupManagement.Instance.FooterSelectCar.SetAnimation(value, "IsOpen", null);
	}

	public void OnClickCar()
	{
		this.OpenCloseMenu(false);
		this.OpenCloseSelectCar(true);
	}

	/// <summary>
	/// Asks CreditManager to open the credits popup.
	/// </summary>
	public void OnClickCredit()
	{
		GameManager.instance.publish(new OpenCreditPopupMsg());
	}

	public void OnClickHome()
	{
		this.OpenCloseMenu(true);
		this.OpenCloseSelectCar(false);
	}

	private void OnDisable()
	{
	}
}
