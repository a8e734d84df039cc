/*
 * Picks a camera preset asset from a list by index and passes it to the scene's player camera. At
 * start it selects the default index, then takes the player and camera from MainGameScene and
 * applies the active preset. After that, nextCameraPresetIndex cycles through the list.
 * defaultPresetNumber holds the current index for both entry points.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraPresetSetter : MonoBehaviour {

	public int defaultPresetNumber;
	public List<CameraPresetObject> cameraPresets;

	[System.NonSerialized]
	public CameraPresetObject activeCameraPreset;

	PlayerCameraScript playerCamera;
	MainPlayerCharacter playerCharacter;

	public bool overridePlayerCameraOnStart = true;

    // Use this for initialization
    void Awake() {
	}

	void Start () {

		if (overridePlayerCameraOnStart) {
			// The preset at defaultPresetNumber is used at start.
			// Until playerCamera is assigned below, this call only logs "Camera is null".
			setCameraPresetIndex (defaultPresetNumber);
		}

		if (MainGameScene.mainGameSceneInstance != null) {
			playerCharacter = MainGameScene.mainGameSceneInstance.player;

			playerCamera = MainGameScene.mainGameSceneInstance.playerCamera;

			if (overridePlayerCameraOnStart) {
				// If defaultPresetNumber was at or past the list's end, activeCameraPreset was
				// never set and is still null when it is passed here.
				playerCamera.setCameraPreset (activeCameraPreset);
			}
		}

	}

	void overridePlayerCamera() {

		Debug.Log ("Setting camera preset: " + activeCameraPreset.cameraPreset_Data.presetName);

		if (playerCamera != null) {
			playerCamera.setCameraPreset (activeCameraPreset);
		}
		else {
			Debug.Log ("Camera is null");
		}

	}

	public void nextCameraPresetIndex() {
		Debug.Log ("Next preset");
		defaultPresetNumber ++;

		// Wraps around. Example: with 3 presets and index 2, the increment gives 3, which is not
		// below Count, so the index resets to 0.
		if (cameraPresets.Count <= defaultPresetNumber) {
			defaultPresetNumber = 0;
		}

		setCameraPresetIndex (defaultPresetNumber);
	}

	public void setCameraPresetIndex(int index) {
		defaultPresetNumber = index;
		// An index at or past Count still overwrites defaultPresetNumber but leaves the active
		// preset and the camera unchanged.
		if (cameraPresets.Count > index) {
			activeCameraPreset = cameraPresets [index];
			overridePlayerCamera ();
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
