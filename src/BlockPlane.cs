/*
 * Fills a plane block with random obstacles while it is active. Enabling spawns one pooled
 * obstacle per marker with a random yaw, then runs the base Enable. Disabling recycles the
 * obstacles that still exist, then runs Disable and empties the list so the next enable starts
 * fresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class BlockPlane : Block
{

    [SerializeField]
    private List<GameObject> positionObstacle = new List<GameObject>();
    private List<GameObject> objectObstacle = new List<GameObject>();

    private void OnEnable()
    {
        SpawnObstacble();
        Enable();
    }

    protected override void SpawnObstacble()
    {
        foreach (GameObject go in positionObstacle)
        {
            GameObject obstacle = BlocksManager._Instance.objectObstacle[randomIndexObstacle()].Spawn(parent: go.transform);
            // Integer Range excludes its maximum, so the yaw is a whole degree from 0 to 358.
            obstacle.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 359), 0);

            objectObstacle.Add(obstacle);
        }
    }

    private void OnDisable()
    {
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
