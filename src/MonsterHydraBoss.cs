/*
 * Runs a hydra boss with four attacks on top of MonsterBoss. Awake sets cooldown, speed and four
 * attacks. OnEnable sets the display name and can scale the boss up, and setMonsterLevelAndVersion
 * swaps its material and nudges its scale. Water bullets hit through two delayed distance checks.
 * The bite and slash use a check at a point ahead of the hydra. The water ray works in stages:
 * activateAttack records two points at ±45°, FixedUpdate turns the hydra to the first point, then
 * sweeps it toward the second while checking bounds. VFX arrays are indexed by version: version 4
 * uses 2, versions 2–3 use 1, any other uses 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterHydraBoss : MonsterBoss {

    public enum Preset {
        Random = 0,
        Nasher = 1,
        TheSerpentKing = 2
    }
    public Preset preset = Preset.Random;

    public GameObject[] waterBallVFXPrefab;
    public GameObject[] waterSlashVFXPrefab;
    public GameObject[] waterRayVFXPrefab;
    /// <summary>
    /// The live ray instance, parented to the hydra and destroyed by finishWaterRay.
    /// </summary>
    GameObject activeWaterRay;
    /// <summary>
    /// Ground-plane points 2 units from the body center, at yaw + 45° and yaw − 45°, captured when
    /// attack 4 starts.
    /// </summary>
    Vector3 startLoc;
    Vector3 endLoc;
    /// <summary>
    /// True while the ray object exists. rayAtkIsActive spans attack 4 from activateAttack to
    /// animation completion. FixedUpdate needs both flags to know which stage it is in.
    /// </summary>
    bool rayIsActive = false;
    bool rayAtkIsActive = false;

    public GameObject bloodVFX;
    public GameObject[] hitVFX;

    /// <summary>
    /// Accumulates frame time so ray hit checks run about once per intervalReq seconds rather than
    /// every step.
    /// </summary>
    float timer;
    float intervalReq = 0.1f;

    protected override void Awake () {
        base.Awake();
        attackCooldownDuration = 2.0f;
        movementSpeed = 3.2f;
        createMonsterAttack(50, 3.8f, 0.0f, 6.0f, 1);
        createMonsterAttack(60, 3.0f, 0.0f, 3.0f, 2);
        createMonsterAttack(70, 3.0f, 0.0f, 6.0f, 3);
        createMonsterAttack(45, 6.0f, 0.0f, 8.0f, 4);
    }

    protected void OnEnable() {
        switch (preset) {
            case Preset.Random:
                playerName = "Hydra";
                break;

            case Preset.Nasher:
                playerName = "Nasher";
                break;

            case Preset.TheSerpentKing:
                playerName = "The Serpent King";
                // Multiplies the current scale on each enable, so enabling twice gives 1.25 ×
                // 1.25.
                Vector3 newScale = this.transform.localScale;
                newScale *= 1.25f;
                this.transform.localScale = newScale;
                break;

            default:
                break;
        }
    }

    protected override void Start () {
        base.Start();
        AudioController.Play("HydraBoss_Growl_1", this.transform.position);
    }

    /// <summary>
    /// Plays the dying sound after base.killGamePlayer has run.
    /// </summary>
    public override void killGamePlayer() {
        base.killGamePlayer();
        AudioController.Play("HydraBoss_Dying_1", this.transform.position);
    }

    public override void playRunSound() {
        AudioController.Play("HydraBoss_Run", this.transform.position);
    }

    public override void setMonsterLevelAndVersion(int lvl, int vrsn) {
        base.setMonsterLevelAndVersion(lvl, vrsn);

        Transform mainChildMesh = this.transform.Find("BodyMesh");
        Renderer childRendObj = mainChildMesh.GetComponent<Renderer>();
        // "Amphisbaena_0" + vrsn is loaded from Resources and shared by the BodyMesh and BigFins
        // children. Both children must exist.
        string filePath = "Amphisbaena_0" + vrsn;
        Material mat = Resources.Load<Material>(filePath);
        childRendObj.material = mat;

        Transform bigFinsMesh = this.transform.Find("BigFins");
        Renderer bigFinRendObj = bigFinsMesh.GetComponent<Renderer>();
        bigFinRendObj.material = mat;

        // Version 1 or any unlisted version subtracts 0.05, version 2 adds nothing, 3 adds 0.05
        // and 4 adds 0.1. The change is added to each axis, so a 1.25 scale at version 4 becomes
        // 1.35.
        float scaleAdj = -0.05f;
        if (vrsn == 2) {
            scaleAdj = 0.0f;
        }
        if (vrsn == 3) {
            scaleAdj = 0.05f;
        }
        if (vrsn == 4) {
            scaleAdj = 0.1f;
        }
        this.transform.localScale = new Vector3(this.transform.localScale.x + scaleAdj, this.transform.localScale.y + scaleAdj, this.transform.localScale.z + scaleAdj);
    }

    public override void checkIfHitTargetWithAttackNumber(int atkNumber) {
        if (isTargetPlayerAttackable() == false) {
            return;
        }
        Vector3 atkCheckLoc = Vector3.zero;
        // Attacks 1 and 4 use a point 2.2 ahead with a 2.8 radius. Attack 41 is the ray's first
        // hit, checked close in at 1.0 ahead within 2.0.
        float radY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
        float atkCheckDis = 2.2f;
        float atkCheckReq = 2.8f;

        if (atkNumber == 2) {
            atkCheckDis = 2.5f;
            atkCheckReq = 2.0f;
        }
        if (atkNumber == 3) {
            atkCheckDis = 2.2f;
            atkCheckReq = 2.5f;
        }
        if (atkNumber == 41) {
            atkCheckDis = 1.0f;
            atkCheckReq = 2.0f;
        }

        atkCheckLoc = new Vector3(this.transform.position.x + (Mathf.Sin(radY) * atkCheckDis), 0.0f, this.transform.position.z + (Mathf.Cos(radY) * atkCheckDis));
        if (Extensions.ReturnXZLengthFromVectors(atkCheckLoc, targetPlayer.transform.position) < atkCheckReq) {
            attackDidHitTargetPlayer(atkNumber);
        }
    }

    public override void attackDidHitTargetPlayer(int atkNumber) {
        bool didSufferDamage = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);
        if (didSufferDamage == true) {
            // Attack 2 (the bite) gets shake and blood but no knockback. Attack 41 uses the
            // strongest push, 2.5.
            if (atkNumber == 1) {
                float kbSpeed = 0.75f;
                targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, kbSpeed);
            }
            if (atkNumber == 2) {
                gameScene.playerCamera.activateStrongAttackHitShake();
                activateCustomBloodVFX();
            }
            if (atkNumber == 3) {
                targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 1.5f);
                gameScene.playerCamera.activateStrongAttackHitShake();
                activateCustomBloodVFX();
            }
            if (atkNumber == 4) {
                targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.8f);
            }

            if (atkNumber == 41) {
                targetPlayer.rotateToFaceLocation(this.getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 2.5f);
            }
        }

        // The hit effect spawns whether or not damage was taken, in a colour variant chosen by
        // version.
        int hitVFXIndex = 0;
        if (monsterVersion == 2 || monsterVersion == 3) {
            hitVFXIndex = 1;
        }
        if (monsterVersion == 4) {
            hitVFXIndex = 2;
        }

        GameObject newVFX = Instantiate(hitVFX[hitVFXIndex]);
        newVFX.transform.position = targetPlayer.getLocationFromPhysicsBodyCenter();
    }

    /// <summary>
    /// Puts a 1.5× blood pool on the ground under the target and a burst at its body center, turned
    /// to the hydra's facing.
    /// </summary>
    void activateCustomBloodVFX() {
        Vector3 playerGroundLoc = targetPlayer.getLocationFromPhysicsBodyCenter();
        GameObject newBloodPool = Instantiate(gameScene.generalVFXPrefabRefs.groundBloodSpatterVFX);
        newBloodPool.transform.localScale *= 1.5f;
        newBloodPool.transform.position = new Vector3(playerGroundLoc.x, gameScene.getGroundHeightFromXZLoc(playerGroundLoc.x, playerGroundLoc.z), playerGroundLoc.z);

        GameObject newCloseBloodBurst = Instantiate(bloodVFX);
        newCloseBloodBurst.transform.position = playerGroundLoc;
        newCloseBloodBurst.transform.localRotation = this.transform.rotation;
    }

    public override void activateAttack() {
        base.activateAttack();
        // actual attack
        if (targetAttackNumber == 1) {
            // instaniate warning marker
            float radY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
            float atkWarningOffset = 4.5f;
            Vector3 atkWarningLoc = new Vector3(this.transform.position.x + (Mathf.Sin(radY) * atkWarningOffset), 0.0f, this.transform.position.z + (Mathf.Cos(radY) * atkWarningOffset));
            atkWarningLoc.y = gameScene.getGroundHeightFromLocation(atkWarningLoc);
            activateAtkCircleWarningMarker(1.6f, atkWarningLoc, 1.0f);
        }
        if (targetAttackNumber == 2) {
            isAllowedToRotate = true;
        }
        if (targetAttackNumber == 4) {
            // At yaw 0, startLoc is 1.414 along +X and +Z from the body, and endLoc is 1.414 along
            // −X and +Z (2 × sin 45°).
            rayAtkIsActive = true;
            float radYOrigin = Mathf.Deg2Rad * (this.transform.rotation.eulerAngles.y + 45.0f);
            float radY = Mathf.Deg2Rad * (this.transform.rotation.eulerAngles.y - 45.0f);
            float atkWarningOffset = 2.0f;
            Vector3 objLocComp = this.getLocationFromPhysicsBodyCenter();
            startLoc = new Vector3(objLocComp.x + (Mathf.Sin(radYOrigin) * atkWarningOffset), 0.0f, objLocComp.z + (Mathf.Cos(radYOrigin) * atkWarningOffset));
            endLoc = new Vector3(objLocComp.x + (Mathf.Sin(radY) * atkWarningOffset), 0.0f, objLocComp.z + (Mathf.Cos(radY) * atkWarningOffset));

            activateAtkAngleWarningMarker(1.5f, 1.5f, 0.8f);
        }
    }

    public override void attackAnimationCompleted(AnimatorStateInfo info, int atkNumber) {
        base.attackAnimationCompleted(info, atkNumber);
        // Clearing this flag ends the turning in FixedUpdate.
        if (atkNumber == 4) {
            rayAtkIsActive = false;
        }
    }

    /// <summary>
    /// Bullet 1 veers −20° and spawns 1.2 ahead. Bullet 2 goes straight and spawns 1.8 ahead.
    /// Bullet 3 veers +20° and spawns 1.5 ahead. Spawn points lie on the unrotated facing, 1.1
    /// above ground.
    /// </summary>
    public void shootWaterBullet(int bulletNum) {
        float radObjY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;

        float offsetRad = 0.0f;
        if (bulletNum == 1) {
            offsetRad = -20.0f * Mathf.Deg2Rad;
        }
        if (bulletNum == 3) {
            offsetRad = 20.0f * Mathf.Deg2Rad;
        }
        Vector3 objLocComp = this.getLocationFromPhysicsBodyCenter();
        float atkWarningOffset = 1.2f;
        if (bulletNum == 2) {
            atkWarningOffset = 1.8f;
        }
        if (bulletNum == 3) {
            atkWarningOffset = 1.5f;
        }

        Vector3 atkWarningLoc = new Vector3(objLocComp.x + (Mathf.Sin(radObjY) * atkWarningOffset), 0.0f, objLocComp.z + (Mathf.Cos(radObjY) * atkWarningOffset));
        atkWarningLoc.y = gameScene.getGroundHeightFromLocation(atkWarningLoc) + 1.1f;

        int waterVFXIndex = 0;
        if (monsterVersion == 2 || monsterVersion == 3) {
            waterVFXIndex = 1;
        }
        if (monsterVersion == 4) {
            waterVFXIndex = 2;
        }

        GameObject waterBall = Instantiate(waterBallVFXPrefab[waterVFXIndex]);
        waterBall.transform.position = atkWarningLoc;
        waterBall.transform.rotation = Quaternion.Euler(0.0f, Mathf.Rad2Deg * (radObjY + offsetRad), 0.0f);

        // Two checks run along the bullet's direction from its spawn point: offset + 0.2 after 0.1
        // s with a 1.0 radius, and offset + 1.2 after 0.25 s with a 2.8 radius. For bullet 2 these
        // are 2.0 and 3.0 out. Both can hit, so one bullet may deal damage twice.
        float bulletActivationRad = radObjY + offsetRad;
        float secondCheckRange = atkWarningOffset + 0.2f;
        float thirdCheckRange = atkWarningOffset + 1.2f;
        Vector3 midAtkLoc = new Vector3(atkWarningLoc.x + (Mathf.Sin(bulletActivationRad) * secondCheckRange), 0.0f, atkWarningLoc.z + (Mathf.Cos(bulletActivationRad) * secondCheckRange));
        Vector3 endAtkLoc = new Vector3(atkWarningLoc.x + (Mathf.Sin(bulletActivationRad) * thirdCheckRange), 0.0f, atkWarningLoc.z + (Mathf.Cos(bulletActivationRad) * thirdCheckRange));
        StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, () => {
            checkIfWaterBallHitTargetFromLoc(midAtkLoc, 1.0f);
        }));
        StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, () => {
            checkIfWaterBallHitTargetFromLoc(endAtkLoc, 2.8f);
        })); 

        AudioController.Play("HydraBoss_Attack_1", this.transform.position);
    }

    void checkIfWaterBallHitTargetFromLoc(Vector3 atkLoc, float range) {
        if (Extensions.ReturnXZLengthFromVectors(atkLoc, targetPlayer.getLocationFromPhysicsBodyCenter()) < range) {
            attackDidHitTargetPlayer(1);
        }
    }

    /// <summary>
    /// Stops turning and then checks the bite hit once.
    /// </summary>
    public void activateBiteAttackVFX() {
        isAllowedToRotate = false;
        checkIfHitTargetWithAttackNumber(2);
        AudioController.Play("HydraBoss_Attack_2", this.transform.position);
    }

    /// <summary>
    /// Spawns the slash 1.2 ahead on the ground, then checks it as attack 3.
    /// </summary>
    public void activateWaterSlashVFX() {
        float radObjY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;

        Vector3 objLocComp = this.getLocationFromPhysicsBodyCenter();
        float atkWarningOffset = 1.2f;

        Vector3 atkWarningLoc = new Vector3(objLocComp.x + (Mathf.Sin(radObjY) * atkWarningOffset), 0.0f, objLocComp.z + (Mathf.Cos(radObjY) * atkWarningOffset));
        atkWarningLoc.y = gameScene.getGroundHeightFromLocation(atkWarningLoc);

        int waterVFXIndex = 0;
        if (monsterVersion == 2 || monsterVersion == 3) {
            waterVFXIndex = 1;
        }
        if (monsterVersion == 4) {
            waterVFXIndex = 2;
        }

        GameObject waterSlash = Instantiate(waterSlashVFXPrefab[waterVFXIndex]);
        waterSlash.transform.position = atkWarningLoc;
        waterSlash.transform.rotation = Quaternion.Euler(0.0f, Mathf.Rad2Deg * radObjY, 0.0f);

        checkIfHitTargetWithAttackNumber(3);

        AudioController.Play("HydraBoss_Attack_3", this.transform.position);
    }

    /// <summary>
    /// The ray sits farther out for larger versions: 2.9, 3.1 or 3.2 units, 1.0 above ground. After
    /// parenting, the identity local rotation aligns it with the hydra's facing. It removes itself
    /// after 2 s.
    /// </summary>
    public void activateWaterRay() {
        float radObjY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
        float atkWarningOffset = 2.9f;

        int waterVFXIndex = 0;
        if (monsterVersion == 2 || monsterVersion == 3) {
            waterVFXIndex = 1;
            atkWarningOffset = 3.1f;
        }
        if (monsterVersion == 4) {
            waterVFXIndex = 2;
            atkWarningOffset = 3.2f;
        }

        Vector3 objLocComp = this.getLocationFromPhysicsBodyCenter();
        Vector3 atkWarningLoc = new Vector3(objLocComp.x + (Mathf.Sin(radObjY) * atkWarningOffset), 0.0f, objLocComp.z + (Mathf.Cos(radObjY) * atkWarningOffset));
        atkWarningLoc.y = gameScene.getGroundHeightFromLocation(atkWarningLoc) + 1.0f;
        activeWaterRay = Instantiate(waterRayVFXPrefab[waterVFXIndex]);
        activeWaterRay.transform.position = atkWarningLoc;
        activeWaterRay.transform.SetParent(this.transform, true);
        activeWaterRay.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        rayIsActive = true;

        StartCoroutine(Extensions.DelayWithDurationAndCallback(2.0f, () => {
            finishWaterRay();
        }));

        checkIfHitTargetWithAttackNumber(41);
        AudioController.Play("HydraBoss_Attack_4", this.transform.position);
    }

    void finishWaterRay() {
        Destroy(activeWaterRay);
        rayIsActive = false;
    }

    /// <summary>
    /// Below intervalReq the method only accumulates time and returns. Once the interval is reached
    /// it resets and compares the ray collider's bounds with the target controller's bounds.
    /// </summary>
    public void checkIfRayCollided() {
        if (timer >= intervalReq) {
            timer = 0;
        }
        else {
            timer += Time.deltaTime;
            return;
        }

        Collider activeCol = activeWaterRay.GetComponentInChildren<Collider>();
        if (activeCol.bounds.Intersects(targetPlayer.physicsCharacterController.bounds)) {
            attackDidHitTargetPlayer(4);
        }
    }

    protected override void FixedUpdate() {
        base.FixedUpdate();
        // Before the ray exists, the hydra turns fast (0.15) toward startLoc. While the ray is
        // live, it sweeps slowly (0.02) toward endLoc and checks hits. If the hydra dies mid-ray,
        // the ray is removed.
        if (rayAtkIsActive == true) {
            if (rayIsActive == true) {
                if (gamePlayerIsDead == true) {
                    finishWaterRay();
                    return;
                }
                this.rotateWithLerpToFaceLocation(0.02f, endLoc);
                checkIfRayCollided();
            }
            else {
                this.rotateWithLerpToFaceLocation(0.15f, startLoc);
            }
        }
    }

    protected override void Update() {
        base.Update();
    }
}
