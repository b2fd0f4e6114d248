/*
 * Marks a drop-off point. Entering hides the child arrow model, and when doggie.sheep is set it
 * drops the carried sheep with a sound, a spawn effect and a flash at the player. Leaving shows
 * the arrow again.
 */
using UnityEngine;

[System.Serializable]
public class d_Goal : MonoBehaviour {
	
	private GameControl gameControl;
	private GameObject model;
	
	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		model = transform.Find("arrow").gameObject;
	}
	
	virtual public void DoggieEnter(bool grounded) {
		model.active = false;
		if(doggie.sheep!=null) {
			GameControl.playerScript.Sheep_drop();	
			GameControl.deejay["Plingeling"].Play();
			GameControl.effect["Spawn"].StartCoroutine(GameControl.effect["Spawn"].init(GameControl.playerTransform.position));
			gameControl.flash.init(GameControl.playerTransform.position);
		}
	}	
	
	virtual public void DoggieExit(bool grounded){ model.active = true; }
	new public void Main () {}
}
