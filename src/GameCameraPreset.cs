using UnityEngine;
using System.Collections.Generic;

public class GameCameraPreset : MonoBehaviour {

	public GameObject targetObject;

	/// <summary>
	/// GameCameraPreset has no behaviour; its fields are only data set in the editor.
	/// </summary>
	public int usePresetNumber;
	public List<PlayerCameraPreset> allCameraPresets;

	[System.NonSerialized]
	public PlayerCameraPreset activeCameraPreset;

	PlayerCameraScript playerCamera;
	MainPlayerCharacter playerCharacter;

	public bool overridePlayerCameraOnStart = true;

	// Use this for initialization
	void Awake () {
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
