/*
 * A hazard that hurts the player on contact; its own OnHurt removes it with a sound and a puff
 * effect.
 */
using UnityEngine;

[System.Serializable]
public class d_Spikey : MonoBehaviour {
	private GameControl gameControl;
	private Collider myCollider;

	
	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		myCollider = collider;
	}
	
	virtual public void DoggieEnter(bool grounded) { GameControl.playerScript.OnHurt(); }
	
	virtual public void OnHurt() {
		GameControl.deejay["Pooff"].Play();
		// The effect coroutine runs on the effect object, so deactivating this object right after
		// does not stop it.
		GameControl.effect["Pooff"].StartCoroutine(GameControl.effect["Pooff"].init(transform.position));
		gameObject.SetActiveRecursively(false);
		gameObject.active=false;
	}
	new public void Main () {}
}
