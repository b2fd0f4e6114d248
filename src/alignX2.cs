/*
 * Declares a serializable enum with the same three values as alignX.
 */
using System;

[Serializable]
public enum alignX2
{
	left,
	center,
	right
}
