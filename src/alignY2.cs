/*
 * Declares a serializable enum with the same three values as alignY.
 */
using System;

[Serializable]
public enum alignY2
{
	top,
	center,
	bottom
}
