using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Damage trigger that moves its projectile transform along the facing direction over a set
/// duration, active while it travels.
/// </summary>
public class BattleDamageTriggerProjectile : BattleDamageTriggerObject
{
	[Header("Projectile Setup Options")]
	public Transform projectile;                               /** The projectile object to animate. **/
    public GameObject castVFX;                                 /** The cast VFX used when shooting. **/
    public bool shootOnStart;                                   /** Whether or not to autmatically shoot on start. **/
    public float shootDuration;                                 /** The duration for shooting the object. **/
    public float delayBeforeShoot;                              /** The delay before shooting the projectileat the start. **/
    public float shootDistance;                                 /** The distance of the projectile being shot. **/
    public float angleTilt;                                     /** The angle tilt for shooting. **/
    public Vector3 endOffset;                                   /** The end offset to use as the target when shooting. **/
	
	
	
	/** Awake is called when the script instance is being loaded. **/
	protected override void Awake()
	{
		base.Awake();
		
		//Setup default object refs...
		if(!projectile)
		{
			projectile = this.transform;
		}
	}
	
	
	
	/** Use this for initialization. **/
	protected override void Start()
	{
		if(shootOnStart)
		{
			// The start pose is only captured when shooting on start; with shootOnStart off it
			// keeps the base defaults until shootProjectile or other code sets it.
			startPosition = projectile.localPosition;
			startRotation = projectile.localRotation.eulerAngles;
			// The tilt is added once to the stored pose, so every reset of the projectile reuses
			// the tilted angle.
			startRotation.z += angleTilt;
			startScale = projectile.localScale;		
		
			autoShootProjectile();
            activateCastVFX();
        }
	}
	
	


    //Activate cast VFX...
    public void activateCastVFX()
    {
        if (castVFX!=null)
        {
            GameObject castVFXTemp = Instantiate(castVFX) as GameObject;

            castVFXTemp.transform.MatchTransformToOtherTransformPosRot(this.transform);
        }
    }




	//Auto shoot projectile...
	public void autoShootProjectile()
	{
		if(delayBeforeShoot>0.0f)
		{
			// Scale is zeroed during the delay, and animateObjTransform restores startScale when
			// it begins.
			if(hideDuringDelay)
				projectile.localScale = Vector3.zero;
			
			StartCoroutine(Extensions.DelayWithDurationAndCallback(delayBeforeShoot, () =>
			{
				StartCoroutine(animateObjTransform());
			}));
		}
		else
		{
			projectile.localPosition = startPosition;
			projectile.localRotation = Quaternion.Euler(startRotation);
			projectile.localScale = startScale;
			
			StartCoroutine(animateObjTransform());
		}
	}




	//Shoot projectile...
	public void shootProjectile(float distance, float duration)
	{
		float angle = this.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
		
		// The offset uses the y rotation: at 90 degrees and distance 5 the target is +5 on x and
		// +0 on z. World rotation is mixed with local position, so this matches only when the
		// parent has no rotation.
		Vector3 shootLoc = new Vector3(this.transform.localPosition.x + (Mathf.Sin(angle) * distance), this.transform.localPosition.y, this.transform.localPosition.z + (Mathf.Cos(angle) * distance));
		
		StartCoroutine(Extensions.MoveTransformToLocWithDur (this.transform, shootLoc, duration));
		
		objIsActive = true;
		
		if(removeOnFinish)
		{
			// Removal is scheduled for when the move ends; objIsActive is not cleared here.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(duration, () =>
			{
				Destroy(gameObject);
			}));
		}


        //cast VFX
        activateCastVFX();
    }
	
	
	
	
	//Animate object transform...
	private IEnumerator animateObjTransform()
	{
		objIsActive = true;
		
		projectile.localPosition = startPosition;
		projectile.localRotation = Quaternion.Euler(startRotation);
		projectile.localScale = startScale;
		
		// The direction comes from the stored start rotation, not the current transform.
		float angle = startRotation.y * Mathf.Deg2Rad;
		
		Vector3 shootLoc = new Vector3(startPosition.x + (Mathf.Sin(angle) * shootDistance), startPosition.y, startPosition.z + (Mathf.Cos(angle) * shootDistance));
		// endOffset is added after the distance step, so it is not rotated with the facing
		// direction.
		shootLoc += endOffset;
		
		float t = 0.0f;
		
		// t ends just over 1, so Lerp (clamped) lands exactly on the target; a shootDuration of 0
		// gives infinity and finishes in one frame.
		while(t<=1.0f)
		{
			t+=Time.deltaTime / shootDuration; 
			
			float lerpRate = t;
			
			projectile.localPosition = Vector3.Lerp(startPosition, shootLoc, lerpRate);
			
			yield return null;
		}
		
		objIsActive = false;
		
		if(removeOnFinish)
		{
			Destroy(gameObject);
		}
	}
}
