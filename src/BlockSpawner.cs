/*
 * Serializable pairing of a block prefab with a probability, set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class BlockSpawner
{
    public GameObject BlockPrefab;
    [Range(0f, 1f)]
    public float Probability = 1f;
}
