/*
 * A carryable sheep. Entering hands it to the player's Sheep_grab coroutine when doggie.sheep is
 * empty, and registers it in GameControl.crates. Reset puts it back where Start found it.
 */
using UnityEngine;

[System.Serializable]
public class d_Sheep : MonoBehaviour {
	public bool isBlack;
	private Transform initPar;
	private Vector3 initPos;
	private Quaternion initRot;	
	private GameControl gameControl;
	private Transform myTransform;
	
	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));		
		myTransform = transform;
		initPar = myTransform.parent.transform;
		initPos = myTransform.localPosition;
		initRot = myTransform.rotation;
	}
	
	virtual public void DoggieEnter(bool grounded) {
		if(doggie.sheep==null) {
			GameControl.crates.Add(myTransform);	
			GameControl.playerScript.StartCoroutine(GameControl.playerScript.Sheep_grab(myTransform, isBlack));
			GameControl.deejay["Sheep"].Play();
		}
	}

	virtual public void Reset() {
		doggie.sheep = null;
		if(isBlack) GameControl.gameScreen.FartHide();
		// The parent is restored before the local position, so the stored offset applies relative
		// to the original parent. Rotation is kept in world space.
		myTransform.parent = initPar;
		myTransform.localPosition = initPos;
		myTransform.rotation = initRot;// home
	}
	new public void Main () {}
}
