/*
 * Sets up a game scene and controls its pause, win, lose and quit screens, its sound and its
 * music. Start finds tagged scene objects and publishes them through static fields, instantiates
 * effect and sound prefabs as children keyed by prefab name, and caches the audio sources,
 * animations, particle systems and rigidbodies under this object. The screen methods instantiate
 * an overlay and usually call AllPause, which records what was running. GameResume then calls
 * AllResume to restore exactly those items. Sound and music choices are toggled and persisted in
 * PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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

	/// <summary>
	/// These statics are assigned in Start and are shared with other scripts, so readers must run
	/// after this Start; being static, they keep their last values after the object is gone.
	/// </summary>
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

	/// <summary>
	/// Filled by AllPause with only the items it actually stopped, then read and set to null by
	/// AllResume.
	/// </summary>
	private Array resumeSounds;

	private Array resumeAnimations;

	private Array resumePhysics;

	/// <summary>
	/// Parallel to resumePhysics: the velocity at index k belongs to the body at index k.
	/// </summary>
	private Array resumeForces;

	private Array resumeParticles;

	[NonSerialized]
	public static Array crates;

	[NonSerialized]
	public static bool quitEnabled;

	/// <summary>
	/// Set when the quit screen opens so a second GameQuit does nothing until ScreenClear resets
	/// it.
	/// </summary>
	private bool toggled;

	private int j;

	private Component[] toDelete;

	public virtual void Start()
	{
		isPaused = true;
		stickDown = false;
		// Level numbers are offset by two from the build index, so scene index 3 gives level 1.
		loadedLevel = Application.loadedLevel - 2;
		if (GameObject.FindGameObjectWithTag("WaterPlane"))
		{
			waterPlane = GameObject.FindGameObjectWithTag("WaterPlane").transform.position.y;
		}
		if (GameObject.FindGameObjectWithTag("GameScreen"))
		{
			gameScreen = (GameScreen)GameObject.FindGameObjectWithTag("GameScreen").GetComponent(typeof(GameScreen));
		}
		if (GameObject.FindGameObjectWithTag("HUD"))
		{
			hud = GameObject.FindGameObjectWithTag("HUD").transform;
		}
		if (GameObject.FindGameObjectWithTag("Player"))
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
		// Light converts to bool through Unity's object check, so the render mode is set only when
		// the component exists.
		if (sunLight)
		{
			sunLight.renderMode = LightRenderMode.ForceVertex;
		}
		if (cannonBall != null)
		{
			// The field is replaced by the spawned copy, which is parented here so the component
			// lookups further down include it for pausing and muting.
			cannonBall = (CannonBall)((CannonBall)UnityEngine.Object.Instantiate(cannonBall, new Vector3(0f, 100f, 0f), Quaternion.identity)).GetComponent(typeof(CannonBall));
			cannonBall.gameObject.transform.parent = transform;
		}
		if (eggBall != null)
		{
			eggBall = (EggBall)((EggBall)UnityEngine.Object.Instantiate(eggBall, new Vector3(0f, 200f, 0f), Quaternion.identity)).GetComponent(typeof(EggBall));
			eggBall.gameObject.transform.parent = transform;
		}
		if (flash != null)
		{
			flash = (FlashScript)((FlashScript)UnityEngine.Object.Instantiate(flash, new Vector3(0f, 300f, 0f), Quaternion.identity)).GetComponent(typeof(FlashScript));
			flash.gameObject.transform.parent = transform;
		}
		effect = new Dictionary<string, EffectScript>();
		foreach (Transform emitter in emitters)
		{
			// Entries are keyed by prefab name; a repeated name overwrites the earlier entry,
			// although the earlier copy stays a child.
			effect[emitter.name] = (EffectScript)((Transform)UnityEngine.Object.Instantiate(emitter, new Vector3(0f, 20f, 0f), Quaternion.identity)).GetComponent(typeof(EffectScript));
			effect[emitter.name].gameObject.transform.parent = transform;
		}
		emitters = null;
		deejay = new Dictionary<string, AudioSource>();
		foreach (Transform sound in sounds)
		{
			deejay[sound.name] = (AudioSource)((Transform)UnityEngine.Object.Instantiate(sound, new Vector3(0f, 20f, 0f), Quaternion.identity)).GetComponent(typeof(AudioSource));
			deejay[sound.name].gameObject.transform.parent = transform;
		}
		sounds = null;
		// Cached once, so components added under this object later are neither paused nor muted.
		AudioSources = GetComponentsInChildren(typeof(AudioSource));
		Animations = GetComponentsInChildren(typeof(Animation));
		ParticleEmitters = GetComponentsInChildren(typeof(ParticleSystem));
		RigidBodies = GetComponentsInChildren(typeof(Rigidbody));
		track1 = transform.Find("Batched").audio;
		track2 = transform.Find("Camera").audio;
		// GetInt returns 0 for a missing key, so music starts only after the preference has been
		// set to 1, and with no saved sound setting every cached source is muted.
		if (PlayerPrefs.GetInt("music") == 1)
		{
			track1.Play();
		}
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			for (int i = 0; i < AudioSources.Length; i++)
			{
				((AudioSource)AudioSources[i]).volume = 0f;
			}
		}
		crates = new Array();
		// Copied once; FadeDownMusic uses it as the fade length.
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
		// Below level 10, a win unlocks and loads the next level. At level 3 with a stored
		// max_level of 3, max_level becomes 4, "level3" is stored, and "level4" loads. From level
		// 10 up, the win screen is shown instead.
		if (loadedLevel < 10)
		{
			if (loadedLevel >= PlayerPrefs.GetInt("max_level"))
			{
				PlayerPrefs.SetInt("max_level", loadedLevel + 1);
				PlayerPrefs.SetString("level" + loadedLevel, "AB");
				PlayerPrefs.Save();
			}
			butler.StartCoroutine_Auto(butler.LoadScene("level" + (loadedLevel + 1), true));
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
		// Sets the Butler flag before the lose screen opens.
		Butler.goTick = true;
		ScreenGrabber(looseScreen);
	}

	public virtual void GameResume()
	{
		AllResume();
	}

	public virtual void ScreenClear(Transform screen)
	{
		toggled = false;
		UnityEngine.Object.Destroy(screen.gameObject);
	}

	public virtual void ScreenGrabber(Transform screen)
	{
		if (hud)
		{
			// When the HUD sits at a negative x, the overlay is shown without pausing. For
			// example, at x = -5 nothing is frozen.
			if (!(hud.position.x < 0f))
			{
				AllPause();
			}
		}
		else
		{
			AllPause();
		}
		// The overlay is a new instance at the origin, kept in screenit and parented to the HUD
		// when one exists.
		screenit = (Transform)UnityEngine.Object.Instantiate(screen, Vector3.zero, Quaternion.identity);
		if (hud)
		{
			screenit.parent = hud;
		}
	}

	private void AllPause()
	{
		isPaused = true;
		// The dictionary indexer needs a sound prefab named "Trigger"; without one, this line
		// throws.
		deejay["Trigger"].Stop();
		resumeSounds = new Array();
		Component[] audioSources = AudioSources;
		for (int i = 0; i < audioSources.Length; i++)
		{
			// Both music tracks are left out, so music keeps playing behind a pause screen.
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
				// Each state's speed is set to 0 rather than stopping the clip, which keeps the
				// current frame for resuming.
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((Animation)animations[i]);
				while (enumerator.MoveNext())
				{
					AnimationState animationState = (AnimationState)enumerator.Current;
					animationState.speed = 0f;
				}
				resumeAnimations.push((Animation)animations[i]);
			}
		}
		resumePhysics = new Array();
		resumeForces = new Array();
		Component[] rigidBodies = RigidBodies;
		for (int i = 0; i < rigidBodies.Length; i++)
		{
			// Kinematic bodies are skipped, so only bodies that were moving under physics are
			// frozen and later released.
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
			AudioSource audioSource = (AudioSource)enumerator.Current;
			audioSource.Play();
		}
		resumeSounds = null;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(resumeAnimations);
		while (enumerator2.MoveNext())
		{
			Animation animation = (Animation)enumerator2.Current;
			IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(animation);
			while (enumerator3.MoveNext())
			{
				AnimationState animationState = (AnimationState)enumerator3.Current;
				animationState.speed = 1f;
			}
		}
		resumeAnimations = null;
		// j walks resumeForces in step with resumePhysics, pairing each body with the velocity
		// saved for it.
		j = 0;
		IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(resumePhysics);
		while (enumerator4.MoveNext())
		{
			Rigidbody rigidbody = (Rigidbody)enumerator4.Current;
			// Kinematic is cleared before the velocity is written back; WakeUp then makes the body
			// simulate at once.
			rigidbody.isKinematic = false;
			rigidbody.velocity = (Vector3)resumeForces[j];
			rigidbody.WakeUp();
			j++;
		}
		resumePhysics = null;
		resumeForces = null;
		IEnumerator enumerator5 = UnityRuntimeServices.GetEnumerator(resumeParticles);
		while (enumerator5.MoveNext())
		{
			ParticleSystem particleSystem = (ParticleSystem)enumerator5.Current;
			particleSystem.Play();
		}
		resumeParticles = null;
		// Start sets isPaused to true, and it is cleared only here.
		isPaused = false;
	}

	public virtual void SetSound()
	{
		// Any value other than 1, including a missing key, turns sound on.
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			PlayerPrefs.SetInt("sound", 0);
		}
		else
		{
			PlayerPrefs.SetInt("sound", 1);
		}
		PlayerPrefs.Save();
		// The saved 0 or 1 becomes the volume, so every cached source is either silent or at full
		// volume.
		float volume = PlayerPrefs.GetInt("sound");
		Component[] audioSources = AudioSources;
		for (int i = 0; i < audioSources.Length; i++)
		{
			((AudioSource)audioSources[i]).volume = volume;
		}
	}

	public virtual void SetMusic()
	{
		if (PlayerPrefs.GetInt("music") == 1)
		{
			PlayerPrefs.SetInt("music", 0);
			// Turning music off stops both tracks, but turning it on starts only track1; TrackAdd
			// starts both.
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
		// The fade runs only when both music and sound are on; otherwise the coroutine ends at
		// once.
		if (PlayerPrefs.GetInt("music") == 1 && PlayerPrefs.GetInt("sound") == 1)
		{
			float i = 0f;
			// The step is per second, so the fade takes about Duration seconds. With Duration 2 at
			// 60 frames per second, i grows by about 0.0083 each frame and reaches 1 after about
			// 120 frames. If Duration is 0, the step is infinite and the loop ends after one
			// frame.
			float step = 1f / (float)Duration;
			while (i < 1f)
			{
				i += step * Time.deltaTime;
				// Volume runs from 0.5 down to 0, not from 1.
				track1.volume = Mathf.Lerp(1f, 0f, i) * 0.5f;
				track2.volume = Mathf.Lerp(1f, 0f, i) * 0.5f;
				yield return null;
			}
			track1.Stop();
			track2.Stop();
			// After stopping, full volume is restored so the next Play is audible.
			track1.volume = 1f;
			track2.volume = 1f;
		}
	}

	public virtual void TrackAdd()
	{
		if (PlayerPrefs.GetInt("music") == 1)
		{
			// Both tracks are stopped and then started together, so they restart from the
			// beginning in step.
			track1.Stop();
			track2.Stop();
			track1.Play();
			track2.Play();
		}
	}

	public virtual bool RecursiveDelete()
	{
		// Destroys components immediately in three stages: GUI images and texts, then the two
		// controllers and CharacterMotor, then everything left.
		toDelete = GetComponentsInChildren(typeof(GUIimg));
		for (int i = 0; i < toDelete.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(toDelete[i]);
			toDelete[i] = null;
		}
		toDelete = GetComponentsInChildren(typeof(GUItxt));
		for (int i = 0; i < toDelete.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(toDelete[i]);
			toDelete[i] = null;
		}
		UnityEngine.Object.DestroyImmediate(GetComponentInChildren(typeof(PlatformJoystickController)));
		UnityEngine.Object.DestroyImmediate(GetComponentInChildren(typeof(PlatformMouseController)));
		UnityEngine.Object.DestroyImmediate(GetComponentInChildren(typeof(CharacterMotor)));
		toDelete = GetComponentsInChildren(typeof(Component));
		for (int i = 0; i < toDelete.Length; i++)
		{
			Type type = toDelete[i].GetType();
			// Transforms, cameras, GUI layers and every component on an object named "Camera"
			// survive, so that object keeps rendering.
			if (type != typeof(Transform) && type != typeof(Camera) && type != typeof(GUILayer) && toDelete[i].gameObject.name != "Camera")
			{
				UnityEngine.Object.DestroyImmediate(toDelete[i]);
			}
			toDelete[i] = null;
		}
		// The result is true on every path that returns.
		return true;
	}

	public virtual void Main()
	{
	}
}
