/*
 * Shield pickup: when colBody enters its trigger, it publishes a ShieldMsg carrying true through
 * GameManager and spawns the effect parented to colBody itself. Impact sets isRecycle and recycles
 * the object; OnDisable clears the flag.
 */
using UnityEngine;

public class ItemShield : ItemScript, IHitItem, IObstacle
{

    public void Impact()
    {
        isRecycle = true;
        gameObject.Recycle();
    }

    public void OnHitItem()
    {

        if (effect != null)
        {
            ShieldMsg shieldMsg = new ShieldMsg(true);
            GameManager.instance.publish(shieldMsg);
            effect.Spawn(parentEffect, Vector3.zero);
        }
        else
        {
            Debug.Log("can cho 1 hieu ung vao item nay");
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.transform.name == "colBody")
        {
            posEffect = col.transform.position;
            parentEffect = col.transform;
            OnHitItem();
        }
    }
    void OnDisable()
    {
        isRecycle = false;
    }
}
