/*
 * Sets a flag once a collider on the main-player layer enters; only Start resets it.
 */
using UnityEngine;

public class BattleTriggerAreaScript : MonoBehaviour {

	public bool hasBeenTriggered {get;set;}

	public int battleAreaNumber;

	// Use this for initialization
	void Start () {

		hasBeenTriggered = false;
	
	}

	void OnTriggerEnter(Collider other) {

		if(other.gameObject.layer == LayerMask.NameToLayer("COL_MAINPLAYER")) {

			hasBeenTriggered = true;

		}


	}

}
