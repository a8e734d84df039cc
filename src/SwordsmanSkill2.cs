/*
 * Runs the Spinning Blade active skill for the Blade Master class. activateSkill turns off root
 * motion, starts the spin animation and effects, and enables area damage after 0.21 s. Update then
 * hits nearby enemies every 0.25 s, loops the sound, and drives the character from the joystick
 * while the spin lasts. The public Skill2_ methods switch stages: joystick turning on or off, root
 * motion back on, and a final spin effect that stops damage 0.2 s later. finishSkillActivation
 * clears the movement, damage and audio flags.
 */
using UnityEngine;
using System.Collections.Generic;

using SmoothMoves;

public class SwordsmanSkill2 : PlayerSkill
{

    public GameObject spinTrailVFX;
    private GameObject activeSpinTrailVFX;

    public GameObject finalSpinAtkVFXPrefab;
    private GameObject activeFinalSpinAtkVFX;

    public GameObject spinAuraVFXPrefab;
    private GameObject activeSpinAuraVFX;

    public GameObject hitVFX;

    /// <summary>
    /// Flags read each frame by Update; activateSkill, finishSkillActivation and the Skill2_
    /// methods toggle them.
    /// </summary>
    private bool moveWhileSpinning;
    private bool rotateWhileSpinning;
    private bool allowDamage;
    private bool playAudioLoop;

    private float checkDmgTimer;
    private float checkDmgInterval = 0.25f;

    protected override void Awake ()
    {
        base.Awake ();
		
        CharacterInformation pClass = GameAccountManager.GetCharacterInformationForCharacter (GamePlayerClassType.kPlayerClassBladeMaster);

        if (pClass != null) {
            skillInfo = pClass.getPlayerActiveSkillNumber(2);
        }
    }


    protected override void Start ()
    {
        if (skillInfo == null) {
			
            CharacterInformation pClass = GameAccountManager.GetCharacterInformationForCharacter (GamePlayerClassType.kPlayerClassBladeMaster);

            if (pClass != null) {
                skillInfo = pClass.getPlayerActiveSkillNumber(2);
            }


        }
    }

    public override void prepareSkillForActivation ()
    {
        base.prepareSkillForActivation ();


    }

    public override void activateSkill ()
    {
        base.activateSkill ();

        // Root motion is off so that Update alone moves the character while it spins.
        skillOwnerPlayer.animController.applyRootMotion = false;
        moveWhileSpinning = true;
        rotateWhileSpinning = false;

        skillOwnerPlayer.animController.SetTrigger ("TriggerSkill2");
        skillOwnerPlayer.unsheathWeapon ();

        activeSpinTrailVFX = (GameObject)Instantiate (spinTrailVFX);
        activeSpinTrailVFX.transform.SetParent (skillOwnerPlayer.transform, false);

        activeSpinAuraVFX = (GameObject)Instantiate (spinAuraVFXPrefab);

        // A zero timer makes the first damage check run on the first frame that damage is allowed.
        checkDmgTimer = 0;

        StartCoroutine (Extensions.DelayWithDurationAndCallback (0.21f, delegate {
            allowDamage = true;
        }));

        playAudioLoop = true;

    }

    public override void finishSkillActivation ()
    {
        base.finishSkillActivation ();

        skillOwnerPlayer.animController.applyRootMotion = true;
        moveWhileSpinning = false;
        allowDamage = false;
        playAudioLoop = false;
    }

