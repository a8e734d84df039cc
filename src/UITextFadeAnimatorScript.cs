/*
 * Fades UI Text components in, holds them, and can fade them out, then destroys the object or
 * loops. On each enable it collects the Text components on this object, or on its whole hierarchy,
 * records their colours and sets their alpha to zero. After startDelay the coroutine rebuilds each
 * colour from the stored RGB with alpha t × targetOpacity.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UITextFadeAnimatorScript : MonoBehaviour {

	public float startDelay;
	public float startOpacity;
	private Text[] targetTexts;
	private List<Color> originalCol = new List<Color>();
	
	public float targetOpacity = 1.0f;
	
	public float fadeInDur = 0.25f;
	public float fadeOutDur = 0.25f;
	public float inbetweenDuration = 1.0f;

	public bool doesFadeOut = true;
	
	public bool repeating = false;
	public bool affectsEntireHierarchy = false;
	public bool removeWhenFinished = true;

	// Use this for initialization

	void Start () {
		
		
	}


	void OnEnable(){

		if (affectsEntireHierarchy) {
			targetTexts = gameObject.GetComponentsInChildren<Text>();
		} else {
			targetTexts = gameObject.GetComponents<Text>();
		}

		//store the original colors
		for (int i=0; i< targetTexts.Length; i++) {
			originalCol.Add(targetTexts[i].color);
			targetTexts[i].color = new Color(originalCol[i].r, originalCol[i].g,originalCol[i].b, 0.0f);
		}

		if (targetTexts.Length > 0) {

			StartCoroutine (Extensions.DelayWithDurationAndCallback (startDelay, ()=> {
			

				StartCoroutine (animateMaterialOpacity ());
				
		
			}));

		}

	}

	IEnumerator animateMaterialOpacity()
	{		
		
		//fade in
		float t = 0.0f;
		while (t <= 1.0f)
		{        
			t += Time.deltaTime / fadeInDur;
			
			for (int i=0; i< targetTexts.Length; i++) {
				
				// The stored alpha is not used here, so the peak alpha is targetOpacity.
				targetTexts[i].color = new Color(originalCol[i].r, originalCol[i].g,originalCol[i].b, t * targetOpacity);
			}
			
			yield return null;
		}
		
		t=0;
		while (t <= 1.0f)
		{        
			// The hold lasts inbetweenDuration seconds, with t normalised to the range 0–1.
			t += Time.deltaTime / inbetweenDuration;
			yield return null;
		}
		
		if (doesFadeOut) {
			// now fade out
			t = 1.0f;
			while (t > 0.0f)
			{        
				t -= Time.deltaTime / fadeOutDur;
				
				for (int i=0; i< targetTexts.Length; i++) {
					
					targetTexts[i].color = new Color(originalCol[i].r, originalCol[i].g,originalCol[i].b, t * targetOpacity);
				}
				
				yield return null;
			}
		}
		
		// If neither repeating nor removeWhenFinished is set, the texts keep their last alpha:
		// about targetOpacity, or about zero after a fade out.
		if (!repeating) {
			if(removeWhenFinished){
				Destroy (this.gameObject);
			}
		} else {
			
			// A repeat starts again from alpha 0 with no startDelay.
			StartCoroutine(animateMaterialOpacity ());
		}
	}

}
