/*
 * Runs a boss monster with attacks numbered 1, 2 and 4, where attack 2 is a jump. activateAttack
 * fixes a landing point up to 5 ahead and marks it, activateWolfJumpDash moves the controller
 * there over 0.3 seconds, and activateWolfJumpBlastAtk spawns the blast and checks attack 2's hit
 * zone. jumpAtkLoc carries the landing point between those three calls. OnEnable applies the
 * preset's skin and Kodan tuning, and setMonsterLevelAndVersion replaces the body material and
 * adds scale for version 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterWolfBoss : MonsterBoss
{
    /// <summary>
    /// Written only when attack 2 starts; the jump dash moves to whatever value it holds.
    /// </summary>
    private Vector3 jumpAtkLoc = Vector3.zero;

    [Header("Wolf Settings")]
    public Preset preset;
    public List<Material> skins;
    protected bool randomizeSkinChoice = false;
    public GameObject bodymesh;
    public GameObject hitVFX;
    public GameObject jumpBlastVFX;
    public enum Preset
    {
        Random, Kodan
    };
    /// <summary>
    /// Unity runs Awake before OnEnable, so the Kodan preset's movementSpeed of 4 replaces the 3.5
    /// set here.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        attackCooldownDuration = 2f;
        movementSpeed = 3.5f;

        //1
        createMonsterAttack(50, 2.2f, 0f, 3f, 1);
        //2
        createMonsterAttack(75, 4f, 0f, 3f, 2);
        createMonsterAttack(45, 2.2f, 0f, 3f, 4);
    }

    private void OnEnable()
    {
        CheckForPreset();
    }

    /// <summary>
    /// Random picks an index from 0 up to skins.Count − 1, Kodan uses index 2, so the list needs at
    /// least three entries, and other presets use index 1. The loop assigns the same
    /// single-material array once per skin, and an empty list leaves the materials untouched.
    /// Kodan's scale multiplies onto the current scale on every enable.
    /// </summary>
    private void CheckForPreset()
    {
        int chosenIndex = 1;
        switch (preset)
        {
            case Preset.Random:
                randomizeSkinChoice = true;
                break;
            case Preset.Kodan:
                randomizeSkinChoice = false;
                chosenIndex = 2;
                playerName = "Kodan";
                transform.localScale *= 1.25f;
                movementSpeed = 4f;
                GetComponent<Animator>().speed = 1.25f;
                break;
            default:
                randomizeSkinChoice = false;
                break;
        }

        chosenIndex = (randomizeSkinChoice) ? UnityEngine.Random.Range(0, skins.Count) : chosenIndex;
        for (int i = 0; i < skins.Count; i++)
        {
            bodymesh.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new Material[] {skins[chosenIndex]};
        }

    }

    protected override void Start()
    {
        base.Start();

        AudioController.Play("WolfBoss_Growl_1", transform.position, null);
    }

    public override void killGamePlayer()
    {
        base.killGamePlayer();

        AudioController.Play("WolfBoss_Dying_1", transform.position, null);
    }

    /// <summary>
    /// Version 2 loads "Wolf_04" and adds 0.1 to each scale axis, so a scale of 1 becomes 1.1.
    /// Every other version loads "Wolf_02" and keeps its scale.
    /// </summary>
    public override void setMonsterLevelAndVersion(int lvl, int vrsn)
    {
        base.setMonsterLevelAndVersion(lvl, vrsn);

        Transform childTransformMesh = transform.Find("BodyMesh");
        Renderer childRenderer = childTransformMesh.GetComponent<Renderer>();

        string matString = "Wolf_02";
        if (vrsn == 2)
        {
            matString = "Wolf_04";
        }
        Material mat = Resources.Load<Material>(matString);
        childRenderer.material = mat;

        float scaleInc = 0f;
        if (vrsn == 2)
        {
            scaleInc = 0.1f;
        }
        transform.localScale = new Vector3(transform.localScale.x + scaleInc, transform.localScale.y + scaleInc, transform.localScale.z + scaleInc);
    }

    public override void playRunSound()
    {
        AudioController.Play("WolfBoss_Run", transform.position, null);
    }

    /// <summary>
    /// Attack 1 and any unlisted number test a circle 2 ahead with radius 1.6. Attack 2 tests one
    /// only 0.5 ahead with radius 2.8, centred near the landing spot, and attack 4 tests 2 ahead
    /// with radius 1.5. Attack 4 also locks rotation, which activateAttack unlocked.
    /// </summary>
    public override void checkIfHitTargetWithAttackNumber(int atkNumber)
    {
        if (!isTargetPlayerAttackable())
        {
            return;
        }

        Vector3 atkLoc = Vector3.zero;
        float angY = Mathf.Deg2Rad * (transform.rotation.eulerAngles.y);
        float atkLocationOffsetRadius = 2f;
        float atkRadius = 1.6f;

        if (atkNumber == 2)
        {
            atkLocationOffsetRadius = 0.5f;
            atkRadius = 2.8f;
        }

        if (atkNumber == 4)
        {
            isAllowedToRotate = false;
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
    /// Attack 2 knocks the target down and attack 4 gives a light default knockback. The hit effect
    /// spawns even when no damage was taken.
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

            if (atkNumber == 4)
            {
                targetPlayer.rotateToFaceLocation(getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);

                gameScene.playerCamera.activateAttackHitShake();
                activateHeavyBloodVFXOnTarget();
            }
        }

        GameObject go = Instantiate(hitVFX);
        go.transform.position = targetPlayer.getLocationFromPhysicsBodyCenter();
    }

    public override void activateAttack()
    {
        base.activateAttack();

        if (targetAttackNumber == 1)
        {
            AudioController.Play("WolfBoss_Attack_1", transform.position, null);
        }

        if (targetAttackNumber == 2)
        {
            Vector3 vfxLoc = getLocationFromPhysicsBodyCenter();
            float angY = Mathf.Deg2Rad * (transform.eulerAngles.y);
            float mag = Extensions.ReturnXZLengthFromVectors(vfxLoc, targetPlayer.getLocationFromPhysicsBodyCenter());
            // Caps the jump length: a target 8 away gives 5. The landing point lies along the
            // boss's facing, not toward the target, and is then snapped to ground height.
            if ( mag > 5f)
            {
                mag = 5f;
            }
            Vector3 newDir = new Vector3(Mathf.Sin(angY) * mag, 0, Mathf.Cos(angY) * mag);
            jumpAtkLoc = vfxLoc + newDir;
            jumpAtkLoc.y = gameScene.getGroundHeightFromLocation(jumpAtkLoc);
            activateAtkCircleWarningMarker(1.4f, jumpAtkLoc, 0.8f);
        }

        if (targetAttackNumber == 4)
        {
            isAllowedToRotate = true;
            AudioController.Play("WolfBoss_Attack_4", transform.position, null);
        }
    }

    public void activateWolfJumpDash()
    {
        Vector3 vfxLoc = getLocationFromPhysicsBodyCenter();
        // Moves from the current body centre to the stored landing point over 0.3 seconds.
        StartCoroutine(Extensions.MoveCharacterOverTime(physicsCharacterController, vfxLoc, jumpAtkLoc, 0.3f));
        AudioController.Play("WolfBoss_Attack_2_JumpDash", transform.position, null);
    }

    public void activateWolfJumpBlastAtk()
    {
        float angY = Mathf.Deg2Rad * (transform.rotation.eulerAngles.y);
        float atkLocationOffsetRadius = 0.3f;
        Vector3 vfxLoc = new Vector3(transform.position.x + Mathf.Sin(angY) * atkLocationOffsetRadius, 0, transform.position.z + Mathf.Cos(angY) * atkLocationOffsetRadius);
        vfxLoc.y = gameScene.getGroundHeightFromLocation(vfxLoc);

        GameObject go = Instantiate(jumpBlastVFX);
        go.transform.position = vfxLoc;
        // Uses attack 2's near-centred zone, so the blast hits a target standing around the
        // landing point.
        checkIfHitTargetWithAttackNumber(2);

        AudioController.Play("WolfBoss_Attack_2_JumpBlaskAtk", transform.position, null);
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
