/*
 * Runs a boss monster with three registered attacks: a close strike, a two-zone ground strike that
 * knocks the target down, and a shield that cuts incoming damage for twelve seconds. Awake sets
 * tuning and registers the attacks, OnEnable applies the preset's name and scale, and
 * setMonsterLevelAndVersion picks the body material, the weapon pair and the attack list for a
 * version. The public activate methods spawn effects and lock rotation, which activateAttack had
 * unlocked at the start of the attack. Hit checks test the target against a circle ahead of the
 * boss before attackDidHitTargetPlayer applies damage and reactions. The active shield object is
 * shared by activateShieldVFX, which creates it, Update, which moves it, and killGamePlayer, which
 * destroys it.
 */
using System;
using UnityEngine;

public class MonsterManticoreBoss : MonsterBoss
{
    /// <summary>
    /// Presets read by OnEnable; Random only renames, and TheOverseerIII changes neither name nor
    /// scale.
    /// </summary>
    public enum Preset
    {
        Random, Bonebreaker, TheOverseer, TheOverseerII, TheOverseerIII
    };

    public GameObject[] rockWaveVFX;
    public GameObject shieldVFX;
    /// <summary>
    /// Holds the shield object shown by activateShieldVFX, or null; Update stops moving it once
    /// Destroy has removed it after its duration, since Unity then compares it equal to null.
    /// </summary>
    private GameObject activeShieldVFX;
    public GameObject bloodVFX;
    public GameObject hitVFX;
    public GameObject incomingAtkWarningMarker;

    public Preset preset;

