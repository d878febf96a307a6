/*
 * Serializable container grouping BlockSpawner arrays: a base set plus three level sets.
 */
using System;
using UnityEngine;

[System.Serializable]
public class World
{
    public BlockSpawner[] Spawners;
	public BlockSpawner[] SpawnersLevel2;
	public BlockSpawner[] SpawnersLevel3;
	public BlockSpawner[] SpawnersLevel4;
}
