// Stand-in for the Unity engine: objects, components, the transform hierarchy and behaviours, as Unity 3 runs them.
// Each object's `active` is its own flag; a destroyed object equals null and tests false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Object
	{
		internal bool destroyed;
		private string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }

		/// <summary>
		/// Destroys at once through DestroyImmediate, unlike Unity, whose Destroy waits until the
		/// end of the current frame.
		/// </summary>
		public static void Destroy(Object o) { DestroyImmediate(o); }

		public static void DestroyImmediate(Object o)
		{
			if (!o) return;
			// A Transform passed here is left in place with nothing reported, unlike Unity, which
			// refuses to destroy a Transform and logs an error.
			if (o is GameObject go) Runner.Destroy(go);
			else if (o is Component c && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			foreach (GameObject g in go.Tree()) g.keep = true;
		}

		/// <summary>
		/// Only components are searched, so asking for GameObject gives an empty array here, unlike
		/// Unity, which returns the game objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Runner.Live().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}

		// copies the original's whole hierarchy with its components and field values, places it in the scene and awakes it
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values)
				for (Type t = o.GetType(); o is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(o) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(o, mapped);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Runner.Awake(copy.Tree());
			return map[original];
		}

		private static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag };
			go.SetActive(source.active);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone is shallow, so arrays and lists in a component's fields stay
				// shared between original and copy, unlike Unity's Instantiate, which gives the
				// copy its own serialized arrays.
				Component k = (Component)c.MemberwiseClone();
				k.Attach(go);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool isActive = true, prefab, keep;
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			Runner.objects.Add(this);
		}

		public bool active { get { return isActive; } set { SetActive(value); } }

		internal void SetActive(bool value)
		{
			isActive = value;
			if (!value) Runner.coroutines.RemoveAll(c => c.owner.gameObject == this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in Tree()) go.SetActive(state);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.Tree()) yield return go;
		}

		internal bool live { get { return isActive && !destroyed && !inPrefab; } }
		private bool inPrefab { get { return prefab || transform.parent && transform.parent.gameObject.inPrefab; } }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public void SendMessage(string methodName, SendMessageOptions options) { Runner.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Runner.Send(this, methodName, value, true); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (GameObject go in Tree().ToList()) Runner.Send(go, methodName, value, true);
		}

		/// <summary>
		/// Matches the plain name only, unlike Unity, which also takes a path with / and walks the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Runner.Live().FirstOrDefault(go => go.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Runner.Live().FirstOrDefault(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Runner.Live().Where(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }
		internal virtual void Attach(GameObject go)
		{
			gameObject = go;
			destroyed = false;
			go.components.Add(this);
		}

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Camera camera { get { return gameObject.camera; } }
		public Light light { get { return gameObject.light; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type)
		{
			return gameObject.Tree().Where(go => go.isActive).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}

	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public bool useGUILayout { get; set; }

		internal override void Attach(GameObject go)
		{
			started = false;
			base.Attach(go);
		}

		// runs the body at once up to its first yield, as Unity does, then once a frame when its wait is over
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, body = routine };
			if (gameObject.live) Runner.Step(c);
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(Coroutine routine) { Runner.coroutines.Remove(routine); }
		public void StopAllCoroutines() { Runner.coroutines.RemoveAll(c => c.owner == this); }

		public void Invoke(string methodName, float time) { Runner.invokes.Add(Tuple.Create(this, methodName, Time.now + time)); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal double wakeAt;
		internal int frame;
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		internal override void Attach(GameObject go)
		{
			children = new List<Transform>();
			base.Attach(go);
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		internal void SetParent(Transform value, bool keepWorld)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value) value.children.Add(this);
			if (keepWorld)
			{
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : rotation * translation; }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
