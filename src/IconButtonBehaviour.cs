/*
 * A Button subclass that runs callbackOnClick before the base click handling and tints every Image
 * under it with the pressed colour while held. OnPointerDown records each child Image's colour in
 * originalColors and OnPointerUp restores them by index, so both depend on GetComponentsInChildren
 * returning the same images in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class IconButtonBehaviour : UnityEngine.UI.Button 
{
	public Action callbackOnClick;
	private List<Color> originalColors = new List<Color>(); //used to determine the color to set when we return back to normal state
	
	protected override void Awake () 
	{
		base.Awake();
	}
	
	public override void OnPointerClick (PointerEventData eventData)
	{
		if (callbackOnClick != null)
		{
			callbackOnClick();
		}
		
		//call base delegate
		base.OnPointerClick(eventData);
	}
	
	public override void OnPointerDown(PointerEventData eventData)
	{
		Color tintPress = base.colors.pressedColor;
		
		originalColors.Clear();
		
		Image[] images = this.transform.GetComponentsInChildren<Image>();
		foreach(Image img in images)
		{
			originalColors.Add(img.color);
			// Alpha is kept, so transparent images stay transparent while tinted.
			img.color = new Color(tintPress.r, tintPress.g, tintPress.b, img.color.a);
		}
		
		base.OnPointerDown(eventData);
	}
	
	public override void OnPointerUp(PointerEventData eventData)
	{
		Image[] images = this.transform.GetComponentsInChildren<Image>();
		int index = 0;
		foreach(Image img in images)
		{
			// Restores only RGB by position in the list; the current alpha is left as it is.
			Color originalC = originalColors[index++];
			img.color = new Color(originalC.r, originalC.g, originalC.b, img.color.a);
		}
		
		base.OnPointerUp(eventData);
	}
}
