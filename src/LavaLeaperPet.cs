/*
 * Defines a pet on the player's side with a short melee hit, a chance of extra damage whenever the
 * main player hurts something, and a delayed area explosion when it dies. Awake sets its attack
 * timing, and Start changes its pose only for the preview display. The damage-event listener
 * reacts only to hits dealt by MainPlayerCharacter. killGamePlayer starts two timed coroutines:
 * one places the explosion effect and a later one damages nearby enemies. Melee runs through
 * checkIfHitTargetWithAttackNumber, which tests a point ahead of the pet and calls
 * attackDidHitTargetPlayer on a hit.
 */
using UnityEngine;

public class LavaLeaperPet : PetGamePlayer {
    public GameObject hitVFX, deathExplosionVFX;
    private float chanceToDealDoubleDmg = 15; //15% chance to deal 2x dmg

    protected override void Awake() {
        base.Awake();
        this.attackCooldownDuration = 0.8f;
        this.rangeRequiredForAttack = 1.5f;
    }

    protected override void Start() {
        base.Start();

        // In preview mode only, the pet is turned 180 degrees about Y, scaled to 80% on every axis
        // and set just above its parent's origin; in play the transform stays as base.Start left
        // it.
        if ( this.isInPreviewMode ) {
            this.transform.localRotation = Quaternion.Euler( new Vector3(0, 180.0f, 0) );
            this.transform.localScale = new Vector3( this.transform.localScale.x*0.8f, this.transform.localScale.y*0.8f, this.transform.localScale.z*0.8f );
            this.transform.localPosition = new Vector3(0, 0.05f, 0);
        }
    }

    /// <summary>
    /// The chance is rolled once per damage event, and the sufferer must still be alive after the
    /// original hit, so a killing blow never gets the extra damage.
    /// </summary>
    protected override void gamePlayerSufferedDmgEventListenerFunc(object sender, System.EventArgs ea) {
        GamePlayerDamageSufferedEventArg eArg = (GamePlayerDamageSufferedEventArg)ea;
        if ( eArg.damageDealerPlayer is MainPlayerCharacter) {
            bool randBool = Extensions.GetSuccessResultFromChanceOutOf100(this.chanceToDealDoubleDmg);
            if (randBool && !eArg.damageSuffererPlayer.gamePlayerIsDead) {
                this.dealDoubleDmgToEnemy(eArg.damageSuffererPlayer, eArg.damageAmount);
            }
        }
    }

    private void dealDoubleDmgToEnemy(GamePlayer enmy, int origDmg) {
        if (enmy.gamePlayerIsDead) { return; }
        if ( enmy.isImmuneToDamage ) { return; }
        // The extra damage is capped to leave the enemy on at least 1 health, so it can never
        // kill: with health 30 and an original hit of 50, Min(29, 50) = 29 and health ends at 1.
        int actualDmgStaged = Mathf.Min(enmy.health-1, origDmg);
        enmy.health -= actualDmgStaged;
        if ( enmy.health < 1) {
            enmy.health = 1;
        }
        this.gameScene.inGameLayer.addTextInGameSceneWorld(enmy.getLocationFromPhysicsBodyCenter(), "2x Damage", GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);
    }

    #region pet skill
    public override void killGamePlayer() {
        base.killGamePlayer();
        this.activateDeathExplosion();
    }

    /// <summary>
    /// The damage is fixed now, at death, as ten times attackDamage (attackDamage 12 gives 120).
    /// Both coroutines count from this call, so the effect appears after 0.5 s and the damage lands
    /// after 1.7 s.
    /// </summary>
    private void activateDeathExplosion() {
        StartCoroutine(
            Extensions.DelayWithDurationAndCallback(0.5f, () => {
                //instantiate explosion vfx first
                float rotY = this.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
                // A negative distance puts the effect 1 unit behind the pet: with Y rotation 0,
                // sin is 0 and cos is 1, so the point moves -1 on Z. Its height is then set to
                // ground height plus 0.4.
                float dist = -1f;
                Vector3 vfxLoc = this.getLocationFromPhysicsBodyCenter();
                vfxLoc = new Vector3(vfxLoc.x + Mathf.Sin(rotY) * dist, 0, vfxLoc.z + Mathf.Cos(rotY) * dist);
                vfxLoc.y = gameScene.getGroundHeightFromLocation(vfxLoc) + 0.4f;

                GameObject vfx = Instantiate (this.deathExplosionVFX) as GameObject;
                vfx.transform.position = vfxLoc;
            })
            );

        int damage = this.attackDamage*10;

        StartCoroutine(
            Extensions.DelayWithDurationAndCallback(1.7f, () => {

                // The position is read when the callback runs, not at death. The loop walks a
                // copied array, so changes to enemyTeam while damage is dealt do not affect it.
                // Immune enemies are skipped before damage, knockback and effect.
                float explosionRange = 5f;
                Vector3 loc = this.getLocationFromPhysicsBodyCenter();

                foreach (Monster enemy in this.gameScene.enemyTeam.ToArray()) {
                    if (Extensions.ReturnXZLengthFromVectors(loc, enemy.transform.position) < explosionRange) {
                        if ( enemy.isImmuneToDamage ) { continue; }
                        bool didkillEnemy =  enemy.sufferDamageFromGamePlayer(this, damage);
                        enemy.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 2f);

                        if (this.hitVFX != null) {
                            GameObject vfx = Instantiate(this.hitVFX) as GameObject;
                            vfx.transform.position = enemy.getLocationFromPhysicsBodyCenter();
                        }
                    }
                }
            })
            );
    }
    #endregion

    #region attack related methods
    /// <summary>
    /// With no target nothing happens. The test point lies 1.5 units ahead in the facing direction
    /// at y = 0; facing 90 degrees, it sits at x + 1.5. A hit needs the target within 2 units of
    /// it.
    /// </summary>
    public override void checkIfHitTargetWithAttackNumber(int atkNumber) {
        if (!this.targetPlayer) { return; }

        float rotY = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
        float dist = 1.5f; //determines location of hit radar
        float hitRange = 2.0f; //determines range of hit radar

        Vector3 loc = new Vector3(transform.position.x + Mathf.Sin(rotY) * dist, 0, transform.position.z + Mathf.Cos(rotY) * dist);

        float distance = Extensions.ReturnXZLengthFromVectors(loc, this.targetPlayer.transform.position);
        if (distance < hitRange) {
            this.attackDidHitTargetPlayer(atkNumber);
        }
    }

    /// <summary>
    /// Deals plain attackDamage and ignores the kill result; the hit effect spawns only when hitVFX
    /// is assigned.
    /// </summary>
    public override void attackDidHitTargetPlayer(int atkNumber) {
        bool killEnemy = this.targetPlayer.sufferDamageFromGamePlayer(this, this.attackDamage);

        if (this.hitVFX != null) {
            GameObject vfx = Instantiate(this.hitVFX) as GameObject;
            vfx.transform.position = this.targetPlayer.getLocationFromPhysicsBodyCenter();
        }
    }
    #endregion


}
