/*
 * Melee pet whose damage intake heals the main player: 5 percent of each hit it takes, or, while
 * its third active skill runs, half the hit, with that half also dealt back to the attacker and
 * nothing taken by the wolf. Update mirrors that skill's active state into soulLinkIsActive.
 */
using UnityEngine;

public class PetWolf : PetGamePlayer {

	public GameObject hitVFX;

	private bool soulLinkIsActive;

	protected override void Awake () {

		base.Awake ();

		this.movementSpeed = 4.5f;

		this.attackCooldownDuration = 0.5f;
		this.rangeRequiredForAttack = 1.8f;

	}

	protected override void Start() {

		base.Start ();

		if (this.isInPreviewMode) {

			this.transform.localRotation = Quaternion.Euler(new Vector3(0, 170, 0));
			this.transform.localScale = new Vector3 (this.transform.localScale.x * 0.9f, this.transform.localScale.y * 0.9f, this.transform.localScale.z * 0.9f);

			this.transform.localPosition = new Vector3(0, 0.05f, 0);

		} else {

		}

	}

	override public void killGamePlayer () {

		base.killGamePlayer ();

	}

	public override bool sufferDamageFromGamePlayer(GamePlayer damageDealerPlayer, int damage) {
		
		if (this.gamePlayerIsDead) {

			return false;
		
		}

		if (this.isImmuneToDamage) {

			// Immune: no damage and no heal, but still reports true.
			return true;

		}

		// Varies damage by up to 10 percent either way, then the attacker's critical chance,
		// truncated to an int, may multiply it by criticalDamageRate.
		int modifiedDamage = (int)((float)damage * Extensions.GetRandomFloatBetween (0.9f, 1.1f));

		bool success = Extensions.GetSuccessResultFromChanceOutOf100 ((int)damageDealerPlayer.criticalChance);

		if (success) {

			modifiedDamage = (int)((float)modifiedDamage * damageDealerPlayer.criticalDamageRate);

		}

		// Example: a 100 damage hit heals the player 5 and removes 100 health; with soul link on,
		// the attacker takes 50, the player heals 50, and the wolf loses nothing.
		int amountToHealPlayerForTrait = (int)((float)modifiedDamage * 0.05f);
		//IF PLAYER HAS NOT BEEN HELPED BY SOUL ABILITY, ADD AMOUNT WITHOUT HALF LOGIC
		if (this.soulLinkIsActive == true) {

			Debug.Log ("Suffered damage but it's OK! because we have soul link activated");

			damageDealerPlayer.sufferDamageFromGamePlayer (this, modifiedDamage / 2);
			amountToHealPlayerForTrait = (int)(modifiedDamage / 2);

			this.healPlayerWithAmount (amountToHealPlayerForTrait);
			modifiedDamage = 0;

		} else {

			this.healPlayerWithAmount (amountToHealPlayerForTrait);

		}

		this.health -= modifiedDamage;

		if (this.health < 1) {
			this.health = 0;

			this.killGamePlayer ();

		}

		// The taken-damage effect and number still show, reading 0 under soul link.
		this.activateDamageTakenEffect();

		this.gameScene.inGameLayer.addTextInGameSceneWorld (this.getLocationFromPhysicsBodyCenter (), modifiedDamage.ToString (), GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToPlayer);

		// Returns true only while health stays above 0.
		if (this.health > 0) {
			return true;
		}

		return false;

	}

	private void healPlayerWithAmount(int healAmount) {

		// Heal is capped at the main player's maxHealth, but the text shows the full requested
		// amount.
		this.gameScene.player.health = Mathf.Min (this.gameScene.player.health + healAmount, this.gameScene.player.maxHealth);

		Vector3 textLoc = this.gameScene.player.getLocationFromPhysicsBodyCenter ();
		textLoc.y += 0.6f;

		this.gameScene.inGameLayer.addPlayerAttributeBuffTextInScene(textLoc, new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeHP, healAmount));


	}

	override public void activateAttack() {
		
		base.activateAttack ();

		this.isAllowedToRotate = true;

	}

	public override void checkIfHitTargetWithAttackNumber(int atkNumber) {

		if (!this.targetPlayer)
			return;
		
		float myAngle = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;

		float offZ = 1.5f;
		float offX = 2f;

		Vector3 atkLoc = new Vector3 (this.transform.position.x + Mathf.Sin (myAngle) * offZ, 0f, this.transform.position.z + Mathf.Cos (myAngle) * offZ);

		// Circle 1.5 ahead with radius 2, measured to the target's transform position.
		if (Extensions.ReturnXZLengthFromVectors (atkLoc, this.targetPlayer.transform.position) < offX) {

			this.attackDidHitTargetPlayer (atkNumber);

		}

	}

	override public void attackDidHitTargetPlayer(int atkNumber) {
		
		bool success = this.targetPlayer.sufferDamageFromGamePlayer(this, this.attackDamage);

		// The hit effect spawns whether or not the damage call succeeded.
		GameObject hitEffect = (GameObject)GameObject.Instantiate (this.hitVFX);

		hitEffect.transform.position = this.targetPlayer.getLocationFromPhysicsBodyCenter ();

	}

	public void activateAtk1VFX() {

		this.isAllowedToRotate = false;

		SlashTrailVFXGenerator vfxGenerator = this.GetComponent<SlashTrailVFXGenerator> ();
		vfxGenerator.activateSlashTrailVFXFromPresetNum (1);

	}

	protected override void Update() {

		base.Update ();

		if (!this.targetPlayer)
			return;

		// The flag updates only while a target exists and at least three active skills are
		// present.
		if (this.playerActiveSkills.Length >= 3) {

			PetPlayerSkill skill3 = this.playerActiveSkills [2];

			this.soulLinkIsActive = skill3.skillIsActive;

		}

	}

}