    /// <summary>
    /// Scale is multiplied onto the current localScale, so each enable compounds it: a Bonebreaker
    /// enabled twice ends at 1.25 × 1.25 = 1.5625 of its starting size.
    /// </summary>
    protected void OnEnable()
    {
        switch (preset)
        {
            case Preset.Random:
                playerName = "Manticore";
                break;

            case Preset.Bonebreaker:
                playerName = "Bonebreaker";
                transform.localScale *= 1.25f;
                break;

            case Preset.TheOverseer:
                playerName = "The Overseer";
                transform.localScale *= 1.15f;
                break;

            case Preset.TheOverseerII:
                playerName = "The Overseer II";
                transform.localScale *= 1.30f;
                break;

            case Preset.TheOverseerIII:
                break;

            default:
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Set after base.Awake so these values replace whatever the base assigns.
        attackCooldownDuration = 2.2f;
        movementSpeed = 2.5f;

        //1
        createMonsterAttack(50, 2.8f, 0f, 3f, 1);
        //2
        createMonsterAttack(80, 4.5f, 0f, 6f, 2);
        //3
        createMonsterAttack(0, 5f, 10f, 12f, 3);
    }

    protected override void Start()
    {
        base.Start();

        AudioController.Play("ManticoreBoss_Growl_1", transform.position, null);
    }

    public override void playDeathSound()
    {
        AudioController.Play("ManticoreBoss_Dying_1", transform.position, null);
    }

    public override void playRunSound()
    {
        AudioController.Play("ManticoreBoss_Run", transform.position, null);
    }

    /// <summary>
    /// Loads the material named "Manticore_0" plus the version from Resources, so version 3 loads
    /// "Manticore_03". It then hides all four weapon pairs and shows only the matching one, and a
    /// version outside 1 to 4 leaves every pair hidden. A missing child named by transform.Find
    /// makes the following line throw.
    /// </summary>
    public override void setMonsterLevelAndVersion(int lvl, int vrsn)
    {
        base.setMonsterLevelAndVersion(lvl, vrsn);

        Transform childTransformMesh = transform.Find("BodyMesh");
        Renderer childRenderer = childTransformMesh.GetComponent<Renderer>();

        string matString = "Manticore_0" + vrsn;
        Material mat = Resources.Load<Material>(matString);
        childRenderer.material = mat;


        Transform childTransformLWeapon = transform.Find("LWeapon" + vrsn);
        Transform childTransformRWeapon = transform.Find("RWeapon" + vrsn);

        for (int i = 1; i <= 4; i++ )
        {
            Transform lWep = transform.Find("LWeapon" + i);
            Transform rWep = transform.Find("RWeapon" + i);

            lWep.gameObject.SetActive(false);
            rWep.gameObject.SetActive(false);

            if (vrsn == i)
            {
                lWep.gameObject.SetActive(true);
                rWep.gameObject.SetActive(true);
            }
        }

        // Removes the entry at index 2, which is the third attack registered in Awake when the
        // base list starts empty, leaving version 1 with the first two attacks.
        if (monsterVersion == 1)
        {
            monsterAttacks.RemoveAt(2);
        }
    }

    public override void killGamePlayer()
    {
        base.killGamePlayer();

        if (activeShieldVFX != null)
        {
            Destroy(activeShieldVFX);
            activeShieldVFX = null;
        }
    }

    /// <summary>
    /// Attack 2 first tests a far circle 4.8 ahead with radius 2.8, and tests the near circle only
    /// if that misses, so it never hits twice. Every other attack tests one circle 2.2 ahead with
    /// radius 2.8. For example, a boss at the origin with yaw 90° has a far centre at (4.8, 0, 0),
    /// and a target at (6, 0, 1) lies about 1.56 away, which counts as a hit.
    /// </summary>
    public override void checkIfHitTargetWithAttackNumber(int atkNumber)
    {
        if (!isTargetPlayerAttackable())
        {
            return;
        }

        Vector3 atkLoc = Vector3.zero;
        // Mathf.Deg2Rad (pi/180) turns the yaw in degrees into radians; sin gives the X
        // offset and cos the Z offset of a point straight ahead.
        float angY = Mathf.Deg2Rad * ( transform.rotation.eulerAngles.y );
        float atkLocationOffsetRadius = 2.2f;
        float atkRadius = 2.8f;


        bool isDoneChecking = false;
        if (atkNumber == 2)
        {
            atkLocationOffsetRadius = 2.5f;
            atkRadius = 2.25f;

            float atkLocationOffsetRadius0 = 4.8f;
            float atkRadius0 = 2.8f;
            atkLoc = new Vector3(transform.position.x + Mathf.Sin(angY) * atkLocationOffsetRadius0, 0, transform.position.z + Mathf.Cos(angY) * atkLocationOffsetRadius0);

            if (Extensions.ReturnXZLengthFromVectors(atkLoc, targetPlayer.transform.position) < atkRadius0)
            {
                attackDidHitTargetPlayer(atkNumber);
                isDoneChecking = true;
            }
        }

        if (!isDoneChecking)
        {
            atkLoc = new Vector3(transform.position.x + Mathf.Sin(angY) * atkLocationOffsetRadius, 0, transform.position.z + Mathf.Cos(angY) * atkLocationOffsetRadius);

            if (Extensions.ReturnXZLengthFromVectors(atkLoc, targetPlayer.transform.position) < atkRadius)
            {
                attackDidHitTargetPlayer(atkNumber);
            }
        }
    }

    /// <summary>
    /// Knockback, camera shake and blood run only when the damage call reports that damage was
    /// taken; attack 3 gets no reaction. The hit effect spawns in every case.
    /// </summary>
    public override void attackDidHitTargetPlayer(int atkNumber)
    {
        bool didCharacterSufferDamage = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);

        if (didCharacterSufferDamage)
        {
            if (atkNumber == 1)
            {
                float knockBackStrength = 1f;
                targetPlayer.rotateToFaceLocation(getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeStrong, knockBackStrength);

                gameScene.playerCamera.activateStrongAttackHitShake();

                activateHeavyBloodVFXOnTarget();
            }

            if (atkNumber == 2)
            {
                targetPlayer.rotateToFaceLocation(getLocationFromPhysicsBodyCenter());
                targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 1.5f);

                gameScene.playerCamera.activateStrongAttackHitShake();

                activateHeavyBloodVFXOnTarget();
            }
        }

