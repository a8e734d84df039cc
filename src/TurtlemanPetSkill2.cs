/*
 * Rejuvenation behaviour: computes a regen amount from the pet's level, gives the master player
 * timed HP and MP regen buffs for 6 seconds, and shows floating HP and MP texts on the master once
 * per second during that time. It also spawns a cast effect under the pet and a buff effect that
 * follows the master and is destroyed when the buff ends. It deals no damage to enemies.
 */
using UnityEngine;

public class TurtlemanPetSkill2 : PetPlayerSkill
{
	public GameObject skillCastVFXPrefab;
	public GameObject playerBuffVFX;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public override void prepareSkillForActivation ()
	{
		base.prepareSkillForActivation ();
	}

	public override void activateSkill ()
	{
		base.activateSkill ();
	}

	public override void finishSkillActivation ()
	{
		base.finishSkillActivation ();
	}

	public void Skill2_activateBuffEffect ()
	{
		int maxPlayerLevel = Global.playerMaxLevel;
		int playerLvl = skillOwnerPetPlayer.petProfile.petLevel;

		// calculate base HP mana regen
		float baseHP_regen = 15f;
		float playerHpRegen_maxMultiplier = 1.2f;
		float playerMpRegen_maxMultiplier = 1.03f;

		// Compounds from 15 once per level above 1, with the factor easing from 1.2 toward 1.03 as
		// i nears Global.playerMaxLevel; at level 3 with a max of 100, 15 × 1.1983 × 1.1966 ≈
		// 21.5. Level 1 or below keeps 15, and Mathf.Lerp clamps, so levels past the max use 1.03.
		for (int i = 1; i < playerLvl; i++) {
			float multiplierToUse = Mathf.Lerp (playerHpRegen_maxMultiplier, playerMpRegen_maxMultiplier, ((float)i / (float)maxPlayerLevel));
			baseHP_regen *= multiplierToUse;
		}

		// HP is scaled by a random factor between 0.9 and 1.1, and MP by one between 0.4 and 0.6
		// of the same base, each drawn once per cast.
		float hpRegenVal = baseHP_regen * Extensions.GetRandomFloatBetween (0.9f, 1.1f);
		float mpRegenVal = baseHP_regen * Extensions.GetRandomFloatBetween (0.4f, 0.6f);
		float hpAndMpBuffActiveDuration = 6.0f;

		PlayerAttribute hp_regenBuffAttribute = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeHPRegen, hpRegenVal);   
		PlayerAttribute mp_regenBuffAttribute = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeMPRegen, mpRegenVal);

		petMasterPlayer.addAttributeBuffWithDuration (hp_regenBuffAttribute, hpAndMpBuffActiveDuration);
		petMasterPlayer.addAttributeBuffWithDuration (mp_regenBuffAttribute, hpAndMpBuffActiveDuration);

		// These use the plain HP and MP types with the same amounts and only feed the floating
		// texts below.
		PlayerAttribute hpVal = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeHP, hpRegenVal);   
		PlayerAttribute mpVal = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeMP, mpRegenVal);

		// Six calls with delays 0 through 5 seconds give one text pair per second of the buff.
		for (int i = 0; i < (int)hpAndMpBuffActiveDuration; i++) {
			addRegenTxtAfterDelay (i, hpVal, mpVal);
		}

		//VFX
		Vector3 vfxSpawnLoc = skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ();
		vfxSpawnLoc.y = gameScene.getGroundHeightFromLocation (vfxSpawnLoc);
		GameObject skillCastVFXPrefabInstance = (GameObject)Instantiate (skillCastVFXPrefab);
		skillCastVFXPrefabInstance.transform.position = vfxSpawnLoc;

		//player buff
		Vector3 vfxSpawnLoc1 = petMasterPlayer.getLocationFromPhysicsBodyCenter ();
		vfxSpawnLoc1.y = gameScene.getGroundHeightFromLocation (vfxSpawnLoc1) + 0.1f;
		GameObject playerBuffVFXInstance = (GameObject)Instantiate (playerBuffVFX);
		playerBuffVFXInstance.transform.position = vfxSpawnLoc1;
		//parent the vfx to the player
		playerBuffVFXInstance.transform.SetParent (petMasterPlayer.transform, true);
		// The destroy delay matches the 6-second buff.
		Destroy (playerBuffVFXInstance, hpAndMpBuffActiveDuration);
	}

	void addRegenTxtAfterDelay (float delay, PlayerAttribute hpAttr, PlayerAttribute mpAttr)
	{
		StartCoroutine (Extensions.DelayWithDurationAndCallback (delay, () => {
			Vector3 newAddLoc = petMasterPlayer.getLocationFromPhysicsBodyCenter ();
			newAddLoc.y += 0.6f;
			petMasterPlayer.gameScene.inGameLayer.addPlayerAttributeBuffTextInScene (newAddLoc, hpAttr);
		}));

		// The MP text follows 0.2 seconds after the HP text and sits 0.15 lower; each text reads
		// the master's position when it fires, not at cast time.
		StartCoroutine (Extensions.DelayWithDurationAndCallback (delay + 0.2f, () => {
			Vector3 newAddLoc = petMasterPlayer.getLocationFromPhysicsBodyCenter ();
			newAddLoc.y += 0.45f;
			petMasterPlayer.gameScene.inGameLayer.addPlayerAttributeBuffTextInScene (newAddLoc, mpAttr);
		}));
	}

	protected override void Update ()
	{
		base.Update ();
	}
}
