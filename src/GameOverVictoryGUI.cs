/*
 * Shows the victory screen for a cleared stage. It grades the completion time against the stage's
 * S, A and B limits, records the clear, credits coins, adds the reward items to the inventory as
 * fading-in icons and queues the profile for a server save. The caller's callback runs whenever
 * closeMenu runs. A screen tap first dismisses any open item panel, and closes the menu only once
 * Update has counted touchDelay down to zero. Tapping a reward icon opens the equipment or
 * non-equipment item panel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameOverVictoryGUI : BaseMenuGUI {
	public Image ratingLetterImg;
	public Sprite[] ratingLetterSprites;

	public Text timerText;
	public Text timeReqForS;
	public Text timeReqForA;
	public Text timeReqForB;

	public Text xpTxt;
	public Text coinsTxt;

	public GameObject gameItemIconPrefab;
	public CustomScrollRect itemScroller;
	public GameObject scrollerContentTab;
	public RectTransform scrollerContentRect;
	public GameObject gameItemHUD;
	public GameObject gameItemNonEquipmentHUD;

	Action callback;

	float touchDelay = 1.5f;

	protected override void Awake() {
		base.Awake();
	}

	public void screenWasTapped() {
		if (gameItemHUD.activeInHierarchy) {
			gameItemHUD.SetActive(false);
			return;
		}
		else if (gameItemNonEquipmentHUD.activeInHierarchy) {
			gameItemNonEquipmentHUD.SetActive(false);
			return;
		}

		if (touchDelay != 0) { 
			return; 
		}
		
		closeMenu();
	}

	public override void refreshGUI() {
		base.refreshGUI();
	}

	public void showVictoryGUIWithStageInfo(GameStageInfo stageInfo, GameStageScene gameScene, Action callbackOnClose) {
		this.showMenu();
		callback = callbackOnClose;

		// Starts at C and is overwritten by each tighter limit met, so the last passing check
		// wins. For example, 95 s against S 60, A 90 and B 120 passes B and A only and yields A.
		GameVictoryRating victoryResultRating = GameVictoryRating.kGameVictoryRating_C;
		if (stageInfo.stageCompletionTime <= stageInfo.timeForScoreRatingB) {
			victoryResultRating = GameVictoryRating.kGameVictoryRating_B;
		}
		if (stageInfo.stageCompletionTime <= stageInfo.timeForScoreRatingA) {
			victoryResultRating = GameVictoryRating.kGameVictoryRating_A;
		}
		if (stageInfo.stageCompletionTime <= stageInfo.timeForScoreRatingS) {
			victoryResultRating = GameVictoryRating.kGameVictoryRating_S;
		}


		CharacterInformation cInfo = gameScene.player.characterInfoSave;
		// A stage already cleared is re-recorded only when the new rating's enum value is below
		// the stored score. A first clear is always recorded.
		if (cInfo.hasPlayerCompletedGameStage(stageInfo.stageID, stageInfo.stageDifficultyMode)) {
			if (victoryResultRating < cInfo.getGameStageClearRatingScore(stageInfo.stageID, stageInfo.stageDifficultyMode)) {
				cInfo.setGameStageCompleted(stageInfo);
			}
		}
		else {
			cInfo.setGameStageCompleted(stageInfo);
		}

		int completionTimeSeconds = stageInfo.stageCompletionTime;
		timerText.text = "Clear Time: " + completionTimeSeconds.GetTimeStringFormattedFromSeconds();
		// The rating's integer value indexes the sprite array, which therefore needs one sprite
		// per rating value.
		ratingLetterImg.sprite = ratingLetterSprites[(int)victoryResultRating];
		timeReqForS.text = stageInfo.timeForScoreRatingS.GetTimeStringFormattedFromSeconds();
		timeReqForA.text = stageInfo.timeForScoreRatingA.GetTimeStringFormattedFromSeconds();
		timeReqForB.text = stageInfo.timeForScoreRatingB.GetTimeStringFormattedFromSeconds();

		int xpCollected = stageInfo.xpCollectedFromStage;
		xpTxt.text = xpCollected.GetDecimalStyleStringFromInt();
		int coinsCollected = stageInfo.coinsCollectedFromStage;
		// The gold reward is scaled by the player's percentage bonus and truncated by the int
		// cast. For example, reward 200 with goldBonus 25 gives 250, which is added to the coins
		// picked up during the stage.
		float coinsBonus = stageInfo.goldRewardFromStage * (1 + (gameScene.player.goldBonus / 100.0f));
		coinsCollected += (int)coinsBonus;
		coinsTxt.text = coinsCollected.GetDecimalStyleStringFromInt();

		cInfo.addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, coinsCollected);
		cInfo.saveCharacterInformation();

		addRewardItems(stageInfo.rewardItemsArray);

		gameItemHUD.SetActive(false);
		gameItemNonEquipmentHUD.SetActive(false);

		GameAccountManager.GameServerConnect.queueGameFileForSavingToServer(GameSaveFileType.kGameSaveFileTypePlayerProfile);
	}

	public void addRewardItems(System.Collections.Generic.List<GameItem> items) {
		// Resets the scroller's horizontal position to 0 and keeps its vertical one.
		scrollerContentRect.anchoredPosition = new Vector2(0.0f, scrollerContentRect.anchoredPosition.y);

		CharacterInformation cInfo = ActiveCharacter.getActiveCharacterInformation();

		int gameItemIdx = 0;
		foreach(GameItem gItem in items) {
			// An item that fails to be added is only logged; its icon is still shown.
			if (cInfo.addGameItemToInventoryWithSuccessResult(gItem)) {
				//added successfully
			}
			else {
				Debug.Log("Failed to add item " + gItem.itemName + " to inventory");
			}

			GameObject gItemIcon = GameObject.Instantiate(gameItemIconPrefab) as GameObject;
			gItemIcon.transform.SetParent(scrollerContentTab.transform, false);
			GameItemIcon gItemIconScript = gItemIcon.GetComponent<GameItemIcon>();
			gItemIconScript.setDisplayedGameItem(gItem);

			// Local copy for the click closure, so each icon opens its own item.
			GameItem gItemCopy = gItem;
			IconButtonBehaviour iBB = gItemIcon.GetComponent<IconButtonBehaviour>();
			if (iBB) {
				iBB.callbackOnClick = delegate {
					showGameItemHUDForItem(gItemCopy);
				};
			}

			// Icons start invisible and fade in over 0.5 s, staggered by half a second each: the
			// first starts at 0 s and the third at 1 s.
			gItemIconScript.fadeOutIcon(0.0f);
			StartCoroutine(Extensions.DelayWithDurationAndCallback((gameItemIdx/2.0f), delegate {
				gItemIconScript.fadeInIcon(0.5f);
			}));
			gameItemIdx++;
		}

		cInfo.saveCharacterInformation();
	}

	public override void closeMenu() {
		// Runs the caller's callback before the base class closes the menu.
		if (callback != null) {
			callback();
		}

		base.closeMenu();
	}

	private void showGameItemHUDForItem(GameItem item) {
		// Clicks that arrive while the reward scroller is being dragged are ignored.
		if (itemScroller.isDragging) { return; }

		if(item.itemType == GameItemType.kGameItemTypeEquipment) {
			gameItemHUD.GetComponent<GameItemHUD>().showGameItemHUDForGameItem(item);
			gameItemNonEquipmentHUD.SetActive(false);
		}
		else {
			gameItemNonEquipmentHUD.GetComponent<GameItemNonEquipmentHUD>().showGameItemHUDForGameItem(item);
			gameItemHUD.SetActive(false);
		}
	}

	void Update() {
		if (touchDelay > 0.0f) {
			touchDelay -= Time.deltaTime;
		}
		else {
			touchDelay = 0.0f;
		}
	}
}
