/*
 * Drives a rogue skill in which the owner turns invisible and immune, then a timed chain of dashes
 * leaves damaging trail projectiles. activateSkill starts the animation, turns off physics
 * collisions with monsters and spawns a camera effect. Animation events then dash the owner
 * forward, open the first portal and hide the player, and schedule totalDashes calls to
 * Skill3_ActivateNextDash dashInterval apart. Each dash starts at the previous dash's end point
 * and picks a target toward a nearby enemy or at random. It spawns a trail whose shootDistance
 * equals the dash length and moves the camera target to a new portal. Update damages enemies the
 * trails hit only while skillIsActive; finishSkillActivation restores collisions, camera target
 * and visibility.
 */
using System.Collections.Generic;
using UnityEngine;
using CryingOnion.UtilityBox;

public class RogueAssassinSkill3 : PlayerSkill{

    public GameObject cameraFX;

    [Tooltip("Will be instantiated on the ground every dash")]
    public GameObject dashTrailVFX;

    public GameObject portalVFX;

    private bool dashIsActive;

    /// <summary>
    /// Counts dashes from 1; Skill3_ActivateDashes resets it and each dash increments it.
    /// </summary>
    private int dashCounter;

    /// <summary>
    /// XZ radius around the owner for choosing enemies, and also the circle that enemy-directed
    /// dashes are clipped to.
    /// </summary>
    public float strikeRadius = 4f;

    public int totalDashes = 15;

    public float dashInterval = 0.08f;

    /// <summary>
    /// End point of the last dash; the next trail starts here.
    /// </summary>
    private Vector3 prevDashLoc;

    /// <summary>
    /// Starts false, so finishSkillActivation also makes the player visible if setPlayerVisible was
    /// never called.
    /// </summary>
    private bool playerIsVisible;

    private List<GameObject> activeProjectiles = new List<GameObject>();

    protected override void Awake () {
        base.Awake();
    }

    public override void activateSkill () {
        
        base.activateSkill();

        skillOwnerPlayer.animController.SetTrigger("TriggerSkill3");

        // Turned back on in finishSkillActivation.
        skillOwnerPlayer.enablePhysicsCollisionsWithMonsters(false);

        Instantiate(cameraFX);

        AudioController.Play("RA_Skill_3_Start");
    }

    public override void finishSkillActivation () {
        base.finishSkillActivation();

        skillOwnerPlayer.enablePhysicsCollisionsWithMonsters(true);

        // Dashes may have pointed the camera at a portal; this puts it back on the owner.
        gameScene.playerCamera.targetObject = skillOwnerPlayer.gameObject;

        if (!playerIsVisible) {
            Debug.Log("WARNING!!! Skill3 finished and player was invisible. That shouldn't happen. Making visible now.");
            setPlayerVisible(true);
        }
    }

    /*########## Functions called by the Skill animation events ##########*/

    public void Skill3_ActivateStartAtkDash () {
        Vector3 oLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();

        // Uses the owner's transform for facing, 1.8 units forward in 0.12 s.
        float radAngle = skillOwnerPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        float dis = 1.8f;
        float t = 0.12f;

        Vector3 newLoc = new Vector3(oLoc.x + Mathf.Sin(radAngle)*dis,oLoc.y,oLoc.z + Mathf.Cos(radAngle)*dis);

        StartCoroutine(Extensions.MoveCharacterOverTime(skillOwnerPlayer.physicsCharacterController,oLoc,newLoc,t));
    }

    public void Skill3_ActivateFirstPortal() {
        // Hides the player and grants immunity before the dash chain starts.
        setPlayerVisible(false);

        GameObject portal = Instantiate(portalVFX);
        portal.transform.position = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();

    }


    private void setPlayerVisible(bool v) {
        if (v) {
            skillOwnerPlayer.fadeInGamePlayer(0f);
        }else {
            skillOwnerPlayer.fadeOutGamePlayer(0f);
        }

        playerIsVisible = v;

        // Immunity is always the inverse of visibility.
        skillOwnerPlayer.isImmuneToDamage = !v;
    }

