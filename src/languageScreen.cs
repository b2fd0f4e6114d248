/*
 * Language picker. After Butler.Duration seconds it accepts a left-button release over one of five
 * button textures. It plays that button's animation and, after 0.4 seconds, applies the matching
 * LocaleSet call. Then it loads the saved max_level scene if no locale was stored at Start, or the
 * main scene otherwise.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class languageScreen : MonoBehaviour
{
	private Animation btn_anim;

	private GUITexture DAbtn;

	private GUITexture DEbtn;

	private GUITexture ENbtn;

	private GUITexture ESbtn;

	private GUITexture FRbtn;

	private Butler butler;

	private bool selectable;

	private bool firstRun;

	public virtual IEnumerator Start()
	{
		// Checked once at Start, before any choice is made here, so Do's choice of scene depends
		// only on the state when the screen opened.
		if (!UnityEngine.PlayerPrefs.HasKey("locale"))
			firstRun = true;
		DAbtn = transform.Find("DAbtn").transform.guiTexture;
		DEbtn = transform.Find("DEbtn").transform.guiTexture;
		ENbtn = transform.Find("ENbtn").transform.guiTexture;
		ESbtn = transform.Find("ESbtn").transform.guiTexture;
		FRbtn = transform.Find("FRbtn").transform.guiTexture;
		butler = ((Butler)GameObject.FindGameObjectWithTag("Butler").GetComponent(typeof(Butler)));
		yield return new WaitForSeconds((float)Butler.Duration);
		selectable = true;
	}

	public virtual void Update()
	{
		// Buttons are tested in a fixed order and only the first hit starts Do.
		if (selectable && Input.GetMouseButtonUp(0))
			if (DAbtn.HitTest(Input.mousePosition))
				StartCoroutine(Do("DAbtn"));
			else
				if (DEbtn.HitTest(Input.mousePosition))
					StartCoroutine(Do("DEbtn"));
				else
					if (ENbtn.HitTest(Input.mousePosition))
						StartCoroutine(Do("ENbtn"));
					else
						if (ESbtn.HitTest(Input.mousePosition))
							StartCoroutine(Do("ESbtn"));
						else
							if (FRbtn.HitTest(Input.mousePosition))
								StartCoroutine(Do("FRbtn"));
	}

	public virtual IEnumerator Do(string action)
	{
		// Cleared first so further clicks are ignored. Nothing here sets it back, so only one
		// choice is made.
		selectable = false;
		btn_anim = transform.Find(action).animation;
		btn_anim.Play();
		yield return new WaitForSeconds(0.4f);
		if (action == "DAbtn")
			LocaleSet.toDA();
		else
		{
			if (action == "DEbtn")
				LocaleSet.toDE();
			else
			{
				if (action == "ENbtn")
					LocaleSet.toEN();
				else
				{
					if (action == "ESbtn")
						LocaleSet.toES();
					else
					{
						if (action == "FRbtn")
							LocaleSet.toFR();
					}
				}
			}
		}
		if (firstRun)
			butler.StartCoroutine(butler.LoadScene("level" + UnityEngine.PlayerPrefs.GetInt("max_level"), false));
		else
			butler.StartCoroutine(butler.LoadScene("main", false));
	}
}
