using UnityEngine;

public class WheelCarObstacle : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
		// Spins ten degrees every frame, so the spin rate follows the frame rate.
		this.transform.Rotate (new Vector3 (10f, 0f, 0f), Space.Self);
	}
}
