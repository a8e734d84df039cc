/*
 * Shows the result of an auto battle. It displays the stage rewards and places up to twelve reward
 * items into slots that appear after a short delay. It grants the items, gold and XP to the active
 * character and saves it, then shows the confirm and repeat buttons. Pressing a slot opens a
 * detail HUD chosen by item type. A level-up panel opens when the XP raises the character's level.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoBattleHUD : MonoBehaviour {
	
	public Text xpRewardTxt;
	public Text goldRewardTxt;
	public Text energyCostTxt;
	
	public Text autoBattleAttemptsRemainingTxt;

	public Text autoBattleBtnTxt2;
	
	/// <summary>
	/// Must hold at least twelve slots, because the loops below index 0 to 11 directly. The first
	/// Image found on a slot or its parents is the empty-slot background: it is shown while the
	/// slot is empty and hidden once it is filled.
	/// </summary>
	public GameObject[] itemSlotsArray;
	
	public Button confirmBtn;
	public Button autoBattleAgainBtn;
	
	public GameObject gameItemHUD;
	public GameObject nonEquipmentGameItemHUD;

	public LevelUpHUD playerLvlUpHUD;
	
	// Use this for initialization
	void Start () {
		
	}

	public void activateAutoBattleGUI(GameItem[] rewardItems, GameStageInfo stageInfo) {
		gameObject.SetActive(true);
		confirmBtn.gameObject.SetActive(false);
		autoBattleAgainBtn.gameObject.SetActive(false);
		
		xpRewardTxt.text = stageInfo.xpRewardFromStage.GetDecimalStyleStringFromInt();
		goldRewardTxt.text = stageInfo.goldRewardFromStage.GetDecimalStyleStringFromInt();
		
		// Hides every slot and shows its background, so slots from an earlier call do not show old
		// items.
		for(int i=0; i<12; i++) {
			itemSlotsArray[i].SetActive(false);
			itemSlotsArray[i].GetComponentInParent<Image>().enabled = true;
		}

		CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();
		int count = 0;
		
		//Delay delay
		float delayFloat = 0.4f;
		
		// Only the first twelve items are added to the inventory and shown. Later items only raise
		// count.
		foreach(GameItem item in rewardItems) {
			if(count < 12) {
				info.addGameItemToInventoryWithSuccessResult(item);
				itemSlotsArray[count].GetComponentInParent<Image>().enabled = false;
				GameItemIcon gii = itemSlotsArray[count].GetComponent<GameItemIcon>();
				gii.setDisplayedGameItem(item);
				// Captured by the click callback, so each slot opens its own item.
				GameItem newItemInstance = item;
				IconButtonBehaviour ibBehaviour = itemSlotsArray[count].GetComponent<IconButtonBehaviour>();
				
				ibBehaviour.callbackOnClick = () => {
					gameItemIconWasPressedWithItemID(newItemInstance);
				};
				
				// Every slot uses the same 0.4 s delay, so the filled slots appear together,
				// before the buttons appear at 0.6 s.
				activateIconObjAfterDelay(itemSlotsArray[count],delayFloat);
			}
			count++;
		}
		
		//Increase player level and increase gold		
		addGoldAndXPFromStage(info, stageInfo.goldRewardFromStage, stageInfo.xpRewardFromStage);
		
		// Saved after the items, gold and XP have all been applied, so one save covers every
		// reward.
		info.saveCharacterInformation();
		
		// Example: with limit 5 and 3 used, the text shows "Remaining: 2". Once used reaches or
		// passes the limit, the text below replaces it.
		autoBattleBtnTxt2.text = "Remaining: " + (stageInfo.autoBattleLimit - stageInfo.autoBattlesUsed);
		if(stageInfo.autoBattlesUsed >= stageInfo.autoBattleLimit) {
			autoBattleBtnTxt2.text = "Limit Reached";
		}
		
		energyCostTxt.text = (stageInfo.stageEnergyCost).ToString();
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.6f,() => {
			confirmBtn.gameObject.SetActive(true);
			autoBattleAgainBtn.gameObject.SetActive(true);
		}));		
	}
	
	private void activateIconObjAfterDelay(GameObject obj, float delay) {
		StartCoroutine(Extensions.DelayWithDurationAndCallback(delay,() => {
			obj.SetActive(true);
		}));	
	}
	
	private void gameItemIconWasPressedWithItemID(GameItem item) {
		if(item.itemType == GameItemType.kGameItemTypeEquipment) {
			gameItemHUD.GetComponent<GameItemHUD>().showGameItemHUDForGameItem(item);
		} else {
			nonEquipmentGameItemHUD.GetComponent<GameItemNonEquipmentHUD>().showGameItemHUDForGameItem(item);
		}
	}
	
	/// <summary>
	/// Reads the four base attributes before applying the rewards. On a level-up, the panel can
	/// then show each gain as new minus old; for example, HP rising from 100 to 120 shows 20.
	/// </summary>
	void addGoldAndXPFromStage(CharacterInformation info, int goldReward, int xpReward) {
		float originalHP  = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
		float originalMP  = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
		float originalAtk = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
		float originalDef = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);

		info.addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, goldReward);
		bool playerHasLeveledUp = info.addPlayerXPWithResult(xpReward);
		if(playerHasLeveledUp) {
			float newHP  = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
			float newMP  = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
			float newAtk = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
			float newDef = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);

			float delayFloat = 0.3f;
			// The level-up panel opens 0.3 s later, and only when addPlayerXPWithResult reported a
			// level-up.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(delayFloat,() => {
				playerLvlUpHUD.activateLevelUpHUD(info.playerLevel, newHP-originalHP, newMP-originalMP, newAtk-originalAtk, newDef-originalDef);
			}));	
		}
	}
}
