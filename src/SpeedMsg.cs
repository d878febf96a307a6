/*
 * Read-only message carrying a speed value; the speed pickup sends 70.
 */
using UnityEngine;

public class SpeedMsg {
    private float speed;
    public SpeedMsg(float speed)
    {
        this.speed = speed;
    }

    public float Speed
    {
        get
        {
            return speed;
        }
    }
}
