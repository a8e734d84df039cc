/*
 * On trigger entry, sends methodName with the entering collider to callTargetObj, but only if that
 * collider's layer bit is set in collidesLyrMask.
 */
using UnityEngine;

public class CollisionTriggerCall : MonoBehaviour {

	public LayerMask collidesLyrMask;
	public GameObject callTargetObj;
	public string methodName;

	void Start () {

	}

	void OnTriggerEnter(Collider other)
	{
		if ((collidesLyrMask.value & 1 << other.gameObject.layer) != 0 && (callTargetObj != null))
		{
            callTargetObj.SendMessage(methodName, other);
		}
	}

}
