/*
 * A collectable star that is added to GameControl.crates and counted on pickup. Reset undoes this
 * by removing the count and reactivating the star.
 */
using UnityEngine;

[System.Serializable]
public class d_Star : MonoBehaviour {
	private GameControl gameControl;
	
	virtual public void Start () { gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));	}
	
	virtual public void DoggieEnter(bool grounded) {
		GameControl.crates.Add(transform);
		GameControl.gameScreen.StarAdd();
		GameControl.deejay["Pop"].Play();
		GameControl.effect["Trigger"].StartCoroutine(GameControl.effect["Trigger"].init(transform.position));
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The bool argument is not used.
	/// </summary>
	virtual public void Reset(bool p){
		GameControl.gameScreen.StarRemove();
		gameObject.SetActiveRecursively(true);
	}
	new public void Main () {}
}
