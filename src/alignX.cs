/*
 * Declares a serializable enum with three horizontal values: left, center, right.
 */
using System;

[Serializable]
public enum alignX
{
	left,
	center,
	right
}
