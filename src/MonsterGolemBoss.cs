/*
 * Runs a golem boss with four attacks on top of MonsterBoss. On enable it sets speed, cooldown and
 * four attack entries, then puts one skin material on the body mesh. activateAttack plays audio
 * and shows warning markers, and the public VFX and rock methods spawn prefab variants indexed by
 * monsterVersion - 1, so monsterVersion must be at least 1 and within every array. The big rock is
 * held kinematic in the right hand, thrown with an impulse and checked for a hit each frame in
 * Update. Small rocks wait in activeRockProjectiles. Every hit goes through
 * attackDidHitTargetPlayer, which picks knockback, shake and VFX by attack number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterGolemBoss : MonsterBoss {

    public enum Preset {
        Random = 0,
        Dhaungahk = 1,
        Inferno = 2
    }
    /// <summary>
    /// Picks the display name and skin index in CheckForPreset.
    /// </summary>
    public Preset preset = Preset.Random;
    public List<Material> skins;
    /// <summary>
    /// When true, CheckForPreset picks a random skin. Every preset branch sets it to false, so the
    /// preset's index is used.
    /// </summary>
    protected bool randomizeSkinChoice = false;
    
    public GameObject bodymesh;
    public GameObject hitVFX;

    public Transform rightHandJnt;
    public Transform leftHandJnt;

    public GameObject atk1ChargeUpVFX;
    public GameObject[] rockSmashVFX;

    public GameObject[] bigThrowRock;
    public GameObject[] bigThrowRockBurst;
    /// <summary>
    /// The big rock currently held or in flight, or null. Update and activateRockBurst both test it
    /// for null before using it.
    /// </summary>
    GameObject activeBigThrowRock;

    public GameObject[] smallThrowRock;

    /// <summary>
    /// Stops one throw from damaging the target more than once. It is reset when a new rock is
    /// created.
    /// </summary>
    bool hitByRock = false;
    /// <summary>
    /// True from letGoOfThrowRock until the burst, so a rock still in the hand cannot register a
    /// hit in Update.
    /// </summary>
    bool rockIsInMotion = false;

    /// <summary>
    /// Small rocks that have been spawned but not yet resolved. The release step takes the last
    /// entry, and Update removes rocks that hit or were destroyed.
    /// </summary>
    List<GameObject> activeRockProjectiles = new List<GameObject>();

	// Use this for initialization
    protected override void Awake () {
        base.Awake();
    }

    /// <summary>
    /// Runs on every enable, so each enable sets the stats and calls createMonsterAttack four more
    /// times.
    /// </summary>
    void OnEnable() {
        CheckForPreset();
    }

    void CheckForPreset() {
        // Starts at 1, so the Random and default branches use skins[1]. For those presets, skins
        // needs at least two entries.
        int skinIndex = 1;
        switch (preset)
        {
            case Preset.Random:
                randomizeSkinChoice = false;
                movementSpeed = 2.75f;
                attackCooldownDuration = 3.0f;
                createMonsterAttack(55, 2.5f, 0.0f, 2.0f, 1);   // smash
                createMonsterAttack(70, 2.4f, 0.0f, 3.0f, 2);   // headbutt
                createMonsterAttack(80, 4.0f, 0.0f, 4.0f, 3);   // rock throw
                createMonsterAttack(40, 4.2f, 0.0f, 2.0f, 4);   // small rocks
                break;

            case Preset.Dhaungahk:
                playerName = "Dhaungahk";
                skinIndex = 0;
                randomizeSkinChoice = false;
                movementSpeed = 2.75f;
                attackCooldownDuration = 3.0f;
                createMonsterAttack(55, 2.5f, 0.0f, 2.0f, 1);   // smash
                createMonsterAttack(70, 2.4f, 0.0f, 3.0f, 2);   // headbutt
                createMonsterAttack(80, 4.0f, 0.0f, 4.0f, 3);   // rock throw
                createMonsterAttack(40, 4.2f, 0.0f, 2.0f, 4);   // small rocks
                break;

            case Preset.Inferno:
                playerName = "Inferno";
                skinIndex = 1;
                randomizeSkinChoice = false;
                movementSpeed = 2.75f;
                attackCooldownDuration = 3.0f;
                createMonsterAttack(55, 2.5f, 0.0f, 2.0f, 1);   // smash
                createMonsterAttack(70, 2.4f, 0.0f, 3.0f, 2);   // headbutt
                createMonsterAttack(80, 4.0f, 0.0f, 4.0f, 3);   // rock throw
                createMonsterAttack(40, 4.2f, 0.0f, 2.0f, 4);   // small rocks
                break;

            default:
                randomizeSkinChoice = false;
                movementSpeed = 2.75f;
                attackCooldownDuration = 3.0f;
                createMonsterAttack(55, 2.5f, 0.0f, 2.0f, 1);   // smash
                createMonsterAttack(70, 2.4f, 0.0f, 3.0f, 2);   // headbutt
                createMonsterAttack(80, 4.0f, 0.0f, 4.0f, 3);   // rock throw
                createMonsterAttack(40, 4.2f, 0.0f, 2.0f, 4);   // small rocks
                break;
        }

        // Random.Range with ints excludes the upper bound, so a random pick lands in 0 to Count -
        // 1.
        skinIndex = (randomizeSkinChoice == true) ? Random.Range(0, skins.Count) : skinIndex;
        // Every pass assigns the same one-material array, so the result equals a single
        // assignment. With an empty skins list, no material is set.
        for (int i = 0; i < skins.Count; i++) {
            bodymesh.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new Material[] { skins[skinIndex] };
        }
    }
	
    protected override void Start () {
        AudioController.Play("GolemBoss_Growl_1", this.transform.position);
    }

    public override void playDeathSound() {
        AudioController.Play("GolemBoss_Dying_1", this.transform.position);
    }

    public override void playRunSound() {
        AudioController.Play("GolemBoss_Run", this.transform.position);
    }

    /// <summary>
    /// Loads the Resources material "Golem_0" + vrsn (version 2 gives "Golem_02") onto the child
    /// named "golem". That child must exist, or Find returns null.
    /// </summary>
    public override void setMonsterLevelAndVersion(int lvl, int vrsn) {
        base.setMonsterLevelAndVersion(lvl, vrsn);

        Transform mainChildMesh = this.transform.Find("golem");
        Renderer childRendObj = mainChildMesh.GetComponent<Renderer>();
        string filePath = "Golem_0" + vrsn;
        Material mat = Resources.Load<Material>(filePath);
        childRendObj.material = mat;
    }

    /// <summary>
    /// Projects a point atkCheckDis ahead along the yaw (sin gives X, cos gives Z) and hits if the
    /// target is within atkCheckReq on the XZ plane. For example, at yaw 90° the point is 1.8 along
    /// +X. Attack 2 reaches 2.2 ahead with a 2.5 radius.
    /// </summary>
    public override void checkIfHitTargetWithAttackNumber(int atkNumber) {
        if (isTargetPlayerAttackable() == false) {
            return;
        }
        Vector3 atkCheckLoc = Vector3.zero;
        float radY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
        float atkCheckDis = 1.8f;
        float atkCheckReq = 2.0f;

        if (atkNumber == 2) {
            atkCheckDis = 2.2f;
            atkCheckReq = 2.5f;
        }

        atkCheckLoc = new Vector3(this.transform.position.x + (Mathf.Sin(radY) * atkCheckDis), 0.0f, this.transform.position.z + (Mathf.Cos(radY) * atkCheckDis));
        if (Extensions.ReturnXZLengthFromVectors(atkCheckLoc, targetPlayer.transform.position) < atkCheckReq) {
            attackDidHitTargetPlayer(atkNumber);
        }
    }

    public override void attackDidHitTargetPlayer(int atkNumber) {
        // Damage is applied first. Knockback, shake and blood follow only when the target reports
        // that it took damage.
        bool didSufferDamage = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);
        if (didSufferDamage == true) {
            if (atkNumber == 1) {
                float kbSpeed = 0.75f;
                targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, kbSpeed);
                gameScene.playerCamera.activateStrongAttackHitShake();
                activateHeavyBloodVFXOnTarget();
            }
            if (atkNumber == 2) {
                float kbSpeed = 0.75f;
                targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, kbSpeed);
                gameScene.playerCamera.activateStrongAttackHitShake();
                activateHeavyBloodVFXOnTarget();
            }
            if (atkNumber == 3) {
                float kbSpeed = 0.5f;
                targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeStrong, kbSpeed);
                gameScene.playerCamera.activateStrongAttackHitShake();
                activateHeavyBloodVFXOnTarget();
            }
            // A small-rock hit that deals damage returns here, so it gets knockback and shake but
            // no blood and no hitVFX.
            if (atkNumber == 4) {
                float kbSpeed = 0.3f;
                targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, kbSpeed);
                gameScene.playerCamera.activateStrongAttackHitShake();
                return;
            }
        }

        // Reached after damaging hits from attacks 1–3, and after any attack the target took no
        // damage from.
        GameObject newVFX = Instantiate(hitVFX);
        newVFX.transform.position = targetPlayer.getLocationFromPhysicsBodyCenter();
    }

    public override void activateAttack() {
        base.activateAttack();
        // actual attack
        if (targetAttackNumber == 1) {
            AudioController.Play("GolemBoss_Attack_1", this.transform.position);
        }
        // Places the warning marker 2.5 units ahead of the golem, at ground height.
        if (targetAttackNumber == 2) {
            // instaniate warning marker
            float radY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
            float atkWarningOffset = 2.5f;
            Vector3 atkWarningLoc = new Vector3(this.transform.position.x + (Mathf.Sin(radY) * atkWarningOffset), 0.0f, this.transform.position.z + (Mathf.Cos(radY) * atkWarningOffset));
            atkWarningLoc.y = gameScene.getGroundHeightFromLocation(atkWarningLoc);
            activateAtkCircleWarningMarker(1.6f, atkWarningLoc, 1.0f);
            AudioController.Play("GolemBoss_Attack_2", this.transform.position);
        }
        if (targetAttackNumber == 3) {
            Vector3 atkWarningLoc = targetPlayer.getLocationFromPhysicsBodyCenter();
            atkWarningLoc.y = gameScene.getGroundHeightFromLocation(atkWarningLoc);
            activateAtkRectWarningMarker(1.15f, 1.4f, 0.6f);
            AudioController.Play("GolemBoss_Attack_3", this.transform.position);
        }
        if (targetAttackNumber == 4) {
            // Lets the golem turn while this attack plays. letGoOfThrowRock turns rotation off
            // again.
            isAllowedToRotate = true;
            AudioController.Play("GolemBoss_Attack_4", this.transform.position);
        }
    }

	public void activateAtk1ChargeUpVFX() {
        GameObject chargeupInstance = Instantiate(atk1ChargeUpVFX);
        // worldPositionStays is false, so the zero local position puts the effect exactly on the
        // hand joint.
        chargeupInstance.transform.SetParent(rightHandJnt, false);
        chargeupInstance.transform.localPosition = Vector3.zero;
	}

    public void activateAtk1SwingTrailVFX() {
        SlashTrailVFXGenerator trailVFXGen = this.GetComponent<SlashTrailVFXGenerator>();
        trailVFXGen.activateSimpleSlashTrailVFXFromPresetNum(monsterVersion);
    }

    /// <summary>
    /// Spawns the smash effect on the ground 2.4 units ahead. Version 1 uses rockSmashVFX[0].
    /// </summary>
    public void activateRockSmashVFX() {
        float radY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
        float atkWarningOffset = 2.4f;
        Vector3 atkWarningLoc = new Vector3(this.transform.position.x + (Mathf.Sin(radY) * atkWarningOffset), 0.0f, this.transform.position.z + (Mathf.Cos(radY) * atkWarningOffset));
        atkWarningLoc.y = gameScene.getGroundHeightFromLocation(atkWarningLoc);

        GameObject smashVFXInstance = Instantiate(rockSmashVFX[monsterVersion - 1]);
        smashVFXInstance.transform.position = atkWarningLoc;
    }

    public void createBigThrowRockInHands() {
        // Clears both flags so the new throw starts unhit and not in flight.
        hitByRock = false;
        rockIsInMotion = false;
        activeBigThrowRock = Instantiate(bigThrowRock[monsterVersion - 1]);
        activeBigThrowRock.transform.SetParent(rightHandJnt, false);
        activeBigThrowRock.transform.localPosition = new Vector3(-0.6f, 1.6f, 1.1f);
        activeBigThrowRock.transform.localRotation = Quaternion.Euler(new Vector3(280.0f, 130.0f, 220.0f));
        Rigidbody projRigidbody = activeBigThrowRock.GetComponent<Rigidbody>();
        // Kinematic, so the rock follows the hand joint instead of being moved by physics.
        projRigidbody.isKinematic = true;
    }

    /// <summary>
    /// Detaches the rock and keeps its world pose, turns physics on, pushes it 60 units of impulse
    /// along the golem's current facing and adds spin. It also points the rock's
    /// CollisionTriggerCall at this golem.
    /// </summary>
    public void letGoOfThrowRock() {
        // Turning is frozen at release, so the throw direction is the facing at that moment.
        isAllowedToRotate = false;
        rockIsInMotion = true;
        activeBigThrowRock.transform.SetParent(null, true);

        Rigidbody projRigidbody = activeBigThrowRock.GetComponent<Rigidbody>();
        projRigidbody.isKinematic = false;
        projRigidbody.AddForce(this.transform.forward * 60.0f, ForceMode.Impulse);
        projRigidbody.AddTorque(new Vector3(10.0f, 0.0f, 0.0f), ForceMode.Impulse);
        activeBigThrowRock.GetComponent<CollisionTriggerCall>().callTargetObj = this.gameObject;
    }

    /// <summary>
    /// A second call, after Destroy has taken effect, finds the reference null under Unity's null
    /// check and spawns no second burst.
    /// </summary>
    void activateRockBurst() {
        if (activeBigThrowRock != null) {
            GameObject burstVFXInstance = Instantiate(bigThrowRockBurst[monsterVersion - 1]);
            burstVFXInstance.transform.position = activeBigThrowRock.transform.position;
            Destroy(activeBigThrowRock);
            rockIsInMotion = false;
        }
    }

    /// <summary>
    /// The collider is ignored, so any collision reported here bursts the rock.
    /// </summary>
    public void rockCollided(Collider col) {
        activateRockBurst();
    }

    public void createSmallThrowRockInRightHand() {
       createSmallRockInHand(true);
    }

    public void createSmallThrowRockInLeftHand() {
        createSmallRockInHand(false);
    }

    /// <summary>
    /// Spawns the small rock on the chosen hand, kinematic, and appends it to the list.
    /// </summary>
    void createSmallRockInHand(bool inRightHand) {
        GameObject smallRockInstance = Instantiate(smallThrowRock[monsterVersion - 1]);
        smallRockInstance.transform.SetParent(inRightHand ? rightHandJnt : leftHandJnt, false);
        smallRockInstance.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        activeRockProjectiles.Add(smallRockInstance);
        Rigidbody projRigidbody = smallRockInstance.GetComponent<Rigidbody>();
        projRigidbody.isKinematic = true;
    }

    public void releaseSmallThrowRockFromHand(int rockNum) {
        if (activeRockProjectiles.Count == 0) {
            return;
        }
        // Releases the most recently created rock but leaves it in the list. Update removes it
        // once it hits or is destroyed.
        GameObject releasedRock = activeRockProjectiles[activeRockProjectiles.Count - 1];
        releasedRock.transform.SetParent(null, true);
        releasedRock.GetComponent<ProjectileShooter>().projectileIsActive = true; 
        
        Rigidbody projRigidbody = releasedRock.GetComponent<Rigidbody>();
        projRigidbody.isKinematic = false;
        // The direction is normalized, so the impulse is 50 whatever the distance to the target.
        Vector3 forceVector = targetPlayer.getLocationFromPhysicsBodyCenter() - releasedRock.transform.position;
        forceVector = forceVector.normalized;
        projRigidbody.AddForce(forceVector * 50.0f, ForceMode.Impulse);
        projRigidbody.AddTorque(new Vector3(10.0f, 0.0f, 0.0f), ForceMode.Impulse);

        // A target within 1.5 on the XZ plane is knocked back with no damage applied here.
        if (Extensions.ReturnXZLengthFromVectors(targetPlayer.getLocationFromPhysicsBodyCenter(), this.getLocationFromPhysicsBodyCenter()) < 1.5f)
        {
            targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
            targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 1.2f);
        }
    }

    protected override void Update() {
        // Rock hit checks pause while the target cannot be attacked. Only the base update runs.
        if (isTargetPlayerAttackable() == false) {
            base.Update();
            return;
        }
        // A rock in flight within 1.5 of the target's body center counts as one attack-3 hit. The
        // burst follows 0.15 s later.
        if (activeBigThrowRock != null && isTargetPlayerAttackable() == true && hitByRock == false && rockIsInMotion == true && Extensions.ReturnXZLengthFromVectors(activeBigThrowRock.transform.position, targetPlayer.getLocationFromPhysicsBodyCenter()) < 1.5f ) {
            attackDidHitTargetPlayer(3);
            hitByRock = true;

            StartCoroutine(Extensions.DelayWithDurationAndCallback(0.15f, () => {
                activateRockBurst();
            })); 
        }

        // Loops over a copy, because the Remove calls change the list.
        GameObject[] rockArr = activeRockProjectiles.ToArray();
        for (int i = 0; i < rockArr.Length; i++) {
            GameObject rockObj = rockArr[i];
            // Destroyed rocks compare equal to null under Unity's overload and are pruned in the
            // else branch.
            if (rockObj != null) {
                ProjectileShooter rockScript = rockObj.GetComponent<ProjectileShooter>();
                // Only rocks marked active by the release step can hit, within a 1.2 XZ radius.
                if (rockScript.projectileIsActive == true && Extensions.ReturnXZLengthFromVectors(rockObj.transform.position, targetPlayer.getLocationFromPhysicsBodyCenter()) < 1.2f ) {
                    attackDidHitTargetPlayer(4);
                    rockScript.activateProjectileImpact();
                    activeRockProjectiles.Remove(rockObj);
                }
            }
            else {
                activeRockProjectiles.Remove(rockObj);
            }
        }

        base.Update();
    }
}
