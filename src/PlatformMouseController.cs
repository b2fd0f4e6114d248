/*
 * Empty behaviour component; its only member, Main, does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class PlatformMouseController : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
