/*
 * Runs a melee monster whose version picks its body material and which of four weapon pairs is
 * shown. Its attacks spawn no effects of their own, so hits come only from
 * checkIfHitTargetWithAttackNumber.
 */
using UnityEngine;

public class MonsterManticore : Monster
{

	public MonsterManticore () : base()
	{


	}

	protected override void Awake ()
	{
		base.Awake ();

		this.movementSpeed = 2.0f;

		this.createMonsterAttack( 25,  3.0f, 0.0f, 2.0f, 1 );
		this.createMonsterAttack( 30,  4.0f, 0.0f, 2.0f, 2 );

	}



	public override void setMonsterLevelAndVersion (int lvl, int vrsn)
	{
		base.setMonsterLevelAndVersion (lvl, vrsn);

		Transform headBodyMesh = this.transform.Find ("BodyMesh");
		Renderer headMeshRenderer = headBodyMesh.GetComponent<Renderer>();

		string basicMatPath = "Manticore_0" + vrsn;
		Material basicMat = Resources.Load<Material> ( basicMatPath );
		headMeshRenderer.material = basicMat;

		Transform lWeapon = this.transform.Find ("LWeapon" + vrsn );
		Transform rWeapon = this.transform.Find ("RWeapon" + vrsn );

		// All four pairs are hidden, and only the pair matching vrsn is shown again. A vrsn
		// outside 1 to 4 leaves every pair hidden, and a missing child makes SetActive throw on
		// null.
		for (int i = 1; i <= 4; i++) {

			Transform lClawI = this.transform.Find ("LWeapon" + i );
			Transform rClawI = this.transform.Find ("RWeapon" + i );

			lClawI.gameObject.SetActive (false);
			rClawI.gameObject.SetActive (false);

			if ( vrsn == i ) {
				lClawI.gameObject.SetActive (true);
				rClawI.gameObject.SetActive (true);
			}

		}

	}

	public override void checkIfHitTargetWithAttackNumber (int atkNumber)
	{

		// The cast is Unity's existence check, so a destroyed target returns early. The code does
		// not call isTargetPlayerAttackable. Example: at yaw 90, attack 2 tests the point 1.2
		// along +x against 1.2.
		if ((bool)this.targetPlayer == false) {
			return;
		}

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


	// Update is called once per frame
	protected override void Update ()
	{
		
		base.Update ();

	}


}
