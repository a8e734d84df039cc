/*
 * Runs a ranged monster. Awake raises health by 10% and randomizes the cooldown, and the version
 * picks the material and, for version 2, a smaller scale. Attack 1 fires magic shots after 0.6 s
 * and keeps them in activeMagicProjectiles so Update can test each one against the target every
 * frame. Attack 2 stores the target's ground position at once, marks it, and 1.2 s later strikes
 * that stored spot with lightning. Both delayed steps return early if the monster has left the
 * attacking state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterMagicTortoise : Monster
{

	public GameObject			magicShotVFXPrefab;
	public GameObject 			lightningStrikeVFXPrefab;
	public GameObject			incomingAtkWarningMarker;

	List<GameObject> 			activeMagicProjectiles = new List<GameObject>();
	Vector3 					lightningStrikesAtkLoc;

	public MonsterMagicTortoise () : base()
	{
	}

	protected override void Awake ()
	{
		base.Awake ();

		this.movementSpeed = 2.0f;

		// The cast truncates: a maxHealth of 105 becomes 115 (from 115.5), and health is reset to
		// the new maximum.
		this.maxHealth = (int)((float)this.maxHealth * 1.1f);
		this.health = this.maxHealth;

		// The cooldown is drawn once per monster, and the timer starts at the same value.
		this.attackCooldownDuration = Extensions.GetRandomFloatBetween( 2.8f, 3.2f );
		this.attackCooldownTimer = this.attackCooldownDuration;

		this.createMonsterAttack( 30,  4.5f, 0.0f, 2.5f, 1 );
		this.createMonsterAttack( 50,  4.5f, 0.0f, 5.0f, 2 );
	}


	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();

		AudioController.Play( "MagicTortoise_Growl_1", this.transform.position );

	}

	public override void playDeathSound ()
	{
		AudioController.Play( "MagicTortoise_Dying_1", this.transform.position );
	}

	public override void playRunSound ()
	{
	}

	public override void setMonsterLevelAndVersion (int lvl, int vrsn)
	{
		
		base.setMonsterLevelAndVersion (lvl, vrsn);

		int numberOfVersions = 2;
		// A version above 2 is only logged; loading and assigning the material still go ahead.
		if (vrsn > numberOfVersions) {
			Debug.Log ("Error. This version of the monster does not exist.");	
		}

		// The path uses the base's monsterVersion field, so version 2 loads MagicTortoise_02.
		// Transform.Find returns null for a missing child, and GetComponent on that null then
		// throws.
		string materialStrPath = "MagicTortoise_0" + monsterVersion;
		Material mat = Resources.Load<Material>( materialStrPath );

		Transform headBodyMesh = this.transform.Find ("BodyMesh");
		Renderer headMeshRenderer = headBodyMesh.GetComponent<Renderer>();
		headMeshRenderer.material = mat;

		// Get weapon...
		Transform weapon = this.transform.Find ("Weapon");
		Renderer weaponMeshRenderer = weapon.GetComponent<Renderer>();
		weaponMeshRenderer.material = mat;

		if (vrsn == 2) 
		{
			this.transform.localScale = new Vector3( 0.7f, 0.75f, 0.7f ); 
		}

	}


	public override void checkIfHitTargetWithAttackNumber (int atkNumber)
	{

		if (this.isTargetPlayerAttackable () == false) {
			return;
		}

		// Attack 1 tests a point 1.0 ahead against 1.75, and attack 2 tests a point 1.2 ahead
		// against 1.2.
		float angleInRadians = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
		float midTestingAtkPosDist = 1.0f;
		float distVal = 1.75f;
		if (atkNumber == 2) {
			midTestingAtkPosDist = 1.2f;
			distVal = 1.2f;
		}

		Vector3 testingAtkPos = new Vector3 (this.transform.position.x + (Mathf.Sin (angleInRadians) * midTestingAtkPosDist), 0.0f,
			                        this.transform.position.z + (Mathf.Cos (angleInRadians) * midTestingAtkPosDist));
		if (testingAtkPos.ReturnXZLengthFromVectors (this.targetPlayer.transform.position) < distVal) {
			this.attackDidHitTargetPlayer (atkNumber);
		}

	}

	public override void attackDidHitTargetPlayer (int atkNumber)
	{

		bool isTargetPlayerAlive = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage );

	}

	public override void activateAttack ()
	{

		base.activateAttack ();

		if (this.targetAttackNumber == 1) 
		{
			this.isAllowedToRotate = true;

			AudioController.Play( "MagicTortoise_Attack_1", this.transform.position );
		}
		if (this.targetAttackNumber == 2) 
		{
			AudioController.Play( "MagicTortoise_Attack_2", this.transform.position );
		}

		this.activateAttackVisualEffects ( this.targetAttackNumber );
	}

	public override void activateAttackVisualEffects (int atkNumber)
	{
		
		if (atkNumber == 1) {
			base.Invoke ("activateMagicShot", 0.6f);
		}

		if (atkNumber == 2) 
		{
			// The location is captured now, so the strike lands where the target stood when the
			// attack began, not where it is 1.2 s later. The marker's 1.5 s duration outlasts that
			// delay.
			this.lightningStrikesAtkLoc = this.targetPlayer.getLocationFromPhysicsBodyCenter();
			this.lightningStrikesAtkLoc = new Vector3( this.lightningStrikesAtkLoc.x, this.gameScene.getGroundHeightFromXZLoc( this.lightningStrikesAtkLoc.x,
				this.lightningStrikesAtkLoc.z ), this.lightningStrikesAtkLoc.z );

			GameObject atkMarkerVFX = GameObject.Instantiate ( this.incomingAtkWarningMarker );
			atkMarkerVFX.transform.position = this.lightningStrikesAtkLoc;

			atkMarkerVFX.GetComponent<GameObjectTransformAnimator>().duration = 1.5f;

			if (this.monsterVersion == 2) {
				atkMarkerVFX.GetComponent<GameObjectTransformAnimator>().startScale = new Vector3( 2.0f, 2.0f, 2.0f );
				atkMarkerVFX.transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
			}

			Invoke ( "activateLightningStrikes", 1.2f );
		}
	}

	void activateMagicShot() {

		// Skips the shot if the monster stopped attacking during the 0.6 s delay.
		if (this.attackingState != MonsterAttackState.kMonsterAttackStateIsAttacking) {
			return;
		}

		float flySpeed = 10.0f;
		float atkDurationVal = 1.0f;
		float angleInRadians = this.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

		Vector3 atkPosition = this.getLocationFromPhysicsBodyCenter();
		int projCount = 1;
		if (this.monsterVersion == 2) {
			projCount = 3;
		}
		// Index 0 flies straight, and indexes 1 and 2 fly at -25 and +25 degrees. Version 1 fires
		// only index 0.
		for (int i = 0; i < projCount; i++) {
			float angleOffset = 0.0f;
			if (i == 1) {
				angleOffset = -25.0f * Mathf.Deg2Rad;
			}
			if (i == 2) {
				angleOffset = 25.0f * Mathf.Deg2Rad;
			}

			Vector3 startPosition = new Vector3 ( atkPosition.x + (Mathf.Sin (angleInRadians + angleOffset) * 0.5f), 1.0f,
				                        atkPosition.z + (Mathf.Cos (angleInRadians + angleOffset) * 0.5f) );
			// The y of 1.0 set above is replaced by one unit above the ground at that point.
			startPosition.y = this.gameScene.getGroundHeightFromLocation( startPosition ) + 1.0f;

			// 57.29578 converts radians to degrees. Adding 180 turns the angle from
			// start-toward-center outward. Example: at yaw 0 with no offset, atan2(0, -0.5) is
			// 180, and 180 + 180 faces +z.
			float angleToTargetTile = 57.29578f * Mathf.Atan2 ( (atkPosition.x - startPosition.x), (atkPosition.z - startPosition.z) );
			angleToTargetTile += 180.0f;

			GameObject shotVFX = GameObject.Instantiate ( magicShotVFXPrefab );
			shotVFX.transform.position = startPosition;
			shotVFX.transform.rotation = Quaternion.Euler ( 0.0f, angleToTargetTile, 0.0f );

			shotVFX.GetComponent<ProjectileShooter>().shootProjectile ( flySpeed, atkDurationVal );
			activeMagicProjectiles.Add ( shotVFX );
		}

	}

	public void activateLightningStrikes ()
	{

		if (this.attackingState != MonsterAttackState.kMonsterAttackStateIsAttacking) {
			return;
		}

		if (this.isTargetPlayerAttackable () == false) {
			return;
		}

		int projCount = 1;
		if (this.monsterVersion == 2) {
			projCount = 3;
		}
		for (int i = 0; i < projCount; i++) {

			Vector3 strikePos = this.lightningStrikesAtkLoc;
			// Version 2 spreads the strikes 1.2 units around the stored spot at 0, 120 and 240
			// degrees. Example: i = 1 gives about x +1.04, z -0.6.
			if (this.monsterVersion == 2) {
				float angleInRadians = (float)i * 120.0f * Mathf.Deg2Rad;
				float offDist = 1.2f;
				strikePos = new Vector3 ( this.lightningStrikesAtkLoc.x + (Mathf.Sin ( angleInRadians ) * offDist), this.lightningStrikesAtkLoc.y,
					this.lightningStrikesAtkLoc.z + (Mathf.Cos ( angleInRadians ) * offDist) );
			}

			GameObject shotVFX = GameObject.Instantiate ( lightningStrikeVFXPrefab );
			shotVFX.transform.position = strikePos;

			// Each strike tests on its own, so a target near several strikes takes damage and a
			// fall knockback from each one.
			if (Extensions.ReturnXZLengthFromVectors ( strikePos, this.targetPlayer.getLocationFromPhysicsBodyCenter () ) < 1.5f) {
				this.attackDidHitTargetPlayer ( this.targetAttackNumber );
				this.targetPlayer.activateKnockBack ( GamePlayerKnockBackType.kKnockBackTypeFall, 0.5f );
			}

		}
	}


	// Update is called once per frame
	protected override void Update ()
	{
		
		base.Update ();

		// ToArray iterates a copy, so Remove inside the loop does not break enumeration. Destroyed
		// projectiles compare equal to null and are skipped.
		foreach (GameObject proj in activeMagicProjectiles.ToArray()) {

			if (proj != null) {
				// A hit is credited to the current targetAttackNumber. The projectile then
				// triggers its impact and leaves the list, so it cannot hit again.
				if (this.isTargetPlayerAttackable () && proj.transform.position.ReturnXZLengthFromVectors (  this.targetPlayer.getLocationFromPhysicsBodyCenter () ) < 0.75f) {
					this.attackDidHitTargetPlayer ( this.targetAttackNumber );
					proj.GetComponent<ProjectileShooter>().activateProjectileImpact();
					activeMagicProjectiles.Remove ( proj );
				}
			}

		}

	}


}
