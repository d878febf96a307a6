/*
 * Shared fields for pickup items: effect prefab, effect placement, recycle flag.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour {
	public GameObject effect;
	protected Vector3 posEffect;
	protected Transform parentEffect; 
	public bool isRecycle;
}
