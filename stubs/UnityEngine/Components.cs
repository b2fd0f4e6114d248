// Stand-in for the Unity engine: components that keep their state (sound, animation, particles, renderers, GUI
// elements, text, light, camera). Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> states = new List<AnimationState> { new AnimationState { name = "default" } };
		public bool isPlaying { get; private set; }

		internal override void Attach(GameObject go)
		{
			states = states.Select(s => new AnimationState { name = s.name, speed = s.speed }).ToList();
			base.Attach(go);
		}

		public void Play() { CrossFade(states[0].name); }
		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength)
		{
			// In this stub an unknown name is added as a new state and reported as playing; Unity
			// instead logs an error and plays nothing.
			if (!states.Any(s => s.name == animation)) states.Add(new AnimationState { name = animation });
			isPlaying = true;
		}
		/// <summary>
		/// Rewind does nothing here, while Unity's sets every state back to its start.
		/// </summary>
		public void Rewind() { }
		public void Stop() { isPlaying = false; }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { }
	}

	public class Material
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Behaviour
	{
		private Material shared;
		public Material material { get { return shared = shared ?? new Material(); } }
		internal override void Attach(GameObject go)
		{
			shared = null;
			base.Attach(go);
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Color color = Color.white;

		// the rectangle on screen: the transform's position as a viewport point, plus pixelInset
		public Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}

		public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.live && screenRect.Contains(screenPosition); }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
		private Material shared;
		public Material material { get { return shared = shared ?? new Material(); } }
		internal override void Attach(GameObject go)
		{
			shared = null;
			base.Attach(go);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum LightRenderMode { Auto, ForcePixel, ForceVertex }

	public class Light : Behaviour
	{
		public LightRenderMode renderMode;
	}

	public class GUILayer : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get { return (Camera)GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.camera).FirstOrDefault(c => c && c.enabled); }
		}

		private float tanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		private float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((position.x / Screen.width * 2f - 1f) * tanHalf * aspect, (position.y / Screen.height * 2f - 1f) * tanHalf, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * tanHalf * aspect) + 1f) * 0.5f * Screen.width, (p.y / (p.z * tanHalf) + 1f) * 0.5f * Screen.height, p.z);
		}

		// the four sides of the view, then the near and far planes, facing inward
		internal Plane[] FrustumPlanes()
		{
			Vector3 f = transform.forward, r = transform.rotation * Vector3.right, u = transform.up, at = transform.position;
			float v = tanHalf, h = tanHalf * aspect;
			Vector3[] corners = { f + r * h + u * v, f - r * h + u * v, f - r * h - u * v, f + r * h - u * v };
			Plane[] planes = new Plane[6];
			for (int i = 0; i < 4; i++)
			{
				Vector3 n = Vector3.Cross(corners[i], corners[(i + 1) % 4]);
				planes[i] = new Plane(Vector3.Dot(n, f) < 0 ? -n : n, at);
			}
			// Near and far are fixed at 0.3 and 1000 in this stub; Unity takes them from the
			// camera's nearClipPlane and farClipPlane.
			planes[4] = new Plane(f, at + f * 0.3f);
			planes[5] = new Plane(-f, at + f * 1000f);
			return planes;
		}
	}
}
