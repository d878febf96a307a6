/*
 * Shield-only obstacle like the stone, with its own sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ObjectObstacleTree : MonoBehaviour, IObstacle {
	private VehicleController scriptVehicleControl;
	// Use this for initialization
	void Start () {
	
	}

	public void Impact(){
		// Looked up on every impact instead of in Start, so no VehicleController is needed before
		// the first hit.
		scriptVehicleControl=FindObjectOfType<VehicleController> ();
		if (scriptVehicleControl.isShield) {
			this.gameObject.Recycle ();		
			ExplorerMsg exMsg = new ExplorerMsg (this.transform.position);
			GameManager.instance.publish (exMsg);
			MasterAudio.PlaySound ("tree_hit");
		}
	}
}
