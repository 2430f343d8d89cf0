/*
 * Copies the screen size into static fields whenever DetectDimensions is called.
 */
using UnityEngine;

public static class DrawingSettings
{
	public static int ScreenWidth, ScreenHeight;

	public static void DetectDimensions()
	{
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
	}
}
