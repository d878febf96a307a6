/*
 * Turns trigger contacts on the vehicle into messages on GameManager's bus; it is registered from
 * Start until destruction.
 */
using UnityEngine;

public class DamagedPart : MonoBehaviour {
    private bool isShield = false;
    void Start() {
        GameManager.instance.register(this);
    }

    void OnDestroy() {
        GameManager.instance.unregister(this);
    }
    void OnTriggerEnter(Collider col) {
        if (col.GetComponent<IObstacle>() != null)
        {
            col.GetComponent<IObstacle>().Impact();
        }
		// Items, cubes and grass cause no damage. An obstacle gets Impact and then HitDamagedMsg,
		// while anything else first publishes ShieldMsg(false).
		if (col.GetComponent<IHitItem>() != null || col.tag == ConstantValue.TagCube || col.tag == ConstantValue.TagGrass)
        {
            return;
        }
		if (col.GetComponent<IObstacle> () == null) {
			
			ShieldMsg msg = new ShieldMsg (false);
			GameManager.instance.publish (msg);

		}
        GameManager.instance.publish(new HitDamagedMsg());
    }
}
