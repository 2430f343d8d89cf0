/*
 * Activates the attached UIRoot's game object on Awake and fixes its manual height at 1133.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class NGUIResolutionManager : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		UIRoot root = GetComponent<UIRoot>();
		
		root.gameObject.SetActive(true);
		
		root.manualHeight = 1133; 


	}
}
