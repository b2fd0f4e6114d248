/*
 * Handles whatever enters this trigger volume. In drown mode, listed objects are sent "Float" and
 * everything else splashes; otherwise it plays a "Pooff". When the player enters, control is taken
 * away, the player is hidden and a heart is removed. If hearts remain, the player respawns near a
 * safe point, crates are restored and control returns after a short delay. Other objects are
 * hidden.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerDeath : MonoBehaviour {
	private GameControl gameControl;
	private GameObject obj;
	private Vector3 pointA;
	private Vector3 pointB;
	private Vector3 vectorA;
	private Vector3 directionVector;
	private Ray ray;
	private float directionLength;
	private Vector3 spawnPoint;
	private int i;
	private Transform tr;
	public bool drown;
	private string victims = "d_Box,d_Brick,d_Sheep,d_Magnet";
	public virtual void  Start (){
		gameControl = (GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
	}

	public virtual IEnumerator  OnTriggerEnter ( Collider other  ){
obj = other.gameObject;
// IndexOf is a substring search, so a name that appears anywhere inside the comma-separated text
// counts, not only a whole entry.
if ((drown&&victims.IndexOf(obj.name)>=0)) {
obj.SendMessage("Float", SendMessageOptions.DontRequireReceiver);
}
else {
if (drown) {
GameControl.effect["Splash"].StartCoroutine(GameControl.effect["Splash"].init( obj.transform.position ));
GameControl.deejay["Splash"].Play();
}
else {
GameControl.effect["Pooff"].StartCoroutine(GameControl.effect["Pooff"].init( obj.transform.position ));
GameControl.deejay["Pooff"].Play();
}
if (obj==GameControl.player) {
GameControl.playerMotor.canControl=false;
yield return null;
GameControl.player.SetActiveRecursively(false);
GameControl.gameScreen.HeartRemove();
if (GameScreen.heart_down>0) {
yield return new WaitForSeconds(1);
// If safeCenter differs from the island position, the player spawns 2 above the island. Otherwise
// the player spawns 2 units from safePoint toward safeCenter, on the horizontal plane. Example:
// safePoint (0,1,0) and safeCenter (4,5,0) give the direction (4,0,0). Ray normalizes it, so
// GetPoint(2) is (2,1,0), which becomes (2,3,0).
if (CharacterMotor.safeCenter!=CharacterMotor.safeIsland.position) {
pointA = CharacterMotor.safeIsland.position;
pointA.y+= 2f;
}
else {
pointA = CharacterMotor.safePoint;
pointB = CharacterMotor.safeCenter;
pointB.y = pointA.y;
directionVector = pointB - pointA;
ray = new Ray(pointA, directionVector);
pointA = ray.GetPoint(2f);
pointA.y+= 2f;
}
spawnPoint = pointA;
while (GameControl.isPaused) { 
yield return null;
}
if (doggie.currentCollider) {
doggie.currentCollider.SendMessage("DoggieExit", false, SendMessageOptions.DontRequireReceiver);
}
yield return new WaitForEndOfFrame();
i=0;
// Every crate collected in GameControl.crates is reactivated and sent "Reset". The list is then
// cleared so the next death starts empty.
while (i<GameControl.crates.length) {
tr = (Transform) GameControl.crates[i];
tr.gameObject.SetActiveRecursively(true);
tr.gameObject.SendMessage("Reset", false, SendMessageOptions.DontRequireReceiver);
i++;
}
GameControl.crates.Clear();
GameControl.playerTransform.position = spawnPoint;
GameControl.deejay["DoggieHurt"].Play();
GameControl.effect["Hurt"].StartCoroutine(GameControl.effect["Hurt"].init( spawnPoint ));
GameControl.deejay["TeleOut"].Play();
GameControl.effect["Spawn"].StartCoroutine(GameControl.effect["Spawn"].init( spawnPoint ));
gameControl.flash.init(spawnPoint);
while (GameControl.isPaused) { 
yield return null;
}
GameControl.player.SetActiveRecursively(true);
GameControl.playerMotor.movement.velocity = Vector3.zero;
yield return new WaitForSeconds(0.4f);
GameControl.playerMotor.canControl=true;
}

}
else {
// Non-player objects other than "d_Cloud" are dropped 100 units and deactivated.
if (obj.name!="d_Cloud") {
float next_y = obj.transform.position.y-100;
Vector3 v = obj.transform.position;
v.y = next_y;
obj.transform.position = v;
obj.SetActiveRecursively(false);
}

}

}
}
	
	public virtual void  Main (){
	}
}
