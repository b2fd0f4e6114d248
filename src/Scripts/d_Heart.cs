/*
 * A one-shot pickup: it adds a heart to the game screen, plays a pop and a trigger effect, then
 * deactivates itself, and nothing here reactivates it.
 */
using UnityEngine;

[System.Serializable]
public class d_Heart : MonoBehaviour {
	
	private GameControl gameControl;
	
	virtual public void Start () { gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl)); }
	
	virtual public void  DoggieEnter(bool grounded) {
		GameControl.gameScreen.HeartAdd();
		GameControl.deejay["Pop"].Play();
		GameControl.effect["Trigger"].StartCoroutine(GameControl.effect["Trigger"].init(transform.position));
		gameObject.active = false;
	}

	new public void Main () {}
}
