/*
 * Handles the player character. It forwards trigger enter and exit to touched objects as
 * DoggieEnter and DoggieExit messages with the grounded flag, and tracks the current box and
 * magnet. It also hides or shows itself, reacts to hurt and death, and carries a sheep on its
 * spine from grab to drop. sheep and currentCollider are static, so other code can read them.
 */
using UnityEngine;
using System.Collections;

public class doggie : MonoBehaviour {
	
	public static Transform sheep;
	GameControl gameControl;
	Transform spine;
	GameObject mesh;
	GameObject blob;
	ParticleSystem fartHole;
	Animation myAnimation;
	Transform myTransform;
	
	public static GameObject currentCollider;
	GameObject currentMagnet;
	string objname;
	
	// Use this for initialization
	public virtual void Start () {
		gameControl = 
			(GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		
		// Static fields survive scene reloads, so the carried sheep is cleared on each start.
		sheep = null;
		
		myAnimation = animation;
		myTransform = transform;
		
		mesh = myTransform.Find("DoggieBones_Reference").gameObject;
		blob = myTransform.Find("shadow").gameObject;
		
		spine = myTransform.Find("spine").transform;
		fartHole = (ParticleSystem) GetComponentInChildren(typeof(ParticleSystem));
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		objname = other.gameObject.name;
		if (objname == "d_Box")
			currentCollider = other.gameObject;
		else if (objname == "d_Magnet") {
			// Only one magnet is tracked: entering a new one first sends DoggieExit to the
			// previous one.
			if (currentMagnet)
				currentMagnet.SendMessage("DoggieExit",false,SendMessageOptions.DontRequireReceiver);
			currentMagnet = other.gameObject;
		}
		other.gameObject.SendMessage("DoggieEnter",CharacterMotor.grounded,
				   SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if (other.gameObject == currentCollider) {
			currentCollider = null;
			
		} else if (other.gameObject == currentMagnet) currentMagnet = null;
		
		other.gameObject.SendMessage("DoggieExit",CharacterMotor.grounded,
				   SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Hide () {
		if (sheep)
			sheep.gameObject.SetActiveRecursively(false);
		mesh.SetActiveRecursively(false);
		blob.SetActiveRecursively(false);
		GameControl.playerMotor.canControl = false;
	}
	
	public virtual void Show () {
		if (sheep)
			sheep.gameObject.SetActiveRecursively(true);
		mesh.SetActiveRecursively(true);
		blob.SetActiveRecursively(true);
		GameControl.playerMotor.canControl = true;
	}
	
	public virtual void OnDeath () {
		gameObject.SetActiveRecursively(false);
		GameControl.playerMotor.canControl = false;
		GameControl.deejay["Pooff"].Play();
		GameControl.effect["Pooff"].StartCoroutine(GameControl.effect["Pooff"].init(GameControl.playerTransform.position));
		// GameLoose is invoked on gameControl two seconds later, after this object is already
		// inactive.
		gameControl.Invoke("GameLoose",2);
		GameControl.player.active = false;
	}
	
	public virtual void OnHurt () {
		// Sets an upward velocity of 8 as a knockback.
		GameControl.playerMotor.SetVelocity(new Vector3(0, 8, 0));
		GameControl.deejay["DoggieHurt"].Play();
		GameControl.effect["Hurt"].StartCoroutine(GameControl.effect["Hurt"].init(GameControl.playerTransform.position));
		GameControl.gameScreen.HeartRemove();
	}
	
	public virtual IEnumerator Sheep_grab (Transform p, bool q) {
		if (q) {
			CharacterMotor.gotSheep = true;
			GameControl.gameScreen.FartShow();
		}
		
		sheep = p;
		// Turning off the sheep's collider keeps it from firing triggers while it is carried;
		// parenting and snapping it to the spine wait one frame.
		sheep.collider.enabled = false;
		yield return null;
		sheep.parent = transform;
		sheep.position = spine.position;
		sheep.rotation = spine.rotation;
	}
	
	public virtual void Sheep_drop () {
		// Requires a sheep in hand; it is moved under the GameControl object and deactivated
		// before gameScreen counts it.
		sheep.parent = gameControl.transform;
		sheep.gameObject.active = false;
		sheep = null;	
		GameControl.gameScreen.StartCoroutine(GameControl.gameScreen.SheepAdd());
		GameControl.gameScreen.FartHide();
		CharacterMotor.gotSheep = false;
		fartHole.Stop();
	}
}
