/*
 * A single-hit-point target that takes damage the way a GamePlayer does, then calls
 * objectWasAttacked once its health reaches zero. That call marks it collected and immune to
 * damage, and subclasses override it to react to the final hit. Each hit's damage is rolled with a
 * spread and a possible critical multiplier taken from the attacker, then shown as floating world
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackableObject : GamePlayer {

	public bool objectHasBeenCollected;

	public AttackableObject() { }


	protected override void Awake () {
		
		base.Awake ();
		
		// With one hit point, any hit whose rolled damage is at least 1 drops health below 1 and
		// triggers collection on that same hit.
		maxHealth = 1;
		
		health = maxHealth;
		
		// Placed in the scene, never spawned: ready once awake (the mini map marks ready objects).
		gamePlayerIsReady = true;
	}

	public virtual void objectWasAttacked() {
		objectHasBeenCollected = true;
		isImmuneToDamage = true;
	}
    
    
	public override bool sufferDamageFromGamePlayer(GamePlayer damageDealerPlayer, int damage) {

		// Once collected, every later hit is ignored: no health change, no text, and false is
		// reported as if the target were gone.
		if (objectHasBeenCollected) {
			return false;
		}

        // The roll scales damage by 0.9 to 1.1 and truncates it, so a damage of 20 becomes 18 to
        // 22.
        int generatedDamage = (int) (damage * Extensions.GetRandomFloatBetween(0.9f, 1.1f));

        // criticalChance is truncated to a whole percentage. A critical then multiplies the
        // already-rolled damage, so 20 at a rate of 1.5 becomes 30.
        bool didCritDamage = Extensions.GetSuccessResultFromChanceOutOf100((int) damageDealerPlayer.criticalChance);

        if(didCritDamage){
            generatedDamage = (int) (generatedDamage * damageDealerPlayer.criticalDamageRate);
        }
        
        health -= generatedDamage;

		if (health < 1) {
			health = 0;
			objectWasAttacked();
		}

		activateDamageTakenEffect ();
        
        if(didCritDamage){
            gameScene.inGameLayer.addTextInGameSceneWorld ( transform.position, generatedDamage.ToString(),  GameSceneWorldTextType.kGameSceneWorldTextTypeCriticalDamageToEnemy);
        } else {
            gameScene.inGameLayer.addTextInGameSceneWorld ( transform.position, generatedDamage.ToString(),  GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);
        }
        
        // Returns false once health is zero, which attackers read as the target no longer being
        // alive.
        return health > 0;
		
	}


}
