using UnityEngine;

//--
// One numbered slash trail of SlashTrailVFXGenerator: the parameters of activateSlashTrailWithParams
//--
[System.Serializable]
public class SlashTrailVFXPreset {

	public float delay;
	public GameObject overrideSlashVFXPrefab;
	public Vector3 targetLoc;
	public float trailDur;
	public float tiltAngle;
	public float verticalAngle;
	public float slashSizeMultiplier;
	// White means the prefab's own colour is kept.
	public Color overrideColor = Color.white;
	public int extraIntensity;
	public bool isGlobal;
}
