/*
 * A vulture monster that registers two attacks in Awake and damages its target when the target is
 * horizontally within range of a point ahead of its body. Attack 1 also plays an energy hit sound
 * on contact. Level and version handling is passed to Monster, and the attack visual hook does
 * nothing here.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterVulture : Monster{
    
    
    public MonsterVulture() { }
    
    protected override void Awake () {
        
        base.Awake ();
        
        movementSpeed = 2.0f;
        
        createMonsterAttack(25, 2.0f, 0.0f, 2.0f, 1);
        createMonsterAttack(30, 2.5f, 0.0f, 2.0f, 2);
        
    }
    
    
    public override void setMonsterLevelAndVersion(int lvl, int vrsn) {
        base.setMonsterLevelAndVersion (lvl, vrsn);
    }
    
    
    public override void checkIfHitTargetWithAttackNumber(int atkNumber) {
        
        // Returns early without a target, since the distance check below reads the target's
        // transform.
        if (targetPlayer == null) {
            return;
        }

        // The yaw in degrees becomes radians, and sin and cos give the facing on the XZ plane.
        float bodyAngle = 2.0f * Mathf.PI * this.transform.rotation.eulerAngles.y / 360.0f;

        float hitCenterFromBody = 1.0f;
        // Attack 1 reaches 1.75 around a point 1 unit ahead. Attack 2 is narrower: 1.2 around a
        // point 1.2 units ahead.
        float maxDist = 1.75f;
        
        if (atkNumber == 2) {
            hitCenterFromBody = 1.2f;
            maxDist = 1.2f;
        }
        
        Vector3 hitCenter = new Vector3 (
            this.transform.position.x + Mathf.Sin (bodyAngle)*hitCenterFromBody, 
            0.0f, 
            this.transform.position.z + Mathf.Cos (bodyAngle)*hitCenterFromBody 
        );
        
        // Height is ignored; only the XZ distance between the hit point and the target counts.
        float dist = Extensions.ReturnXZLengthFromVectors(hitCenter, targetPlayer.transform.position);
        
        if(dist < maxDist){
            attackDidHitTargetPlayer(atkNumber);
        }
        
    }
    
    
    public override void attackDidHitTargetPlayer(int atkNumber) {
        
        // attackDamage comes from the base class for the attack in progress. Whether the target
        // survived is not used.
        bool targetStillAlive = targetPlayer.sufferDamageFromGamePlayer (this, attackDamage);
        
        if (targetStillAlive == false) {
        }
        
        // The sound plays only for attack 1, after the damage has been applied.
        if (atkNumber == 1) {
            AudioController.Play ("EnergyHit");
        }
    }
    
    
    
    public override void activateAttack() {
        
        base.activateAttack ();
        
        // The visual hook is empty here, so only the base activation has an effect.
        this.activateAttackVisualEffects (targetAttackNumber);
        
    }
    
    
    //For animation event:
    public override void activateAttackVisualEffects(int atkNumber) {
        
    }

    
}
