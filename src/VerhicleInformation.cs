/*
 * Holds one catalogue entry: the vehicle type, its price in coins and an unlock flag saved in
 * PlayerPrefs under "UnlockCar" followed by the type name.
 */
using UnityEngine;


public class VerhicleInformation {

	private bool isUnlocked;

	private int coin;
	/// <summary>
	/// Must be set before IsUnlocked is used, since it forms the PlayerPrefs key.
	/// </summary>
	private TypeVehicle typeVehicle;


    public VerhicleInformation (){
		
	}

	public bool IsUnlocked 
    {
		get {
			// PlayerPrefs decides: 0, including a missing key, reads as locked and 1 as unlocked;
			// any other stored value returns the cached field unchanged.
			if(PlayerPrefs.GetInt("UnlockCar" + typeVehicle.ToString()) == 0)
			{
				isUnlocked = false;
			}
			else if(PlayerPrefs.GetInt("UnlockCar" + typeVehicle.ToString()) == 1)
			{
				isUnlocked = true;
			}
			return isUnlocked;
		}

		set {
			isUnlocked = value;
			PlayerPrefs.SetInt ("UnlockCar" + typeVehicle.ToString(), value ? 1 : 0);
		}
	}
		
	public int Coin {
		get {
			return coin;
		}

		set {
			coin = value;
		}
	}

	public TypeVehicle TypeVehicle {
		get {
			return typeVehicle;
		}

		set {
			typeVehicle = value;
		}
	}
}
