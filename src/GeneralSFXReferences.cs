/*
 * Exposes audio prefabs through a static instance; the first instance to run Awake claims it and
 * only that one clears it, so later copies do not replace it while it lives.
 */
using UnityEngine;

public class GeneralSFXReferences : MonoBehaviour {
	public static GeneralSFXReferences SFXReferencesInstance;
	
	[Header("General Audio Prefabs")]
	public GameObject audioListener;
	public GameObject globalAudioController;
	public GameObject audioController;
	
	[Header("General Sound Prefabs")]
	public GameObject barrierGate;
	
	void Awake() {
		if (SFXReferencesInstance == null) {
			SFXReferencesInstance = this;
		}
		
	}
	
	void OnDestroy() {
		// Only the instance that became the static reference clears it.
		if (SFXReferencesInstance == this) {
			SFXReferencesInstance = null;
		}
	}
	
	
	void Start() {
	}
}
