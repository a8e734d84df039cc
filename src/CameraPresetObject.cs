/*
 * Holds one PlayerCameraPreset in an asset made from the editor menu, for camera scripts to read
 * and apply.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Camera Preset", menuName = "PlayerCamera/Preset", order = 1)]
public class CameraPresetObject : ScriptableObject {

	public PlayerCameraPreset cameraPreset_Data; 

	void Start () {
	
	}
	
	void Update () {
	
	}
}
