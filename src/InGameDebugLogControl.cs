using UnityEngine;

public class InGameDebugLogControl : MonoBehaviour {
	
	public bool onlyShowInTestMode;

	// Use this for initialization
	void Start () {
		// Globals are refreshed first so the test-mode flag is current.
		if(onlyShowInTestMode) {
			Global.refreshGlobalVariables();
			gameObject.SetActive(Global.playInTestMode);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
