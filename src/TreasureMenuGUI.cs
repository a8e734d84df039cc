/*
 * Runs the treasure chest screen. Awake builds three weighted reward pools, one per chest number,
 * from the item catalog plus fixed entries. Opening a chest checks inventory space, applies a free
 * open or charges coins (chests 1 and 2) or crystals (chest 3), then draws rewards, adds them to
 * the inventory and saves. The result panel appears after 1.5 s, and the last open's chest, sprite
 * and amount are kept so openChestAgain can repeat it. showMenu and the once-a-second updater
 * refresh each chest's free-open countdown, and a one-shot tutorial flag forces the tenth reward
 * of the next open.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TreasureMenuGUI : BaseMenuGUI {
	public TreasureChestMenuChest[] allTreasureChests;
	public GameObject chestOpenAnimObj;
	public Image chestOpenAnimChestImage;
	public GameObject chestRewardItemsGUI;
	public TreasureRewardItemIcon singleChestRewardItem;
	public TreasureRewardItemIcon[] tenChestRewardItems;
	public Button openAgainBtn;
	public Image openAgainBtnCurrencyIcon;
	public Text openAgainBtnPriceTxt;
	public Sprite goldCoinSprite;
	public Sprite crytalSprite;
	public GameObject gameItemHUD;
	public NotificationMsgBar notificationTxtBox;
	/// <summary>
	/// Last opened chest, its amount and its sprite. openChestAgain and the result panel read them,
	/// so an earlier open must have set them before either runs.
	/// </summary>
	private TreasureChestMenuChest prevOpenedChest;
	private int prevOpenedChestsAmount;
	private Sprite prevOpenedChestSprite;

	/// <summary>
	/// Reward pools for chest numbers 1, 2 and 3. Each entry's itemObtainChance is its acceptance
	/// weight in getRandomTreasureItemFromList.
	/// </summary>
	private List<TreasureChestItem> beginnerChestItems;
	private List<TreasureChestItem> standardChestItems;
	private List<TreasureChestItem> legendaryChestItems;

	/// <summary>
	/// Set by openingNextChestForTutorial and cleared at the end of the next open.
	/// </summary>
	private bool openNextChestForTutorial = false;

	protected void OnEnable() {
		audioObj = AudioController.Play("Button_Click_Treasure_Open"); 
	}

	protected void OnDisable() {
		// Removes the AudioSource component from this object before the close sound plays.
		Destroy(GetComponent<AudioSource>());
		AudioController.Play("Button_Click_Treasure_Close");
	}

	protected override void Awake() {
		base.Awake();
		setupBeginnerTreasureChestItems();
		setupStandardTreasureChestItems();
		setupLegendaryTreasureChestItems();
	}

	public void setupBeginnerTreasureChestItems() {
		// Starts from every 2- and 3-star equipment entry usable by the active class, each at
		// chance 100, then lowers the chances.
		beginnerChestItems = new List<TreasureChestItem>(getAllTreasureItemsWithParams(GameItemType.kGameItemTypeEquipment, 2, 3));
		TreasureChestItem[] beginnerChestItemsArray = beginnerChestItems.ToArray();
		// Iterates over an array copy because wings entries are removed from the list inside the
		// loop.
		foreach(TreasureChestItem tChestItem in beginnerChestItemsArray) {
			if (tChestItem.itemStarRating == 3) {
				tChestItem.itemObtainChance -= 60.0f;
			}

			if (tChestItem.itemType == GameItemType.kGameItemTypeEquipment) {
				tChestItem.itemObtainChance -= tChestItem.itemQuality;
			}

			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWeapon) {
				tChestItem.itemObtainChance -= 20.0f;
			}

			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRing ||
			    tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeNecklace) {
				tChestItem.itemObtainChance -= 10.0f;
			}

			// Chances are floored at 1 so every remaining entry can still be drawn. For example, a
			// 3-star weapon of quality 15 goes 100 - 60 - 15 - 20 = 5.
			tChestItem.itemObtainChance = Mathf.Max(1.0f, tChestItem.itemObtainChance);
			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings) {
				beginnerChestItems.Remove(tChestItem);
			}
		}

		// Fixed entries, given as name, minimum amount, maximum amount and chance.
		beginnerChestItems.Add(new TreasureChestItem("Pet Spiritstone", 1, 2, 2.0f));
		beginnerChestItems.Add(new TreasureChestItem("Pet Food", 1, 20, 100f));
		beginnerChestItems.Add(new TreasureChestItem("Pet Evolution Stone", 1, 10, 50f));
	}

	public void setupStandardTreasureChestItems() {
		standardChestItems = new List<TreasureChestItem>(getAllTreasureItemsWithParams(GameItemType.kGameItemTypeEquipment, 3, 4));
		TreasureChestItem[] standardChestItemsArray = standardChestItems.ToArray();
		foreach(TreasureChestItem tChestItem in standardChestItemsArray) {
			// Uses the same reductions as the beginner pool, except that the top rating here is 4
			// stars and costs 50. For example, a 4-star ring of quality 30 ends at 100 - 50 - 30 -
			// 10 = 10.
			if (tChestItem.itemStarRating == 4) {
				tChestItem.itemObtainChance -= 50.0f;
			}

			if (tChestItem.itemType == GameItemType.kGameItemTypeEquipment) {
				tChestItem.itemObtainChance -= tChestItem.itemQuality;
			}

			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWeapon) {
				tChestItem.itemObtainChance -= 20.0f;
			}
			
			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRing ||
			    tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeNecklace) {
				tChestItem.itemObtainChance -= 10.0f;
			}
			
			tChestItem.itemObtainChance = Mathf.Max(1.0f, tChestItem.itemObtainChance);
			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings) {
				standardChestItems.Remove(tChestItem);
			}
		}

		standardChestItems.Add(new TreasureChestItem("Pet Spiritstone", 1, 5, 5.0f));
		standardChestItems.Add(new TreasureChestItem("Pet Food", 5, 40, 100f));
		standardChestItems.Add(new TreasureChestItem("Pet Evolution Stone", 2, 20, 75f));
		standardChestItems.Add(new TreasureChestItem("Combat Points", 1, 10, 25f));
		standardChestItems.Add(new TreasureChestItem("Skip Scroll", 1, 10, 20f));
		standardChestItems.Add(new TreasureChestItem("Gold", 5000, 50000, 25f));
		standardChestItems.Add(new TreasureChestItem("Crystals", 1, 8, 5f));
	}

	public void setupLegendaryTreasureChestItems() {
		legendaryChestItems = new List<TreasureChestItem>(getAllTreasureItemsWithParams(GameItemType.kGameItemTypeEquipment, 4, 5));

		TreasureChestItem[] legendaryChestItemsArray = legendaryChestItems.ToArray();
		foreach(TreasureChestItem tChestItem in legendaryChestItemsArray) {
			// The top rating costs only 25 here. For example, a 5-star necklace of quality 40 ends
			// at 100 - 25 - 40 - 10 = 25.
			if (tChestItem.itemStarRating == 5) {
				tChestItem.itemObtainChance -= 25.0f;
			}

			if (tChestItem.itemType == GameItemType.kGameItemTypeEquipment) {
				tChestItem.itemObtainChance -= tChestItem.itemQuality;
			}

			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWeapon) {
				tChestItem.itemObtainChance -= 20.0f;
			}
			
			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRing ||
			    tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeNecklace) {
				tChestItem.itemObtainChance -= 10.0f;
			}

			tChestItem.itemObtainChance = Mathf.Max(1.0f, tChestItem.itemObtainChance);
			if (tChestItem.equipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings) {
				legendaryChestItems.Remove(tChestItem);
			}
		}

		// The wings removed above come back here from the whole catalog, whatever their star
		// rating, at a flat chance of 10 and amount 1.
		GamePlayerClassType pType = Global.activeGamePlayerClassType;
		foreach(GameItem g in GameItemManager.Instance.allGameItemsArray) {
			if (g.uniqueToPlayerClassType == GamePlayerClassType.kGamePlayerClassTypeNone || g.uniqueToPlayerClassType == pType) {
				if (g.itemType == GameItemType.kGameItemTypeEquipment &&
				    g.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings) {
					TreasureChestItem tItem = new TreasureChestItem(g.itemName, 1, 1, 10f);
					tItem.setAdditionalItemInfo(g.itemType,
					                            g.itemEquipmentType,
					                            g.itemStarRating,
					                            g.itemEquipmentQuality);
					legendaryChestItems.Add(tItem);
				}
			}
		}

		legendaryChestItems.Add(new TreasureChestItem("Pet Spiritstone", 5, 20, 20f));
		legendaryChestItems.Add(new TreasureChestItem("Pet Food", 50, 200, 100f));
		legendaryChestItems.Add(new TreasureChestItem("Pet Evolution Stone", 25, 120, 100f));
		legendaryChestItems.Add(new TreasureChestItem("Combat Points", 10, 50, 50f));
		legendaryChestItems.Add(new TreasureChestItem("Skip Scroll", 5, 20, 30f));
		legendaryChestItems.Add(new TreasureChestItem("Gold", 100000, 1000000, 30f));
		legendaryChestItems.Add(new TreasureChestItem("Crystals", 1, 20, 10f));
	}

	private TreasureChestItem getRandomTreasureItemFromList(List<TreasureChestItem> chestItemsList) {
		TreasureChestItem tChestItem = null;
		while (tChestItem == null) {
			// Rejection sampling: a random index is picked and kept only if its chance roll
			// passes, repeating until one passes. Higher-chance entries therefore make up a larger
			// share of results; with only chances 100 and 5, the first is returned about 100 of
			// every 105 times.
			int randChestIndex = Extensions.GetRandomIntBetween(0, chestItemsList.Count-1);
			Debug.Log("Looping random index " + randChestIndex);
			TreasureChestItem ti = chestItemsList[randChestIndex];
			if (ti.itemObtainChance.GetSuccessResultFromChanceOutOf100()) {
				tChestItem = ti;
				Debug.Log("BAM!! Found a random item from treasure chest list " + tChestItem.itemName + " obtain chance " + ti.itemObtainChance);
			}
			else {
				Debug.Log("SHIT!! Found a random item from treasure chest list " + ti.itemName + " but failed obtain chance " + ti.itemObtainChance);
			}
		}

		return tChestItem;
	}

	private int getPriceForChest(TreasureChestMenuChest chest, int chestsAmount) {
		int price = chest.openPrice;
		// Ten chests cost eight times the base price, so 300 becomes 2400. Any other amount pays
		// the base price.
		if (chestsAmount == 10) {
			price *= 8;
		}

		return price;
	}
	
	public void openTreasureChestWithChestSprite(Sprite spr, TreasureChestMenuChest chest, int chestsAmount) {
		int chestNum = chest.treasureChestNumber;
		Debug.Log("Opening chest number " + chestNum + " with amount " + chestsAmount);

		CharacterInformation cInfo = ActiveCharacter.getActiveCharacterInformation();
		// Each reward needs a free inventory slot, so the whole open is refused when fewer slots
		// remain than chests requested.
		int availableInventorySpace = cInfo.inventoryCapacity - cInfo.inventoryGameItemsDict.Count;
		if (availableInventorySpace < chestsAmount) {
			notificationTxtBox.activateMessageBoxWithMsg("Not enough inventory space");
			AudioController.Play("Popup_Failed");
			return;
		}

		int chestPrice = getPriceForChest(chest, chestsAmount);

		// Free opens apply only to single chests. Using one zeroes the price, spends the free open
		// and restarts that chest's timer.
		if (chest.amountOfFreeChestOpens > 0 && chestsAmount == 1) {
			chestPrice = 0;
			chest.amountOfFreeChestOpens -= 1;

			GameTimeManager.ResetTimerForFreeTreasure(chestNum, cInfo);
		}

		// Chests 1 and 2 are paid in coins and chest 3 in crystals. When the balance is short, the
		// method returns before the animation starts or anything is drawn.
		if (chestNum == 1 || chestNum == 2) {
			bool canAfford = cInfo.coinBalance >= chestPrice;
			if (!canAfford) {
				notificationTxtBox.activateMessageBoxWithMsg("Insufficient Funds");
				AudioController.Play("Popup_Failed");
				return;
			}

			cInfo.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, chestPrice);
		}
		else if (chestNum == 3) {
			bool canAfford = cInfo.crystalBalance >= chestPrice;
			if (!canAfford) {
				notificationTxtBox.activateMessageBoxWithMsg("Insufficient Funds");
				AudioController.Play("Popup_Failed");
				return;
			}
			
			cInfo.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance, chestPrice);
		}

		chestOpenAnimObj.SetActive(true);
		chestOpenAnimChestImage.sprite = spr;

		List<TreasureChestItem> treasureItems = new List<TreasureChestItem>();

		List<TreasureChestItem> itemsList = new List<TreasureChestItem>();
		// The chosen pool list is used by reference; the loop below only reads it.
		if (chestNum == 1) {
			itemsList = beginnerChestItems;
		}
		if (chestNum == 2) {
			itemsList = standardChestItems;
		}
		if (chestNum == 3) {
			itemsList = legendaryChestItems;
		}

		// The same pool object may be drawn more than once, so each draw is copied to keep its own
		// amountObtained.
		for(int i=0;i<chestsAmount;i++) {
			TreasureChestItem poolItem = getRandomTreasureItemFromList(itemsList);
			TreasureChestItem randomItem = new TreasureChestItem(poolItem.itemName, poolItem.minAmount, poolItem.maxAmount, poolItem.itemObtainChance);
			randomItem.setAdditionalItemInfo(poolItem.itemType, poolItem.equipmentType, poolItem.itemStarRating, poolItem.itemQuality);
			// The amount falls between the entry's minimum and maximum, for example 5000 to 50000
			// for standard-chest Gold.
			randomItem.amountObtained = Extensions.GetRandomIntBetween(randomItem.minAmount, randomItem.maxAmount);
			treasureItems.Add(randomItem);
		}

		if (openNextChestForTutorial) {
			TreasureChestItem tItem = new TreasureChestItem("Pet Spiritstone", 15, 15, 100f);
			tItem.amountObtained = 15;
			// Overwrites the tenth reward with 15 Pet Spiritstone, so the tutorial open needs at
			// least ten chests.
			treasureItems[9] = tItem;
		}

		foreach(TreasureChestItem chestItem in treasureItems) {
			Debug.Log("Iterating treasuer item " + chestItem.itemName);
			// Each reward becomes a catalog item that carries its drawn amount as its stack count.
			GameItem gameItem = GameItemManager.Instance.generateNewItemFromItemName(chestItem.itemName);
			gameItem.identicalNumberOfItems = chestItem.amountObtained;

			Debug.Log("Obtained item ID: " + gameItem.itemID + " from chest");
			cInfo.addGameItemToInventoryWithSuccessResult(gameItem);
		}

		cInfo.saveCharacterInformation();

		// Remembered for openChestAgain and for the result panel's layout and price.
		prevOpenedChestSprite = spr;
		prevOpenedChest = chest;
		prevOpenedChestsAmount = chestsAmount;

		
		// The result panel is shown after 1.5 s, while the opening animation object stays active.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(1.5f, delegate{
			showOpenedChestRewards(treasureItems.ToArray());
		}));

		// The tutorial override applies to one open only.
		openNextChestForTutorial = false;
	}

	public void openChestAgain() {
		chestRewardItemsGUI.SetActive(false);
		// Repeats the full open with the stored chest, so the space check, free opens and charges
		// all apply again.
		openTreasureChestWithChestSprite(prevOpenedChestSprite, prevOpenedChest, prevOpenedChestsAmount);
	}

	public void previewTreasureChest(int chestNum) {
		
	}

	private void showOpenedChestRewards(TreasureChestItem[] tItems) {
		chestRewardItemsGUI.SetActive(true);

		// A single open fills one icon. Any other amount fills all ten icons by index, which needs
		// at least that many rewards.
		if (prevOpenedChestsAmount == 1) {
			singleChestRewardItem.gameObject.SetActive(true);
			foreach(TreasureRewardItemIcon tIcon in tenChestRewardItems) {
				tIcon.gameObject.SetActive(false);
			}

			singleChestRewardItem.setGameitemNameDisplayed(tItems[0].itemName, tItems[0].amountObtained);
		}
		else {
			singleChestRewardItem.gameObject.SetActive(false);
			int tItemIdx = 0;
			foreach(TreasureRewardItemIcon tIcon in tenChestRewardItems) {
				tIcon.gameObject.SetActive(true);
				TreasureChestItem tItem = tItems[tItemIdx++];
				tIcon.setGameitemNameDisplayed(tItem.itemName, tItem.amountObtained);
			}
		}

		// The repeat button stays locked for 0.5 s after the panel appears.
		openAgainBtn.interactable = false;
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, delegate{
			openAgainBtn.interactable = true;
		}));

		// Shows the full price for the stored amount, even when the last open was free.
		int priceForChest = getPriceForChest(prevOpenedChest, prevOpenedChestsAmount);
		openAgainBtnPriceTxt.text = priceForChest.GetDecimalStyleStringFromInt();

		if (prevOpenedChest.treasureChestNumber == 3) {
			openAgainBtnCurrencyIcon.sprite = crytalSprite;
		}
		else {
			openAgainBtnCurrencyIcon.sprite = goldCoinSprite;
		}
	}

	public override void showMenu() {
		base.showMenu();

		TreasureChestMenuChest[] menuChests = allTreasureChests;
		CharacterInformation cInfo = ActiveCharacter.getActiveCharacterInformation();
		GameTimeInfo gameTimeInfo = GameTimeManager.GetGameTimeInfoForCharacter(cInfo);
		foreach(TreasureChestMenuChest mChest in menuChests) {
			// Hides any open selection box and shows each chest's free-open countdown when the
			// menu opens.
			mChest.openChestSelectionBox.SetActive(false);
			int timeRemainingForFreeChest = gameTimeInfo.timeRemainingForFreeChest(mChest.treasureChestNumber);
			mChest.setChestTimeRemainingForFreeOpen(timeRemainingForFreeChest);
		}
	}

	public override void closeMenu() {
		// Queues the character information, which chest opens change, for a server save before
		// closing.
		GameAccountManager.GameServerConnect.queueGameFileForSavingToServer(GameSaveFileType.kGameSaveFileTypeCharacterInformation);
		base.closeMenu();
	}

	public override void oneSecondUpdater() {
		TreasureChestMenuChest[] menuChests = allTreasureChests;
		CharacterInformation cInfo = ActiveCharacter.getActiveCharacterInformation();
		GameTimeInfo gameTimeInfo = GameTimeManager.GetGameTimeInfoForCharacter(cInfo);
		foreach(TreasureChestMenuChest mChest in menuChests) {
			// Refreshes each chest's countdown on every tick.
			int timeRemainingForFreeChest = gameTimeInfo.timeRemainingForFreeChest(mChest.treasureChestNumber);
			mChest.setChestTimeRemainingForFreeOpen(timeRemainingForFreeChest);
		}

		base.oneSecondUpdater();
	}

	public override void refreshGUI() {
		base.refreshGUI();
	}

	/// <summary>
	/// Collects catalog items usable by every class or by the active one, with a star rating in the
	/// inclusive range and a type that shares a bit with the mask. Each becomes an entry of amount
	/// 1 and chance 100.
	/// </summary>
	public TreasureChestItem[] getAllTreasureItemsWithParams(GameItemType gItemTypeBitmask, int starRatingRangeMin, int starRatingRangeMax) {
		List<TreasureChestItem> tChestItemList = new List<TreasureChestItem>();
		GamePlayerClassType pClass = Global.activeGamePlayerClassType;
		foreach(GameItem g in GameItemManager.Instance.allGameItemsArray) {
			if (g.uniqueToPlayerClassType == GamePlayerClassType.kGamePlayerClassTypeNone || g.uniqueToPlayerClassType == pClass) {
				if (g.itemStarRating >= starRatingRangeMin &&
				    g.itemStarRating <= starRatingRangeMax &&
				    ((gItemTypeBitmask & g.itemType) != 0) ) {
					TreasureChestItem tItem = new TreasureChestItem(g.itemName, 1, 1, 100f);
					tItem.setAdditionalItemInfo(g.itemType,
					                            g.itemEquipmentType,
					                            g.itemStarRating,
					                            g.itemEquipmentQuality);
					tChestItemList.Add(tItem);
				}
			}
		}

		return tChestItemList.ToArray();
	}

	public void openingNextChestForTutorial() {
		openNextChestForTutorial = true;
	}
}

/// <summary>
/// Serves as a reward pool entry and, when copied, as one drawn reward. amountObtained is set only
/// on drawn copies.
/// </summary>
public class TreasureChestItem {
	public string itemName;
	public int minAmount;
	public int maxAmount;
	public int amountObtained;
	public float itemObtainChance;
	public GameItemType itemType;
	public GameItemEquipmentType equipmentType;
	public int itemStarRating;
	public int itemQuality;

	public TreasureChestItem(string itemNme, int minAmnt, int maxAmnt, float obtainChnce) {
		itemName = itemNme;
		minAmount = minAmnt;
		maxAmount = maxAmnt;
		itemObtainChance = obtainChnce;
	}

	/// <summary>
	/// Only entries built from catalog items get this call; fixed-name entries keep the field
	/// defaults.
	/// </summary>
	public void setAdditionalItemInfo(GameItemType itmType, GameItemEquipmentType eType, int itmStarRating, int itmQuality) {
		itemType = itmType;
		equipmentType = eType;
		itemStarRating = itmStarRating;
		itemQuality = itmQuality;
	}
}
