/*
 * Shows and hides a barrier. Awake collects the renderers of the object and five named children,
 * stops the particles and hides the object almost at once. setGateActive fades the barrier in or
 * out over fadeDur by setting each renderer's material alpha, starts or stops particles and sound
 * with it, and deactivates the object once a fade-out ends. The two coroutine handles mark a hide
 * in progress, so a call to show can cancel it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleAreaGate : MonoBehaviour {

	/// <summary>
	/// Battle area numbers this gate serves, checked by isGateForBattleAreaNumber.
	/// </summary>
	public int[] gateForBattleAreas;

	List<Renderer> renderers = new List<Renderer>();

	float fadeDur = 2f;

	ParticleSystem[] particleSystems;

	GameObject activeSoundObj;

	/// <summary>
	/// Set together with hideRoutine by a hide and cleared together when the hide completes or is
	/// cancelled.
	/// </summary>
	Coroutine fadeOutRoutine;

	Coroutine hideRoutine;

	// Use this for initialization
	void Awake () {

		//Get the renderers[]
		Transform barrierPattern = transform.SearchForChildInHeirarchy("BarrierPattern");
		Transform leftEdge = transform.SearchForChildInHeirarchy("LEdge");
		Transform rightEdge = transform.SearchForChildInHeirarchy("REdge");
		Transform topEdge = transform.SearchForChildInHeirarchy("TopEdge");
		Transform edgeP2 = transform.SearchForChildInHeirarchy("EdgeP2");

		renderers.Add(transform.GetComponent<Renderer>());
		renderers.Add(barrierPattern.GetComponent<Renderer>());
		renderers.Add(leftEdge.GetComponent<Renderer>());
		renderers.Add(rightEdge.GetComponent<Renderer>());
		renderers.Add(topEdge.GetComponent<Renderer>());
		renderers.Add(edgeP2.GetComponent<Renderer>());

		particleSystems = GetComponentsInChildren<ParticleSystem>();
			
		foreach(ParticleSystem pSys in particleSystems) {
			
			pSys.Stop();

		}
			
		// A 0.01 s fade-out and deactivation leave the gate hidden and transparent, so the first
		// activation fades in from zero alpha.
		StartCoroutine(animateFadeOut(0.01f));

		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.01f, ()=> {

			gameObject.SetActive(false);

		}));

	}

	/// <summary>
	/// Keeps at most one sound object alive; passing false destroys it and clears the reference.
	/// </summary>
	void activateSoundPrefab(bool activateSound) {

		if(activateSound) {
			
			if(activeSoundObj == null) {
				
				activeSoundObj = (GameObject)Instantiate(GeneralSFXReferences.SFXReferencesInstance.barrierGate, transform.position, Quaternion.identity);

			}

		}
		else {

			Destroy(activeSoundObj);
			activeSoundObj = null;

		}

	}

	public void setGateActive(bool active) {

		if(active) {
			
			// Activation only runs when the gate is hidden or being hidden, so repeated calls do not
			// restart the fade.
			if(!gameObject.activeInHierarchy || hideRoutine != null) {

				AudioController.Play("GateBarrier1", transform.position, null);

				gameObject.SetActive(true);

				// During a hide the object is still active, so the pending fade-out and
				// deactivation must be stopped, or they would hide the gate again after it fades
				// in.
				if(fadeOutRoutine != null) {
					StopCoroutine(fadeOutRoutine);
					fadeOutRoutine = null;
				}

				if(hideRoutine != null) {
					StopCoroutine(hideRoutine);
					hideRoutine = null;
				}

				StartCoroutine(animateFadeIn(fadeDur));

				foreach(ParticleSystem pSys in particleSystems) {

					pSys.Play();

				}

			}

		}
		else {
			
			if(gameObject.activeInHierarchy && hideRoutine == null) {
				
				AudioController.Stop("GateBarrier1");

				foreach(ParticleSystem pSys in particleSystems) {

					pSys.Stop();

				}

				fadeOutRoutine = StartCoroutine(animateFadeOut(fadeDur));

				hideRoutine = StartCoroutine(Extensions.DelayWithDurationAndCallback(fadeDur, ()=>{
					
				hideRoutine = null;
				fadeOutRoutine = null;
				gameObject.SetActive(false);

				}));

			}

		}

	}
		
	public bool isGateForBattleAreaNumber(int areaNum) {

		foreach(int areaNumForGate in gateForBattleAreas) {

			if(areaNumForGate == areaNum) {

				return true;

			}
		}

		return false;

	}

	IEnumerator animateFadeIn(float dur) {

		float t = 0;

		// With dur 2 at 60 fps, t grows by about 0.008 per frame, so the fade takes about 120
		// frames; the last alpha written can be slightly above 1.
		while(t <= 1f) {
			t += Time.deltaTime/dur;

			//	animate

			foreach(Renderer rend in renderers) {

				// Reading material gives each renderer its own material instance; only the alpha
				// channel changes.
				rend.material.color = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, t);

			}

			yield return null;
		}
	}

	IEnumerator animateFadeOut(float dur) {
		float t = 1f;

		while(t > 0) {
			// Counterpart of the fade-in: the last alpha written can be slightly below 0.
			t -= Time.deltaTime/dur;

			//	animate

			foreach(Renderer rend in renderers) {

				rend.material.color = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, t);

			}

			yield return null;
		}
	}

}
