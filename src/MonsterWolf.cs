/*
 * A wolf monster, twice as fast as the other monsters here, that registers two attacks in Awake.
 * It damages its target when the target is horizontally within range of a point ahead of its body.
 * It adds no sound or visual effect, and level and version handling is passed to Monster.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterWolf : Monster{
    
    
    public MonsterWolf() { }
    
    protected override void Awake () {
        
        base.Awake ();
        
        // Set after base.Awake so that it replaces the base value. At 4.0 it is double the 2.0 of
        // the troll and vulture classes.
        movementSpeed = 4.0f;
        
        createMonsterAttack(25, 2.0f, 0.0f, 2.0f, 1);
        createMonsterAttack(30, 2.5f, 0.0f, 2.0f, 2);
        
    }
    
    
    public override void setMonsterLevelAndVersion(int lvl, int vrsn) {
        base.setMonsterLevelAndVersion (lvl, vrsn);
    }
    
    
    public override void checkIfHitTargetWithAttackNumber(int atkNumber) {
        
        // Without a target there is nothing to measure, and the transform access below would fail.
        if (targetPlayer == null) {
            return;
        }

        // Converts the yaw to radians so that sin and cos point the hit centre along the facing on
        // the XZ plane.
        float bodyAngle = 2.0f * Mathf.PI * this.transform.rotation.eulerAngles.y / 360.0f;

        float hitCenterFromBody = 1.0f;
        // The defaults apply to attack 1. Attack 2 moves the centre to 1.2 ahead and shrinks the
        // radius to 1.2.
        float maxDist = 1.75f;
        
        if (atkNumber == 2) {
            hitCenterFromBody = 1.2f;
            maxDist = 1.2f;
        }
        
        Vector3 hitCenter = new Vector3 (
            this.transform.position.x + Mathf.Sin (bodyAngle)*hitCenterFromBody , 
            0.0f , 
            this.transform.position.z + Mathf.Cos (bodyAngle)*hitCenterFromBody 
        );
        
        // Only horizontal distance is compared, so vertical offset does not matter.
        float dist = Extensions.ReturnXZLengthFromVectors(hitCenter, targetPlayer.transform.position);
        
        if(dist < maxDist){
            attackDidHitTargetPlayer(atkNumber);
        }
        
    }
    
    
    public override void attackDidHitTargetPlayer(int atkNumber) {
        
        // Deals the base class's attackDamage. The survival result is not used.
        bool targetStillAlive = targetPlayer.sufferDamageFromGamePlayer (this, attackDamage);
        
        if (targetStillAlive == false) {
        }
    }
    
    
    
    public override void activateAttack() {
        
        base.activateAttack ();
        
        // Calls the empty visual hook below, so activation behaves like the base class's.
        this.activateAttackVisualEffects (targetAttackNumber);
        
    }
    
    
    //For animation event:
    public override void activateAttackVisualEffects(int atkNumber) {
        
    }
    
    
}
