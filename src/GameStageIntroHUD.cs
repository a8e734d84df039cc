/*
 * Fills the intro panel for a world-map stage. showGameStageIntroHUDForStageInfo writes the stage
 * texts, quest marker and score time limits, then lays out reward icons for the map's current
 * difficulty, reusing pooled objects in rewardItemsArray. It ends by calling refreshGUI, which
 * reads the active character's record for targetGameStageID to show the earned rating stamp and
 * decide whether auto battle is allowed. worldMapGUI supplies the difficulty and quest lookups.
 * Icon presses open either the equipment or the non-equipment item HUD.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameStageIntroHUD : MonoBehaviour
{
	public Text stageTitleTxt;
	public Text getXPTxt;
	public Text getGoldTxt;
	public Text energyCostTxt;
	public Text energyCostTxt2;
	public GameObject activeQuestIcon;
	public Text activeQuestIcon_Text;
	public GameObject scoreRatingStamp;
	public Image scoreRatingLetterImg;
	public Sprite[] ratingLetterSprites;
	public Text STimeReqTxt;
	public Text ATimeReqTxt;
	public Text BTimeReqTxt;
	public Text reqPlayerLvlTxt;
	public Text gameStageDescriptionTxt;
	public Button autoBattleBtn;
	public Text autoBattleBtnTxt;
	public Text autoBattleScoreReqTxt;
	public Text autoBattleTxt2;

	public GameObject rewardItemsHolder;
	public CustomScrollRect rewardItemsScroller;
	public RectTransform scrollerContentRect;
	public GameObject rewardGameItemPrefab;
	/// <summary>
	/// Pool of reward icon objects: it only grows, and entries past the number used for the current
	/// stage are hidden.
	/// </summary>
	public List<GameObject> rewardItemsArray;

	public GameObject gameItemHUD;
	public GameObject nonEquipmentGameItemHUD;

	public string targetGameStageID;

	public WorldMapGUIScript worldMapGUI;

	// Use this for initialization
	void Start () 
	{}

	public void showGameStageIntroHUDForStageInfo(GameStageInfo stageInfo, string stageName, bool hasAlreadyCompletedStage)
	{
		// Activated first because the quest check below reads activeInHierarchy, which is only
		// true while this panel is active.
		this.gameObject.SetActive(true);

		targetGameStageID = stageInfo.stageID;

		stageTitleTxt.text = stageInfo.stageName;
		getXPTxt.text = Extensions.GetDecimalStyleStringFromInt(stageInfo.xpRewardFromStage);
		getGoldTxt.text = Extensions.GetDecimalStyleStringFromInt(stageInfo.goldRewardFromStage);
		energyCostTxt.text = stageInfo.stageEnergyCost.ToString();
		energyCostTxt2.text = stageInfo.stageEnergyCost.ToString();

		reqPlayerLvlTxt.text = "Req Player Lv. " + stageInfo.minimumLevelRequired;
		
		gameStageDescriptionTxt.text = stageInfo.gameStageDescription;

		activeQuestIcon.SetActive(worldMapGUI.hasQuestInStage(targetGameStageID));

		if(activeQuestIcon.activeInHierarchy)
		{
			string defaultTxt = "Quest In This Stage";
			string questNameInStage = worldMapGUI.hasQuestNameInStage(targetGameStageID);
			
			// An empty quest name falls back to the default text.
			activeQuestIcon_Text.text = questNameInStage.Length > 0 ? questNameInStage : defaultTxt;
		}
		
		STimeReqTxt.text = Extensions.GetTimeStringFormattedFromSeconds(stageInfo.timeForScoreRatingS);
		ATimeReqTxt.text = Extensions.GetTimeStringFormattedFromSeconds(stageInfo.timeForScoreRatingA);
		BTimeReqTxt.text = Extensions.GetTimeStringFormattedFromSeconds(stageInfo.timeForScoreRatingB);


		//populate reward items
		int itemCount = 0;
		foreach(PossibleGameRewardItem gameReward in stageInfo.possibleRewardItems)
		{	//only set the items with the difficulty mode of the map
			// Rewards for other difficulty modes are skipped and take no slot in the pool.
			if(gameReward.itemForGameDifficultyMode == worldMapGUI.difficultyMode)
			{
				// For example, with 3 pooled icons a fourth matching reward instantiates one more.
				if(rewardItemsArray.Count <= itemCount)
				{	//need to create a new item btn
					GameObject newItemObj = (GameObject) Instantiate(rewardGameItemPrefab);
					newItemObj.transform.SetParent(rewardItemsHolder.transform, false);
					rewardItemsArray.Add(newItemObj);
				}

				GameObject giRewardObj = rewardItemsArray[itemCount];
				giRewardObj.SetActive(true);

				//set displayed item
				GameItem g = GameItemManager.Instance.generateNewItemFromItemName(gameReward.rewardItemName);
				// The generated item carries the reward's count so the icon can show the stack
				// size.
				g.identicalNumberOfItems = gameReward.itemCount;

				GameItemIcon giIcon = giRewardObj.GetComponent<GameItemIcon>();
				giIcon.setDisplayedGameItem(g);

				//set button callback
				IconButtonBehaviour ibb = giRewardObj.GetComponent<IconButtonBehaviour>();
				// giIcon is declared inside the loop, so each closure captures its own icon;
				// assigning replaces any callback a reused icon had from an earlier stage.
				ibb.callbackOnClick = () => {gameItemIconPressed(giIcon);};
			

				//set percentage txt
				float targetPercent = gameReward.percentChanceToGetItem;
				// Completed stages show percentChanceToGetItem; otherwise the value comes from
				// getPercentChanceForUncompletedStage.
				if(!hasAlreadyCompletedStage)
				{
					targetPercent = gameReward.getPercentChanceForUncompletedStage();
				}

				Transform percentTxt = giRewardObj.transform.Find("ItemPercent");
				
				percentTxt.gameObject.SetActive(true);
				Text percentTxtComponent = percentTxt.GetComponentInChildren<Text>();
				// One-time items show "Get" in green whatever their percentage.
				if(gameReward.isOneTimeOnlyItem)
				{
					percentTxtComponent.text = "Get";
					percentTxtComponent.color = Color.green;
				}else
				{
					percentTxtComponent.text = targetPercent.ToString() + "%";
					percentTxtComponent.color = new Color(236/255.0f, 223/255.0f, 195/255.0f, 1);
					// Colour bands, for example 80 gives green, 60 yellow-green, 40 beige, 20
					// orange and 10 red; a value exactly on a bound such as 75 falls into the band
					// below.
					if(targetPercent > 75)
					{
						percentTxtComponent.color = Color.green;
					}else if(targetPercent > 50)
					{
						percentTxtComponent.color = new Color(225/255.0f, 1, 0/255.0f, 1);
					}else if(targetPercent > 30)
					{
						percentTxtComponent.color = new Color(236/255.0f, 223/255.0f, 195/255.0f, 1);
					}else if(targetPercent > 15)
					{
						percentTxtComponent.color = new Color(255/255.0f, 128/255.0f, 0/255.0f, 1);
					}else if(targetPercent <= 15)
					{
						percentTxtComponent.color = Color.red;
					}
				}
				
				itemCount++;
			}
		}

		// Hides leftovers: with 5 pooled icons and 2 matching rewards, indices 2 to 4 are hidden.
		if(rewardItemsArray.Count > itemCount)
		{	
			
			for(int i = itemCount; i < rewardItemsArray.Count; i++)
			{
				rewardItemsArray[i].SetActive(false);
			}
		}
		

		// Puts the reward list back at its start 0.1 seconds later, using a coroutine on this
		// component, which was activated at the top of this method.
		base.StartCoroutine( Extensions.DelayWithDurationAndCallback(0.1f, ()=>{ 
			scrollerContentRect.anchoredPosition = Vector2.zero;
		}) );
		
		// Relies on targetGameStageID having been set above.
		refreshGUI();
	}

	public void refreshGUI()
	{
		GameStageInfo gameStageInfo;

		CharacterInformation m_charInfo = ActiveCharacter.getActiveCharacterInformation();
		// A stage completed on the current difficulty uses the character's own stage record;
		// otherwise the stage definition from GameStageInfoManager is used.
		if(m_charInfo.hasPlayerCompletedGameStage(targetGameStageID, worldMapGUI.difficultyMode))
		{
			gameStageInfo = m_charInfo.getCompletedGameStageWithID(targetGameStageID,worldMapGUI.difficultyMode);

			GameVictoryRating victoryRating = m_charInfo.getGameStageClearRatingScore(targetGameStageID, worldMapGUI.difficultyMode);
			scoreRatingStamp.SetActive(true);
			// The rating enum value indexes ratingLetterSprites, so the sprite order must match
			// the enum order.
			scoreRatingLetterImg.sprite = ratingLetterSprites[(int)victoryRating];

			if(victoryRating == GameVictoryRating.kGameVictoryRatingS)	//player can use auto battle
			{
				setAutoBattleButtonEnabled(true);
			}
			else
			{
				//auto battle button should be enabled only if player has S rating on this map
				setAutoBattleButtonEnabled(false);
			}
		}
		else
		{
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(targetGameStageID);
			setAutoBattleButtonEnabled(false);

			scoreRatingStamp.SetActive(false);
			
		}

		// For example, a limit of 3 with 1 used shows "Remaining: 2".
		autoBattleTxt2.text = "Remaining: " + (gameStageInfo.autoBattleLimit - gameStageInfo.autoBattlesUsed);


		// At the limit the button is disabled whatever the rating; the label is switched back on
		// after the disabling call, which hides it.
		if(gameStageInfo.autoBattlesUsed == gameStageInfo.autoBattleLimit)
		{
			setAutoBattleButtonEnabled(false);
			autoBattleTxt2.gameObject.SetActive(true);
			autoBattleTxt2.text = "Limit Reached";
		}

	}

	/// <summary>
	/// Only alpha changes and RGB is kept: enabled uses full alpha and shows the remaining label,
	/// disabled uses 0.7 or 0.9 and hides it.
	/// </summary>
	private void setAutoBattleButtonEnabled(bool btnEnabled)
	{
		if(btnEnabled)
		{
			autoBattleBtn.interactable = true;
			autoBattleBtnTxt.color = new Color(autoBattleBtnTxt.color.r, autoBattleBtnTxt.color.g, autoBattleBtnTxt.color.b, 1);

			autoBattleScoreReqTxt.color = new Color(autoBattleScoreReqTxt.color.r, autoBattleScoreReqTxt.color.g, autoBattleScoreReqTxt.color.b, 1);
			autoBattleTxt2.gameObject.SetActive(true);
			autoBattleTxt2.color = new Color(autoBattleTxt2.color.r, autoBattleTxt2.color.g, autoBattleTxt2.color.b, 1);
		}
		else
		{
			autoBattleBtn.interactable = false;
			autoBattleBtnTxt.color = new Color(autoBattleBtnTxt.color.r, autoBattleBtnTxt.color.g, autoBattleBtnTxt.color.b, 0.7f);

			autoBattleScoreReqTxt.color = new Color(autoBattleScoreReqTxt.color.r, autoBattleScoreReqTxt.color.g, autoBattleScoreReqTxt.color.b, 0.9f);
			autoBattleTxt2.color = new Color(autoBattleTxt2.color.r, autoBattleTxt2.color.g, autoBattleTxt2.color.b, 0.7f);
			autoBattleTxt2.gameObject.SetActive(false);
		}
	}

	public void gameItemIconPressed(GameItemIcon itemIcon)
	{
		// Presses are ignored while the scroller is dragging, so a drag that ends on an icon does
		// not open a HUD.
		if(rewardItemsScroller.isDragging)
		{
			return;
		}

		// Equipment goes to gameItemHUD and every other item type to the non-equipment HUD.
		if(itemIcon.displayedGameItem.itemType == GameItemType.kGameItemTypeEquipment)
		{
			gameItemHUD.GetComponent<GameItemHUD>().showGameItemHUDForGameItem(itemIcon.displayedGameItem);
		}else
		{
			nonEquipmentGameItemHUD.GetComponent<GameItemNonEquipmentHUD>().showGameItemHUDForGameItem(itemIcon.displayedGameItem);
		}
	}
}
