/*
 * Magic Storm behaviour: spawns a storm effect on the ground at the target, or under the pet
 * itself when there is no target, and 0.1 seconds later damages enemies within 3.5 units, knocking
 * each hit one down with an unblockable knockback.
 */
using UnityEngine;

public class TurtlemanPetSkill3 : PetPlayerSkill
{
	public GameObject skillVFXPrefab;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public void Skill3_activateLightningRain ()
	{ 
		Vector3 atkLoc = skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ();
		if (skillOwnerPetPlayer.targetPlayer != null) {
			atkLoc = skillOwnerPetPlayer.targetPlayer.getLocationFromPhysicsBodyCenter ();
		}
		atkLoc.y = gameScene.getGroundHeightFromLocation (atkLoc);

		GameObject skillVFXPrefabInstance = (GameObject)Instantiate (skillVFXPrefab);
		skillVFXPrefabInstance.transform.position = atkLoc;

		// atkLoc is captured by the callback, so the area stays where it was cast even if the
		// target moves during the delay.
		StartCoroutine (Extensions.DelayWithDurationAndCallback (0.1f, () => {
			foreach (Monster monster in gameScene.enemyTeam.ToArray()) {
				if (Extensions.ReturnXZLengthFromVectors (atkLoc, monster.getLocationFromPhysicsBodyCenter ()) < 3.5f && !monster.isImmuneToDamage) {
					bool _hasPlayerHit = monster.sufferDamageFromGamePlayer (skillOwnerPetPlayer, damage);
					if (_hasPlayerHit) {
						monster.activateUnblockableKnockBack (GamePlayerKnockBackType.kKnockBackTypeFall, 1.0f);
					}
				}
			}
		}));
	}
}
