/*
 * A trigger area that creates its own screen-space action button on start, anchors it over this
 * object, and shows it only while the target is inside the area. A press runs callbackOnClick,
 * then onAction, then hides the button if hideAfterClick is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class PerformActionButton : GameObjectTrigger {
	public GameObject actionButtonUI;
	private GUIElement3D _performActionBtn3DGUI;
	public GameObject _performActionBtn { get; set; }
	
	public bool hideAfterClick = true;
	public Vector3 offset;
	public UnityEvent onAction;
    public Action callbackOnClick;

    private Button buttonScript;

	// Use this for initialization
	protected override void Start () {
		base.Start();
		if(actionButtonUI != null) {
			// The clone needs Button and GUIElement3D components, because both are used straight
			// away.
			_performActionBtn = Instantiate(actionButtonUI);
            buttonScript = _performActionBtn.GetComponent<Button>();
	        buttonScript.onClick.AddListener(buttonPressed);
			_performActionBtn3DGUI = _performActionBtn.GetComponent<GUIElement3D>();
			_performActionBtn3DGUI.anchorObject = gameObject;
		}
		// Starts hidden until targetEnteredTriggerArea reports an entry.
		showGUI(false);
	}
	
	private void buttonPressed() {
        if (callbackOnClick != null) {
            callbackOnClick();
        }

        onAction.Invoke();
        if (hideAfterClick) {
            showGUI(false);
        }
	}
	
	public void showGUI(bool show) {
		// Does nothing when no actionButtonUI was assigned, because then no button was created.
		if(_performActionBtn3DGUI != null) {
			_performActionBtn3DGUI.showGUI(show);
		}
	}
	
	public override void targetEnteredTriggerArea(bool entered) {
		base.targetEnteredTriggerArea(entered);
		showGUI(entered);
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		if(_performActionBtn3DGUI != null) {
			// Copied every frame, so a change to offset moves the button on the next frame.
			_performActionBtn3DGUI.offset = offset;
		}
	}
}
