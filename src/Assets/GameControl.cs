using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class GameControl : MonoBehaviour
{
	public CannonBall cannonBall;

	public EggBall eggBall;

	public FlashScript flash;

	public Transform[] emitters;

	public Transform[] sounds;

	public Transform pauseScreen;

	public Transform winScreen;

	public Transform looseScreen;

	public Transform sysScreen;

	[NonSerialized]
	public static Butler butler;

	[NonSerialized]
	public static GameScreen gameScreen;

	[NonSerialized]
	public static Transform hud;

	[NonSerialized]
	public static Light sunLight;

	[NonSerialized]
	public static GameObject player;

	[NonSerialized]
	public static Transform playerTransform;

	[NonSerialized]
	public static doggie playerScript;

	[NonSerialized]
	public static CharacterMotor playerMotor;

	[NonSerialized]
	public static GameObject cam;

	[NonSerialized]
	public static Transform camTransform;

	[NonSerialized]
	public static SmoothFollow camScript;

	[NonSerialized]
	public static double waterPlane;

	[NonSerialized]
	public static int loadedLevel;

	[NonSerialized]
	public static Dictionary<string, EffectScript> effect;

	[NonSerialized]
	public static Dictionary<string, AudioSource> deejay;

	[NonSerialized]
	public static AudioSource track1;

	private AudioSource track2;

	private int Duration;

	private Transform screenit;

	[NonSerialized]
	public static bool isPaused;

	[NonSerialized]
	public static bool stickDown;

	[NonSerialized]
	public static string tutorial;

	private Component[] AudioSources;

	private Component[] Animations;

	private Component[] ParticleEmitters;

	private Component[] RigidBodies;

	private Array resumeSounds;

	private Array resumeAnimations;

	private Array resumePhysics;

	private Array resumeForces;

	private Array resumeParticles;

	[NonSerialized]
	public static Array crates;

	[NonSerialized]
	public static bool quitEnabled;

	private bool toggled;

	private int j;

	private Component[] toDelete;

	public virtual void Start()
	{
		isPaused = true;
		stickDown = false;
		loadedLevel = Application.loadedLevel - 2;
		if ((bool)GameObject.FindGameObjectWithTag("WaterPlane"))
		{
			waterPlane = GameObject.FindGameObjectWithTag("WaterPlane").transform.position.y;
		}
		if ((bool)GameObject.FindGameObjectWithTag("GameScreen"))
		{
			gameScreen = (GameScreen)GameObject.FindGameObjectWithTag("GameScreen").GetComponent(typeof(GameScreen));
		}
		if ((bool)GameObject.FindGameObjectWithTag("HUD"))
		{
			hud = GameObject.FindGameObjectWithTag("HUD").transform;
		}
		if ((bool)GameObject.FindGameObjectWithTag("Player"))
		{
			player = GameObject.FindGameObjectWithTag("Player");
			playerTransform = player.transform;
			playerScript = (doggie)player.GetComponent(typeof(doggie));
			playerMotor = (CharacterMotor)player.GetComponent(typeof(CharacterMotor));
		}
		butler = (Butler)GameObject.FindGameObjectWithTag("Butler").GetComponent(typeof(Butler));
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		camTransform = cam.transform;
		camScript = (SmoothFollow)cam.GetComponent(typeof(SmoothFollow));
		sunLight = (Light)GameObject.FindGameObjectWithTag("Light").GetComponent(typeof(Light));
		if ((bool)sunLight)
		{
			sunLight.renderMode = LightRenderMode.ForceVertex;
		}
		if (cannonBall != null)
		{
			cannonBall = (CannonBall)((Component)(CannonBall)UnityEngine.Object.Instantiate(cannonBall, new Vector3(0f, 100f, 0f), Quaternion.identity)).GetComponent(typeof(CannonBall));
			((Component)cannonBall).gameObject.transform.parent = base.transform;
		}
		if (eggBall != null)
		{
			eggBall = (EggBall)((Component)(EggBall)UnityEngine.Object.Instantiate(eggBall, new Vector3(0f, 200f, 0f), Quaternion.identity)).GetComponent(typeof(EggBall));
			((Component)eggBall).gameObject.transform.parent = base.transform;
		}
		if (flash != null)
		{
			flash = (FlashScript)((Component)(FlashScript)UnityEngine.Object.Instantiate(flash, new Vector3(0f, 300f, 0f), Quaternion.identity)).GetComponent(typeof(FlashScript));
			((Component)flash).gameObject.transform.parent = base.transform;
		}
		effect = new Dictionary<string, EffectScript>();
		foreach (Transform transform in emitters)
		{
			effect[transform.name.ToString()] = (EffectScript)((Component)(Transform)UnityEngine.Object.Instantiate(transform, new Vector3(0f, 20f, 0f), Quaternion.identity)).GetComponent(typeof(EffectScript));
			((Component)effect[transform.name.ToString()]).gameObject.transform.parent = base.transform;
		}
		emitters = null;
		deejay = new Dictionary<string, AudioSource>();
		foreach (Transform transform2 in sounds)
		{
			deejay[transform2.name.ToString()] = (AudioSource)((Component)(Transform)UnityEngine.Object.Instantiate(transform2, new Vector3(0f, 20f, 0f), Quaternion.identity)).GetComponent(typeof(AudioSource));
			((Component)deejay[transform2.name.ToString()]).gameObject.transform.parent = base.transform;
		}
		sounds = null;
		AudioSources = GetComponentsInChildren(typeof(AudioSource));
		Animations = GetComponentsInChildren(typeof(Animation));
		ParticleEmitters = GetComponentsInChildren(typeof(ParticleSystem));
		RigidBodies = GetComponentsInChildren(typeof(Rigidbody));
		track1 = ((Component)base.transform.Find("Batched")).audio;
		track2 = ((Component)base.transform.Find("Camera")).audio;
		if (PlayerPrefs.GetInt("music") == 1)
		{
			track1.Play();
		}
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			int num2 = 0;
			Component[] audioSources = AudioSources;
			for (int k = audioSources.Length; num2 < k; num2++)
			{
				((AudioSource)audioSources[num2]).volume = 0f;
			}
		}
		crates = new Array();
		Duration = Butler.Duration;
		if ((bool)gameScreen)
		{
			gameScreen.ToggleHUD("hide");
		}
		quitEnabled = true;
	}

	public virtual void GamePause()
	{
		ScreenGrabber(pauseScreen);
	}

	public virtual void GameWin()
	{
		if (loadedLevel < 10)
		{
			if (loadedLevel >= PlayerPrefs.GetInt("max_level"))
			{
				PlayerPrefs.SetInt("max_level", loadedLevel + 1);
				PlayerPrefs.SetString(RuntimeServices.op_Addition("level", loadedLevel.ToString()), "AB");
				PlayerPrefs.Save();
			}
			butler.StartCoroutine_Auto(butler.LoadScene(RuntimeServices.op_Addition("level", (loadedLevel + 1).ToString()), true));
		}
		else
		{
			ScreenGrabber(winScreen);
		}
	}

	public virtual void GameQuit()
	{
		if (!toggled)
		{
			toggled = true;
			ScreenGrabber(sysScreen);
		}
	}

	public virtual void GameLoose()
	{
		Butler.goTick = true;
		ScreenGrabber(looseScreen);
	}

	public virtual void GameResume()
	{
		GameControl gameControl = this;
		gameControl.AllResume();
	}

	public virtual void ScreenClear(Transform screen)
	{
		toggled = false;
		UnityEngine.Object.Destroy(((Component)screen).gameObject);
	}

	public virtual void ScreenGrabber(Transform screen)
	{
		GameControl gameControl = this;
		if ((bool)hud)
		{
			if (!(hud.position.x < 0f))
			{
				gameControl.AllPause();
			}
		}
		else
		{
			gameControl.AllPause();
		}
		screenit = (Transform)UnityEngine.Object.Instantiate(screen, (Vector3)new Vector2(0f, 0f), Quaternion.identity);
		if ((bool)hud)
		{
			screenit.parent = hud;
		}
	}

	private void AllPause()
	{
		isPaused = true;
		deejay["Trigger"].Stop();
		resumeSounds = new Array();
		Component[] audioSources = AudioSources;
		for (int i = 0; i < audioSources.Length; i++)
		{
			if (((AudioSource)audioSources[i]).isPlaying && (AudioSource)audioSources[i] != track1 && (AudioSource)audioSources[i] != track2)
			{
				((AudioSource)audioSources[i]).Pause();
				resumeSounds.push((AudioSource)audioSources[i]);
			}
		}
		resumeAnimations = new Array();
		Component[] animations = Animations;
		for (int i = 0; i < animations.Length; i++)
		{
			if (((Animation)animations[i]).isPlaying)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(((Animation)animations[i]));
				while (enumerator.MoveNext())
				{
					object current2 = enumerator.Current;
					if (!(current2 is AnimationState))
					{
						current2 = RuntimeServices.Coerce(current2, typeof(AnimationState));
					}
					AnimationState animationState = (AnimationState)current2;
					animationState.speed = 0f;
					UnityRuntimeServices.Update(enumerator, animationState);
				}
				resumeAnimations.push((Animation)animations[i]);
			}
		}
		resumePhysics = new Array();
		resumeForces = new Array();
		Component[] rigidBodies = RigidBodies;
		for (int i = 0; i < rigidBodies.Length; i++)
		{
			if (!((Rigidbody)rigidBodies[i]).isKinematic)
			{
				resumePhysics.push((Rigidbody)rigidBodies[i]);
				resumeForces.push(((Rigidbody)rigidBodies[i]).velocity);
				((Rigidbody)rigidBodies[i]).isKinematic = true;
			}
		}
		resumeParticles = new Array();
		Component[] particleEmitters = ParticleEmitters;
		for (int i = 0; i < particleEmitters.Length; i++)
		{
			if (((ParticleSystem)particleEmitters[i]).isPlaying)
			{
				resumeParticles.push((ParticleSystem)particleEmitters[i]);
				((ParticleSystem)particleEmitters[i]).Pause();
			}
		}
	}

	private void AllResume()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(resumeSounds);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is AudioSource))
			{
				current = RuntimeServices.Coerce(current, typeof(AudioSource));
			}
			AudioSource audioSource = (AudioSource)current;
			audioSource.Play();
			UnityRuntimeServices.Update(enumerator, audioSource);
		}
		resumeSounds = null;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(resumeAnimations);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is Animation))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(Animation));
			}
			Animation animation = (Animation)current2;
			IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(animation);
			UnityRuntimeServices.Update(enumerator2, animation);
			while (enumerator3.MoveNext())
			{
				object current3 = enumerator3.Current;
				if (!(current3 is AnimationState))
				{
					current3 = RuntimeServices.Coerce(current3, typeof(AnimationState));
				}
				AnimationState animationState = (AnimationState)current3;
				animationState.speed = 1f;
				UnityRuntimeServices.Update(enumerator3, animationState);
			}
		}
		resumeAnimations = null;
		j = 0;
		IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(resumePhysics);
		while (enumerator4.MoveNext())
		{
			object current4 = enumerator4.Current;
			if (!(current4 is Rigidbody))
			{
				current4 = RuntimeServices.Coerce(current4, typeof(Rigidbody));
			}
			Rigidbody rigidbody = (Rigidbody)current4;
			rigidbody.isKinematic = false;
			UnityRuntimeServices.Update(enumerator4, rigidbody);
			rigidbody.velocity = (Vector3)resumeForces[j];
			UnityRuntimeServices.Update(enumerator4, rigidbody);
			rigidbody.WakeUp();
			UnityRuntimeServices.Update(enumerator4, rigidbody);
			j++;
		}
		resumePhysics = null;
		resumeForces = null;
		IEnumerator enumerator5 = UnityRuntimeServices.GetEnumerator(resumeParticles);
		while (enumerator5.MoveNext())
		{
			object current5 = enumerator5.Current;
			if (!(current5 is ParticleSystem))
			{
				current5 = RuntimeServices.Coerce(current5, typeof(ParticleSystem));
			}
			ParticleSystem particleSystem = (ParticleSystem)current5;
			particleSystem.Play();
			UnityRuntimeServices.Update(enumerator5, particleSystem);
		}
		resumeParticles = null;
		isPaused = false;
	}

	public virtual void SetSound()
	{
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			PlayerPrefs.SetInt("sound", 0);
		}
		else
		{
			PlayerPrefs.SetInt("sound", 1);
		}
		PlayerPrefs.Save();
		float num = PlayerPrefs.GetInt("sound");
		Component[] audioSources = AudioSources;
		for (int i = 0; i < audioSources.Length; i++)
		{
			((AudioSource)audioSources[i]).volume = (float)num;
		}
	}

	public virtual void SetMusic()
	{
		if (PlayerPrefs.GetInt("music") == 1)
		{
			PlayerPrefs.SetInt("music", 0);
			track1.Stop();
			track2.Stop();
		}
		else
		{
			PlayerPrefs.SetInt("music", 1);
			track1.Play();
		}
		PlayerPrefs.Save();
	}

	public virtual IEnumerator FadeDownMusic()
	{
		if (PlayerPrefs.GetInt("music") == 1 && PlayerPrefs.GetInt("sound") == 1)
		{
			int vol = (int)track1.volume;
			float i = 0f;
			float step = 1f / (float)Duration;
			while (i < 1f)
			{
				i += step * Time.deltaTime;
				track1.volume = Mathf.Lerp(1f, 0f, i) * 0.5f;
				track2.volume = Mathf.Lerp(1f, 0f, i) * 0.5f;
				yield return null;
			}
			track1.Stop();
			track2.Stop();
			track1.volume = 1f;
			track2.volume = 1f;
		}
	}

	public virtual void TrackAdd()
	{
		if (PlayerPrefs.GetInt("music") == 1)
		{
			track1.Stop();
			track2.Stop();
			track1.Play();
			track2.Play();
		}
	}

	public virtual bool RecursiveDelete()
	{
		toDelete = GetComponentsInChildren(typeof(GUIimg));
		int i = 0;
		Component[] array = toDelete;
		for (int j = array.Length; i < j; i++)
		{
			UnityEngine.Object.DestroyImmediate(array[i]);
			array[i] = null;
		}
		toDelete = GetComponentsInChildren(typeof(GUItxt));
		int k = 0;
		Component[] array2 = toDelete;
		for (int l = array2.Length; k < l; k++)
		{
			UnityEngine.Object.DestroyImmediate(array2[k]);
			array2[k] = null;
		}
		UnityEngine.Object.DestroyImmediate((PlatformJoystickController)GetComponentInChildren(typeof(PlatformJoystickController)));
		UnityEngine.Object.DestroyImmediate((PlatformMouseController)GetComponentInChildren(typeof(PlatformMouseController)));
		UnityEngine.Object.DestroyImmediate((CharacterMotor)GetComponentInChildren(typeof(CharacterMotor)));
		toDelete = GetComponentsInChildren(typeof(Component));
		int num = 0;
		Component[] array3 = toDelete;
		for (int array3Length = array3.Length; num < array3Length; num++)
		{
			Type type = array3[num].GetType();
			if (!RuntimeServices.EqualityOperator(type, typeof(Transform)) && !RuntimeServices.EqualityOperator(type, typeof(Camera)) && !RuntimeServices.EqualityOperator(type, typeof(GUILayer)) && !(((Component)array3[num]).gameObject.name == "Camera"))
			{
				UnityEngine.Object.DestroyImmediate(array3[num]);
			}
			array3[num] = null;
		}
		return true;
	}

	public virtual void Main()
	{
	}
}
