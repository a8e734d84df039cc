using UnityEngine;

/// <summary>
/// Class GamePlayerSkillAnimationBehaviour, used for OnAnimationComplete callbacks on animation.
/// </summary>
public class GamePlayerSkillAnimationBehaviour : StateMachineBehaviour
{
	public int skillNumber;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="GamePlayerSkillAnimationBehaviour"/> has completed.
	/// </summary>
	/// <value><c>true</c> if has completed; otherwise, <c>false</c>.</value>
	public bool hasCompleted{get;set;}

	// Use this for initialization
	void Start()
	{
		hasCompleted = false;
	}

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Clears the flag on every entry so a replayed state reports its finish again.
		hasCompleted = false;
	}
	
	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// normalizedTime reaches 1.0 at the end of the first loop and keeps growing, so the
		// hasCompleted flag makes the report fire once per entry instead of every later frame.
		if (stateInfo.normalizedTime >= 1.0  && !hasCompleted){
			hasCompleted = true;
			this.completedAnimation (animator, stateInfo);
		}
	}

	private void completedAnimation (Animator animator, AnimatorStateInfo stateInfo){

        GameObject gPlayerObject = animator.gameObject;
        GamePlayer gPlayerScript = gPlayerObject.GetComponent<GamePlayer>();
        // Returns quietly when the animator's object has no GamePlayer, so the behaviour can sit
        // on other animators.
        if (!gPlayerScript || !gPlayerObject) {
            return;
        }

        gPlayerScript.playerSkillAnimationFinishedForSkillNumber(skillNumber);
    }

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Covers a state left by a transition before normalizedTime reached 1.0, so the finish is
		// still reported exactly once.
		if (!hasCompleted){
			hasCompleted = true;
			this.completedAnimation (animator, stateInfo);
		}
	}
}
