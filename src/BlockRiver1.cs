/*
 * Populates a river block each time it is enabled. One random pickup from BlocksManager.item goes
 * onto the posItem anchor, then one random obstacle per marker is spawned, before the base Enable
 * runs. Disabling recycles whatever sits under the child named PosItem and every obstacle that
 * still exists, then calls Disable and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BlockRiver1 : Block
{

    [SerializeField]
    private Transform posItem;
    [SerializeField]
    private List<GameObject> positionObstacle = new List<GameObject>();
    private List<GameObject> objectObstacle = new List<GameObject>();

    private void OnEnable()
    {
        SpawnItem();
        SpawnObstacble();
        Enable();
    }

    protected override void SpawnObstacble()
    {
        foreach (GameObject go in positionObstacle)
        {
            GameObject obstacle = BlocksManager._Instance.objectObstacle[randomIndexObstacle()].Spawn(parent: go.transform);
            obstacle.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 359), 0);

            objectObstacle.Add(obstacle);
        }
    }

    private void SpawnItem()
    {
        // Integer Range excludes its maximum, so any index of the item array can come up, and the
        // item is placed exactly on the anchor.
        BlocksManager._Instance.item[UnityEngine.Random.Range(0, BlocksManager._Instance.item.Length)].Spawn(parent: posItem, localPosition: Vector3.zero);
    }

    private void OnDisable()
    {

        Transform posItem = this.transform.FindChild("PosItem");
        if (posItem.childCount != 0)
        {
            foreach (Transform item in posItem)
            {
                item.Recycle<Transform>();
            }
        }
        foreach (GameObject go in objectObstacle)
        {
            if (go != null)
            {
                go.Recycle<GameObject>();
            }
        }

        Disable();
        objectObstacle.Clear();
    }

}
