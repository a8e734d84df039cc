/*
 * Thunder Bolt behaviour: spawns a lightning strike on the ground below the pet's current target
 * and damages each enemy whose body center is within 1.5 units of that spot, knocking down those
 * whose damage call returns true. Its lifecycle overrides only forward to the base class.
 */
using UnityEngine;

public class TurtlemanPetSkill1 : PetPlayerSkill
{
	public GameObject lightningStrikeVFXPrefab;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public override void prepareSkillForActivation ()
	{
		base.prepareSkillForActivation ();
	}

	public override void activateSkill ()
	{
		base.activateSkill ();
	}

	public override void finishSkillActivation ()
	{
		base.finishSkillActivation ();
	}

	public void Skill1_activateLightningStrikes ()
	{
		// With no target the strike is skipped entirely.
		if (!skillOwnerPetPlayer.targetPlayer) {
			return;
		}
		Vector3 activateLoc = Vector3.zero;
        
		Vector3 pLoc = skillOwnerPetPlayer.targetPlayer.getLocationFromPhysicsBodyCenter ();
		activateLoc = new Vector3 (pLoc.x, gameScene.getGroundHeightFromXZLoc (pLoc.x, pLoc.z), pLoc.z);

		// With shotNum at 1 the loop runs once and the three-point spread below is not taken.
		int shotNum = 1;
		for (int i = 0; i < shotNum; i++) {
			Vector3 activateLocToUse = activateLoc;
			if (shotNum == 3) {
				// For three shots, strikes sit 1.2 units from the target at 0, 120 and 240
				// degrees; i = 1 gives sin 120 × 1.2 ≈ 1.04 on x and cos 120 × 1.2 = -0.6 on z.
				float triangleRotAngle = (i * 120) * Mathf.Deg2Rad;
				float triangleDistanceFromTargetEnemy = 1.2f;
				activateLocToUse = new Vector3 (activateLoc.x + (Mathf.Sin (triangleRotAngle) * triangleDistanceFromTargetEnemy), activateLoc.y, activateLoc.z + (Mathf.Cos (triangleRotAngle) * triangleDistanceFromTargetEnemy));
			}
			GameObject lightningStrikeInstance = (GameObject)Instantiate (lightningStrikeVFXPrefab);
			lightningStrikeInstance.transform.position = activateLocToUse;
            
			foreach (Monster monster in gameScene.enemyTeam.ToArray()) {
				// Range is measured from activateLoc, the target's ground point, to each monster's
				// body center.
				if (Extensions.ReturnXZLengthFromVectors (activateLoc, monster.getLocationFromPhysicsBodyCenter ()) < 1.5f && !monster.isImmuneToDamage) {
					bool _hasPlayerHit = monster.sufferDamageFromGamePlayer (skillOwnerPetPlayer, damage);
					if (_hasPlayerHit) {
						monster.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeFall, 0.75f);
					}
				}
			}
		}
	}

	protected override void Update ()
	{
		base.Update ();
	}
}
