/*
 * Read-only message saying whether the shield is on; the shield pickup sends true.
 */
using UnityEngine;

public class ShieldMsg{
    private bool isShield;
    public ShieldMsg(bool isShield)
    {
        this.isShield = isShield;
    }

    public bool IsShield
    {
        get
        {
            return isShield;
        }
    }
}
