/*
 * Keeps a screen-space UI element over a point in the world. Each frame it projects worldLoc, or
 * the anchor object's position plus offset, through the chosen camera. Start adds the element to
 * the main game scene's canvas.
 */
using UnityEngine;

public class GUIElement3D : MonoBehaviour {
	
	public bool anchorWorldLocation = true;
	public Camera GUICameraOverride;
	private Camera useCamera;
	public GameObject anchorObject;
	public Vector3 offset;
	
	[System.NonSerialized]
	public Vector3 worldLoc;
	[System.NonSerialized]
	public bool isShowing;
	
	void Awake()  {
	    isShowing = gameObject.activeInHierarchy;
	}

	// Use this for initialization
	protected virtual void Start () {
		if(GUICameraOverride != null) {
			useCamera = GUICameraOverride;
		} else {
			useCamera = Camera.main;
		}
		MainGameScene.mainGameSceneInstance.addGUIObjectToCanvas(gameObject);
	}
	
	public virtual void showGUI(bool show) {
		// isShowing starts from activeInHierarchy in Awake, so repeated calls with the same value
		// do nothing.
		if(isShowing != show) {
			gameObject.SetActive(show);
			isShowing = show;
		}
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		if(anchorObject != null) {
			worldLoc = anchorObject.transform.position + offset;
		}
		if(anchorWorldLocation) {
			// Keeps only x and y of the screen point and drops the depth.
			Vector2 screenLoc = (Vector2)useCamera.WorldToScreenPoint(worldLoc);
			transform.position = new Vector2(screenLoc.x,screenLoc.y);
		}
	}
}
