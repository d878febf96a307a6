/*
 * Builds the vehicle catalogue once per app run and spawns the chosen vehicle model under the menu
 * screen. Awake fills GameData.Instance.CarInfors with one entry per TypeVehicle value, in enum
 * order. OnEnable shows the prefab named by the saved "TypeVehicle" PlayerPrefs string. Setting
 * IdCarShow shows the prefab for that catalogue entry. ShowCar stores each new model in
 * GameData.Instance.CurrentModelVerhicle, overwriting the reference without destroying the
 * previous model.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerCarList : MonoBehaviour {


	/// <summary>
	/// Mảng các phương tiện
	/// </summary>
	private List<GameObject> listCarPrefab = new List<GameObject> ();
	/// <summary>
	/// Số thứ tự của phương tiện cần hiển thị trong demo
	/// </summary>
	private int idCarShow = -1;

    /// <summary>
    /// Static, so it outlives this instance; the catalogue set-up in Awake runs only once per app
    /// run and CarInfors never gets duplicate entries.
    /// </summary>
    static bool isOpenApp=false;

	/// <summary>
	/// Reading turns the -1 default (or any negative value) into 0; writing stores the index and
	/// immediately loads and shows that entry's prefab.
	/// </summary>
	public int IdCarShow {
		get {
			if (idCarShow < 0) {
				idCarShow = 0;
			}
			
			return idCarShow;
		}

		set {
			idCarShow = value;
            string path = "Prefabs/" + GameData.Instance.CarInfors[IdCarShow].TypeVehicle.ToString();
            ShowCar(path);
	    }
	}

	private void Awake()
	{	
        if(isOpenApp)
        {
            return;
        }

        isOpenApp = true;
        // The Monster vehicle is always marked unlocked, so at least one vehicle is usable.
        PlayerPrefs.SetInt("UnlockCar" + TypeVehicle.Monster, 1);
         

	    if(!PlayerPrefs.HasKey("TypeVehicle")){
		  GameData.Instance.CurrentTypeVehicle = TypeVehicle.Monster;
	    }

	    int i = 0;
	    // The price is 100 times the enum position, e.g. the first value costs 0, the second 100,
	    // the third 200.
	    foreach (TypeVehicle _enum in System.Enum.GetValues(typeof (TypeVehicle))) {
			VerhicleInformation verhicleInformation = new VerhicleInformation();
		    verhicleInformation.TypeVehicle = _enum;
		    verhicleInformation.Coin = i * 100;
			GameData.Instance.CarInfors.Add(verhicleInformation);
		    i++;
	    }
    }

	void OnEnable(){
		OnStart ();
	}

	/// <summary>
	/// Hàm gọi ban đầu để khởi tạo
	/// </summary>
	void OnStart(){

		string path = "Prefabs/" + PlayerPrefs.GetString ("TypeVehicle");

		ShowCar (path);

	}

	void ShowCar(string path)
	{
		GameObject go = (GameObject)Resources.Load(path);
        GameData.Instance.CurrentModelVerhicle = Instantiate(go);
        // The prefab must have a "Jeep" child holding a "Main Camera" child, or this chain throws;
        // that camera is switched off for the menu display.
        GameData.Instance.CurrentModelVerhicle.transform.FindChild("Jeep").FindChild("Main Camera").gameObject.SetActive(false);
        
        // Zeroing the velocity keeps the displayed model still.
        GameData.Instance.CurrentModelVerhicle.GetComponent<VehicleController>().velocityVer = Vector3.zero;
        GameData.Instance.CurrentModelVerhicle.transform.parent = ManagerStateGame.Instance.MenuScreen.transform;
    }
}
