using System;
using UnityEngine;

using System.Runtime.CompilerServices;

[Serializable]
public class PlatformMouseController : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
