//--
// A SendMessage call that AnimationBehaviorEventHandler makes once per state entry at a normalized time
//--
[System.Serializable]
public class CustomAnimationEventCall {

	public float eventTriggerTime;
	public string methodName;
	public int intArgument;
	public bool hasBeenTriggered;
}
