/*
 * Follows a target from above and behind at a pitch angle and distance, and can add a short shake
 * on top. updateValuesForPreset unpacks a preset asset into the follow fields that FixedUpdate
 * reads on each physics step. setCameraPreset and the two revert methods keep one previous preset,
 * and allowPresetOverride blocks all three. FixedUpdate first eases the position toward the
 * computed target, then adds the shake offset to that eased position.
 */
using UnityEngine;

public class PlayerCameraScript : MonoBehaviour {
	
	Camera attachedCamera;

	//the player game object who the camera follows
	public GameObject targetObject;

	public CameraPresetObject defaultCameraPreset;

	[System.NonSerialized]
	public CameraPresetObject activeCameraPreset;
	/// <summary>
	/// Only one level is kept: revertCameraPresetsToPrevious restores this preset, and each
	/// setCameraPreset call overwrites it.
	/// </summary>
	private CameraPresetObject prevCameraPreset;

	//distance from the camera to its target (e.g, player)
	[System.NonSerialized]
	public float distanceFromPlayer;

	/// <summary>
	/// FixedUpdate adds this to distanceFromPlayer when it computes the camera's offset.
	/// </summary>
	[System.NonSerialized]
	public float animationOffsetDistance;

	//camera lerp
	[System.NonSerialized]
	public float cameraLerp;

	//camera rot.x - want to have a downwards neg rotation (like -45*, -90*, )
	[System.NonSerialized]
	public float pitchAngle;

	//neg rotation lerp
	[System.NonSerialized]
	public float pitchAngleLerp;

	/// <summary>
	/// This is added to cameraLerp to form the follow factor for each step. Vector3.Lerp clamps t,
	/// so a sum of 1 or more snaps the camera straight to the target.
	/// </summary>
	[System.NonSerialized]
	public float animationOffsetLerp;

	/// <summary>
	/// Counts shake time, advanced by Time.deltaTime in FixedUpdate. The shake ends on the first
	/// step after this exceeds shakeDuration.
	/// </summary>
	protected float shakeTimer;
    public float shakeAmount;
    public float shakeSpeed;

    public bool allowPresetOverride = true;

    public bool isShaking;

    Vector3 originalShakePos, shakePos;

    /// <summary>
    /// hitDir gives the sign of each axis for attack-hit shakes; each component is -1, 0 or 1.
    /// </summary>
    bool isAttackHitShake;
    Vector3 hitDir;

    /// <summary>
    /// The pitch used on the last tracked step; FixedUpdate blends from it toward pitchAngle.
    /// </summary>
    float prevPitchAngle;

	[System.NonSerialized]
	public Vector3 offsetPadding = Vector3.zero;

	[System.NonSerialized]
	public Vector3 animationOffsetPadding = Vector3.zero;

	[System.NonSerialized]
	public bool shouldTrackTarget = true;

	public float shakeDuration = 0.5f;

    // Use this for initialization
    void Awake () {
		attachedCamera = GetComponent<Camera> ();

		shakeSpeed = 1f;
		shakeAmount = 1f;

		originalShakePos = this.transform.position;

        prevPitchAngle = pitchAngle;

		// Previous and active presets both start as the default, so a revert before any change
		// reapplies the default.
		prevCameraPreset = defaultCameraPreset;

		activeCameraPreset = defaultCameraPreset;

		// defaultCameraPreset must be assigned, because updateValuesForPreset reads its data
		// without a check.
		updateValuesForPreset (defaultCameraPreset);
    }

    void Start() {
        targetObject = GameObject.FindGameObjectWithTag("Player");
    }
	
	public void setCameraPreset(CameraPresetObject camPreset) {

        if (!allowPresetOverride) {
            return;
        }
        
        // The outgoing preset is saved before the swap, so a later revert returns to it.
        prevCameraPreset = activeCameraPreset;

		updateValuesForPreset (camPreset);
	}

	public void revertCameraPresetsToPrevious() {
		if (!allowPresetOverride) {
			return;
		}

		// prevCameraPreset is left unchanged here, so repeated reverts keep returning to the same
		// preset.
		updateValuesForPreset (prevCameraPreset);
	}

	public void revertCameraPresetsToDefault() {

		if (!allowPresetOverride) {
			return;
		}

		prevCameraPreset = defaultCameraPreset;

		updateValuesForPreset (defaultCameraPreset);
	}


	public void updateValuesForPreset(CameraPresetObject camPreset) {
		
		activeCameraPreset = camPreset;

		PlayerCameraPreset preset = camPreset.cameraPreset_Data;

		distanceFromPlayer = preset.distanceFromTarget;
		animationOffsetDistance = preset.animationOffsetDistance;

		cameraLerp = preset.cameraLerp;

		pitchAngle = preset.pitchAngle;
		pitchAngleLerp = preset.pitchAngleLerp;

		animationOffsetLerp = preset.animationOffsetLerp;

		offsetPadding = preset.offsetPadding;
		animationOffsetPadding = preset.animationOffsetPadding;

		shouldTrackTarget = preset.shouldTrackTarget;

		// The target is resolved in order: it is cleared, then set to overrideTargetObj, then to a
		// tag or name match. Each later step replaces an earlier one when it finds something. If
		// nothing matches, targetObject stays null and FixedUpdate falls back to the Player tag.
		targetObject = null;

		if (preset.overrideTargetObj != null) {
			targetObject = preset.overrideTargetObj;
		}

		if (preset.targetTagOrName.Length > 0) {

			GameObject targetWithTag = null;

			// FindGameObjectWithTag throws UnityException for a tag that is not defined in the
			// project, so that case falls through to the name lookup.
			try {
				targetWithTag = GameObject.FindGameObjectWithTag (preset.targetTagOrName);
			}
			catch (UnityException) {
				//not a defined tag, looked up by name below
			}

			if (targetWithTag == null) {
				targetWithTag = GameObject.Find(preset.targetTagOrName);
			}

			if (targetWithTag != null) {
				targetObject = targetWithTag;
			}
		}


		Debug.Log ("Refreshed camera presets. distance: " + distanceFromPlayer + " xAxis: " + pitchAngle);

	}

