/*
 * Runs a melee monster whose activateAttack schedules activateGroundSmash after 0.55 s or
 * activateWaveAttack after 0.7 s, using Invoke by name. Each of these first rechecks the attacking
 * state and the target, then stops rotation. It spawns its effect on the ground ahead and tests
 * the target's body center. The wave adds two later checks farther out. attackDidHitTargetPlayer
 * rechecks the target, so a late check on an unattackable target deals nothing.
 */
using UnityEngine;

public class MonsterMinataur : Monster
{

	public GameObject 					groundSmashAtkVFX;
	public GameObject 					waveAtkVFX;

	public MonsterMinataur () : base()
	{

	}

	protected override void Awake ()
	{
		base.Awake ();

		this.movementSpeed = 2.0f;

		this.createMonsterAttack( 25,  2.5f, 0.0f, 2.5f, 1 );
		this.createMonsterAttack( 30,  4.5f, 0.0f, 2.5f, 2 );
	}


	public override void setMonsterLevelAndVersion (int lvl, int vrsn)
	{

		base.setMonsterLevelAndVersion (lvl, vrsn);

	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		AudioController.Play( "Minataur_Growl_1", this.transform.position );
	}

	public override void playDeathSound ()
	{

		AudioController.Play( "Minataur_Dying_1", this.transform.position );
	}

	public override void playRunSound ()
	{

		AudioController.Play( "Minataur_Run", this.transform.position );

	}

	public override void checkIfHitTargetWithAttackNumber (int atkNumber)
	{

		if (this.isTargetPlayerAttackable () == false) {
			return;
		}

		// This test uses the target's transform position, while the delayed attacks below use body
		// centers.
		float angleInRadians = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;
		float midTestingAtkPosDist = 1.0f;
		float distVal = 1.75f;
		if (atkNumber == 2) {
			midTestingAtkPosDist = 1.2f;
			distVal = 1.2f;
		}

		Vector3 testingAtkPos = new Vector3 (this.transform.position.x + (Mathf.Sin (angleInRadians) * midTestingAtkPosDist), 0.0f,
			this.transform.position.z + (Mathf.Cos (angleInRadians) * midTestingAtkPosDist));
		if (testingAtkPos.ReturnXZLengthFromVectors ( this.targetPlayer.transform.position ) < distVal) {
			this.attackDidHitTargetPlayer (atkNumber);
		}


	}

	public override void attackDidHitTargetPlayer (int atkNumber)
	{

		if (this.isTargetPlayerAttackable () == false) {
			return;
		}

		bool isTargetPlayerAlive = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage );

	}


	public override void activateAttack ()
	{
		
		base.activateAttack ();

		// The monster keeps turning during the wind-up until the delayed step turns rotation off,
		// so it aims up to the moment of impact.
		this.isAllowedToRotate = true;

		if (this.targetAttackNumber == 1) {
			base.Invoke( "activateGroundSmash", 0.55f );
			AudioController.Play( "Minataur_Attack_1", this.transform.position );
		}
		if (this.targetAttackNumber == 2) {
			base.Invoke( "activateWaveAttack", 0.7f );
			AudioController.Play( "Minataur_Attack_2", this.transform.position );
		}

	}


	void activateGroundSmash() {

		// Skips the effect if the monster stopped attacking during the delay.
		if (this.attackingState != MonsterAttackState.kMonsterAttackStateIsAttacking) {
			return;
		}
			
		if (this.isTargetPlayerAttackable () == false) {
			return;
		}
			
		this.isAllowedToRotate = false;
		float angleInRadians = this.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
		Vector3 atkPosition = this.getLocationFromPhysicsBodyCenter();
		// The smash lands 1.8 units ahead of the body center at ground height. A target within 2.0
		// of that point is damaged and knocked back hard.
		atkPosition = new Vector3 ( atkPosition.x + (Mathf.Sin (angleInRadians) * 1.8f), 0.0f,
				atkPosition.z + (Mathf.Cos (angleInRadians) * 1.8f) );

		atkPosition.y = this.gameScene.getGroundHeightFromLocation ( atkPosition );

		GameObject atkVFX = GameObject.Instantiate ( groundSmashAtkVFX );
		atkVFX.transform.position = atkPosition;

		if( atkPosition.ReturnXZLengthFromVectors ( this.targetPlayer.getLocationFromPhysicsBodyCenter() ) < 2.0f ) {
			this.attackDidHitTargetPlayer ( this.targetAttackNumber );
			this.targetPlayer.activateKnockBack ( GamePlayerKnockBackType.kKnockBackTypeStrong, 0.1f );
		}

	}


	void activateWaveAttack() {

		if (this.attackingState != MonsterAttackState.kMonsterAttackStateIsAttacking) {
			return;
		}

		if (this.isTargetPlayerAttackable () == false) {
			return;
		}

		this.isAllowedToRotate = false;
		float angleInRadians = this.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
		Vector3 bodyCenter = this.getLocationFromPhysicsBodyCenter();
		Vector3 startPosition = new Vector3 ( bodyCenter.x + (Mathf.Sin (angleInRadians) * 1.0f), 0.0f,
			bodyCenter.z + (Mathf.Cos (angleInRadians) * 1.0f) );
		
		startPosition.y = this.gameScene.getGroundHeightFromLocation ( startPosition );

		GameObject atkVFX = GameObject.Instantiate ( waveAtkVFX );
		atkVFX.transform.position = startPosition;
		atkVFX.transform.rotation = this.transform.rotation;

		// X and z use different multipliers, so reach depends on facing. At yaw 0 the mid and end
		// points are 2.5 and 4.0 along +z; at yaw 90 they are 3.0 and 5.0 along +x.
		Vector3 midLoc = new Vector3 ( bodyCenter.x + (Mathf.Sin (angleInRadians) * 3.0f), 0.0f,
			bodyCenter.z + (Mathf.Cos (angleInRadians) * 2.5f) );
		Vector3 endLoc = new Vector3 ( bodyCenter.x + (Mathf.Sin (angleInRadians) * 5.0f), 0.0f,
			bodyCenter.z + (Mathf.Cos (angleInRadians) * 4.0f) );

		if( startPosition.ReturnXZLengthFromVectors ( this.targetPlayer.getLocationFromPhysicsBodyCenter() ) < 2.0f ) {
			this.attackDidHitTargetPlayer ( this.targetAttackNumber );
		}

		// The closures keep midLoc and endLoc from now but read the target's position when they
		// run, 0.1 s and 0.2 s later. They skip the attacking-state check, so a target that moves
		// through all three zones can be hit three times.
		StartCoroutine( Extensions.DelayWithDurationAndCallback (0.1f, () => {
			
			if( midLoc.ReturnXZLengthFromVectors ( this.targetPlayer.getLocationFromPhysicsBodyCenter() ) < 1.5f ) {
				this.attackDidHitTargetPlayer ( this.targetAttackNumber );
			}

		} ) );

		StartCoroutine( Extensions.DelayWithDurationAndCallback (0.2f, () => {

			if( endLoc.ReturnXZLengthFromVectors ( this.targetPlayer.getLocationFromPhysicsBodyCenter() ) < 1.2f ) {
				this.attackDidHitTargetPlayer ( this.targetAttackNumber );
			}

		} ) );

	}

}
