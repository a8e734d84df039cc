/*
 * Popup with a header and body. A callback, when given, receives true from confirmWasPressed and
 * false from closeBox before the box hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MessagePopupBoxNotification : MonoBehaviour 
{
	public Text headerTxt;
	public Text bodyTxt;

	private Action<bool> callback;

	// Use this for initialization
	void Start () 
	{}

	public void showMsgBoxWithHeaderAndBody(string headerStr, string bodyStr)
	{
		this.gameObject.SetActive(true);
		headerTxt.text = headerStr;
		bodyTxt.text = bodyStr;

		// Clears any callback left by an earlier show, so closing this box invokes nothing.
		callback = null;
	}

	public void showMsgBoxWithHeaderAndBodyWithCallback(string headerStr, string bodyStr, System.Action<bool> callBk)
	{
		this.gameObject.SetActive(true);
		headerTxt.text = headerStr;
		bodyTxt.text = bodyStr;

		callback = callBk;
	}

	public void closeBox()
	{
		if(callback != null)
			callback(false);

		this.gameObject.SetActive(false);
	}

	public void confirmWasPressed()
	{
		if(callback != null)
			callback(true);

		this.gameObject.SetActive(false);
	}
}
