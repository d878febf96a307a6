/*
 * Write-only Position sets the local x to the value plus deviation, keeping y and z.
 */
using UnityEngine;

public class PositionItem : MonoBehaviour {
       public int deviation;
    public int Position{
        set{
            transform.localPosition = new Vector3 (value + deviation, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
