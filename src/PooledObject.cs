/*
 * Caches its own GameObject and Transform plus all child MeshRenderers. Awake fills both cached
 * references if either is missing, and always rebuilds the renderer list.
 */
using UnityEngine;
public class PooledObject : MonoBehaviour {

	public GameObject prefab;
	public bool Active = false;
	public bool DisableRenderers = false;
	public MeshRenderer[] Renderers;
	
	public GameObject gameObjCached;
	public Transform transformCached;
    private void Awake()
    {
        if (transformCached == null || gameObjCached == null)
		{
			gameObjCached = gameObject;
			transformCached = gameObjCached.transform;
		}
		Renderers = gameObjCached.GetComponentsInChildren<MeshRenderer>();
    }
}
