/*
 * Declares a serializable enum with three vertical values: top, center, bottom.
 */
using System;

[Serializable]
public enum alignY
{
	top,
	center,
	bottom
}
