/*
 * Coin pickup: when the collider named colBody enters its trigger, it adds one to both coin
 * counters in GameData. It then spawns the effect one unit further along z from the coin.
 */
using UnityEngine;

public class ItemCoin : ItemScript, IHitItem, IObstacle {

	public void Impact () {
		isRecycle = true;
		gameObject.Recycle();
	}

	public void OnHitItem () {
        
		if (effect != null) {
			GameData.Instance.Coin++;
			GameData.Instance.CointGetInGame++;
			effect.Spawn(posEffect + new Vector3(0,0,1));
		} else {
			Debug.Log ("can cho 1 hieu ung vao item nay");
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.transform.name == "colBody")
		{
            posEffect = this.transform.position;
            OnHitItem();
        }
	}
	void OnDisable () {
		isRecycle = false;
	}
    
}
