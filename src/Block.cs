using System.Collections;
using UnityEngine;

/// <summary>
/// One piece of track. BlocksManager lays blocks end to end by Distance (z length) and Height;
/// each block recycles itself once it is left behind the vehicle.
/// </summary>
public class Block : MonoBehaviour
{
    public float Distance = 20f;
    public float Height = 0f;
    [Tooltip("Tier of World this block belongs to (1-4); picks percentLevel1..4 for its obstacles")]
    public int Level = 1;

    protected virtual void SpawnObstacble()
    {
    }

    /// <summary>
    /// An index into BlocksManager.objectObstacle drawn with the weights of the percentLevel array
    /// of this block's level, one weight per obstacle.
    /// </summary>
    protected int randomIndexObstacle()
    {
        BlocksManager manager = BlocksManager._Instance;
        int[] weights = Level == 4 ? manager.percentLevel4 : Level == 3 ? manager.percentLevel3 : Level == 2 ? manager.percentLevel2 : manager.percentLevel1;
        int total = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            total += weights[i];
        }
        int pick = Random.Range(0, total);
        for (int i = 0; ; i++)
        {
            pick -= weights[i];
            if (pick < 0)
            {
                return i;
            }
        }
    }

    /// <summary>
    /// Starts the check that recycles this block once it is behind the vehicle.
    /// </summary>
    protected void Enable()
    {
        StartCoroutine("CheckBehindTarget");
    }

    protected void Disable()
    {
        StopCoroutine("CheckBehindTarget");
    }

    /// <summary>
    /// Checks from the next frame on, once BlocksManager has placed the block.
    /// </summary>
    private IEnumerator CheckBehindTarget()
    {
        do
        {
            yield return null;
        }
        while (!BlocksManager.ShouldDestroyBlock(this));
        gameObject.Recycle();
    }
}
