using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class GemEnchantmentIconButton : Button {

	public Action	callbackOnClick;
	public Action	callbackOnTouchBegan;
	public Action	callbackOnTouchEnded;

	//We don't set gem slot type here because the icons need to display custom backgrounds for
	//empty gem slots, so they must determine their gemSlotType on their own
	public int		slotNumber = 1;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public override void OnPointerClick (PointerEventData eventData){
		base.OnPointerClick (eventData);
		if (callbackOnClick != null) {
			callbackOnClick ();
		}
	}

	public override void OnPointerDown(PointerEventData eventData) {
		// Tints every child image with the pressed colour while keeping each image's own alpha,
		// since the button only tints its target graphic.
		Color pressedVisualColor = colors.pressedColor;
		Image[] imgs = transform.GetComponentsInChildren<Image> ();
		foreach (Image img in imgs) {
			img.color = new Color (pressedVisualColor.r, pressedVisualColor.g, pressedVisualColor.b, img.color.a);
		}
		if (callbackOnTouchBegan != null) {
			callbackOnTouchBegan();
		}
		base.OnPointerDown (eventData);
	}

	public override void OnPointerUp(PointerEventData eventData) {
		// Restores the normal colour on all child images, again preserving alpha.
		Color normalVisualColor = colors.normalColor;
		Image[] imgs = transform.GetComponentsInChildren<Image> ();
		foreach (Image img in imgs) {
			img.color = new Color (normalVisualColor.r, normalVisualColor.g, normalVisualColor.b, img.color.a);
		}
		if (callbackOnTouchEnded != null) {
			callbackOnTouchEnded();
		}
		base.OnPointerUp (eventData);
	}
}
