/*
 * Stretches the "Black" GUITexture to cover the whole screen and colors it black. In the two
 * sponsor scenes it polls each frame for a left-button release and then opens a sponsor page once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class sponsorclick : MonoBehaviour {
	private bool DoLoop;
	private GUITexture black;
	private int count;
	public sponsorclick() {
	}
	
	public virtual void Start () {
		black = GameObject.Find("Black").guiTexture;
		// pixelInset is a struct, so each field is edited on a copy and written back. The negative
		// half-screen offsets center the rectangle on the texture's position.
		Rect inset = black.pixelInset;
		inset.width = Screen.width;
		black.pixelInset = inset;
		inset = black.pixelInset;
		inset.height = Screen.height;
		black.pixelInset = inset;
		inset = black.pixelInset;
		inset.x = 0-Screen.width*0.5f;
		black.pixelInset = inset;
		inset = black.pixelInset;
		inset.y = 0-Screen.height*0.5f;
		black.pixelInset = inset;
		black.color = Color.black;
		if (Application.loadedLevelName=="sponsor" || Application.loadedLevelName=="sponsor_da")
		StartCoroutine(Loop());
	}
	
	public virtual IEnumerator Loop () {
		DoLoop = true;
		while (DoLoop) {
			if (Input.GetMouseButtonUp(0)) {
				Do();
			}
			yield return null;
		}
	}
	
	public virtual void Do () {
		// Clearing the flag ends Loop, so one click opens the page only once.
		DoLoop = false;
		string lang = "https://www.sponsor.example/doggieblues3d/beta/sponsor.html";
		Application.OpenURL(lang);
	}

	public virtual void  Main (){
		DontDestroyOnLoad(transform.gameObject);
	}
}
