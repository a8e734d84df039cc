/*
 * Drives a rogue skill that starts an animation and sound, then relies on animation events to dash
 * the owner backward and forward and to spawn blade projectiles. prepareSkillForActivation stores
 * the damage in atkDamage, which Update deals to enemies hit by live projectiles. The dagger-throw
 * events add spawned blades to activeProjectiles. Each frame, Update checks every entry against
 * every enemy using the object's ProjectileShooter component, and drops entries whose objects have
 * been destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using CryingOnion.UtilityBox;

public class RogueAssassinSkill1 : PlayerSkill{

    [Tooltip("Will be instantiated on the ground")]
    public GameObject rotatingBladeVFX;
    [Tooltip("Will be instantiated on the ground")]
    public GameObject rotatingBigBladeVFX;

    public GameObject atkChargeUpVFX;

    /// <summary>
    /// Holds 0 until prepareSkillForActivation runs, and Update uses this stored value rather than
    /// reading damage each frame.
    /// </summary>
    private int atkDamage;

    protected override void Awake () {
        base.Awake();
    }

    /*Upgradeable skills use the following method to gather information about the skill level, 
    damage, special values, etc*/
    public override void prepareSkillForActivation () {
        base.prepareSkillForActivation();

        // Read after base.prepareSkillForActivation, so any value the base sets during preparation
        // is the one captured.
        atkDamage = (int)damage;
    }

    public override void activateSkill () {
        base.activateSkill();

        skillOwnerPlayer.animController.SetTrigger("TriggerSkill1");

		AudioController.Play("RA_Skill_1");
    }

    public override void finishSkillActivation () {
        base.finishSkillActivation();
    }
        
    /*########## Functions called by the Skill animation events ##########*/

    public void Skill1_BackflipDash () {
        Vector3 oLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();

        // Adding 180 degrees reverses the facing yaw, so the dash goes behind the character: at
        // yaw 0, radAngle is π, Sin gives 0 and Cos gives -1, moving 0.7 along -z.
        float radAngle = (transform.rotation.eulerAngles.y + 180) * Mathf.Deg2Rad;
        float dis = 0.7f;
        float t = 0.45f;

        // Only x and z change; the body-center height is kept for the whole move.
        Vector3 newLoc = new Vector3(oLoc.x + Mathf.Sin(radAngle)*dis,oLoc.y,oLoc.z + Mathf.Cos(radAngle)*dis);

        StartCoroutine(Extensions.MoveCharacterOverTime(skillOwnerPlayer.physicsCharacterController,oLoc,newLoc,t));
    }

    public void Skill1_BackflipDash2 () {
        Vector3 oLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();

        // Same as the backward dash but with no 180-degree offset, so it moves 0.5 forward over
        // 0.6 seconds.
        float radAngle = (transform.rotation.eulerAngles.y) * Mathf.Deg2Rad;
        float dis = 0.5f;
        float t = 0.6f;

        Vector3 newLoc = new Vector3(oLoc.x + Mathf.Sin(radAngle)*dis,oLoc.y,oLoc.z + Mathf.Cos(radAngle)*dis);

        StartCoroutine(Extensions.MoveCharacterOverTime(skillOwnerPlayer.physicsCharacterController,oLoc,newLoc,t));
    }

    /// <summary>
    /// Shared by both throw events and Update; destroyed objects stay in the list until Update
    /// finds them null and removes them.
    /// </summary>
    private List<GameObject> activeProjectiles = new List<GameObject>();

    public  void Skill1_ActivateDaggerThrowVFX () {
        float sDis = 0.8f;

        float angleClippedOnTheSide = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

        for (int i = 0; i < 2; i++) {
            GameObject atkChargeUpVFXObj = Instantiate(atkChargeUpVFX);

            // i = 0 uses -30 degrees and i = 1 uses +30, one effect per side at 0.8 from the body
            // center. At yaw 0 that is x = ±0.4 and z ≈ 0.69.
            float angle2 = -30;
            if (i==1) angle2 = 30;

            angle2 *= Mathf.Deg2Rad;

            Vector3 loc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
            // The y set here is replaced on the next line by ground height plus 2.2.
            Vector3 loc2 = new Vector3(loc.x + Mathf.Sin(angleClippedOnTheSide + angle2)*sDis,1f,loc.z + Mathf.Cos(angleClippedOnTheSide + angle2)*sDis);

            loc2.y = gameScene.getGroundHeightFromLocation(loc2) + 2.2f;

            atkChargeUpVFXObj.transform.localPosition = loc2;
        }

        //Call the activation of the blades after 0.16f
        StartCoroutine(Extensions.DelayWithDurationAndCallback(0.16f, () => { 
            // Runs 0.16 s later and reads the owner's position again, so blades spawn around where
            // the character is then, while the yaw is still the one captured when the event fired.
            Vector3 loc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
            for (int i = 0; i < 2; i++) {
                float angle2 = -30;
                if (i==1) angle2 = 30;

                angle2 *= Mathf.Deg2Rad;

                Vector3 loc2 = new Vector3(loc.x + Mathf.Sin(angleClippedOnTheSide + angle2)*sDis,1f,loc.z + Mathf.Cos(angleClippedOnTheSide + angle2)*sDis);
                loc2.y = gameScene.getGroundHeightFromLocation(loc2) + 1.75f;
                GameObject rotatingBladeVFXObj = Instantiate(rotatingBladeVFX);
                rotatingBladeVFXObj.transform.position = loc2;

                // Yaw takes only a fifth of the ±30-degree offset, pointing each blade ±6 degrees
                // from facing, while angleTilt gets the full ±30.
                rotatingBladeVFXObj.transform.rotation = Quaternion.Euler(new Vector3(0f,(angleClippedOnTheSide + angle2/5) * Mathf.Rad2Deg,0f));
                rotatingBladeVFXObj.GetComponent<ProjectileShooter>().angleTilt = (i==0)? -30f : 30f;

                activeProjectiles.Add(rotatingBladeVFXObj);
            }
        }));
    
    }

    public  void Skill1_ActivateBigDaggerThrowVFX () {
        float bShortDis = 0.2f;

        float angleClippedOnTheSide = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

        Vector3 loc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
        // A single big blade is placed 0.2 ahead along the facing yaw and 1.5 above ground.
        Vector3 loc2 = new Vector3(loc.x + Mathf.Sin(angleClippedOnTheSide)*bShortDis,1f,loc.z + Mathf.Cos(angleClippedOnTheSide)*bShortDis);
        loc2.y = gameScene.getGroundHeightFromLocation(loc2) + 1.5f;

        GameObject rotatingBigBladeVFXObj = Instantiate(rotatingBigBladeVFX);
        rotatingBigBladeVFXObj.transform.position = loc2;

        rotatingBigBladeVFXObj.transform.rotation = Quaternion.Euler(new Vector3(0f,angleClippedOnTheSide * Mathf.Rad2Deg,0f));

        activeProjectiles.Add(rotatingBigBladeVFXObj);

    }

    protected override void Update () {
        // Iterating a copy lets destroyed entries be removed inside the loop without invalidating
        // the enumeration.
        foreach (GameObject proj in activeProjectiles.ToArray()) {
            // Unity's overloaded null check is true for destroyed objects, so projectiles that
            // destroyed themselves land in the else branch.
            if (proj != null) {
                ProjectileShooter pShoot = proj.GetComponent<ProjectileShooter>();

                // enemyTeam is also copied, so changes to it during damage handling don't break
                // this loop.
                foreach (Monster enemy in gameScene.enemyTeam.ToArray()) {
                    if (pShoot.checkIfCollidedWithGamePlayer(enemy)) {
                        // Only a hit the enemy accepts is recorded on the projectile and knocks
                        // back; the impact effect and camera shake below run on every reported
                        // collision.
                        bool sufferedDamage = enemy.sufferDamageFromGamePlayer(skillOwnerPlayer, atkDamage);
                        if (sufferedDamage) {
                            pShoot.addGamePlayerHitByProjectile(enemy);
                            enemy.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault,0.5f);
                        }
                        pShoot.activateProjectileImpactOnGamePlayer(enemy);

                        //Camera shake from hit
                        gameScene.playerCamera.activateAttackHitShake ();
                    }
                }
            }else {
                activeProjectiles.Remove(proj);
            }
        }

        // The base update runs after the hit checks each frame.
        base.Update();
    }
}
