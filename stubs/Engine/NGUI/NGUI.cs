// Stand-in for NGUI's UIRoot, UIPanel, UISprite and NGUITools, with only what Bike Blast's scripts use.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}

public class UIPanel : MonoBehaviour
{
}

public class UISprite : MonoBehaviour
{
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		// A null object throws here; NGUI skips it.
		go.SetActive(state);
	}
}
