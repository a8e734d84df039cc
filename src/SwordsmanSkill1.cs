/*
 * Runs the Blade Dash active skill for the Blade Master class. Awake loads active skill 1 from the
 * class's character information, and Start retries if that found nothing. The public Skill1_
 * methods split the move into stages: ThrowSword saves the weapon's local pose and sends it flying
 * free of the character, and GrabSword reattaches it with that saved pose, so it must follow
 * ThrowSword. The spin methods spawn effects and deal area damage. Update checks for weapon hits
 * while the weapon is airborne and keeps the spin effect at ground level under the player.
 */
using UnityEngine;
using System;

using SmoothMoves;

public class SwordsmanSkill1 : PlayerSkill
{
    /// <summary>
    /// True for the 0.16 s weapon flight; while it is set, Update damages enemies near the weapon.
    /// </summary>
    private bool weaponIsInAir;
		
    public GameObject verticlePortal;
    public GameObject groundPortal;
    public GameObject swordTrailPrefab;
    public GameObject spinAtkVFXPrefab;
    public GameObject hitVFX;

    private GameObject activeSpinAtkVFX;
    private GameObject activeWeaponTrailVFX;

    /// <summary>
    /// Local pose saved by Skill1_ThrowSword and restored by Skill1_GrabSword.
    /// </summary>
    private Vector3 origSwordPos;
    private Vector3 origSwordRot;

    protected override void Awake ()
    {
        base.Awake ();

        CharacterInformation pClass = GameAccountManager.GetCharacterInformationForCharacter (GamePlayerClassType.kPlayerClassBladeMaster);

        if (pClass != null) {
            skillInfo = pClass.getPlayerActiveSkillNumber(1);
        }
    }

