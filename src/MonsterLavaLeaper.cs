/*
 * Runs a monster with two melee attacks. Attack 1 is tested at a point 1.2 units ahead of the body
 * and adds a light knockback. Attack 2 is tested just behind the fist, with a fallback point 1.5
 * units ahead. activateAttack passes the base's targetAttackNumber to activateAttackVisualEffects,
 * which plays a numbered sound and schedules the matching effect by name through Invoke.
 */
using UnityEngine;

public class MonsterLavaLeaper : Monster
{

	public Transform 						fistTransform;
	public GameObject						fistSpinAtkVFX;
	private GameObject						activeFistSpinAtkVFX;

	public GameObject						groundFireSmashVFX;
	private GameObject						activeGroundFireSmashVFX;

	public MonsterLavaLeaper () : base()
	{

	}

	protected override void Awake ()
	{
		base.Awake ();

		// set movement and attack parameters for each monster...
		this.movementSpeed = 2.0f;

		// The last arguments, 1 and 2, are the attack numbers that the branches below test for.
		this.createMonsterAttack( 50, 2.2f, 0.0f, 2.0f, 1 );
		this.createMonsterAttack( 32, 3.0f, 0.0f, 5.0f, 2 );

	}

	// Use this for initialization
	protected override void Start ()
	{
		AudioController.Play( "LavaLeaper_Growl_1", this.transform.position );
	}

	public override void playDeathSound ()
	{

		AudioController.Play( "LavaLeaper_Dying_1", this.transform.position );
	}

	public override void playRunSound ()
	{

		AudioController.Play( "LavaLeaper_Run", this.transform.position );

	}

	public override void setMonsterLevelAndVersion (int lvl, int vrsn)
	{

		base.setMonsterLevelAndVersion (lvl, vrsn);

	}

	public override void checkIfHitTargetWithAttackNumber (int atkNumber)
	{
		
		if (this.isTargetPlayerAttackable ()) {

			// Mathf.Deg2Rad converts degrees to radians; sin gives the x step and cos the z step, so
			// a yaw of 0 points along +z. Example: yaw 90 with distance 1.2 puts the test point
			// 1.2 units along +x.
			float angleInRadians = Mathf.Deg2Rad * this.transform.localRotation.eulerAngles.y;
			float midTestingAtkPosDist = 1.2f;
			float distSqVal = 2.2f;

			Vector3 testingAtkPos = new Vector3 ( this.transform.position.x + (Mathf.Sin( angleInRadians ) * midTestingAtkPosDist), 0.0f,
				this.transform.position.z + (Mathf.Cos( angleInRadians ) * midTestingAtkPosDist) );
			bool didHitTargetWithMainAtk = false;

			// A negative distance steps back from the fist along the facing. Example: at yaw 0
			// with the fist at x 0, z 2, the test point is x 0, z 1.75.
			if (atkNumber == 2) {

				distSqVal = 2.0f;
				midTestingAtkPosDist = -0.25f;
				testingAtkPos = new Vector3 ( this.fistTransform.position.x + (Mathf.Sin( angleInRadians ) * midTestingAtkPosDist), 0.0f,
					this.fistTransform.position.z + (Mathf.Cos( angleInRadians ) * midTestingAtkPosDist) );
			}

			if( testingAtkPos.ReturnXZLengthFromVectors(this.targetPlayer.transform.position) < distSqVal ) {
				this.attackDidHitTargetPlayer ( atkNumber );
				didHitTargetWithMainAtk = true;
			}

			// Attack 2 gets a second test 1.5 units ahead of the body, still against the 2.0
			// threshold. It runs only when the fist test missed, so one call deals damage at most
			// once.
			if (atkNumber == 2 && didHitTargetWithMainAtk == false)
			{
				midTestingAtkPosDist = 1.5f;
				testingAtkPos = new Vector3 ( this.transform.position.x + (Mathf.Sin( angleInRadians ) * midTestingAtkPosDist), 0.0f,
					this.transform.position.z + (Mathf.Cos( angleInRadians ) * midTestingAtkPosDist) );
				if( testingAtkPos.ReturnXZLengthFromVectors(this.targetPlayer.transform.position) < distSqVal ) {
					this.attackDidHitTargetPlayer ( atkNumber );
				}
			}

		}


	}

	public override void attackDidHitTargetPlayer (int atkNumber)
	{

		// Damage comes from the base's attackDamage whatever the attack number is, and only attack
		// 1 adds a default knockback.
		bool isTargetPlayerAlive = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage );

		if (atkNumber == 1)
		{
			targetPlayer.activateKnockBack( GamePlayerKnockBackType.kKnockBackTypeDefault, 0.1f );
		}



	}

	public override void activateAttack ()
	{
		
		base.activateAttack ();

		this.activateAttackVisualEffects ( this.targetAttackNumber );
	}

	public override void activateAttackVisualEffects (int atkNumber)
	{

		string[] attackSoundStrArr = new string[] { "1", "2", "3", "4" };
		// The attack number itself indexes the array, so attack 1 plays LavaLeaper_Attack_2 and
		// attack 2 plays LavaLeaper_Attack_3. Negative numbers clamp to index 0, and 4 or more
		// throws IndexOutOfRangeException.
		int atkNumberClamp = Mathf.Max ( atkNumber, 0 );
		string attackSoundStr = string.Format ( "LavaLeaper_Attack_{0}", attackSoundStrArr[ atkNumberClamp ] );
		AudioController.Play( attackSoundStr, this.transform.position );

		// Invoke finds methods by name, so renaming either effect method silently stops it from
		// running.
		if (atkNumber == 1) {
			Invoke("activateGroundFireSmashAtkVFX", 0.6f);
		}
		if (atkNumber == 2) {
			Invoke("activateFistSpinAtkVFX", 0.05f);
		}
	}



	void activateFistSpinAtkVFX() {

		this.activeFistSpinAtkVFX = GameObject.Instantiate ( this.fistSpinAtkVFX );
		// Passing false keeps the effect's local values, so the zero position and -90 yaw below
		// are relative to the fist, and the effect follows the fist.
		this.activeFistSpinAtkVFX.transform.SetParent( this.fistTransform ,false );
		this.activeFistSpinAtkVFX.transform.localPosition = Vector3.zero;
		this.activeFistSpinAtkVFX.transform.localRotation = Quaternion.Euler( 0.0f, -90.0f, 0.0f );
	}


	void activateGroundFireSmashAtkVFX() {

		this.activeGroundFireSmashVFX = GameObject.Instantiate ( this.groundFireSmashVFX );

		float angleInRadians = this.transform.localRotation.eulerAngles.y * Mathf.Deg2Rad;
		float midAtkOffset = 1.5f;

		// Example: at yaw 180 the effect lands 1.5 units along -z from the monster, then its y is
		// set to ground height.
		Vector3 atkPosition = new Vector3 (this.transform.localPosition.x + (Mathf.Sin (angleInRadians) * midAtkOffset), 0.0f,
			this.transform.localPosition.z + (Mathf.Cos (angleInRadians) * midAtkOffset));

		atkPosition.y = this.gameScene.getGroundHeightFromLocation ( atkPosition );

		this.activeGroundFireSmashVFX.transform.localPosition = atkPosition;
	}

	// Update is called once per frame
	protected override void Update ()
	{
		
		base.Update ();

	}

}
