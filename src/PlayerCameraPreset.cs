using UnityEngine;

//--
// One set of camera settings, applied by PlayerCameraScript.updateValuesForPreset
//--
[System.Serializable]
public class PlayerCameraPreset {

	public string presetName;
	public float distanceFromTarget;
	public float animationOffsetDistance;
	public float cameraLerp;
	public float pitchAngle;
	public float pitchAngleLerp;
	public float animationOffsetLerp;
	public Vector3 offsetPadding;
	public Vector3 animationOffsetPadding;
	public bool shouldTrackTarget;
	public GameObject overrideTargetObj;
	// Looked up first as a tag, then as an object name; empty means no lookup.
	public string targetTagOrName = string.Empty;
}
