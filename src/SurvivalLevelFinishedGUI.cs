/*
 * Fills in the survival level result screen and pays out its rewards. showLevelFinishedGUI turns
 * combo, kill and damage stats into three gold multipliers and adds a per-level completion bonus
 * on success. It scales gold and XP by the sapphire count the survival menu saved in PlayerPrefs,
 * then applies the character's gold bonus percentage. It credits the gold, and on success adds a
 * Skip Scroll item through addRewardItems. It stores the level info when the kill count is not
 * lower than the saved one, then queues a server save.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SurvivalLevelFinishedGUI : BaseMenuGUI {
	
	public GameObject levelClearHeader;
	public GameObject levelFailedHeader;

	public Text headerTxt;

	public Text comboHitsTxt;
	public Text comboHitsGoldMulitplierTxt;
	public Text killsTxt;
	public Text killsGoldMulitplierTxt;
	public Text dmgSufferedTxt;
	public Text dmgSufferedGoldMulitplierTxt;
	public List<GameObject> rewardPieces;

	private GameStageSurvivalLevel clearedSurvivalLvl;

	// Use this for initialization
	protected override void Awake () {
		base.Awake ();
		this.transform.localScale = Vector3.zero;
	}

	void Start () {
		this.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	public void showLevelFinishedGUI(bool didComplete, GameStageSurvivalLevel stageLvl){
		
		showMenu();
		// goldBonus is a percentage: a bonus of 20 gives 1.2.
		float charGoldMultiplier = 1f + ((float)stageLvl.player.goldBonus / 100f);

		if (levelClearHeader != null) {
			levelClearHeader.SetActive(didComplete);
		}
		if (levelFailedHeader != null) {
			levelFailedHeader.SetActive(!didComplete);
		}

		this.clearedSurvivalLvl = stageLvl;

		GameStageSurvivalLevelInfo levelInfo = clearedSurvivalLvl.gameStageSurvivalLevelInfo;

		if (didComplete) {
			headerTxt.text = "Level Cleared";
		} else {
			headerTxt.text = "Level Failed";
		}

		int comboCount = clearedSurvivalLvl.inGameLayer.comboHitsCounterHUD.topComboHitCount;
		// Grows with the top combo but flattens out: 42 hits give 42 / (42 + 8.4) ≈ 0.83, and 0
		// hits give 0.
		float comboMultiplierEffect = (float)comboCount / (42f + ((float)comboCount / 5f));
		comboHitsTxt.text = comboCount.ToString();
		comboHitsGoldMulitplierTxt.text = "Gold Multiply x" + comboMultiplierEffect.GetDecimalStyleStringFromFloat();

		int killsCount = levelInfo.levelKills;
		// Base 0.5, plus a share that flattens out (killsCount / 5 is integer division), plus 0.1
		// for each started block of 50 kills. For 120 kills: 120 / (100 + 24) ≈ 0.97, and the loop
		// runs for i = 0, 50 and 100, so the total is 0.5 + 0.97 + 0.3 ≈ 1.77.
		float killsMultiplierEffect = 0.5f + ((float)killsCount / (100f + (killsCount / 5)));
		for (int i = 0; i < killsCount; i=i+50) {
			killsMultiplierEffect += 0.1f;
		}

		killsTxt.text = killsCount.ToString();
		killsGoldMulitplierTxt.text = "Gold Multiply x" + killsMultiplierEffect.GetDecimalStyleStringFromFloat();

		// Damage taken as a whole percent of max health, truncated and capped at 100, so the
		// multiplier falls from 2.5 at 0% to 0 at 100%.
		int dmgSuffered = (int)((float)clearedSurvivalLvl.damageSufferedByPlayer / (float)clearedSurvivalLvl.player.maxHealth * 100f);
		dmgSuffered = Mathf.Min(dmgSuffered, 100);
		float dmgSufferedMultiplierEffect = Mathfx.Sinerp(2.5f, 0f, dmgSuffered/100f);
		dmgSufferedTxt.text = string.Empty + dmgSuffered + "%";
		
		//change color based upon percent dmg
		if (dmgSuffered <= 10) {
			dmgSufferedTxt.color = Color.green;
		}else if(dmgSuffered <= 25){
			dmgSufferedTxt.color = Color.white;
		}else if(dmgSuffered <= 50){
			dmgSufferedTxt.color = Color.yellow;
		}else if(dmgSuffered <= 75){
			dmgSufferedTxt.color = new Color(1f,0.5f,0f,1f);
		}else{
			dmgSufferedTxt.color = Color.red;
		}
		dmgSufferedGoldMulitplierTxt.text = "Gold Multiply x" + dmgSufferedMultiplierEffect.GetDecimalStyleStringFromFloat();

		int[] levlCompletionBonus = {10000,25000,50000,100000};
		int levlBonusNum = levelInfo.levelNumber - 1;
		// levelNumber must be 1 to 4; the lookup runs before the failure check, so this holds for
		// failed runs too.
		int gameCompletionBonus = levlCompletionBonus[levlBonusNum];
		if (!didComplete) {
			gameCompletionBonus = 0;
		}
		
		int charGoldBonus = (int)((float)gameCompletionBonus * charGoldMultiplier);
		
		//setup rewards UI
		float totalMultiplierEffect = comboMultiplierEffect + killsMultiplierEffect + dmgSufferedMultiplierEffect;

		int numOfUsedSaphires = 1;
		if (PlayerPrefs.HasKey("NumberOfSahpiresToUseInSurvivalLevel")) {
			numOfUsedSaphires = PlayerPrefs.GetInt("NumberOfSahpiresToUseInSurvivalLevel");
		}
		int xpFromStage = levelInfo.xpCollectedFromStage * numOfUsedSaphires;
		rewardPieces[0].transform.Find("ValueTxt").GetComponent<Text>().text = xpFromStage.GetDecimalStyleStringFromInt();

		// Worked through: 1000 stage gold × (0.83 + 1.77 + 2.5) gives 5100, plus 10000 for level 1
		// makes 15100. With 2 sapphires that is 30200, and a 20% gold bonus makes 36240, the
		// amount shown and credited.
		int goldFromLevel = (int)((float)levelInfo.goldCollectedFromStage * totalMultiplierEffect) + gameCompletionBonus;
		
		int levelTotalGold = goldFromLevel * numOfUsedSaphires;
		int charTotalGold = (int)((float)levelTotalGold * charGoldMultiplier);
		rewardPieces[1].transform.Find("ValueTxt").GetComponent<Text>().text = charTotalGold.GetDecimalStyleStringFromInt();
		
		List<GameItem> itemsRewarded = new List<GameItem>();
		GameItem skipItem = GameItemManager.Instance.generateNewItemFromItemName("Skip Scroll");
		skipItem.identicalNumberOfItems = numOfUsedSaphires;
		itemsRewarded.Add(skipItem);
		
		if (didComplete) {
			this.addRewardItems(itemsRewarded);
		}

		
		// Keeps the multiplied gold, taken before sapphire and character scaling, in the level
		// info that may be saved below; a tie on kills also overwrites the saved entry.
		levelInfo.goldCollectedFromStage = goldFromLevel;

		CharacterInformation charToSaveRewardsTo = stageLvl.player.characterInfoSave;
		GameStageSurvivalLevelInfo previouslySavedLevelInfo = SurvivalLevelInfoManager.Instance.getSurvivalLevelInfo(charToSaveRewardsTo, levelInfo.levelNumber);
		if (levelInfo.levelKills >= previouslySavedLevelInfo.levelKills) {
			SurvivalLevelInfoManager.Instance.saveSurvivelLevelInfo(charToSaveRewardsTo, levelInfo);
		}
		charToSaveRewardsTo.addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, charTotalGold);

		charToSaveRewardsTo.saveCharacterInformation();
		GameAccountManager.GameServerConnect.queueGameFileForSavingToServer(GameSaveFileType.kGameSaveFileTypeUnlockedLevels);
	}
	
	public void addRewardItems(List<GameItem> items) {
		// Slots 0 and 1 hold XP and gold, so items fill from slot 2; rewardPieces needs at least
		// two more entries than there are items.
		int countForRewardPiece = 2;
		foreach (GameItem gameItem in items) {

			bool id = clearedSurvivalLvl.player.characterInfoSave.addGameItemToInventoryWithSuccessResult(gameItem);
			if (!id) {
				// A failed add is only logged; the item is still shown as rewarded.
				Debug.Log("Failed to add item "+ gameItem.itemName + " to inventory");
			}

			GameObject rewardPiece = rewardPieces[countForRewardPiece];
			rewardPiece.SetActive(true);

			Image rewardIcon = rewardPiece.GetComponentInChildren<Image>();
			Text rewardText = rewardPiece.transform.Find("ValueTxt").GetComponent<Text>();
			
			Sprite itemIconSprite = clearedSurvivalLvl.spriteAssetsPrefabRefs.getGameItemSpriteNamed(gameItem.artworkFileName);
			
			rewardIcon.sprite = itemIconSprite;
			rewardText.text = gameItem.identicalNumberOfItems.ToString();
			
			countForRewardPiece++;
		}

		// Hides every slot after the last item, so slots beyond the current items stay hidden.
		while (rewardPieces.Count > countForRewardPiece) {
			rewardPieces[countForRewardPiece++].SetActive(false);
		}
	}
}
