/*
 * Sets up a minotaur boss from a chosen preset each time it is enabled, then runs its two attacks
 * as delayed hit checks. CheckForPreset fixes name, scale, speeds, two attacks, skin and weapon,
 * and the scale later widens hit ranges and the wave effect. activateAttack uses
 * targetAttackNumber to schedule activateGroundSmash or activateWaveAttack after a short delay.
 * Each of those first re-checks the attacking state and the target, spawns its effect at ground
 * height ahead of the body, and deals damage through attackDidHitTargetPlayer when the player is
 * close enough on the XZ plane.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class MonsterMinotaurBoss : MonsterBoss {

    [Header("Minotaur Settings")]
    public Preset preset;
    public System.Collections.Generic.List<GameObject> weapons;
    /// <summary>
    /// Set by CheckForPreset, and true only for the Random preset; when true, a weapon is picked at
    /// random instead of using the preset's index.
    /// </summary>
    protected bool randomizeWeaponChoice;
    public System.Collections.Generic.List<Material> skins;
    protected bool randomizeSkinChoice;
    public GameObject bodymesh;
    public GameObject groundSmashAtkVFX;
    public GameObject waveAtkVFX;

    /// <summary>
    /// Random is the zero value, so a preset field that was never assigned another value behaves as
    /// Random.
    /// </summary>
    public enum Preset : int
    {
        Random,
        Littlehoof,
        Zunkan,
        Minturok,
        Naknak
    }

    protected override void Awake()
    {
        base.Awake();

    }

    protected void OnEnable()
    {
        // Locate preset -- Check to see if appreciate.
        this.CheckForPreset();
    }

    /// <summary>
    /// index and weaponIndex start at 1 and the default branch keeps them, leaving the randomize
    /// flags as they were. The fixed presets use indices 0 to 3, so Naknak needs at least four
    /// skins and four weapons.
    /// </summary>
    void CheckForPreset()
    {
        int index = 1;
        int weaponIndex = 1;

        switch (this.preset)
        {
            case Preset.Random: {

                this.randomizeSkinChoice = true;
                this.randomizeWeaponChoice = true;
                // Random resets scale to one; the other presets scale the body, which also scales
                // hit ranges and the wave effect further down.
                this.transform.localScale = Vector3.one;
                this.createMonsterAttack(40, 2.5f, 0f, 2.5f, 1);
                this.createMonsterAttack(80, 4.5f, 0f, 2.5f, 2);

                break;
            }
            case Preset.Littlehoof: {

                this.randomizeSkinChoice = false;
                this.randomizeWeaponChoice = false;

                index = 0;
                weaponIndex = 0;

                this.playerName = "Littlehoof";
                this.transform.localScale = Vector3.one * 0.5f;
                this.movementSpeed = 7f;
                // Doubles the animation rate, but the Invoke delays in activateAttack stay fixed
                // and are not divided by this speed.
                this.GetComponent<Animator>().speed = 2f;
                this.createMonsterAttack(20, 1.5f, 0f, 1.5f, 1);
                this.createMonsterAttack(40, 2.5f, 0f, 1.5f, 2);

                break;
            }
            case Preset.Zunkan: {

                this.randomizeSkinChoice = false;
                this.randomizeWeaponChoice = false;

                index = 1;
                weaponIndex = 1;

                this.playerName = "Zunkan";
                this.transform.localScale = Vector3.one * 1.1f;
                this.createMonsterAttack(40, 2.5f, 0f, 2.5f, 1);
                this.createMonsterAttack(80, 4.5f, 0f, 2.5f, 2);

                break;
            }
            case Preset.Minturok: {

                this.randomizeSkinChoice = false;
                this.randomizeWeaponChoice = false;

                index = 2;
                weaponIndex = 2;

                this.playerName = "Minturok";
                this.transform.localScale = Vector3.one * 1.25f;
                this.createMonsterAttack(40, 2.5f, 0f, 2.5f, 1);
                this.createMonsterAttack(80, 4.5f, 0f, 2.5f, 2);

                break;
            }
            case Preset.Naknak: {

                this.randomizeSkinChoice = false;
                this.randomizeWeaponChoice = false;

                index = 3;
                weaponIndex = 3;

                this.playerName = "Naknak, the Giant";
                this.transform.localScale = Vector3.one * 1.75f;
                // Slows the animation to three quarters while movement drops to 1, making this the
                // slowest preset.
                this.GetComponent<Animator>().speed = 0.75f;
                this.movementSpeed = 1f;
                this.createMonsterAttack(80, 4f, 2f, 3f, 1);
                this.createMonsterAttack(100, 6f, 2f, 3f, 2);

                break;
            }

            default: {

                this.createMonsterAttack(40, 2.5f, 0f, 2.5f, 1);
                this.createMonsterAttack(80, 4.5f, 0f, 2.5f, 2);

                break;
            }
        }

        // Set skin
        index = this.randomizeSkinChoice ? Random.Range(0, this.skins.Count) : index;
        // Integer Random.Range excludes the upper bound, so a random index is always valid. Each
        // loop pass assigns the same one-material array holding skins[index]. With an empty list
        // the loop body never runs, so nothing is indexed.
        for (int i = 0; i < this.skins.Count; i++) { this.bodymesh.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new Material[] { this.skins[index] }; }

        // Set weapon
        weaponIndex = this.randomizeWeaponChoice ? Random.Range(0, this.weapons.Count) : weaponIndex;
        // Shows only the weapon whose position equals weaponIndex and hides the rest; an index
        // past the end hides them all.
        for (int i = 0; i < this.weapons.Count; i++) { this.weapons[i].SetActive(weaponIndex == i ? true : false); }
    }

    /// <summary>
    /// Only forwards to the base class and adds no minotaur-specific behaviour.
    /// </summary>
    public override void setMonsterLevelAndVersion(int lvl, int vrsn)
    {
        base.setMonsterLevelAndVersion(lvl, vrsn);
    }

    protected override void Start()
    {
        base.Start();

        // Audio -- Growl at entering
        AudioController.Play("Minataur_Growl_1", this.transform.position);



    }

    #region Monster Events / Protocalls

    public override void playDeathSound()
    {
        AudioController.Play("Minataur_Dying_1", this.transform.position);
    }

    public override void playRunSound()
    {
        AudioController.Play("Minataur_Run", this.transform.position);
    }

    #endregion

    #region Monster Attack Handling

    /// <summary>
    /// Check if the Monster hit the player.
    /// </summary>
    public override void checkIfHitTargetWithAttackNumber(int atkNumber)
    {

        // Check if target can be attacked
        if (!this.isTargetPlayerAttackable()) { return; }

        // Check to see if the player was hit
        float angle = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
        float originXOffset = 1f;
        float attackRange = 1.75f;

        // Attack 2 checks closer to the body with a shorter reach than attack 1.
        if (atkNumber == 2) { originXOffset = 1.2f; attackRange = 1.2f; }

        // Apply the scale to the range checks.
        originXOffset *= this.transform.localScale.y * 2f;
        // Offset and range grow with twice the y scale. Zunkan at 1.1 gives factor 2.2, so attack
        // 1 uses offset 2.2 and range 3.85. Naknak at 1.75 gives factor 3.5 and range 6.125.
        attackRange *= this.transform.localScale.y * 2f;

        // Create new attack origin based on offset and distance
        Vector3 attackOrigin = new Vector3(this.transform.position.x + Mathf.Sin(angle) * originXOffset, 0f, this.transform.position.z + Mathf.Cos(angle) * originXOffset);

        // See if the attack is in range.
        if (attackOrigin.ReturnXZLengthFromVectors(this.targetPlayer.transform.position) < attackRange)
        {
            // The hit test measures distance only on the XZ plane, so the origin's y of 0 does not
            // matter.
            this.attackDidHitTargetPlayer(atkNumber);
        }

    }

    /// <summary>
    /// Re-checks the target because the wave attack calls this from coroutines that run after a
    /// delay.
    /// </summary>
    public override void attackDidHitTargetPlayer(int atkNumber)
    {

        // Check if target can be attacked
        if (!this.isTargetPlayerAttackable()) { return; }

        // Attack the player -- Player Sufferering Damage
        this.targetPlayer.sufferDamageFromGamePlayer(this, this.attackDamage);

    }

    /// <summary>
    /// Overwrite the activate attack to give a 0.55f second delay for the mecanim animation to play.
    /// </summary>
    public override void activateAttack()
    {
        base.activateAttack();

        // Lets the boss turn toward the player during the wind-up; the delayed attack methods set
        // it back to false once they fire.
        this.isAllowedToRotate = true;

        // Fetch the attack that is done and activate it.
        if (this.targetAttackNumber == 1) 
        { 
            // Invoke finds the method by its name string, so renaming activateGroundSmash or
            // activateWaveAttack stops the attack without a compile error.
            this.Invoke("activateGroundSmash", 0.55f);
            AudioController.Play("Minataur_Attack_1", this.transform.position);
        }
        if (this.targetAttackNumber == 2) 
        { 
            this.Invoke("activateWaveAttack", 0.7f);
            AudioController.Play("Minataur_Attack_2", this.transform.position);
        }
    }

    /// <summary>
    /// Runs 0.55 s after activateAttack; it returns early if a stagger or another change has taken
    /// the monster out of the attacking state.
    /// </summary>
    void activateGroundSmash()
    {

        // Check for staggered state to cancel out of attack.
        if (this.attackingState != MonsterAttackState.kMonsterAttackStateIsAttacking) { return; }

        // Check to see if the player is in range
        if (!this.isTargetPlayerAttackable()) { return; }
        this.isAllowedToRotate = false;

        float angle = this.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        Vector3 originLocation = this.getLocationFromPhysicsBodyCenter();
        // The smash point is a fixed 1.8 units ahead of the body centre and does not change with
        // scale.
        Vector3 atkOrigin = new Vector3(originLocation.x + Mathf.Sin(angle) * 1.8f, 0f, originLocation.z + Mathf.Cos(angle) * 1.8f);
        // Moves the point onto the terrain so the effect sits on the ground.
        atkOrigin.y = this.gameScene.getGroundHeightFromLocation(atkOrigin);

        // Spawn in the Attack Effect.
        GameObject newAttack = Instantiate(this.groundSmashAtkVFX);
        newAttack.transform.position = atkOrigin;

        // Compares against the player's body centre with a fixed 2-unit radius.
        if (atkOrigin.ReturnXZLengthFromVectors(this.targetPlayer.getLocationFromPhysicsBodyCenter()) < 2f)
        {
            this.attackDidHitTargetPlayer(this.targetAttackNumber);
            // Only the ground smash knocks the player back; the wave attack deals damage only.
            this.targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeStrong, 0.1f);
        }

    }

    /// <summary>
    /// Runs 0.7 s after activateAttack and checks three points moving outward over time, so the
    /// player can escape after the first check.
    /// </summary>
    void activateWaveAttack()
    {

        // Check for staggered state to cancel out of attack.
        if (this.attackingState != MonsterAttackState.kMonsterAttackStateIsAttacking) { return; }

        // Check to see if the player is in range
        if (!this.isTargetPlayerAttackable()) { return; }
        this.isAllowedToRotate = false;

        float angle = this.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        Vector3 originLocation = this.getLocationFromPhysicsBodyCenter();
        Vector3 atkOrigin = new Vector3(originLocation.x + Mathf.Sin(angle) * 1f, 0f, originLocation.z + Mathf.Cos(angle) * 1f);
        atkOrigin.y = this.gameScene.getGroundHeightFromLocation(atkOrigin);

        // Spawn in the Attack Effect.
        GameObject newAttack = Instantiate(this.waveAtkVFX);
        newAttack.transform.position = atkOrigin;
        newAttack.transform.rotation = this.transform.rotation;
        // The effect scales by twice the body's y scale; at Littlehoof's 0.5 the prefab size stays
        // the same.
        newAttack.transform.localScale *= this.transform.localScale.y * 2f;

        // Create the middle and end points for hitting.
        Vector3 midLocation = new Vector3(originLocation.x + Mathf.Sin(angle) * 3f, 0f, originLocation.z + Mathf.Cos(angle) * 2.5f);
        // Mid point is 3 ahead on x and 2.5 on z, end point 5 and 4. Both are fixed when the
        // attack starts and do not follow later rotation.
        Vector3 endLocation = new Vector3(originLocation.x + Mathf.Sin(angle) * 5f, 0f, originLocation.z + Mathf.Cos(angle) * 4f);

        if (atkOrigin.ReturnXZLengthFromVectors(this.targetPlayer.getLocationFromPhysicsBodyCenter()) < 2f)
        {
            this.attackDidHitTargetPlayer(this.targetAttackNumber);
        }

        // Delay more spot checking to see if you can get away.
        this.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, () =>
        {
            // Each check calls attackDidHitTargetPlayer on its own, so one wave can damage the
            // player up to three times: at the origin, the mid point and the end point.
            if (midLocation.ReturnXZLengthFromVectors(this.targetPlayer.getLocationFromPhysicsBodyCenter()) < 1.5f)
            {
                this.attackDidHitTargetPlayer(this.targetAttackNumber);
            }
        }));

        // Second check atk
        this.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.2f, () =>
        {
            // The end check has the smallest radius, 1.2, against 1.5 at the mid point and 2 at
            // the origin.
            if (endLocation.ReturnXZLengthFromVectors(this.targetPlayer.getLocationFromPhysicsBodyCenter()) < 1.2f)
            {
                this.attackDidHitTargetPlayer(this.targetAttackNumber);
            }
        }));

    }

    #endregion

    /// <summary>
    /// Monster kills other player
    /// </summary>
    public override void killGamePlayer()
    {
        // Only forwards to the base class.
        base.killGamePlayer();
    }

}