    public void Skill2_CheckIfSpinAtkHitEnemy()
    {
        foreach (Monster enemy in gameScene.enemyTeam.ToArray()) {
            // Each check hits every non-immune enemy within 2.5 units on the XZ plane;
            // enemiesHitArray is not consulted, so an enemy in range is hit at every check.
            if (Extensions.ReturnXZLengthFromVectors (skillOwnerPlayer.getLocationFromPhysicsBodyCenter (), enemy.getLocationFromPhysicsBodyCenter ()) < 2.5f && enemy.isImmuneToDamage == false) {

                gameScene.playerCamera.activateAttackHitShake ();

                bool monDamaged = enemy.sufferDamageFromGamePlayer (skillOwnerPlayer, damage);

                if (monDamaged) {
                    enemy.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.1f);
                }

                GameObject newHitVFX = (GameObject)Instantiate (hitVFX);
                newHitVFX.transform.position = enemy.getLocationFromPhysicsBodyCenter ();

            }
        }
    }

    private void removeMonsterFromArrayAfterDuration(string monID , float dur)
    {
        StartCoroutine (Extensions.DelayWithDurationAndCallback (dur, delegate {
            enemiesHitArray.Remove(monID);
        }));
    }

    public void Skill2_ActivateFinalSpinVFX()
    {
        Vector3 vfxLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter ();
        vfxLoc.y = gameScene.getGroundHeightFromXZLoc (vfxLoc.x, vfxLoc.z) + 0.1f;

        activeFinalSpinAtkVFX = (GameObject)Instantiate (finalSpinAtkVFXPrefab);
        activeFinalSpinAtkVFX.transform.rotation = skillOwnerPlayer.transform.rotation;
        activeFinalSpinAtkVFX.transform.position = vfxLoc;

        // Damage continues for 0.2 s after the final spin effect appears.
        StartCoroutine (Extensions.DelayWithDurationAndCallback (0.2f, delegate {
            allowDamage = false;
        }));

        playAudioLoop = false;
    }

    public void Skill2_StopSpinTrail()
    {
        rotateWhileSpinning = false;
    }

    public void Skill2_ReApplyCharacterRootMotion()
    {
        moveWhileSpinning = false;
        skillOwnerPlayer.animController.applyRootMotion = true;
    }

    public void Skill2_ActivateCharacterRotationFromJoystick()
    {
        rotateWhileSpinning = true;
    }

    protected override void Update ()
    {

        // While the player is not allowed to play, this skips all skill work and also base.Update.
        if (!skillOwnerPlayer.isAllowedToPlay ()) {
            return;
        }

        if (playAudioLoop) {

            // Play is called every frame while the loop flag is set.
            AudioController.Play ("BM_Skill_2");
        }


        if (allowDamage) {

            checkDmgTimer -= Time.deltaTime;


            if (checkDmgTimer <= 0) {
                Skill2_CheckIfSpinAtkHitEnemy ();

                checkDmgTimer = checkDmgInterval;
            }

        }

        Vector3 move = new Vector3 (CnControls.CnInputManager.GetAxis ("Horizontal"), 0, CnControls.CnInputManager.GetAxis ("Vertical"));

        if (moveWhileSpinning) {
		 
            // With joystick input the character moves along it at movementSpeed / 1.5, e.g. 6
            // gives 4 units per second; without input it moves forward along its facing at half
            // speed, e.g. 3.
            if (move.x != 0 || move.z != 0) {
                float moveSpd = skillOwnerPlayer.movementSpeed / 1.5f;
                move = move.normalized * Time.deltaTime * moveSpd;
                skillOwnerPlayer.physicsCharacterController.Move (move);
            }else{
                float angle = skillOwnerPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
                float moveSpd = skillOwnerPlayer.movementSpeed / 2f;

                move = new Vector3 (Mathf.Sin(angle),0, Mathf.Cos(angle)) * Time.deltaTime * moveSpd;
             
                skillOwnerPlayer.physicsCharacterController.Move (move);
            }

        }


        if (rotateWhileSpinning) {

            // If moveWhileSpinning already rescaled move, its direction is unchanged; without
            // input it points along the current facing, so the turn target is the present heading.
            if (move.x != 0 || move.z != 0) {


                float rotateSpeed = 0.08f;


                // 57.29578 converts radians to degrees; adding 360 and wrapping maps atan2's range
                // onto (0, 360], e.g. input (-1, 0) gives -90 and then 270. Straight-ahead input
                // gives 360, the same heading as 0.
                float desiredAngle = (57.29578f * Mathf.Atan2 (move.x, move.z)) + 360;

                if (desiredAngle > 360) {
                    desiredAngle -= 360;
                }
               
                // Builds a rotation about Y by desiredAngle from the sine and cosine of the half
                // angle.
                float quatY = Mathf.Sin (Mathf.Deg2Rad * (desiredAngle / 2));
                float quatW = Mathf.Cos (Mathf.Deg2Rad * (desiredAngle / 2));

                Quaternion startingRot = skillOwnerPlayer.transform.rotation;
                Quaternion endingRot = new Quaternion (0, quatY, 0, quatW);

                // Each frame moves 8% of the remaining way toward the target heading.
                skillOwnerPlayer.transform.rotation = Quaternion.Slerp (startingRot, endingRot, rotateSpeed);

            }

        }

        Vector3 vfxLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter ();

        vfxLoc.y = gameScene.getGroundHeightFromXZLoc (vfxLoc.x, vfxLoc.z);

        if (activeFinalSpinAtkVFX != null) {
            activeFinalSpinAtkVFX.transform.position = vfxLoc;
        }

        if (activeSpinAuraVFX != null) {
            activeSpinAuraVFX.transform.position = vfxLoc;
        }


        base.Update ();

    }
}
