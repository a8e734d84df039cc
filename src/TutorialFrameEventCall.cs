using UnityEngine;

//--
// A SendMessage call that TutorialMasterExtras makes when the named tutorial frame starts
//--
[System.Serializable]
public class TutorialFrameEventCall {

	public string triggerForFrame;
	public GameObject targetObj;
	public string methodName;
	public int intArgument;
}
