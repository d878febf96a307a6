/*
 * On impact, publishes an ExplorerMsg at its position, recycles itself and plays a hit sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ObjectObstacleGrass : MonoBehaviour, IObstacle {

	public void Impact(){
		ExplorerMsg exMsg = new ExplorerMsg (this.transform.position);
		GameManager.instance.publish (exMsg);
		this.gameObject.Recycle ();
		MasterAudio.PlaySound ("grass_hit");
	}
}
