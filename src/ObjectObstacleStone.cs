/*
 * Obstacle that gives way only while the vehicle is shielded; otherwise Impact does nothing.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ObjectObstacleStone : MonoBehaviour, IObstacle {
	private VehicleController scriptVehicleControl;
	// Use this for initialization
	void Start () {
		// Looked up once in Start, so Impact depends on a VehicleController existing in the scene
		// when this object starts.
		scriptVehicleControl = FindObjectOfType<VehicleController> ();
	}
	
	public void Impact(){
		if (scriptVehicleControl.isShield) {
			ExplorerMsg exMsg = new ExplorerMsg (this.transform.position);
			GameManager.instance.publish (exMsg);
			this.gameObject.Recycle ();		
			MasterAudio.PlaySound ("rock_hit");
		}
	}
}
