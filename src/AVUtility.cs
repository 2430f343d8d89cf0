/*
 * Starts a position tween on an object towards a target, eased in and out.
 */
using UnityEngine;

public static class AVUtility
{
	public static void TweenPositionEaseInOut(GameObject go, float duration, Vector3 position)
	{
		TweenPosition.Begin(go, duration, position).method = UITweener.Method.EaseInOut;
	}
}
