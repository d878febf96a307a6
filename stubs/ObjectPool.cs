// Stand-in for the object pool the game's scripts call as extension methods (Spawn, Recycle),
// written for this project. Spawn reuses a recycled copy of the prefab, or instantiates one,
// places and activates it; Recycle deactivates a spawned copy and keeps it for reuse under the
// pool's own object (its world pose kept), and destroys an object that was not spawned.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    private static readonly Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();
    private static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    private static GameObject holder;

    static ObjectPool()
    {
        Engine.Resetting += () =>
        {
            free.Clear();
            prefabOf.Clear();
        };
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent = null, Vector3 localPosition = default(Vector3))
    {
        GameObject copy = Take(prefab);
        copy.transform.SetParent(parent, false);
        copy.transform.localPosition = localPosition;
        copy.SetActive(true);
        return copy;
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        GameObject copy = Take(prefab);
        copy.transform.SetParent(null, false);
        copy.transform.position = position;
        copy.SetActive(true);
        return copy;
    }

    /// <summary>A recycled copy that still exists (one may be destroyed with its block), else a new inactive one.</summary>
    private static GameObject Take(GameObject prefab)
    {
        List<GameObject> list;
        if (free.TryGetValue(prefab, out list))
        {
            while (list.Count > 0)
            {
                GameObject reused = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (reused != null)
                {
                    return reused;
                }
            }
        }
        bool wasActive = prefab.activeSelf;
        prefab.SetActive(false);
        GameObject copy = Object.Instantiate(prefab);
        prefab.SetActive(wasActive);
        prefabOf[copy] = prefab;
        return copy;
    }

    public static void Recycle<T>(this T obj) where T : Object
    {
        GameObject go = obj as GameObject ?? (obj as Component).gameObject;
        GameObject prefab;
        if (!prefabOf.TryGetValue(go, out prefab))
        {
            Object.Destroy(go);
            return;
        }
        List<GameObject> list;
        if (!free.TryGetValue(prefab, out list))
        {
            free[prefab] = list = new List<GameObject>();
        }
        if (!list.Contains(go))
        {
            list.Add(go);
        }
        go.SetActive(false);
        if (holder == null)
        {
            holder = new GameObject("ObjectPool");
        }
        go.transform.SetParent(holder.transform);
    }
}
