/*
 * Drives the car-selection popup through a cursor, numberCurrentCar, into
 * GameData.Instance.CarInfors. Next and previous step the cursor with wrap-around and swap the
 * displayed model through ManagerCarList.IdCarShow. Select either buys the car under the cursor
 * or, if it is already unlocked, makes it the selected car. After each change a
 * StatusButtonSelectCarMsg is published through GameManager so the select button can show price,
 * lock and selection state. CarInfors must already be filled, in enum order, by
 * ManagerCarList.Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSelectCarManager : MonoBehaviour {


	[SerializeField] private ManagerCarList managerCar;

	[SerializeField] private Text nameCar;

	private int numberCurrentCar;

	void Start()
	{
		// Counts enum values until the saved name matches; because CarInfors follows enum order,
		// that count indexes the same vehicle, e.g. the third enum value gives cursor 2.
		numberCurrentCar = 0;
		foreach (TypeVehicle _enum in System.Enum.GetValues(typeof (TypeVehicle))) {
			if ( _enum.ToString () == PlayerPrefs.GetString ("TypeVehicle")) {
				break;
			}
			numberCurrentCar++;
		}

		GameData.Instance.IdSelectedCar = numberCurrentCar;
		GameData.Instance.CurrentTypeVehicle = GameData.Instance.CarInfors [numberCurrentCar].TypeVehicle;

		SentMsgToSelectCarButton ();
	}

	public void OnClickNextCar() 
    {	
        numberCurrentCar++;
		 
		// Stepping past the last index wraps back to 0.
		if(numberCurrentCar > GameData.Instance.CarInfors.Count-1)
        {
            numberCurrentCar = 0;
        }

        ShowCarAndSentMsg();
    }

	public void OnClickPreviousCar() 
    {
		numberCurrentCar -=1;

        // Stepping below 0 wraps to the last index.
        if(numberCurrentCar < 0)
        {
            numberCurrentCar = GameData.Instance.CarInfors.Count-1;
        }

        ShowCarAndSentMsg();
    }

	public void OnClickSelectCar()
	{
		// A purchase only unlocks the car; making it the selected car takes a second click once
		// IsUnlocked is true.
		if(IsBuyCar()){
			GameData.Instance.Coin -= GameData.Instance.CarInfors[numberCurrentCar].Coin;
			GameData.Instance.CarInfors[numberCurrentCar].IsUnlocked = true;
		} else if(GameData.Instance.CarInfors[numberCurrentCar].IsUnlocked){
			GameData.Instance.IdSelectedCar = numberCurrentCar;
		    GameData.Instance.CurrentTypeVehicle = GameData.Instance.CarInfors[numberCurrentCar].TypeVehicle;
        }

		SentMsgToSelectCarButton ();
	}

	public void OnClickBackToMenu()
	{
		Destroy(GameData.Instance.CurrentModelVerhicle);

		// Discards whatever was being browsed and returns both cursor and displayed model to the
		// selected car.
		numberCurrentCar = GameData.Instance.IdSelectedCar;
		managerCar.IdCarShow = GameData.Instance.IdSelectedCar;

		// Invoke calls by method name after half a second, so renaming SentMsgToSelectCarButton
		// breaks this call without a compile error.
		Invoke ("SentMsgToSelectCarButton", 0.5f);
	}

	private void ShowCarAndSentMsg()
    {
		// The current model is destroyed first because setting IdCarShow instantiates a new one
		// and overwrites the reference.
		Destroy(GameData.Instance.CurrentModelVerhicle);
        managerCar.IdCarShow = numberCurrentCar;

		SentMsgToSelectCarButton ();
    }

	private void SentMsgToSelectCarButton()
	{	
		nameCar.text = GameData.Instance.CarInfors [numberCurrentCar].TypeVehicle.ToString ();
		StatusButtonSelectCarMsg msg = new StatusButtonSelectCarMsg();
		msg.coin = GameData.Instance.CarInfors[numberCurrentCar].Coin;
		msg.isUnlock = GameData.Instance.CarInfors[numberCurrentCar].IsUnlocked;
		msg.isSelect = numberCurrentCar == GameData.Instance.IdSelectedCar;
		GameManager.instance.publish (msg);
	}

	private bool IsBuyCar()
	{
		// The comparison is strict: 100 coins cannot buy a car priced 100, but 101 can.
		return GameData.Instance.Coin > GameData.Instance.CarInfors[numberCurrentCar].Coin && !GameData.Instance.CarInfors[numberCurrentCar].IsUnlocked;
	}
}
