using UnityEngine;

public class ObjMoveFront : MonoBehaviour {

	public float MoveSpeed = 2f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Translate uses local space, so the object moves along its own forward at MoveSpeed units
		// per second.
		transform.Translate(Vector3.forward * MoveSpeed * Time.deltaTime);
	}
}
