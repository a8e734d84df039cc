/*
 * A troll-type monster that registers two attacks in Awake. On a hit check it damages its target
 * when the target stands horizontally within range of a point ahead of its body. It adds no visual
 * effects or sounds of its own and passes level and version handling straight to Monster.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterTrollBerserker : Monster{
    
    
    public MonsterTrollBerserker() { }
    
    protected override void Awake () {
        
        base.Awake ();
        
        // The speed is set after base.Awake so that it replaces whatever the base class assigned.
        movementSpeed = 2.0f;
        
        createMonsterAttack(25, 3.0f, 0.0f, 2.0f, 1);
        createMonsterAttack(30, 3.5f, 0.0f, 2.0f, 2);
    }
    
    
    public override void setMonsterLevelAndVersion(int lvl, int vrsn) {
        base.setMonsterLevelAndVersion (lvl, vrsn);
    }
    
    
    public override void checkIfHitTargetWithAttackNumber(int atkNumber) {
        
        // Returns early when there is no target, because the distance check reads the target's
        // transform.
        if (targetPlayer == null) {
            return;
        }
        
        // The yaw in radians gives the facing. Attack 1 tests a 1.75 radius around a point 1 unit
        // ahead, and attack 2 a 1.2 radius around a point 1.2 units ahead, both on XZ only.
        float bodyAngle = 2.0f * Mathf.PI * this.transform.rotation.eulerAngles.y / 360.0f;

        float hitCenterFromBody = 1.0f;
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

        float dist = Extensions.ReturnXZLengthFromVectors(hitCenter, targetPlayer.transform.position);

        if(dist < maxDist){
            attackDidHitTargetPlayer(atkNumber);
        }
        
    }
    
    
    public override void attackDidHitTargetPlayer(int atkNumber) {
        
        // The result tells whether the target survived; nothing is done with it here.
        bool targetStillAlive = targetPlayer.sufferDamageFromGamePlayer (this, attackDamage);
        
        if (targetStillAlive == false) {
        }
    }
    
    
    
    public override void activateAttack() {
        
        base.activateAttack ();
        
        // activateAttackVisualEffects is empty in this class, so this runs only the base attack
        // behaviour.
        this.activateAttackVisualEffects (targetAttackNumber);
        
    }
    
    
    //For animation event:
    public override void activateAttackVisualEffects(int atkNumber) {
        
    }
    
    
}
