/*
 * Soul Link behaviour: runs the base activation and cooldown, then attaches a 10-second effect to
 * the pet and keeps skillIsActive true for those 10 seconds.
 */
using UnityEngine;

public class WolfPetSkill3 : PetPlayerSkill
{
	public GameObject skillVFXPrefab;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public override void finishSkillActivation ()
	{
		// Gives back movement and rotation but leaves skillIsActive and enemiesHitArray untouched,
		// so the base playerAnimationFinished frees the pet while the link stays active until the
		// timer below clears it.
		if (skillOwnerPetPlayer.petPlayerState == PetPlayerState.kPetPlayerStateUsingSkill) {
			skillOwnerPetPlayer.petPlayerState = PetPlayerState.kPetPlayerStateIdle;
		}
		skillOwnerPetPlayer.isAllowedToMove = true;
		skillOwnerPetPlayer.isAllowedToRotate = true;
	}

	public override void activateSkill ()
	{
		base.activateSkill ();
		float skillDuration = 10.0f;

		Vector3 vfxSpawnLoc = skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ();
		vfxSpawnLoc.y = gameScene.getGroundHeightFromLocation (vfxSpawnLoc) + 0.1f;
		GameObject skillVFXInstance = (GameObject)Instantiate (skillVFXPrefab);
		skillVFXInstance.transform.position = vfxSpawnLoc;

		//parent the vfx to the player
		skillVFXInstance.transform.SetParent (skillOwnerPetPlayer.transform, true);
		// The prefab must carry a DestroyWithTimer component; its time is set to the skill
		// duration.
		skillVFXInstance.GetComponent<DestroyWithTimer> ().time = skillDuration;

		StartCoroutine (Extensions.DelayWithDurationAndCallback (skillDuration, () => {
			skillIsActive = false;
		}));
	}
}
