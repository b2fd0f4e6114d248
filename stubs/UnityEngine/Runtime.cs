// Stand-in for Unity's script runtime: UnityScript's Array and runtime services, which the decompiled UnityScript
// files call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		private List<object> items = new List<object>();
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add(object value) { items.Add(value); }
		public int push(object value)
		{
			items.Add(value);
			return items.Count;
		}
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public static implicit operator Array(System.Array values)
		{
			Array a = new Array();
			a.items.AddRange(values.Cast<object>());
			return a;
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value) { return value is IEnumerable e ? e.GetEnumerator() : Enumerable.Empty<object>().GetEnumerator(); }
	}
}