    protected override void Start ()
    {

        if (skillInfo == null) {

            CharacterInformation pClass = GameAccountManager.GetCharacterInformationForCharacter (GamePlayerClassType.kPlayerClassBladeMaster);

            if (pClass != null) {
                skillInfo = pClass.getPlayerActiveSkillNumber(1);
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

        skillOwnerPlayer.animController.SetTrigger ("TriggerSkill1");
        // Monster collisions stay off until finishSkillActivation turns them back on.
        skillOwnerPlayer.enablePhysicsCollisionsWithMonsters (false);

        AudioController.Play ("BM_Skill_1");
    }

    public override void finishSkillActivation ()
    {
        base.finishSkillActivation ();

        skillOwnerPlayer.enablePhysicsCollisionsWithMonsters (true);
    }

    public void Skill1_CheckIfSpinAtkHitEnemy()
    {

        // The spin deals 1.5 times the skill damage, truncated, e.g. 33 becomes 49.
        int dmg =(int)((float)damage * 1.5f);

        // Loops over a copy of enemyTeam, so the loop is unaffected if the collection changes
        // while damage is dealt.
        foreach (Monster enemy in gameScene.enemyTeam.ToArray()) {
            // Unlike the throw, the spin does not use enemiesHitArray, so each call can hit the
            // same enemy again if it is within 3.5 units on the XZ plane.
            if (Extensions.ReturnXZLengthFromVectors (skillOwnerPlayer.getLocationFromPhysicsBodyCenter (), enemy.getLocationFromPhysicsBodyCenter ()) < 3.5f && enemy.isImmuneToDamage == false) {

                gameScene.playerCamera.activateAttackHitShake ();

                bool monDamaged = enemy.sufferDamageFromGamePlayer (skillOwnerPlayer, dmg);

                // Knockback applies only when sufferDamageFromGamePlayer reports that the monster
                // was damaged.
                if (monDamaged) {
                    enemy.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0);
                }

                GameObject newHitVFX = (GameObject)Instantiate (hitVFX);
                newHitVFX.transform.position = enemy.getLocationFromPhysicsBodyCenter ();


            }
        }

    }

    public void Skill1_ActivateSpinAtkVFX()
    {

        GameObject groundPtl = (GameObject)Instantiate (groundPortal);
        Vector3 vfxLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter ();
        // Places both effects 0.1 above the ground under the player.
        vfxLoc.y = gameScene.getGroundHeightFromXZLoc (vfxLoc.x, vfxLoc.z) + 0.1f;

        groundPtl.transform.position = vfxLoc;

        activeSpinAtkVFX = (GameObject)Instantiate (spinAtkVFXPrefab);
        activeSpinAtkVFX.transform.rotation = skillOwnerPlayer.transform.rotation;
        activeSpinAtkVFX.transform.position = vfxLoc;

        // Returns the camera to the player after Skill1_ThrowSword pointed it at the weapon.
        gameScene.playerCamera.targetObject = skillOwnerPlayer.gameObject;
    }


    public void Skill1_ThrowSword()
    {

        float flyingDuration = 0.16f;

        weaponIsInAir = true;

        origSwordPos = skillOwnerPlayer.activeWeapon.localPosition;
        origSwordRot = skillOwnerPlayer.activeWeapon.localRotation.eulerAngles;

        float flightRange = 4;

        // Turns degrees to radians with Mathf.Deg2Rad, which is π/180. The result is a 4-unit
        // vector along the player's facing on the XZ plane.
        Vector3 flightVector = new Vector3 (Mathf.Sin (skillOwnerPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad) * flightRange, 0, Mathf.Cos (skillOwnerPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad) * flightRange);

        // Starts the weapon moving toward flightVector over the flight duration; a second
        // coroutine clears weaponIsInAir when that time ends.
        StartCoroutine (Extensions.MoveTransformToLocWithDur (skillOwnerPlayer.activeWeapon, flightVector, flyingDuration));

        StartCoroutine (Extensions.DelayWithDurationAndCallback (flyingDuration, delegate {
            weaponIsInAir = false;
        }));

        GameObject vPortal = (GameObject)Instantiate (verticlePortal);
        vPortal.transform.position = skillOwnerPlayer.getLocationFromPhysicsBodyCenter ();
        vPortal.transform.rotation = Quaternion.Euler (skillOwnerPlayer.transform.rotation.eulerAngles);

        // Aims the weapon at the point 4 units ahead of the player, then sets its local Z angle to
        // 50 degrees.
        skillOwnerPlayer.activeWeapon.LookAt (flightVector + skillOwnerPlayer.transform.position);

        skillOwnerPlayer.activeWeapon.localRotation = Quaternion.Euler (skillOwnerPlayer.activeWeapon.localRotation.eulerAngles.x, skillOwnerPlayer.activeWeapon.localRotation.eulerAngles.y, 50);


        // Unparents the weapon while keeping its world pose, so it moves free of the character's
        // animation.
        skillOwnerPlayer.activeWeapon.SetParent (null, true);
        activeWeaponTrailVFX = (GameObject)Instantiate (swordTrailPrefab);
        activeWeaponTrailVFX.transform.SetParent (skillOwnerPlayer.activeWeapon, false);
        activeWeaponTrailVFX.transform.localPosition = Vector3.zero;
        activeWeaponTrailVFX.transform.localScale = new Vector3 (0, 0, 0);

        gameScene.playerCamera.targetObject = skillOwnerPlayer.activeWeapon.gameObject;
    }

    public void Skill1_GrabSword()
    {
        // Reparents with the world pose kept, then overwrites the local pose with the values saved
        // when the throw began.
        skillOwnerPlayer.activeWeapon.SetParent (skillOwnerPlayer.weaponPlaceHolder, true);
        skillOwnerPlayer.activeWeapon.localPosition = origSwordPos;
        skillOwnerPlayer.activeWeapon.localRotation = Quaternion.Euler (origSwordRot);
        skillOwnerPlayer.unsheathWeapon ();

    }

    protected override void Update ()
    {

        if (weaponIsInAir) {

            Transform weaponT = skillOwnerPlayer.activeWeapon;

            foreach (Monster enemy in gameScene.enemyTeam.ToArray()) {

                // Each enemy's ID is recorded on its first hit, so the flying weapon hits a given
                // enemy at most once while that ID stays in enemiesHitArray.
                bool monAlreadyHit = enemiesHitArray.Contains (enemy.uniqueID);

                if (monAlreadyHit == false) {

                    // A hit needs the weapon within 2 units on the XZ plane and a monster that is
                    // not immune to damage.
                    if (Extensions.ReturnXZLengthFromVectors (weaponT.position, enemy.getLocationFromPhysicsBodyCenter ()) < 2f && enemy.isImmuneToDamage == false) {

                        enemiesHitArray.Add (enemy.uniqueID);

                        gameScene.playerCamera.activateAttackHitShake ();

                        bool monDamaged = enemy.sufferDamageFromGamePlayer (skillOwnerPlayer, damage);

                        if (monDamaged) {
                            enemy.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0);
                        }

                        GameObject newHitVFX = (GameObject)Instantiate (hitVFX);
                        newHitVFX.transform.position = enemy.getLocationFromPhysicsBodyCenter ();

                    }

                }

            }

        }

        if (activeSpinAtkVFX != null) {
            Vector3 vfxLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter ();
            // Keeps the spin effect at ground height under the player each frame, without the 0.1
            // offset used at the first placement.
            vfxLoc.y = gameScene.getGroundHeightFromXZLoc (vfxLoc.x, vfxLoc.z);
            activeSpinAtkVFX.transform.position = vfxLoc;
        }

        // Runs the base update after this skill's own per-frame work.
        base.Update ();
    }
}
