/*
 * Passes every OnTriggerStay collider to an optional callback; does nothing while none is
 * assigned.
 */
using UnityEngine;

public class ColliderTriggerListener : MonoBehaviour {

	public System.Action<Collider> onTriggerStay_Callback;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerStay(Collider other) {

		if(onTriggerStay_Callback != null) {

			onTriggerStay_Callback(other);

		}


	}

}