	void FixedUpdate () {
		// Unity's bool test on objects also treats a destroyed target as missing, so a destroyed
		// target is looked up again here.
		if (!targetObject) {
			targetObject = GameObject.FindGameObjectWithTag("Player");

			if(!targetObject) {
				Debug.Log ("Error: Couldn't find target player for camera");
				return;
			}
		}

		if (shouldTrackTarget) {

			Vector3 playerPos = targetObject.transform.position;

			MainPlayerCharacter player = targetObject.GetComponent<MainPlayerCharacter>();

			if (player != null) {
				// When the target is the player character, the camera follows its physics body
				// center rather than its transform position.
				playerPos = player.getLocationFromPhysicsBodyCenter();
			}

			// curPitchAngle is stored into prevPitchAngle below, so each step blends from the
			// pitch used on the one before.
			float curPitchAngle = Mathfx.Lerp(prevPitchAngle, pitchAngle, pitchAngleLerp);

			float degreesToRadians = 0.01745329348f*curPitchAngle;

			// Places the camera on a circle in the y-z plane whose radius is the distance plus
			// animationOffsetDistance. Example: pitch -45 and distance 10 give sin(-45°)*-10 ≈
			// 7.07 up and cos(-45°)*-10 ≈ -7.07 along z, which puts the camera above and behind
			// the target.
			Vector2 camOffsetInYZAxis = new Vector2 ((Mathf.Sin (degreesToRadians) * -(distanceFromPlayer+animationOffsetDistance)), (Mathf.Cos (degreesToRadians) * -(distanceFromPlayer+animationOffsetDistance)));



			Vector3 targetPos = new Vector3(playerPos.x, playerPos.y+camOffsetInYZAxis.x, playerPos.z + camOffsetInYZAxis.y);
			Vector3 pos = Vector3.Lerp (this.transform.position, targetPos, cameraLerp+animationOffsetLerp);
			// Padding is added after the lerp, so it moves the camera at once instead of being
			// eased in.
			this.transform.position = pos+(offsetPadding+animationOffsetPadding);
			// Rotates by -curPitchAngle around x, so a negative pitch tilts the camera down toward
			// the target.
			this.transform.eulerAngles = new Vector3 (-curPitchAngle, 0, 0);

            prevPitchAngle = curPitchAngle;

		}



        if (isShaking) {
            if (shakeTimer > shakeDuration) {
                isShaking = false;
                 
                shakeTimer = 0;

                shakePos = Vector3.zero;
            }
            else {

                shakeTimer += Time.deltaTime;

                if (isAttackHitShake) {
                    // This reduces to shakeAmount * shakeTimer / shakeDuration, so the offset
                    // grows linearly over the shake. Example: amount 0.06, duration 0.05 and timer
                    // 0.02 give 0.024.
                    var shakenAmount = (shakeAmount - (shakeAmount * (1.0f - (shakeTimer / shakeDuration))));

                    // The vertical offset is half the horizontal one, and z stays 0 so depth is
                    // left alone.
                    Vector3 curShakePos = new Vector3(shakenAmount * hitDir.x, ((shakenAmount) / 2.0f) * hitDir.y, 0);

                    shakePos = curShakePos;
                }
                else {
                    Vector3 curShakePos = SmoothRandom.GetVector3(shakeSpeed) * shakeAmount;
                    curShakePos.z = 0;

                    // The first random sample becomes the baseline and is subtracted from later
                    // samples, so a random shake starts at zero offset.
                    if (originalShakePos == Vector3.zero) {
                        originalShakePos = curShakePos;
                    }

                    shakePos = curShakePos - originalShakePos;
                }
            }


            this.transform.position += shakePos;
        }
	}

	/// <summary>
	/// Sets originalShakePos to zero so that FixedUpdate takes the next random sample as the new
	/// baseline.
	/// </summary>
	public void activateCameraShake(float speed, float strength, float dur) {

        shakeSpeed = speed;
        shakeAmount = strength;

        shakeDuration = dur;

        isAttackHitShake = false;
        isShaking = true;
        shakeTimer = 0;

        originalShakePos = Vector3.zero;
        shakePos = Vector3.zero;     

    }

    public void activateAttackHitShake() {

        isAttackHitShake = true;
        shakeAmount = 0.06f;

        shakeDuration = 0.05f;

        isShaking = true;
        shakeTimer = 0;

        originalShakePos = Vector3.zero;
        shakePos = Vector3.zero;

        System.Random r = new System.Random();
        // r.Next(0, 2) returns 0 or 1, so each component of hitDir is 1 or -1, which gives a
        // diagonal direction.
        hitDir = new Vector3((1 - (2 * r.Next(0, 2))), (1 - (2 * r.Next(0, 2))), 0);
        
    }

    public void activateStrongAttackHitShake() {

        isAttackHitShake = true;
        shakeAmount = 0.1f;

        shakeDuration = 0.04f;

        isShaking = true;
        shakeTimer = 0;

        originalShakePos = Vector3.zero;
        shakePos = Vector3.zero;

        System.Random r = new System.Random();
        // r.Next(0, 3) returns 0, 1 or 2, so each component is 1, 0 or -1. When both are 0, this
        // shake leaves the camera still.
        hitDir = new Vector3((1 - (r.Next(0, 3))), (1 - (r.Next(0, 3))), 0);
        
    }

}
