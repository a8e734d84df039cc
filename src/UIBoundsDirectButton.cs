using UnityEngine;
using System;

/// <summary>
/// Reports a click inside this UI element's rectangle by testing the pointer against the rectangle
/// directly, so it works even when another element, such as a tutorial overlay, covers it.
/// </summary>
public class UIBoundsDirectButton : MonoBehaviour
{
	public Action callbackOnClick;

	// On a canvas rendered by a camera the screen point is tested through that camera; on an
	// overlay canvas no camera is used.
	public bool useGUICamera = false;

	/// <summary>
	/// A click is a release of the mouse button (or touch) over the rectangle.
	/// </summary>
	void Update()
	{
		if (!Input.GetMouseButtonUp(0)) {
			return;
		}

		Camera guiCamera = null;
		if (useGUICamera) {
			guiCamera = GetComponentInParent<Canvas>().worldCamera;
		}

		Vector2 pointerPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		RectTransform rectTr = GetComponent<RectTransform>();

		if (RectTransformUtility.RectangleContainsScreenPoint(rectTr, pointerPos, guiCamera)) {
			if (callbackOnClick != null) {
				callbackOnClick();
			}
		}
	}
}
