using UnityEngine;

/// <summary>
/// Plays slash trails from inspector presets, spawning them relative to this transform.
/// </summary>
public class SlashTrailVFXGenerator : MonoBehaviour {

	public GameObject slashTrailVFXPrefab;

	//keep record of the original prefab reference.
	private GameObject mainSlashVFXPrefab;

	//array of presets.
	public SlashTrailVFXPreset[] slashPresets;


	// Use this for initialization
	void Start () {

		if(slashTrailVFXPrefab!=null){
			// Captures the inspector prefab so that an override from one preset does not carry
			// over to later presets that have none.
			mainSlashVFXPrefab = slashTrailVFXPrefab;
		}
	}

	public void activateSlashTrailVFXFromPresetNum(int presetNumber){

		//if not specified, quit.
		if (slashTrailVFXPrefab == null) {

			Debug.Log("Slash prefab is null");

			return;
		}

		//if not found in preset array, quit.
		if (presetNumber < 1 || slashPresets.Length < presetNumber) {

			Debug.Log ("Slash presets array does not contain this preset number: "+presetNumber);

			return;

		}

		// Preset numbers start at 1, so number 1 reads slashPresets[0].
		int presetIndex = presetNumber-1;

		// The prefab is chosen when the delay ends, not at call time, so the null check above only
		// covers the prefab assigned at call time.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(slashPresets[presetIndex].delay, ()=> {

			//override the prefab reference if specified
			if(slashPresets[presetIndex].overrideSlashVFXPrefab!=null){
				// Assigning the field keeps this override in place until a later preset restores
				// mainSlashVFXPrefab.
				slashTrailVFXPrefab = slashPresets[presetIndex].overrideSlashVFXPrefab;
			}else
				//otherwise apply what is assigned if there
				if(mainSlashVFXPrefab!=null){
					slashTrailVFXPrefab = mainSlashVFXPrefab;
				}

			activateSlashTrailWithParams(slashPresets[presetIndex].targetLoc, 
			                             slashPresets[presetIndex].trailDur, 
			                             slashPresets[presetIndex].tiltAngle, 
			                             slashPresets[presetIndex].verticalAngle, 
			                             slashPresets[presetIndex].slashSizeMultiplier,
			                             slashPresets[presetIndex].overrideColor,
			         					 slashPresets[presetIndex].extraIntensity,
			         					 slashPresets[presetIndex].isGlobal);

		}));


	}


	/** Standard call */
	public void activateSlashTrailWithParams(Vector3 targetLoc, float trailDur, float tiltAngle, float verticalAngle, float size, 
	                                         Color overrideCol, int intensity, bool isGlobal){

		//if zero, assume its standard size.
		if (size == 0) {
			// startSize is multiplied by size below, so a size of 0 is read as unscaled.
			size = 1.0f;
		}


		GameObject tempRef = GameObject.Instantiate(slashTrailVFXPrefab) as GameObject;
		tempRef.transform.SetParent(transform);
		tempRef.transform.localPosition = targetLoc;
		tempRef.transform.localRotation = Quaternion.Euler(new Vector3(0,0,tiltAngle));

		//if marked to be global, then unhook it from the parent
		if (isGlobal) {
			// worldPositionStays keeps the spawn pose computed in this transform's space while
			// freeing the trail from this transform's movement.
			tempRef.transform.SetParent(null,true);
		}

		Transform psTrans = tempRef.transform.Find("SlashTrail");

		if (psTrans != null) {
			Vector3 topEuler = psTrans.localRotation.eulerAngles;
			// Only the yaw is replaced; the child's own pitch and roll from the prefab are kept.
			psTrans.localRotation = Quaternion.Euler(new Vector3(topEuler.x,90+verticalAngle,topEuler.z));
		}

		ParticleSystem[] partSys = tempRef.transform.GetComponentsInChildren<ParticleSystem>();

		foreach(ParticleSystem pSys in partSys){

			// Scales each system's own prefab size. For example, 0.5 with size 2 gives 1.0.
			pSys.startSize *= size;
			pSys.startLifetime = trailDur;
			// White means no override, so a pure white tint cannot be forced this way.
			if(overrideCol!=Color.white){
				pSys.startColor = overrideCol;
			}
			//overriding 0 doesnt make sense, its just an alterative to one burst, so whatever the intensity value, reduce by 1.
			pSys.Emit(Mathf.Max(0,intensity-1));

		}

		// Lifetime and destroy time both equal trailDur, so the object is removed as the last
		// particles expire.
		Object.Destroy(tempRef, trailDur);

	}


	public void activateSimpleSlashTrailVFXFromPresetNum(int presetNumber){
		
		//if not specified, quit.
		if (slashTrailVFXPrefab == null) {
			
			Debug.Log("Slash prefab is null");
			
			return;
		}
		
		//if not found in preset array, quit.
		if (presetNumber < 1 || slashPresets.Length < presetNumber) {
			
			Debug.Log ("Slash presets array does not contain this preset number: "+presetNumber);
			
			return;
			
		}
		
		int presetIndex = presetNumber-1;
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(slashPresets[presetIndex].delay, ()=> {
			
			//override the prefab reference if specified
			if(slashPresets[presetIndex].overrideSlashVFXPrefab!=null){
				slashTrailVFXPrefab = slashPresets[presetIndex].overrideSlashVFXPrefab;
			}else
			//otherwise apply what is assigned if there
			if(mainSlashVFXPrefab!=null){
				slashTrailVFXPrefab = mainSlashVFXPrefab;
			}
			
			activateSimpleSlashTrailWithParams(slashPresets[presetIndex].targetLoc,
			                             slashPresets[presetIndex].tiltAngle, 
			                             slashPresets[presetIndex].verticalAngle, 
			                             slashPresets[presetIndex].slashSizeMultiplier,
			         					 slashPresets[presetIndex].isGlobal);
			
		}));
		
		
	}
	
	/// <summary>
	/// Lighter variant with no lifetime, colour or extra emission changes. The spawned object
	/// always lives one second.
	/// </summary>
	public void activateSimpleSlashTrailWithParams(Vector3 targetLoc, float tiltAngle, float verticalAngle, float size, 
	                                                 bool isGlobal){


		//if zero, assume its standard size.
		if (size == 0) {
			size = 1.0f;
		}

		GameObject tempRef = GameObject.Instantiate(slashTrailVFXPrefab) as GameObject;
		tempRef.transform.SetParent(transform);
		tempRef.transform.localPosition = targetLoc;
		tempRef.transform.localRotation = Quaternion.Euler(new Vector3(0,0,tiltAngle));

		//if marked to be global, then unhook it from the parent
		if (isGlobal) {
			tempRef.transform.SetParent(null,true);
		}

		Transform psTrans = tempRef.transform.Find("SlashTrail");
		// Unlike the standard call, this requires a "SlashTrail" child and replaces its whole
		// rotation.
		psTrans.localRotation = Quaternion.Euler(new Vector3(0,90+verticalAngle,0));
		ParticleSystem[] partSys = tempRef.transform.GetComponentsInChildren<ParticleSystem>();

		foreach(ParticleSystem pSys in partSys){
			pSys.startSize *= size;
		}

		Object.Destroy(tempRef, 1.0f);
		
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
