/*
 * When the doggie enters, stores this object's tutorial text on GameControl and has GameControl
 * grab the given screen. It then deactivates itself, so it fires once.
 */
using UnityEngine;
 

public class d_Tutorial : MonoBehaviour {
	GameControl gameControl;
	
	public Transform screen;
	public string tutorial;

	public virtual void Start () {
		gameControl =
			(GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
	}

	public virtual void DoggieEnter (bool grounded) {
		GameControl.tutorial = tutorial;
		gameControl.ScreenGrabber(screen);
		gameObject.SetActiveRecursively(false);
	}
}
