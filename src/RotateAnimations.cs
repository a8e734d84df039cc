using UnityEngine;

public class RotateAnimations : MonoBehaviour
{
    #region Private Fields

    private Animator animator;
    private int clipCount;

    #endregion

    #region Serialized Fields
    [SerializeField]private float animationDuration = 3f;  
    #endregion



    #region MonoBehaviour Callbacks

    // Use this for initialization
    private void Start()
    {
        animator = GetComponent<Animator>();
        clipCount = animator.runtimeAnimatorController.animationClips.Length;
    }
  
    // Update is called once per frame
    private void Update()
    {
        // Get the new figure of elapsed playtime
        int elapsedTime = Mathf.FloorToInt(Time.realtimeSinceStartup);    
        // Keep an animation for a constant duration
        int animIndex = Mathf.FloorToInt(elapsedTime / animationDuration);      
        // Select the animation clip index            
        int clipIndex = animIndex % clipCount;      
        // Play the animation      
        animator.SetInteger("currentAnimationIndex", clipIndex);        
    }

    #endregion
}
