// A pooled instance kept by PoolingManager: the object, the prefab it came from, and whether it is in use.
using UnityEngine;

public class AVManagedGameObject
{
	public GameObject gameObject;
	public Transform transform;
	public GameObject prefab;
	public bool activeInScene;

	public AVManagedGameObject(GameObject go)
	{
		gameObject = go;
		transform = go.transform;
	}
}
