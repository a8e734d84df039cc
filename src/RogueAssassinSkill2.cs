/*
 * Drives a rogue skill whose animation event spawns seven blade projectiles in a ring around the
 * owner. Each frame it deals the skill's damage to enemies those blades collide with.
 * activateSkill only starts the animation and sound; the ring appears when the animation calls
 * Skill2_ActivateRotatingBladesVFX.
 */
using System.Collections.Generic;
using UnityEngine;
using CryingOnion.UtilityBox;

public class RogueAssassinSkill2 : PlayerSkill{
    [Tooltip("Will be instantiated on the ground")]
    public GameObject rotatingBladeVFX;

    protected override void Awake () {
        base.Awake();
    }

    public override void activateSkill () {
        base.activateSkill();

        skillOwnerPlayer.animController.SetTrigger("TriggerSkill2");

        AudioController.Play("RA_Skill_2");
    }


    /*########## Functions called by the Skill animation events ##########*/
    
    private List<GameObject> activeProjectiles = new List<GameObject>();

    public  void Skill2_ActivateRotatingBladesVFX () {
        float dis = 2f;

        float radAngle = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

        // The ring size is fixed at seven here, not taken from skill level.
        int numBlades = 7;

        Vector3 loc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
        
        for (int j = 0; j < numBlades; j++) {
            // 360/numBlades is integer division: 360/7 = 51, so the angle grows by 52 before each
            // blade, including the first.
            radAngle += (360/numBlades)+1;

            Vector3 loc2 = new Vector3(loc.x + Mathf.Sin(radAngle)*dis,1f,loc.z + Mathf.Cos(radAngle)*dis);
            // Each blade sits 2 units out from the body center, 1.1 above the ground at that
            // point, and is turned to the same angle used to place it.
            loc2.y = gameScene.getGroundHeightFromLocation(loc2) + 1.1f;
            GameObject rotatingBladeVFXObj = Instantiate(rotatingBladeVFX);
            rotatingBladeVFXObj.transform.position = loc2;

            rotatingBladeVFXObj.transform.rotation = Quaternion.Euler(new Vector3(0f,radAngle * Mathf.Rad2Deg,0f));

            activeProjectiles.Add(rotatingBladeVFXObj);
        }
    }

    protected override void Update () {
        // Works on copies of both lists so destroyed blades can be removed mid-loop; unlike the
        // first rogue skill it passes damage directly, with a 0.3 knockback.
        foreach (GameObject proj in activeProjectiles.ToArray()) {
            if (proj != null) {
                ProjectileShooter pShoot = proj.GetComponent<ProjectileShooter>();

                foreach (Monster enemy in gameScene.enemyTeam.ToArray()) {
                    if (pShoot.checkIfCollidedWithGamePlayer(enemy)) {
                        bool sufferedDamage = enemy.sufferDamageFromGamePlayer(skillOwnerPlayer, damage);
                        if (sufferedDamage) {
                            pShoot.addGamePlayerHitByProjectile(enemy);
                            enemy.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault,0.3f);
                        }
                        pShoot.activateProjectileImpactOnGamePlayer(enemy);

                        //Camera shake from hit
                        gameScene.playerCamera.activateAttackHitShake ();
                    }
                }
            }else {
                // Destroyed blades compare equal to null in Unity and are dropped here.
                activeProjectiles.Remove(proj);
            }
        }

        base.Update();
    }
}
