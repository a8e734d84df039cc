/*
 * Drives a rogue spinning skill. activateSkill starts the animation, opens a rapid-mash GUI and
 * resets damageInterval, and animation events create and remove a blade tornado object. While the
 * skill is active, Update shortens damageInterval and hits enemies near the tornado. It also pulls
 * enemies in a ring toward the owner every pullInterval, and moves and turns the owner from
 * joystick input. It keeps the tornado at the owner's ground position and maps the mash GUI's
 * filled bars to a 0–3 level. That level sets knockback strength and an animator integer. The
 * inherited enemiesHitArray is a per-enemy cooldown: a hit enemy is listed and removed again
 * damageInterval seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using CryingOnion.UtilityBox;

public class RogueAssassinSkill4 : PlayerSkill {
    public GameObject bladeTornadoVFX;
    private GameObject activeBladeTornadoVFX;

    public GameObject skillStartCamTimeFX;

    public GameObject hitVFX;

    private bool moveWhileSpinning;
    private bool rotateWhileSpinning;

    /// <summary>
    /// Value damageInterval is reset to on every activation.
    /// </summary>
    private float startingDamageInterval = 0.25f;
    /// <summary>
    /// Seconds an enemy stays in enemiesHitArray after a hit. Update lowers it by 0.04 per second
    /// while above 0.12, so from 0.25 it reaches 0.12 after about 3.25 s.
    /// </summary>
    public float damageInterval;
    private float pullInterval = 0.25f;

    /// <summary>
    /// Recomputed near the end of each active Update, after checkIfAtkHitEnemy runs, so hits use
    /// the previous frame's level.
    /// </summary>
    private int bars;

    protected override void Awake () {
        base.Awake();
    }

    protected override void Start () {
        base.Start();
    }

    public override void activateSkill () {
        base.activateSkill();

        skillOwnerPlayer.animController.SetTrigger("TriggerSkill4");

        gameScene.inGameLayer.activateRapidMashGUI(skillInfo,2f);

        // Resets the animator's bar level before Update sets it from the GUI.
        skillOwnerPlayer.animController.SetInteger("Skill4FillBars",0);

        Instantiate(skillStartCamTimeFX);

        damageInterval = startingDamageInterval;

        AudioController.Play("RA_Skill_4_Start");
    }

    public override void finishSkillActivation () {
        base.finishSkillActivation();

        // Removes the tornado if the animation events did not already finish it.
        if (activeBladeTornadoVFX != null) {
            Skill4_FinishTornado();
        }
    }

     /*########## Functions called by the Skill animation events ##########*/

    public void Skill4_ActivateTornado () {
        moveWhileSpinning = true;
        rotateWhileSpinning = true;
        // Update moves this object to the owner's ground position on each frame while the skill is
        // active.
        activeBladeTornadoVFX = Instantiate(bladeTornadoVFX);

        AudioController.Play("RA_Skill_4_Tornado");
    }

    public void Skill4_FinishTornado () {
        if (activeBladeTornadoVFX != null) {
            Destroy(activeBladeTornadoVFX);
            activeBladeTornadoVFX = null;
        }
        moveWhileSpinning = false;
        rotateWhileSpinning = false;

        AudioController.Stop("RA_Skill_4_Tornado");
    }

    /// <summary>
    /// Assumes activeBladeTornadoVFX is not null; Update only calls this when it exists.
    /// </summary>
    public void checkIfAtkHitEnemy () {
        int atkDmg = damage;
        
        foreach (Monster enemy in gameScene.enemyTeam.ToArray()) {
            // Enemies still listed from a recent hit are skipped; this list is what limits the hit
            // rate.
            bool alreadyHit = enemiesHitArray.Contains(enemy.uniqueID);
            if (!alreadyHit  && Extensions.ReturnXZLengthFromVectors(activeBladeTornadoVFX.transform.position, enemy.getLocationFromPhysicsBodyCenter()) < 2.5f 
                && !enemy.isImmuneToDamage) {
                // Listed before damage is attempted, so an enemy that rejects the hit still waits
                // out the cooldown.
                enemiesHitArray.Add(enemy.uniqueID);
                bool sufferedDamage = enemy.sufferDamageFromGamePlayer(skillOwnerPlayer, atkDmg);
                if (sufferedDamage) {
                    // Knockback grows with mash level: 3 gives an unblockable fall, 2 a strong
                    // knockback, and 0 or 1 the default.
                    if (bars == 3) {
                        enemy.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall,0.25f);
                    }else if (bars == 2) {
                        enemy.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeStrong,0.15f);
                    }else {
                        enemy.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault,0.1f);
                    }
                }

                //Shooting Hit VFX
                 GameObject hitVFXObj = Instantiate(hitVFX);
                hitVFXObj.transform.position = enemy.getLocationFromPhysicsBodyCenter();

                //Camera shake from hit
                gameScene.playerCamera.activateAttackHitShake ();

                // Uses damageInterval as it is at hit time; later decreases don't shorten removals
                // already scheduled.
                removeMonsterFromArrayAfterDuration(enemy.uniqueID,damageInterval);
            }
        } 
    }

    private void removeMonsterFromArrayAfterDuration (string monID,float dur) {
        StartCoroutine(Extensions.DelayWithDurationAndCallback(dur,() => {
            enemiesHitArray.Remove(monID);
        }));
    }

    private float pullTimer;

    /// <summary>
    /// Moves each non-immune enemy 2 to 5 XZ units from the owner 0.5 units toward the owner over
    /// 0.25 s. The direction includes the height difference before normalizing, so part of the 0.5
    /// can be vertical.
    /// </summary>
    private void pullEnemies () {
        Vector3 oLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();

        float distance = 0.5f;
        float dur = 0.25f;

        foreach (Monster enemy in gameScene.enemyTeam) {
            float enemyDis = Extensions.ReturnXZLengthFromVectors(oLoc, enemy.getLocationFromPhysicsBodyCenter());
            if (enemyDis < 5f && enemyDis > 2f && !enemy.isImmuneToDamage) {
                Vector3 enemyLoc = enemy.getLocationFromPhysicsBodyCenter();

                Vector3 dir = oLoc - enemyLoc;
                dir = dir.normalized * distance;

                StartCoroutine(Extensions.MoveCharacterOverTime(enemy.physicsCharacterController,enemyLoc,enemyLoc + dir,dur));
            }
        }
    }

    protected override void Update () {
        // Returns before base.Update too, so nothing in either runs while the owner isn't allowed
        // to play.
        if (!skillOwnerPlayer.isAllowedToPlay ()) {
            return;
        }

        if (skillIsActive) {
            if (damageInterval > 0.12f) {
                damageInterval -= Time.deltaTime * 0.04f;
            }

            if (activeBladeTornadoVFX != null) {
                checkIfAtkHitEnemy ();

                //Pulling timer
                pullTimer += Time.deltaTime;
                // Frame time accumulates only while the tornado exists; every 0.25 s the timer
                // resets and enemies are pulled.
                if (pullTimer >= pullInterval) {
                    pullTimer = 0f;

                    //Pulling enemies in radar
                    pullEnemies ();
                }
            }

            Vector3 input = new Vector3(CnInputManager.GetAxis("Horizontal"), 0, CnInputManager.GetAxis("Vertical"));
            //Moving and rotating while spinning
            if (moveWhileSpinning) {
                // With input, the owner moves in the input direction at half movementSpeed.
                // Without input, the owner drifts forward along its facing at a third of
                // movementSpeed.
                if (input.x != 0 || input.z != 0){
                    float speed = skillOwnerPlayer.movementSpeed/2;
                    input = input.normalized * Time.deltaTime * speed;

                    skillOwnerPlayer.physicsCharacterController.Move(input);
                }else {
                    float angle = skillOwnerPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

                    float speed = skillOwnerPlayer.movementSpeed/3;

                    input = new Vector3(Mathf.Sin(angle),0f,Mathf.Cos(angle)) * Time.deltaTime * speed;

                    skillOwnerPlayer.physicsCharacterController.Move(input);
                }
            }

            if (rotateWhileSpinning) {
                // Since && binds tighter than ||, this holds whenever either axis is nonzero; when
                // x is 0 every paired-sign term is satisfied.
                if (input.x != 0 || input.z != 0  && !(input.x > 0 && input.z > 0) 
                && !(input.x < 0 && input.z < 0) && !(input.x > 0 && input.z < 0) && !(input.x < 0 && input.z > 0)) {
                    float slerpRate = 0.08f;

                    // Atan2(x, z) is unaffected by the scaling applied above. Adding 360 and
                    // subtracting it above 360 maps the yaw into (0, 360]: x = -1, z = 0 gives -90
                    // then 270.
                    float degrees = Mathf.Rad2Deg * Mathf.Atan2(input.x, input.z) + 360f;
                
                    if (degrees > 360) 
                        degrees -= 360;

                    // A rotation by θ about y is the quaternion (0, sin θ/2, 0, cos θ/2), built
                    // here directly.
                    float sinValue = Mathf.Sin(Mathf.Deg2Rad*(degrees/2));
                    float cosValue = Mathf.Cos(Mathf.Deg2Rad*(degrees/2));
                    Quaternion rotationFrom = skillOwnerPlayer.transform.rotation;
                    Quaternion rotationTo = new Quaternion(0f,sinValue,0f,cosValue);
                    // Moves 8% of the way toward the target each frame, so turn speed depends on
                    // frame rate.
                    skillOwnerPlayer.transform.rotation = Quaternion.Slerp(rotationFrom, rotationTo, slerpRate);
                }
            }

            Vector3 tornadoLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();

            // The tornado is placed at ground height under the owner rather than at body-center
            // height.
            tornadoLoc.y = gameScene.getGroundHeightFromXZLoc(tornadoLoc.x,tornadoLoc.z);

            //Tornado follows the skillOwnerPlayer on the ground
            if (activeBladeTornadoVFX != null) {
                activeBladeTornadoVFX.transform.position = tornadoLoc;
            }

            // Later checks override earlier ones: barsFilled above 0 gives 1, above 2 gives 2,
            // above 5 gives 3. For example, 4 filled bars gives level 2.
            bars = 0;
            if (gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 0) {
                bars = 1;
            }
            if (gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 2) {
                bars = 2;
            }
            if (gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 5) {
                bars = 3;
            }
            skillOwnerPlayer.animController.SetInteger("Skill4FillBars",bars);
        }

        base.Update();
    }
}
