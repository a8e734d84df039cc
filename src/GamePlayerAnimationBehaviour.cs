/*
 * Animator state behaviour that forwards state entry, completion and exit to the GamePlayer on the
 * animated object, chosen by animationType. Attack states report enter, completion and exit with
 * attackNumber. Return-to-idle states report their start. Knockback states report their start when
 * pushOnKnockBack is set, and their finish on exit unless notFinalAnimation is set. Death states
 * report completion.
 */
using UnityEngine;

public class GamePlayerAnimationBehaviour : StateMachineBehaviour
{
    // Is it attack, skill attack or done with attack...
    public AnimationType animationType;
    public int attackNumber;
    public bool notFinalAnimation;
    public bool hasCompleted { get; set; }
    public bool pushOnKnockBack = true;

    void Start()
    {
        hasCompleted = false;
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        hasCompleted = false;
        GameObject gObj = animator.gameObject;
        GamePlayer animPlayer = gObj.GetComponent<GamePlayer>();
        // The GamePlayer is looked up on every callback, so a state on an object without one does
        // nothing.
        if (!animPlayer || !gObj)
        {
            return;
        }

        if (animationType == AnimationType.kAnimationTypeAttack)
        {
            animPlayer.attackAnimationStateEntered(attackNumber);
        }
        if (animationType == AnimationType.kAnimationTypeReturnToIdle)
        {
            animPlayer.attackToIdleAnimationStarted(stateInfo, attackNumber);
        }
        if (animationType == AnimationType.kAnimationTypeKnockback)
        {
            if (pushOnKnockBack)
            {
                animPlayer.startedKnockBackAnimation();
            }
        }
    }
	
	
	
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // normalizedTime keeps counting across loops, so a looping state passes 1 at the end of
        // its first cycle. hasCompleted stops later cycles from firing again until OnStateEnter
        // resets it.
        if (stateInfo.normalizedTime >= 1.0f && !hasCompleted)
        {
            hasCompleted = true;
            completedAnimation(animator, stateInfo);
        }
    }


    void completedAnimation(Animator animator, AnimatorStateInfo stateInfo)
    {
        GameObject gObj = animator.gameObject;
        GamePlayer animPlayer = gObj.GetComponent<GamePlayer>();
        if (!animPlayer || !gObj)
        {
            return;
        }

        if (animationType == AnimationType.kAnimationTypeAttack)
        {
            animPlayer.attackAnimationCompleted(stateInfo, attackNumber);
        }
        if (animationType == AnimationType.kAnimationTypeDeath)
        {
            animPlayer.deathAnimationFinished();
        }
    }


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject gObj = animator.gameObject;
        GamePlayer animPlayer = gObj.GetComponent<GamePlayer>();
        if (!animPlayer || !gObj)
        {
            return;
        }

        if (animationType == AnimationType.kAnimationTypeAttack)
        {
            animPlayer.attackAnimationExited(attackNumber);
        }

        // notFinalAnimation marks a knockback state followed by another, so only the last one
        // reports the finish.
        if (animationType == AnimationType.kAnimationTypeKnockback &&
            !notFinalAnimation)
        {
            animPlayer.finishedKnockBackAnimation();
        }
    }
}
