using UnityEngine;
using System;

//--
// A tutorial popup; clicking it (its button calls popupWasClicked) runs callbackOnClick
//--
public class TutorialPopup : MonoBehaviour {

	// The canvas the tutorial UI moves to while this popup shows; null keeps the original canvas.
	public Transform overrideCanvasLayer;

	public Action callbackOnClick;

	public void showPopup()
	{
		gameObject.SetActive(true);
	}

	public void closePopup()
	{
		gameObject.SetActive(false);
	}

	public void popupWasClicked()
	{
		if (callbackOnClick != null)
		{
			callbackOnClick();
		}
	}
}
