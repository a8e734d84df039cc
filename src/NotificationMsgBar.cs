/*
 * Shows a text bar and hides it after msgDuration, or after a given duration, through a delayed
 * coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationMsgBar : MonoBehaviour 
{
	public Text msgTxt;
	public float msgDuration = 1f;

	// Use this for initialization
	void Start () 
	{}

	public void activateMessageBoxWithMsg(string msgStr)
	{
		// Deactivating stops this component's running coroutines, so a pending hide from an
		// earlier message cannot cut the new one short.
		this.gameObject.SetActive(false);
		this.gameObject.SetActive(true);

		msgTxt.text = msgStr;

		StartCoroutine( Extensions.DelayWithDurationAndCallback(msgDuration, () => { this.gameObject.SetActive(false); }));
	}

	public void activateMessageBoxWithMsgAndDuration(string msgStr, float dur)
	{
		this.gameObject.SetActive(false);
		this.gameObject.SetActive(true);
		
		msgTxt.text = msgStr;
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(dur, () => { this.gameObject.SetActive(false); }));

	}

	// Update is called once per frame
	void Update () 
	{}
}
