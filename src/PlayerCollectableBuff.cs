/*
 * Pickup that grants an HP, MP or damage buff. Update checks every 0.2 seconds whether the main
 * player is within collectRange on the XZ plane. If so, collectBuff applies the effect, attaches
 * effect objects to the player, shows floating text and plays a sound, then destroys the pickup.
 */
using UnityEngine;

public class PlayerCollectableBuff : MonoBehaviour {
	MainGameScene gameScene;
	public PlayerAttributeType playerBuffAttrType;
	public float buffPercentValue;
	public float buffValue;
	public GameObject hpBuffObtainVFX;
	public GameObject mpBuffObtainVFX;
	public GameObject atkBuffObtainVFX;
	public bool buffHasBeenCollected = false;
	public float collectRange = 1f;

	private float timer = 0f;
	private float interval = 0.2f;

	void Awake () {
		// The scene is found by the GameSceneManager tag in Awake, so an object with that tag must
		// exist before this pickup wakes.
		gameScene = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<MainGameScene>();
	}

	void collectBuff() {
		// Set first so that checks during the 0.2 second destroy delay below cannot collect the
		// buff twice.
		buffHasBeenCollected = true;
		string collectBuffText = string.Empty;
		float buffRemainingDuration = 10f;
		GameObject instantiateVFX = null;
		float totalBuffValue = buffValue;

		if(playerBuffAttrType == PlayerAttributeType.kPlayerAttributeTypeHP) {
			instantiateVFX = Instantiate(hpBuffObtainVFX) as GameObject;

			foreach(GamePlayer plyr in gameScene.playerTeam) {
				//add same amount to player
				float hpGain = totalBuffValue + (plyr.maxHealth * (buffPercentValue / 100f));
				// Each team member heals by the flat value plus buffPercentValue of their own max
				// health, truncated and capped at max health: with buffValue 10, 20% and max 500,
				// hpGain is 110.
				plyr.health = Mathf.Min(plyr.health + (int)hpGain, plyr.maxHealth);
				
				Vector3 playerChestLocation = plyr.getLocationFromPhysicsBodyCenter();
				playerChestLocation.y = gameScene.getGroundHeightFromLocation(playerChestLocation);
				GameObject teamHPBuffObtainVFXObj = Instantiate(hpBuffObtainVFX) as GameObject;
				teamHPBuffObtainVFXObj.transform.position = playerChestLocation;
				teamHPBuffObtainVFXObj.transform.SetParent(plyr.transform, true);
			}

			// totalBuffValue is used here only for the text and attribute shown; it adds the
			// percent of the main player's max health, since the team loop already did the
			// healing.
			totalBuffValue += (gameScene.player.maxHealth * (buffPercentValue / 100f));
			collectBuffText = "Health +" + buffPercentValue + "%";
		} else if(playerBuffAttrType == PlayerAttributeType.kPlayerAttributeTypeMP) {
			instantiateVFX = Instantiate(mpBuffObtainVFX) as GameObject;
			totalBuffValue += (gameScene.player.maxMana * (buffPercentValue / 100f));
			// Mana goes to the main player only, capped at maxMana.
			gameScene.player.mana = Mathf.Min(gameScene.player.mana + (int)totalBuffValue, gameScene.player.maxMana);
			collectBuffText = "Mana +" + buffPercentValue + "%";
		} else if(playerBuffAttrType == PlayerAttributeType.kPlayerAttributeTypeDamage) {
			instantiateVFX = Instantiate(atkBuffObtainVFX) as GameObject;
			// Scales attack by (percent / 100): 20% on 100 attack adds 20 to the flat value,
			// not 120.
			totalBuffValue += (gameScene.player.attackDamage * (buffPercentValue / 100f));

			PlayerAttribute buffAttr = new PlayerAttribute(playerBuffAttrType, totalBuffValue);
			// The damage buff is timed and lasts buffRemainingDuration (10 seconds), while HP and
			// MP are added directly.
			gameScene.player.addAttributeBuffWithDuration(buffAttr, buffRemainingDuration);

			if(buffPercentValue > 0)
				collectBuffText = buffPercentValue.ToString() + "% Damage";
			else
				collectBuffText = totalBuffValue.ToString() + " Damage";
		}
		
		Vector3 playerChestPos = gameScene.player.getLocationFromPhysicsBodyCenter();
		playerChestPos.y = gameScene.getGroundHeightFromLocation(playerChestPos);
		instantiateVFX.transform.position = playerChestPos;
		instantiateVFX.transform.SetParent(gameScene.player.transform, true);

		Vector3 playerTxtPos = gameScene.player.getLocationFromPhysicsBodyCenter();
		playerTxtPos.y += 0.6f;
		gameScene.inGameLayer.addPlayerAttributeBuffWithStringInScene(collectBuffText, playerTxtPos, new PlayerAttribute(playerBuffAttrType, totalBuffValue));
		
		Destroy(gameObject, 0.2f);

		AudioController.Play("HPMP_Collect", transform.position, null);
	}
		
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer >= interval) {
			timer = 0;
			
			if(!buffHasBeenCollected) {
				if(gameScene.player != null) {
					if(transform.position.ReturnXZLengthFromVectors(gameScene.player.getLocationFromPhysicsBodyCenter()) < collectRange) {
						collectBuff();
					}
				}
			}
		}
	}
}
