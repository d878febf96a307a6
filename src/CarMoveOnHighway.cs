/*
 * Drives a highway car sideways each physics step and snaps it back to its slot once it reaches
 * the mirrored x on the far side. Any trigger contact stops it for good.
 */
using UnityEngine;

public class CarMoveOnHighway : MonoBehaviour
{
    bool IsHit;
    Rigidbody rigi;
    Vector3 spawnPosition;
    private bool isMoveRight;
    public bool IsMoveRight
    {
        get
        {
            return isMoveRight;
        }
        set
        {
            this.isMoveRight = value;
            this.iMoveRight = value ? 1 : -1;
        }
    }
    private int iMoveRight = 1;
    // Use this for initialization
    void Start()
    {
        // When CarHighwayManager spawns the car, Start runs after parenting and zeroing, so this
        // is the slot's world position.
        spawnPosition = this.transform.position;
        rigi = transform.GetComponent<Rigidbody>();
        IsHit = false;
    }

    void FixedUpdate()
    {
        if (IsHit)
        {
            return;
        }
        rigi.MovePosition(new Vector3(rigi.transform.position.x + iMoveRight * Time.timeScale / 2, rigi.transform.position.y, rigi.transform.position.z));

        // For example, a car spawned at x −20 moving right resets once x passes 20; one moving
        // left from 20 resets once x drops below −20.
        if (iMoveRight * rigi.transform.position.x > iMoveRight * -1 * this.spawnPosition.x)
            rigi.transform.localPosition = Vector3.zero;
    }

    void OnTriggerEnter(Collider col)
    {
        IsHit = true;
    }
}
