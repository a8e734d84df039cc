/*
 * Runs a boss monster with two attacks: a wide circle far ahead of it, and a close strike that
 * knocks the target down. activateAttack shows a warning marker on the target for attack 1 and
 * unlocks rotation for attack 2. activateAttack1TestVFX spawns a blast and runs the attack 1 hit
 * check at once, and a hit passes to attackDidHitTargetPlayer for damage and reactions.
 * FixedUpdate and Update only forward to the base.
 */
using UnityEngine;

public class MonsterVultureBoss : MonsterBoss
{
    public GameObject hitVFX;
    public GameObject testBlastVFX;

    protected override void Awake()
    {
        base.Awake();
        attackCooldownDuration = 2f;
        movementSpeed = 3.5f;

        //1
        createMonsterAttack(50, 2.2f, 0f, 3f, 1);
        //2
        createMonsterAttack(75, 4f, 0f, 3f, 2);
    }

    /// <summary>
    /// Attack 1 tests a circle 5 ahead with radius 2.8, and attack 2 one 2 ahead with radius 1.5.
    /// Any other number uses 5 ahead with radius 1.6. For example, a boss at the origin facing +Z
    /// tests attack 2 around (0, 0, 2), so a target at (0, 0, 3) is 1 away and is hit.
    /// </summary>
    public override void checkIfHitTargetWithAttackNumber(int atkNumber)
    {
        Debug.Log("Checking if " + playerName + " hit target with attack number " + atkNumber);
        if (!isTargetPlayerAttackable())
        {
            return;
        }

        Vector3 atkLoc = Vector3.zero;
        float angY = Mathf.Deg2Rad * (transform.rotation.eulerAngles.y);
        float atkLocationOffsetRadius = 5f;
        float atkRadius = 1.6f;

        if (atkNumber == 1)
        {
            atkLocationOffsetRadius = 5f;
            atkRadius = 2.8f;
        }

        if (atkNumber == 2)
        {
            atkLocationOffsetRadius = 2f;
            atkRadius = 1.5f;
        }

        atkLoc = new Vector3(transform.position.x + Mathf.Sin(angY) * atkLocationOffsetRadius, 0, transform.position.z + Mathf.Cos(angY) * atkLocationOffsetRadius);

        if (Extensions.ReturnXZLengthFromVectors(atkLoc, targetPlayer.transform.position) < atkRadius)
        {
            attackDidHitTargetPlayer(atkNumber);
        }
    }

    /// <summary>
    /// Only attack 2 knocks the target down. The hit effect is optional here and spawns whether or
    /// not damage was taken.
    /// </summary>
    public override void attackDidHitTargetPlayer(int atkNumber)
    {
        bool didCharacterSufferDamage = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);

        if (didCharacterSufferDamage)
        {
            if (atkNumber == 1)
            {
                gameScene.playerCamera.activateAttackHitShake();
                activateHeavyBloodVFXOnTarget();
            }

            if (atkNumber == 2)
            {
                targetPlayer.rotateToFaceLocation(getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 1f);

                gameScene.playerCamera.activateStrongAttackHitShake();
                activateHeavyBloodVFXOnTarget();
            }
        }

        if (hitVFX != null)
        {
            GameObject go = Instantiate(hitVFX);
            go.transform.position = targetPlayer.getLocationFromPhysicsBodyCenter();
        }
    }

    public override void activateAttack()
    {
        base.activateAttack();

        if (targetAttackNumber == 1)
        {
            // Passes the target itself instead of a fixed point to the circle marker.
            activateAtkCircleWarningMarker(1.4f, targetPlayer, 0.8f);
        }

        if (targetAttackNumber == 2)
        {
            isAllowedToRotate = true;
        }
    }

    public void activateAttack1TestVFX()
    {
        float angY = Mathf.Deg2Rad * (transform.rotation.eulerAngles.y);
        float atkLocationOffsetRadius = 1f;
        Vector3 vfxLoc = new Vector3(transform.position.x + Mathf.Sin(angY) * atkLocationOffsetRadius, 0, transform.position.z + Mathf.Cos(angY) * atkLocationOffsetRadius);
        vfxLoc.y = gameScene.getGroundHeightFromLocation(vfxLoc);

        GameObject go = Instantiate(testBlastVFX);
        go.transform.position = vfxLoc;

        // The hit test uses attack 1's zone 5 ahead, even though the blast effect is placed only 1
        // ahead.
        checkIfHitTargetWithAttackNumber(1);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    protected override void Update()
    {
        base.Update();
    }
}
