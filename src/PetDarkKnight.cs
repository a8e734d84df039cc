/*
 * Defines a melee pet that strengthens the main player. On entering play it adds 5% of the
 * player's attack damage and defence as long timed buffs. On death it grants a 10-second defence
 * buff equal to the player's current defence, with a ground effect attached to the player. Melee
 * goes through checkIfHitTargetWithAttackNumber, which sets the reach of the hit test by attack
 * number and calls attackDidHitTargetPlayer on a hit. activateAttack allows rotation, and
 * activateAtk1SlashVFX turns it off while playing the first slash trail.
 */
using UnityEngine;

public class PetDarkKnight : PetGamePlayer {
    public GameObject hitVFX, defenceBuffVFX;

    protected override void Awake () {
        base.Awake ();
        this.attackCooldownDuration = 0.5f;
        this.rangeRequiredForAttack = 2f;
    }


    protected override void Start() {
        base.Start();

        // Preview pose: turned 170 degrees about Y, scaled to 90% on every axis, set just above
        // the parent's origin.
        if (this.isInPreviewMode) {
            this.transform.localRotation = Quaternion.Euler( new Vector3(0, 170.0f, 0) );
            this.transform.localScale = new Vector3( this.transform.localScale.x*0.9f, this.transform.localScale.y*0.9f, this.transform.localScale.z*0.9f );
            this.transform.localPosition = new Vector3(0, 0.01f, 0);
        } else {
            // The buff is granted only when inGameLayer exists, after a 0.1 s delay, with stats
            // read when the callback runs: attack 200 and defence 80 give +10 damage and +4
            // defence, each lasting 30*60 = 1800. The two labels are stacked 0.3 apart above the
            // player.
            if (this.gameScene.inGameLayer != null) {
                StartCoroutine(
                    Extensions.DelayWithDurationAndCallback(0.1f, () => {
                        //grant the player the skill
                        float extraDamage = this.gameScene.player.attackDamage * 0.05f;
                        float extraDefence = this.gameScene.player.defence * 0.05f;
                        this.gameScene.player.addAttributeBuffWithDuration(new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeDamage, extraDamage), 30f*60);
                        this.gameScene.player.addAttributeBuffWithDuration(new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeDefence, extraDefence), 30f*60);

                        Vector3 loc1 = this.gameScene.player.getLocationFromPhysicsBodyCenter();
                        loc1.y += 0.3f;
                        this.gameScene.inGameLayer.addPlayerAttributeBuffTextInScene(loc1, new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeDefence, extraDefence));
                        loc1.y += 0.3f;
                        this.gameScene.inGameLayer.addPlayerAttributeBuffTextInScene(loc1, new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeDamage, extraDamage));
                    })
                    );

            }
        }
    }

    #region pet Skill
    public override void killGamePlayer() {
        base.killGamePlayer();
        float duration = 10f;

        // The buff adds the player's whole current defence, matching the "Defence x2" label.
        int extraDef = this.gameScene.player.defence;
        this.gameScene.player.addAttributeBuffWithDuration(new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeDefence, extraDef), duration);

        Vector3 loc = this.gameScene.player.getLocationFromPhysicsBodyCenter();
        loc.y = gameScene.getGroundHeightFromLocation(loc) + 0.1f;

        // The effect is parented to the player with its world position kept, so it follows them.
        // The prefab must carry DestroyWithTimer, which is used unchecked, and its timer matches
        // the buff duration so both end together.
        GameObject vfx = Instantiate(this.defenceBuffVFX) as GameObject;
        vfx.transform.position = loc;
        vfx.transform.SetParent(this.gameScene.player.transform, true);
        DestroyWithTimer destroyComp = vfx.GetComponent<DestroyWithTimer>();
        destroyComp.time = duration;

        Vector3 loc1 = this.gameScene.player.getLocationFromPhysicsBodyCenter();
        loc1.y += 0.6f;
        this.gameScene.inGameLayer.addPlayerAttributeBuffWithStringInScene("Defence x2", loc1, new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeDefence, extraDef));
    }
    #endregion

    #region attack related methods
    /// <summary>
    /// Rotation is re-enabled at each attack start; activateAtk1SlashVFX switches it off again.
    /// </summary>
    public override void activateAttack() {
        base.activateAttack();
        this.isAllowedToRotate = true;
    }

    public override void checkIfHitTargetWithAttackNumber(int atkNumber) {
        if (!this.targetPlayer) { return; }

        float rotY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
        float dist = 1.5f; //determines location of hit radar
        float hitRange = 2.0f; //determines range of hit radar

        //special condition for attack3
        if (atkNumber == 3) {
            dist = 2f;
            hitRange = 2.25f;
        }
        //special condition for attack4
        if (atkNumber == 41 || atkNumber == 42) {
            dist = 1.5f;
            hitRange = 2.5f;
        }

        Vector3 loc = new Vector3(transform.position.x + Mathf.Sin(rotY) * dist, 0, transform.position.z + Mathf.Cos(rotY) * dist);

        float distance = Extensions.ReturnXZLengthFromVectors(loc, this.targetPlayer.transform.position);
        if (distance < hitRange) {
            this.attackDidHitTargetPlayer(atkNumber);
        }
    }

    public override void attackDidHitTargetPlayer(int atkNumber) {
        bool killEnemy = this.targetPlayer.sufferDamageFromGamePlayer(this, this.attackDamage);

        // hitVFX is instantiated without a null check, so it must be assigned.
        GameObject vfx = Instantiate(this.hitVFX) as GameObject;
        vfx.transform.position = this.targetPlayer.getLocationFromPhysicsBodyCenter();
    }

    public void activateAtk1SlashVFX() {
        this.isAllowedToRotate = false;
        // Needs a SlashTrailVFXGenerator on the same object, since it is used unchecked.
        SlashTrailVFXGenerator vfxGen = this.GetComponent<SlashTrailVFXGenerator>();
        vfxGen.activateSlashTrailVFXFromPresetNum(1);
    }
    #endregion

    protected override void Update() {
        base.Update();
        if ( !this.targetPlayer ) { return; }
    }
}
