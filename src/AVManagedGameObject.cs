/*
 * Holds a GameObject, its transform taken once at construction, a prefab and a scene flag.
 */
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
