/*
 * Shows a treasure chest's reward popup and claims the chest. showTreasureRewardGUI fills the
 * title, requirement text, claim button state and up to eight item icons, and keeps the chest
 * number and items. claimRewardItems later uses those to add the items to the active character's
 * inventory, record and save the claim, hide the popup and refresh the world map.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMapTreasureRewardHUD : MonoBehaviour {

	public Text titleTxt;
	public Text pointsReqtxt;
	public Text btnClaimTxt;
	public GameObject[] itemSlotsArray;
	public Button claimBtn;
	public Image chestBtnIcon;
	public GameObject gameItemHUD;
	public GameObject nonEquipmentGameItemHUD;
	public WorldMapGUIScript worldMapGUI;
	public NotificationMsgBar notificationMsgBar;

	private GameItem[] rewardItems;
	private int chestNumber;

	// Use this for initialization
	void Start () {
		
	}

	public void showTreasureRewardGUI(int pointsReq, int points, int chestNum, bool alreadyClaimed, GameItem[] rwdItems, Image chestImg){
		this.gameObject.SetActive(true);
		string[] chestNames = new string[] { "Common Loot Chest", "Rare Loot Chest", "Legendary Loot Chest", "Mythical Loot Chest" };
		Color[] chestColours = new Color[]{ new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 0.5f, 1.0f), new Color(1.0f, 0.75f, 0.0f, 1.0f), new Color(1.0f, 0.0f, 0.0f, 1.0f)};
		// chestNum is 1-based: 1 to 4 select the four names and colours, and other values are out
		// of range.
		titleTxt.text = chestNames[chestNum-1];
		titleTxt.color = chestColours [chestNum - 1];
		chestNumber = chestNum;
		rewardItems = rwdItems;
		// The button stays disabled when the chest is already claimed or when points fall short of
		// the requirement.
		claimBtn.interactable = false;
		if (alreadyClaimed) {
			pointsReqtxt.text = "You have already claimed this treasure.";
			btnClaimTxt.text = "Claimed";
		} else {
			pointsReqtxt.text = "Requires " + pointsReq + " points to claim this treasure.";
			if (points >= pointsReq) {
				claimBtn.interactable = true;
			}
			btnClaimTxt.text = "Claim";
		}
		//reset stuff
		for (int i = 0; i < 8; i++) {
			// All eight slots are hidden and their parent images re-enabled, which clears
			// leftovers from a previous chest; the array needs at least eight entries.
			itemSlotsArray [i].SetActive (false);
			itemSlotsArray [i].GetComponentInParent<Image> ().enabled = true;
		}
		chestBtnIcon.sprite = chestImg.sprite;

		int itemi = 0;
		float iconDelay = 0.2f;
		// Items past the eighth are not shown. Each shown slot has its parent image turned off,
		// gets the item, and gets a click callback bound to a per-iteration copy; every icon
		// appears after the same 0.2 s delay.
		foreach (GameItem item in rewardItems) {
			if (itemi < 8) {
				itemSlotsArray [itemi].GetComponentInParent<Image> ().enabled = false;
				GameItemIcon itemIconScript = itemSlotsArray [itemi].GetComponent<GameItemIcon> ();
				itemIconScript.setDisplayedGameItem (item);
				GameItem newItemInstance = item;
				IconButtonBehaviour itemBtnScript = itemSlotsArray [itemi].GetComponent<IconButtonBehaviour> ();
				itemBtnScript.callbackOnClick = () => gameItemIconWasPressedWithItemID (newItemInstance);
				activateIconObjAfterDelay (itemSlotsArray [itemi], iconDelay);
			}
			itemi++;
		}
	}

	void activateIconObjAfterDelay(GameObject obj, float delay){
		this.StartCoroutine (Extensions.DelayWithDurationAndCallback (delay, () => {
			obj.SetActive(true);
		}));
	}

	void gameItemIconWasPressedWithItemID(GameItem item){
		if (item.itemType == GameItemType.kGameItemTypeEquipment) {
			gameItemHUD.GetComponent<GameItemHUD>().showGameItemHUDForGameItem(item);
		} else {
			nonEquipmentGameItemHUD.GetComponent<GameItemNonEquipmentHUD>().showGameItemHUDForGameItem(item);
		}
	}

	public void claimRewardItems(){
		int equipmentQty = 0;
		foreach(GameItem gi in rewardItems){
			// Only equipment and gems are counted against free inventory space; other item types
			// are added without being counted.
			if(gi.itemType == GameItemType.kGameItemTypeEquipment || gi.itemType == GameItemType.kGameItemTypeEnchantmentGem){
				equipmentQty++;
			}
		}
		CharacterInformation charInfo = ActiveCharacter.getActiveCharacterInformation ();
		int invSpaceRemaining = charInfo.inventoryCapacity - charInfo.inventoryGameItemsDict.Count;
		// Too little room aborts before anything is added or recorded, so the chest stays
		// claimable.
		if (invSpaceRemaining < equipmentQty) {
			notificationMsgBar.activateMessageBoxWithMsg("Your inventory is full");
			return;
		}
		int itemi = 0;
		foreach (GameItem item in rewardItems) {
			// Matches the display limit: only the first eight items are added.
			if (itemi < 8) {
				charInfo.addGameItemToInventoryWithSuccessResult(item);
			}
			itemi++;
		}
		// The claim is recorded with the chapter and difficulty currently shown on the world map,
		// then saved before the map is refreshed.
		charInfo.claimStoryChestReward (chestNumber, worldMapGUI.displayedChapterNumber, worldMapGUI.difficultyMode);
		charInfo.saveCharacterInformation ();
		this.gameObject.SetActive (false);
		notificationMsgBar.activateMessageBoxWithMsgAndDuration ("Successfully claimed items", 1.5F);
		worldMapGUI.refreshGUI ();
	}
}