    public void Skill3_ActivateDashes() {
        dashCounter = 1;

        prevDashLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();

        float totalTimer = 0f;

        // Delays add up, so with 15 dashes at 0.08 s the calls land at 0.08, 0.16, up to 1.2 s.
        // Every coroutine is started at once, so calling this again before they end schedules an
        // overlapping chain.
        for(int i = 0; i < totalDashes; i++) {
            totalTimer += dashInterval;

            StartCoroutine(Extensions.DelayWithDurationAndCallback(totalTimer,() => {
                Skill3_ActivateNextDash();
            }));
        }
        
    }

    /// <summary>
    /// Distance along unit vector dir from p to where that ray leaves the circle, taking the larger
    /// root of |p + t·dir − c|² = r². For p = c = (0,0), dir = (1,0), r = 4: v = 0 and t = 4. If
    /// the ray misses the circle, the root's argument is negative and Mathf.Sqrt returns NaN.
    /// </summary>
    public float disToCircleEdge(Vector2 p, Vector2 dir, Vector2 circleCenter, float radius)
    {
        float t;

        Vector2 d = circleCenter - p;
        float v = Vector2.Dot(d,dir);

        t = v + Mathf.Sqrt(v*v + radius*radius - Vector2.Dot(d,d));

        return t;
    }

