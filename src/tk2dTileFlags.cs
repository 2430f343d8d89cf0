/*
 * Single-bit flags at bits 24, 25 and 26 combine by bitwise OR, leaving the lower 24 bits clear.
 */
using UnityEngine;
using System;

[System.Flags]
public enum tk2dTileFlags {
	None = 0,
	FlipX = 0x1000000, 
	FlipY = 0x2000000,
	Rot90 = 0x4000000,
}
