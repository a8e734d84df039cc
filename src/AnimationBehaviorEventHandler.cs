/*
 * Runs inside an animator state and, once each time the state is entered, calls each listed method
 * on the animator's GameObject when the state's normalized time reaches that event's trigger time.
 */
using UnityEngine;

public class AnimationBehaviorEventHandler : StateMachineBehaviour
{
	public CustomAnimationEventCall[] animEvents;

	private GameObject playerObj;

	private void Start()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (playerObj == null)
		{
			playerObj = animator.gameObject;
		}
		for (int i = 0; i < animEvents.Length; i++)
		{
			animEvents[i].hasBeenTriggered = false;
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (playerObj == null)
		{
			playerObj = animator.gameObject;
		}
		for (int i = 0; i < animEvents.Length; i++)
		{
			// On looping states normalizedTime keeps growing past 1, so each event still fires
			// only once per entry.
			if (stateInfo.normalizedTime >= animEvents[i].eventTriggerTime && !animEvents[i].hasBeenTriggered)
			{
				playerObj.SendMessage(animEvents[i].methodName, animEvents[i].intArgument);
				animEvents[i].hasBeenTriggered = true;
			}
		}
	}
}