    public void Skill3_ActivateNextDash () {
        // True on the call where dashCounter equals totalDashes, e.g. the 15th.
        bool lastDash = (dashCounter == totalDashes);

        Vector3 oLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();

        // Only prevDashLoc.y is kept: the enemy and random branches overwrite x and z, and the
        // last dash replaces the whole vector with oLoc.
        Vector3 newLoc = new Vector3(0f,prevDashLoc.y,0f);

        Vector2 nLocXZ = new Vector2(oLoc.x,oLoc.z);

        Vector2 pLocXZ = new Vector2(prevDashLoc.x,prevDashLoc.z);

        List<Vector2> enemiesLocations = new List<Vector2>();

        foreach (Monster mon in gameScene.enemyTeam) {
            Vector3 monLoc = mon.getLocationFromPhysicsBodyCenter();

            // Distance is measured in the XZ plane from the owner, ignoring height.
            float monDis = Extensions.ReturnXZLengthFromVectors(monLoc, new Vector3(nLocXZ.x,0f,nLocXZ.y));

            if (monDis < strikeRadius) {
                enemiesLocations.Add(new Vector2(monLoc.x,monLoc.z));
            }
        }

        // Used as the trail length on the last dash; the other branches replace it.
        float newLocDis = Vector3.Distance(prevDashLoc, oLoc);

        if (lastDash) { //Last Dash
            newLoc = oLoc;
            setPlayerVisible(true);
        }else if (enemiesLocations.Count > 0) { //Dash towards enemies
            // Picks one nearby enemy and jitters its position by up to ±1 on each axis.
            Vector2 enemyLoc = enemiesLocations[Extensions.GetRandomIntBetween(0,enemiesLocations.Count - 1)];
            enemyLoc += new Vector2(Extensions.GetRandomFloatBetween(-1f,1f),Extensions.GetRandomFloatBetween(-1f,1f));

            Vector2 dir = enemyLoc - pLocXZ;
            dir = dir.normalized;

            // The length runs from prevDashLoc toward the enemy to the strikeRadius circle around
            // the owner, capped at 1.25 × strikeRadius, which is 5 with the default 4.
            newLocDis = Mathf.Min(disToCircleEdge(pLocXZ, dir, nLocXZ, strikeRadius),strikeRadius*1.25f);

            newLoc = new Vector3(prevDashLoc.x + dir.x * newLocDis, newLoc.y, prevDashLoc.z + dir.y * newLocDis);
        }else { //Random dash
            // Atan2(x, z) gives the yaw from prevDashLoc to the owner. Adding 180 points back
            // toward prevDashLoc, and a further 120–160 degrees swings it aside, giving a point
            // 2–3.5 units from the owner.
            float rotAngle = Mathf.Rad2Deg* Mathf.Atan2(oLoc.x - prevDashLoc.x,oLoc.z - prevDashLoc.z);

            rotAngle += 180f;

            newLocDis = Extensions.GetRandomFloatBetween(2f, 3.5f);
            float ang = (rotAngle + Extensions.GetRandomFloatBetween(120f,160f))*Mathf.Deg2Rad;

            newLoc = new Vector3(oLoc.x + Mathf.Sin(ang)*newLocDis,newLoc.y,oLoc.z + Mathf.Cos(ang)*newLocDis);
        }

        // Yaw from prevDashLoc to newLoc, using the same Sin-for-x, Cos-for-z convention as the
        // placement math.
        float dashRotationAngle =  Mathf.Rad2Deg * Mathf.Atan2(newLoc.x - prevDashLoc.x,newLoc.z - prevDashLoc.z);

        GameObject dashTrail = Instantiate(dashTrailVFX);

        dashTrail.transform.position = prevDashLoc;

        dashTrail.transform.rotation = Quaternion.Euler(new Vector3(0f,dashRotationAngle,0f));

        ProjectileShooter pShoot = dashTrail.GetComponent<ProjectileShooter>();
        // Sets the trail's shootDistance to the dash length.
        pShoot.shootDistance = newLocDis;
        activeProjectiles.Add(dashTrail);

        float dis2 = 1f;
        Vector3 newLoc2 = new Vector3(oLoc.x + Mathf.Sin(dashRotationAngle*Mathf.Deg2Rad)*dis2,oLoc.y,oLoc.z + Mathf.Cos(dashRotationAngle*Mathf.Deg2Rad*dis2));
        // Turns the owner toward a point derived from the dash yaw.
        skillOwnerPlayer.rotateToFaceLocation (newLoc2);

        //Spawning portal
        GameObject portal = Instantiate(portalVFX);
        portal.transform.position = newLoc;

        // With 15 dashes, the camera follows the new portal for counters 1 to 12 and returns to
        // the owner for the last three.
        if (dashCounter < totalDashes-2) {
            gameScene.playerCamera.targetObject = portal;
        }else {
            gameScene.playerCamera.targetObject = skillOwnerPlayer.gameObject;
        }

        dashCounter ++;
        prevDashLoc = newLoc;

        // Checked after the increment, so the end sound starts on the dash before the final one.
        if (dashCounter == totalDashes) {
            AudioController.Play("RA_Skill_3_End");
        }

        AudioController.Play("RA_Skill_3_Teleport");
    }

    protected override void Update () {


        // Trails that outlive the skill no longer deal damage because this check is skipped once
        // skillIsActive is false.
        if (skillIsActive) {
            foreach (GameObject proj in activeProjectiles.ToArray()) {
                if (proj != null) {
                    ProjectileShooter pShoot = proj.GetComponent<ProjectileShooter>();

                    foreach (Monster enemy in gameScene.enemyTeam.ToArray()) {
                        if (pShoot.checkIfCollidedWithGamePlayer(enemy)) {
                            bool sufferedDamage = enemy.sufferDamageFromGamePlayer(skillOwnerPlayer, damage);
                            if (sufferedDamage) {
                                pShoot.addGamePlayerHitByProjectile(enemy);
                                enemy.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault,0.5f);
                            }
                            pShoot.activateProjectileImpactOnGamePlayer(enemy);

                            //Camera shake from hit
                            gameScene.playerCamera.activateAttackHitShake ();
                        }
                    }
                }else {
                    // Destroyed trails compare equal to null in Unity and are removed here.
                    activeProjectiles.Remove(proj);
                }
            }
        }

        base.Update();
    }
}
