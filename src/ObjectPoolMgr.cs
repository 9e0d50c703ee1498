/*
 * Reuses GameObjects loaded from Resources. Alloc pops a pooled object for the path or
 * instantiates one and records its path. Recycle deactivates the object and pushes it onto that
 * path's stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolMgr : SingletonMono<ObjectPoolMgr>
{
    private Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();
    private Dictionary<GameObject, string> paths = new Dictionary<GameObject, string>();

    public GameObject Alloc(string path, Vector3 position, Quaternion rotation, Transform parent, bool active, float lifeTime)
    {
        GameObject obj = null;
        if (pools.TryGetValue(path, out var pool))
        {
            // Destroyed objects compare equal to null, so they are skipped until a live one turns
            // up or the stack empties.
            while (obj == null && pool.Count > 0)
            {
                obj = pool.Pop();
            }
        }
        if (obj == null)
        {
            obj = Instantiate(Resources.Load<GameObject>(path), parent);
            paths[obj] = path;
        }
        obj.transform.SetParent(parent);
        obj.transform.localPosition = position;
        obj.SetActive(active);
        return obj;
    }

    public void Recycle(GameObject obj)
    {
        obj.SetActive(false);
        // Only objects made by Alloc have a recorded path; any other object throws here.
        string path = paths[obj];
        if (!pools.ContainsKey(path))
        {
            pools[path] = new Stack<GameObject>();
        }
        pools[path].Push(obj);
    }
}
