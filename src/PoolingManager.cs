/*
 * Keeps one pool of AVManagedGameObject wrappers per prefab. Create reuses the first pooled entry
 * whose activeInScene flag is false, or otherwise instantiates a new one parented under this
 * manager, and then activates and places it. Recycle only deactivates an entry, so it stays in its
 * pool for reuse. The static methods all go through Manager, which Awake sets, so they need an
 * awake PoolingManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolingManager : MonoBehaviour
{

    // NGUI style state and static managers
    private static PoolingManager Manager;
    /// <summary>
    /// Keyed by the prefab reference itself, so each distinct prefab asset gets its own pool.
    /// </summary>
    private Dictionary<GameObject, ManagedObjectPool> m_ManagedObjectPools = new Dictionary<GameObject, ManagedObjectPool>();

    // Static interface functions
    public static AVManagedGameObject Create(GameObject prefab)
    {
        return Create(prefab, Vector3.zero);
    }

    public static AVManagedGameObject CreateRandom(GameObject[] prefabs)
    {
        // The int overload of Random.Range excludes the max, so the index runs from 0 to Length-1.
        // An empty array still yields index 0 and throws.
        return Create(prefabs[Random.Range(0, prefabs.Length)], Vector3.zero);
    }

    public static AVManagedGameObject Create(GameObject prefab, Vector3 position)
    {
        return Create(prefab, position, Quaternion.identity);
    }

    public static AVManagedGameObject Create(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Manager.GetPrefabObject(prefab, position, rotation);
    }

    public static bool GetIsOneInPool(GameObject prefab)
    {
        // FindPrefabInPool indexes the dictionary directly, so this check avoids a
        // KeyNotFoundException for a prefab that has never been created.
        if (Manager.m_ManagedObjectPools.ContainsKey(prefab))
        {
            if (Manager.FindPrefabInPool(prefab) != null)
                return true;
        }

        return false;
    }

    public static void Recycle(AVManagedGameObject obj)
    {
        if (obj == null)
            return;

        Manager.DestroyManagedGameObject(obj);
    }

    // Recycle an obj that isnt a managed gameobject, for example, parented objects
    public static void Recycle(GameObject obj)
    {
        if (obj == null)
            return;

        Manager.DestroyObject(obj);
    }

    public static void _NUKE()
    {
        Manager._NUKEALL();
    }

    void Awake()
    {
        Manager = this;
    }

    //Interface
    AVManagedGameObject GetPrefabObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        // If the pool doesnt exist create a new one
        if (!m_ManagedObjectPools.ContainsKey(prefab))
        {
            m_ManagedObjectPools.Add(prefab, new ManagedObjectPool());
        }

        // Look for an idle prefab in the pool
        AVManagedGameObject retObj = FindPrefabInPool(prefab);

        if (retObj == null)
        {
            retObj = CreateNewPrefabInPool(prefab);
        }

        // Set it up to be active and playing in the scene
        retObj.activeInScene = true;
        // activeInScene is set just before this, so later searches skip this entry until it is
        // recycled.
        retObj.gameObject.SetActive(true);
        retObj.transform.position = position;
        retObj.transform.rotation = rotation;

        return retObj;

    }

    AVManagedGameObject FindPrefabInPool(GameObject prefab)
    {
        ManagedObjectPool pool = m_ManagedObjectPools[prefab];

        int count = pool.Objects.Count;
        for (int i = 0; i < count; ++i)
        {
            AVManagedGameObject currObj = pool.Objects[i];
            // Returns the first idle entry in list order, so earlier entries are reused first.
            if (!currObj.activeInScene)
                return currObj;
        }

        return null;
    }

    AVManagedGameObject CreateNewPrefabInPool(GameObject prefab)
    {
        AVManagedGameObject newObj = new AVManagedGameObject((GameObject)Instantiate(prefab));
        newObj.prefab = prefab;

        m_ManagedObjectPools[prefab].Objects.Add(newObj);
        newObj.transform.parent = transform;

        return newObj;
    }

    void DestroyManagedGameObject(AVManagedGameObject obj)
    {
        // The entry stays in its pool. Clearing the flag makes it eligible for the next Create of
        // the same prefab.
        obj.activeInScene = false;
        obj.gameObject.SetActive(false);
    }

    void DestroyObject(GameObject obj)
    {
        if(obj != null)
        {
            // If its a pooled object
            foreach (ManagedObjectPool pool in m_ManagedObjectPools.Values)
            {
                int count = pool.Objects.Count;
                for(int i = 0; i < count; ++i)
                {
                    // Each pool is scanned linearly, comparing every wrapper's GameObject with
                    // obj.
                    if (pool.Objects[i].gameObject == obj)
                    {
                        DestroyManagedGameObject(pool.Objects[i]);
                        return;
                    }
                }
            }
            // Reached only when obj belongs to no pool, so it is destroyed outright.
            Destroy(obj);
        }
    }

    void _NUKEALL()
    {
        foreach(ManagedObjectPool pool in m_ManagedObjectPools.Values)
        {
            for (int i = 0; i < pool.Objects.Count; ++i)
            {
                // Active entries are destroyed too, not just idle ones.
                Destroy(pool.Objects[i].gameObject);
            }

            pool.Objects.Clear();
        }

        m_ManagedObjectPools.Clear();
    }

    void _NUKEOBJECT(GameObject obj)
    {
        Destroy(obj);
    }

    public class ManagedObjectPool
    {
        public List<AVManagedGameObject> Objects = new List<AVManagedGameObject>();
    }
}
