/*
 * Shows a tinted screen overlay for a set time. activateWithDurationAndColor enables the object,
 * sets the material colour and starts a coroutine. The coroutine fades alpha in over 0.25 s, holds
 * for auraDuration, fades out, then disables the object again.
 */
using UnityEngine;
using System.Collections;

public class ScreenOverlayAuraGUI : MonoBehaviour {

	public Material targetMaterial;
	public float auraDuration = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	public void activateWithDurationAndColor(float dur, Color col)
	{
		gameObject.SetActive (true);

		if (targetMaterial != null) {
			auraDuration = dur;
			targetMaterial.color = col;
			StartCoroutine(activateAura());
		} 
		else {
			// Without a material there is nothing to show, so the object is switched back off at
			// once.
			gameObject.SetActive (false);
		}
	}

	IEnumerator activateAura()
	{
		// The alpha of the caller's colour is the peak, and both fades scale it from zero up to
		// this value.
		float originalAlpha = targetMaterial.color.a;
		float fadeDur = 0.25f;
		
		//fade in
		float t = 0.0f;
		while (t <= 1.0f)
		{        
			t += Time.deltaTime / fadeDur;
			targetMaterial.color = new Color(targetMaterial.color.r, targetMaterial.color.g, targetMaterial.color.b, t*originalAlpha);
			yield return null;
		}
		
		t=0;
		while (t <= auraDuration)
		{        
			t += Time.deltaTime;
			yield return null;
		}
		
		// now fade out
		t = 1.0f;
		while (t > 0.0f)
		{        
			t -= Time.deltaTime / fadeDur;
			targetMaterial.color = new Color(targetMaterial.color.r, targetMaterial.color.g, targetMaterial.color.b, t*originalAlpha);
			yield return null;
		}
		
		gameObject.SetActive (false);
	}
}
