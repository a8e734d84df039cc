/*
 * Runs a melee monster that moves at twice the speed of the other monsters shown, with two attacks
 * and no attack effects. Its hits come only from the facing-point test.
 */
using UnityEngine;

public class MonsterTiger : Monster {

	public MonsterTiger () : base()
	{
		
	}

	protected override void Awake ()
	{
		base.Awake ();

		this.movementSpeed = 4.0f;

		this.createMonsterAttack( 25,  2.0f, 0.0f, 2.0f, 1 );
		this.createMonsterAttack( 30,  2.5f, 0.0f, 2.0f, 2 );
	}



	public override void setMonsterLevelAndVersion (int lvl, int vrsn)
	{

		base.setMonsterLevelAndVersion (lvl, vrsn);

	}

	public override void checkIfHitTargetWithAttackNumber (int atkNumber)
	{

		// The cast is Unity's existence check, so a missing or destroyed target returns early.
		if ((bool)this.targetPlayer == false) {
			return;
		}

		// Example: at yaw 90, attack 1 tests the point 1.0 along +x against a threshold of 1.75.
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

		bool isTargetPlayerAlive = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage );

	}


	public override void activateAttack ()
	{
		base.activateAttack ();

		this.activateAttackVisualEffects ( this.targetAttackNumber );
	}

	public override void activateAttackVisualEffects (int atkNumber)
	{
	}

}