        GameObject go = Instantiate(hitVFX);
        go.transform.position = targetPlayer.getLocationFromPhysicsBodyCenter();
    }

    /// <summary>
    /// Rotation is unlocked here for the wind-up. The activate methods for the slash, marker and
    /// rock wave lock it again, so turning is possible only between attack start and those calls.
    /// </summary>
    public override void activateAttack()
    {
        base.activateAttack();

        isAllowedToRotate = true;

        switch (targetAttackNumber)
        {
            case 1:
                AudioController.Play("ManticoreBoss_Attack_1", transform.position, null);
                break;
            case 2:
                AudioController.Play("ManticoreBoss_Attack_2", transform.position, null);
                break;
            case 3:
                AudioController.Play("ManticoreBoss_Attack_3", transform.position, null);
                break;
        }
    }

    public void activateAtk1SlashVFX()
    {
        isAllowedToRotate = false;

        // Version 4 reuses slash preset 1; every other version uses its own number as the preset.
        int vrsn = monsterVersion;
        if (monsterVersion == 4)
        {
            vrsn = 1;
        }
        SlashTrailVFXGenerator slashTrailVFXGen = GetComponent<SlashTrailVFXGenerator>();
        slashTrailVFXGen.activateSlashTrailVFXFromPresetNum(vrsn);
    }

    public void activateAtk2WarningMarker()
    {
        isAllowedToRotate = false;

        activateAtkRectWarningMarker(1.3f, 1.5f, 0.5f);
    }

    public void activateAtk2VFX()
    {
        isAllowedToRotate = false;

        // The array is indexed from zero, so version 1 uses element 0 and the array needs at least
        // monsterVersion entries.
        int vfxIdx = monsterVersion - 1;

        float angY = Mathf.Deg2Rad * (transform.rotation.eulerAngles.y);
        float vfxOffsetRadius = 2.2f;
        // Places the rock wave 2.2 ahead on the ground, turned only by the boss's yaw.
        Vector3 vfxLoc = new Vector3(transform.position.x + Mathf.Sin(angY) * vfxOffsetRadius, 0, transform.position.z + Mathf.Cos(angY) * vfxOffsetRadius);
        vfxLoc.y = gameScene.getGroundHeightFromLocation(vfxLoc);

        GameObject go = Instantiate(rockWaveVFX[vfxIdx]);
        go.transform.position = vfxLoc;
        go.transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y, 0f));

        gameScene.playerCamera.activateAttackHitShake();
    }

    /// <summary>
    /// Each call adds its own 75 to reduceDamageByPercent and removes that same 75 after 12
    /// seconds, so overlapping calls stack and unwind independently. A new call replaces
    /// activeShieldVFX while the older object still expires on its timer. A target within 1.6 of
    /// the body centre is turned toward the boss and pushed back.
    /// </summary>
    public void activateShieldVFX()
    {
        float angY = Mathf.Deg2Rad * (transform.rotation.eulerAngles.y);
        float shieldOffsetRadius = 1.25f;
        Vector3 shieldLoc = new Vector3(transform.position.x + Mathf.Sin(angY) * shieldOffsetRadius, 0, transform.position.z + Mathf.Cos(angY) * shieldOffsetRadius);
        shieldLoc.y = gameScene.getGroundHeightFromLocation(shieldLoc);

        activeShieldVFX = Instantiate(shieldVFX);
        activeShieldVFX.transform.position = shieldLoc;
        // Keeps the prefab's own X and Z rotation and takes only the boss's yaw.
        activeShieldVFX.transform.rotation = Quaternion.Euler(new Vector3(activeShieldVFX.transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, activeShieldVFX.transform.rotation.eulerAngles.z));

        float shieldDuration = 12f;
        float dmgReducePercent = 75f;

        Destroy(activeShieldVFX, shieldDuration);

        reduceDamageByPercent += dmgReducePercent;

        StartCoroutine(Extensions.DelayWithDurationAndCallback(shieldDuration, delegate ()
        {
            reduceDamageByPercent -= dmgReducePercent;
        }));

        if (Extensions.ReturnXZLengthFromVectors(targetPlayer.getLocationFromPhysicsBodyCenter(), getLocationFromPhysicsBodyCenter()) < 1.6f)
        {
            targetPlayer.rotateToFaceLocation(getLocationFromPhysicsBodyCenter());
            targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.8f);
        }
    }

    /// <summary>
    /// While a shield exists, it is placed 1.25 ahead and 1.5 above the ground each frame before
    /// the base update. Its first placement in activateShieldVFX sits on the ground instead.
    /// </summary>
    protected override void Update()
    {
        if (activeShieldVFX != null)
        {
            float angY = Mathf.Deg2Rad * (transform.rotation.eulerAngles.y);
            float shieldOffsetRadius = 1.25f;
            Vector3 shieldLoc = new Vector3(transform.position.x + Mathf.Sin(angY) * shieldOffsetRadius, 0, transform.position.z + Mathf.Cos(angY) * shieldOffsetRadius);
            shieldLoc.y = gameScene.getGroundHeightFromLocation(shieldLoc) + 1.5f;

            activeShieldVFX.transform.position = shieldLoc;
            activeShieldVFX.transform.rotation = Quaternion.Euler(new Vector3(activeShieldVFX.transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, activeShieldVFX.transform.rotation.eulerAngles.z));
        }

        base.Update();
    }
}
