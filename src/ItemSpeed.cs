/*
 * Speed pickup: when colBody enters its trigger, it publishes a SpeedMsg of 70 through
 * GameManager. It then spawns the effect under a body transform found relative to colBody.
 * isRecycle is handled as in the other items.
 */
using UnityEngine;

public class ItemSpeed : ItemScript, IHitItem, IObstacle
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
            
            SpeedMsg speedMsg = new SpeedMsg(70f);
            GameManager.instance.publish(speedMsg);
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
            // The lookup starts two levels above colBody, so the hierarchy must have that shape
            // for the path to resolve.
            parentEffect = col.transform.parent.parent.FindChild("Jeep/Jeep/body");
            OnHitItem();
        }
    }
    void OnDisable()
    {
        isRecycle = false;
    }
}
