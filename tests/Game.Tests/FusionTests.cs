/*
 * Builds the fusion, enchantment and merge UI under the inventory menu and checks what each action
 * costs and changes. Open passes one callback to InventoryMenu.Open, which adds the three parts in
 * a fixed order; G, C, Btn, Click, Give and Hero all forward to InventoryMenu. Each test saves a
 * Blade Master profile holding chosen items before Open. It then clicks through the menus and
 * checks gold, the bag, item levels and the file on disk. Costs in the asserts are worked out in
 * their trailing comments.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Item fusion, gem enchantment, gem merging, opened from the inventory menu
/// (InventoryTests.cs) with the fusion menu, the enchantment menu and the merge popup under it.
/// </summary>
public class FusionTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	const PlayerAttributeType HP = PlayerAttributeType.kPlayerAttributeTypeHP;

	/// <summary>
	/// Set by Open and the Add methods, so each test must call Open before using them.
	/// </summary>
	InventoryMenu inv;
	FusionMenuGUI fusion;
	EnchantmentMenuGUI enchant;
	MergeGemsPopupGUI merge;

	static GameObject G(GameObject p, string n, bool active = true) { return InventoryMenu.G(p, n, active); }
	static T C<T>(GameObject p, string n) where T : Component { return InventoryMenu.C<T>(p, n); }
	static Button Btn(GameObject p, string n, UnityEngine.Events.UnityAction a) { return InventoryMenu.Btn(p, n, a); }
	static void Click(Component c, string path = null) { InventoryMenu.Click(c, path); }
	static void Click(GameObject go, string path = null) { InventoryMenu.Click(go, path); }
	static GameItem Give(CharacterInformation hero, string name) { return InventoryMenu.Give(hero, name); }
	static CharacterInformation Hero { get { return InventoryMenu.Hero; } }

	// The inventory menu with the three parts it opens, as the scene holds them.
	void Open()
	{
		// Merge must be added before Enchant, because AddEnchant copies i.gui.mergeItemsPopupGUI
		// into its own field.
		inv = InventoryMenu.Open(i => { AddMerge(i); AddFusion(i); AddEnchant(i); });
	}

	void AddMerge(InventoryMenu i)
	{
		GameObject p = G(i.gui.gameObject, "MergeGemsPopup", false);
		// The popup is stored both in the test field and on the inventory GUI, so the inventory's
		// merge button and the enchantment menu share one instance.
		merge = i.gui.mergeItemsPopupGUI = Scenes.Add<MergeGemsPopupGUI>(p);
		merge.bodyTxt = C<Text>(p, "Body");
		merge.priceTxt = C<Text>(p, "Price");
		Btn(p, "MergeBtn", merge.mergeBtnWasPressed);
		Btn(p, "CloseBtn", merge.closePopup);
	}

	void AddFusion(InventoryMenu i)
	{
		GameObject f = G(i.gui.gameObject, "FusionMenu", false);
		fusion = i.gui.fusionUpgMenu = Scenes.Add<FusionMenuGUI>(f);
		// Fusion messages go to the town's notification bar, which is where the "Insufficient
		// Funds" check reads them.
		fusion.msgNotificationBar = i.town.notification;
		FusionMenuItemInfoBox box = fusion.itemInfoBox = C<FusionMenuItemInfoBox>(f, "ItemInfoBox");
		box.itemNameTxt = C<Text>(box.gameObject, "Name");
		FusionXPBarScript bar = box.XpBar = C<FusionXPBarScript>(box.gameObject, "XPBar");
		bar.barImg = C<Image>(bar.gameObject, "Bar");
		bar.incomingXPBarImg = C<Image>(bar.gameObject, "IncomingBar");
		bar.levelTxt = C<Text>(bar.gameObject, "Level");
		bar.fillValueTxt = C<Text>(bar.gameObject, "Value");
		bar.levelIncrementsTxt = C<Text>(bar.gameObject, "Increments");
		box.attributesContentHolder = G(box.gameObject, "Attributes");
		box.attributeContentPiecePrefab = InventoryMenu.AttrPiece();
		// Five bonus boxes, LvlBonus0 to LvlBonus4, each with a value text and an icon.
		box.fusionLvlBonusBoxes = new GameObject[5];
		for (int n = 0; n < 5; n++)
		{
			FusionLvlBonusBox b = C<FusionLvlBonusBox>(box.gameObject, "LvlBonus" + n);
			b.attributeValueTxt = C<Text>(b.gameObject, "Value");
			b.iconImage = C<Image>(b.gameObject, "Icon");
			box.fusionLvlBonusBoxes[n] = b.gameObject;
		}

		ItemFusionMenuAltar altar = fusion.altar = C<ItemFusionMenuAltar>(f, "Altar");
		altar.fusionMenu = fusion;
		altar.altarItemIcon = Scenes.ItemIcon(altar.gameObject, "MainItemIcon");
		altar.slotButtons = new GameObject[7];
		for (int n = 0; n < 7; n++)
		{
			// slot is a new variable on each pass, so each lambda keeps its own 1-based number.
			// Capturing n instead would give every button the value n holds after the loop,
			// because a C# for-loop variable is shared across iterations.
			int slot = n + 1;
			// slotButtons[n] passes n + 1; for example, slotButtons[0] calls
			// slotButtonWasPressed(1).
			altar.slotButtons[n] = Btn(altar.gameObject, "Slot" + slot, () => altar.slotButtonWasPressed(slot)).gameObject;
			Scenes.ItemIcon(altar.slotButtons[n], "GameItemIcon");
		}

		GameObject p = G(f, "EquipmentPicker", false);
		ItemFusionEquipmentPickerPopup picker = fusion.inventoryEquipmentPicker = Scenes.Add<ItemFusionEquipmentPickerPopup>(p);
		picker.fusionMenu = fusion;
		// The picker builds rows from this prefab into scrollerContent. Its texts show how many
		// items are selected out of the seven altar slots and their total XP.
		picker.scrollerItemPrefab = InventoryMenu.Row<ItemFusionEquipmentScrollerItem>("FusionPickerItem");
		picker.scrollerContent = G(p, "Content");
		picker.scrollRectScript = Scenes.Add<CustomScrollRect>(p);
		picker.selectedItemsTxt = C<Text>(p, "Selected");
		picker.xpAmountTxt = C<Text>(p, "XP");
		Btn(p, "ConfirmBtn", picker.confirmAndCloseMenu);

		fusion.xpAmountTxt = C<Text>(f, "XP");
		fusion.costAmountTxt = C<Text>(f, "Cost");
		// The buttons are both wired and stored on the menu, so tests can check interactable and
		// click them.
		fusion.closeBtn = Btn(f, "CloseBtn", fusion.closeMenu);
		fusion.autoAddBtn = Btn(f, "AutoAddBtn", fusion.autoAddItemsToAltar);
		fusion.fuseBtn = Btn(f, "FuseBtn", fusion.itemFusionButtonWasPressed);
		fusion.fuseBtnCostTxt = C<Text>(fusion.fuseBtn.gameObject, "Cost");
	}

	void AddEnchant(InventoryMenu i)
	{
		GameObject e = G(i.gui.gameObject, "EnchantmentMenu", false);
		enchant = Scenes.Add<EnchantmentMenuGUI>(e);
		// The inventory GUI stores the menu's GameObject, not the component.
		i.gui.enchantmentMenu = e;
		enchant.msgNotificationBar = i.town.notification;
		enchant.gameItemIcon = Scenes.ItemIcon(e, "ItemIcon").gameObject;
		enchant.itemNameTxt = C<Text>(e, "ItemName");
		enchant.totalGemAttrContentHolder = G(e, "TotalGemAttributes").transform;
		enchant.totalGemAttrTxtObj = InventoryMenu.AttrPiece();
		enchant.gemEnchantmentIconSlots = new GemEnchantmentIcon[5];
		for (int n = 0; n < 5; n++)
		{
			// Uses the same per-pass copy as the altar slots: GemSlot1 to GemSlot5 call
			// gemSlotWasPressed with 1 to 5.
			int slot = n + 1;
			enchant.gemEnchantmentIconSlots[n] = InventoryMenu.GemIcon(e, "GemSlot" + slot);
			// The listener sits on the slot's child "Button", which is the path the enchant test
			// clicks.
			enchant.gemEnchantmentIconSlots[n].transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => enchant.gemSlotWasPressed(slot));
		}
		GemEnchantmentMenuGemScroller gems = C<GemEnchantmentMenuGemScroller>(e, "GemScroller");
		gems.scrollerItemPrefab = InventoryMenu.Row<InventoryScrollerItem>("GemScrollerItem");
		gems.scrollerContent = G(gems.gameObject, "Content");
		gems.scrollRectScript = Scenes.Add<CustomScrollRect>(gems.gameObject);
		GameObject display = G(e, "GemDisplay");
		enchant.displayGemIcon = C<Image>(display, "GemIcon");
		enchant.displayGemName = C<Text>(display, "GemName");
		enchant.displayGemAttrIcon = C<Image>(display, "AttrIcon");
		enchant.displayGemAttribute = C<Text>(display, "Attribute");
		enchant.emptyGemDisplayTxtObj = G(display, "Empty");
		enchant.gemDisplayFooterTxt = C<Text>(display, "Footer");
		enchant.insertGemBtn = Btn(display, "InsertBtn", enchant.insertGemBtnWasPressed).gameObject;
		enchant.mergeGemsBtn = Btn(display, "MergeBtn", enchant.mergeGemsBtnWasPressed).gameObject;
		enchant.removeGemBtn = Btn(display, "RemoveBtn", enchant.removeGemBtnWasPressed).gameObject;
		enchant.removeAllGemsBtn = Btn(e, "RemoveAllBtn", enchant.removeAllGemsBtnWasPressed).gameObject;
		enchant.transactionPopupGUI = HomeTownScene.TransactionPopup(e);
		// Reuses the popup built by AddMerge, so AddMerge must already have run.
		enchant.mergeItemsPopupGUI = i.gui.mergeItemsPopupGUI;
	}

	// The item's HUD from the bag, its Upgrade button, then Fusion in the upgrade options.
	void OpenFusionFor(string itemName)
	{
		// The path goes from the bag selection to the HUD's Upgrade button, then the upgrade
		// options popup and its "FusionBtn".
		inv.Select(itemName);
		Click(inv.left.upgradeBtn);
		Assert.True(inv.gui.upgradeOptionsPopupGUI.activeSelf);
		Click(inv.gui.upgradeOptionsPopupGUI, "FusionBtn");
		Assert.True(fusion.menuIsOpen);
	}

	[Fact]
	public void Fusion_TwoItemsPickedForTheAltar_CostGoldAndLeaveTheBag_ItemLevelsUpWithAttributesRaised()
	{
		using LogCapture log = Scenes.CaptureLog();
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		GameItem main = Give(hero, "Great Helmet"); // 3 stars, fusion level 1
		GameItem a = Give(hero, "Novice Helmet"), b = Give(hero, "Novice Boots"); // 2 stars: 200 XP each
		hero.equipItemInInventorySlotWithItemID(Give(hero, "Great Helmet").itemID); // a worn copy of the same name
		hero.saveCharacterInformation();
		// Both values are taken before fusing, as baselines for the two HP checks made afterward.
		float mainHP = main.getGameItemTotalAttributeValue(HP), bonusHP = hero.getPlayerBonusAttributeValue(HP);
		Open();
		int gold = Hero.coinBalance;

		OpenFusionFor("Great Helmet");
		Assert.Equal("Great Helmet (Lv. 1)", fusion.itemInfoBox.itemNameTxt.text);
		Assert.False(inv.hud.gameObject.activeSelf);
		Assert.False(inv.gui.inventoryBag.activeSelf);
		Assert.False(fusion.fuseBtn.interactable); // nothing on the altar

		Click(fusion.altar.slotButtons[0]);
		ItemFusionEquipmentPickerPopup picker = fusion.inventoryEquipmentPicker;
		Assert.True(picker.gameObject.activeSelf);
		Assert.Null(InventoryMenu.Cell(picker.scrollerContent, "Great Helmet")); // not the item itself
		Click(InventoryMenu.Cell(picker.scrollerContent, "Novice Helmet").gameItemIcon);
		Click(InventoryMenu.Cell(picker.scrollerContent, "Novice Boots").gameItemIcon);
		// 400 is 2 × 200, and the selection reads against the seven altar slots.
		Assert.Equal("400", picker.xpAmountTxt.text);
		Assert.Equal("Selected 2/7", picker.selectedItemsTxt.text);
		Click(picker, "ConfirmBtn");
		Assert.False(picker.gameObject.activeSelf);
		Assert.Equal(400, fusion.altar.totalXPFromItems);
		Assert.Equal("400", fusion.xpAmountTxt.text);
		// Worked out: 0.225 + 1 + 0.2 = 1.425, and 400 × 1.425 = 570.
		Assert.Equal("570", fusion.costAmountTxt.text); // 400 x (0.075 x 3 + 1 + 1/5)
		// "(+1)" previews one level gained from the 400 XP, which matches the level 2 asserted
		// after fusing.
		Assert.Equal("(+1)", fusion.itemInfoBox.XpBar.levelIncrementsTxt.text);
		Assert.True(fusion.fuseBtn.interactable);

		Click(fusion.fuseBtn);
		// Gold falls by exactly the displayed cost, and both items fed to the altar leave the bag.
		Assert.Equal(gold - 570, Hero.coinBalance);
		Assert.False(Hero.inventoryGameItemsDict.ContainsKey(a.itemID));
		Assert.False(Hero.inventoryGameItemsDict.ContainsKey(b.itemID));
		GameItem fused = Hero.inventoryGameItemsDict[main.itemID];
		Assert.Equal(2, fused.itemFusionLevel); // 175 XP to level 2, 225 left of the 525 to level 3
		Assert.Equal(225, fused.itemFusionXP);
		Assert.True(fused.getGameItemTotalAttributeValue(HP) > mainHP);
		Assert.Equal(bonusHP, Hero.getPlayerBonusAttributeValue(HP)); // the bag item's gains are not the player's
		// The saved file, and not only memory, holds the new fusion level.
		Assert.Equal(2, GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade).inventoryGameItemsDict[main.itemID].itemFusionLevel);
		StandInPlayer.Run(0.6f); // the fusion effect, then the altar empties
		Assert.Equal("Great Helmet (Lv. 2)", fusion.itemInfoBox.itemNameTxt.text);
		// After the effect runs, the altar is emptied: its XP total is 0 and the slot's icon is
		// hidden.
		Assert.Equal(0, fusion.altar.totalXPFromItems);
		Assert.False(fusion.altar.slotButtons[0].transform.Find("GameItemIcon").gameObject.activeSelf);
		Assert.Empty(log.Exceptions);
	}

	[Fact]
	public void Fusion_AutoAddFillsTheAltarFromTheBag_TooLittleGoldSaysInsufficientFundsAndChangesNothing()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		GameItem main = Give(hero, "Great Helmet");
		Give(hero, "Novice Helmet");
		Give(hero, "Novice Boots");
		// Sets the coin balance to 500, below the 570 that fusing these same two items costs in
		// the test above.
		hero.saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, 500);
		hero.saveCharacterInformation();
		Open();

		OpenFusionFor("Great Helmet");
		Click(fusion.autoAddBtn);
		// Auto-add picks the same two bag items for 400 XP, filling two altar slots and recording
		// two IDs in the picker.
		Assert.Equal(400, fusion.altar.totalXPFromItems);
		Assert.Equal(2, fusion.altar.slotButtons.Count(s => s.transform.Find("GameItemIcon").gameObject.activeSelf));
		Assert.Equal(2, fusion.inventoryEquipmentPicker.selectedItemIDsArray.Count);

		Click(fusion.fuseBtn);
		// With 500 gold against a cost of 570, fusion is refused. Gold, the three bag items, level
		// 1 and the loaded altar all stay as they were.
		Assert.Equal("Insufficient Funds", inv.town.notification.msgTxt.text);
		Assert.True(inv.town.notification.gameObject.activeSelf);
		Assert.Equal(500, Hero.coinBalance);
		Assert.Equal(3, Hero.inventoryGameItemsDict.Count);
		Assert.Equal(1, Hero.inventoryGameItemsDict[main.itemID].itemFusionLevel);
		Assert.Equal(400, fusion.altar.totalXPFromItems);
	}

	// Great Helmet (3 stars) has gem slots Octagon, Triangle, Pear; Gem of Life and Gem of Strength are Octagon gems.
	[Fact]
	public void Enchant_GemIntoEmptySlotOfEquippedItem_CostsItsPriceAndAddsItsAttribute_SecondOfATypeRefused_RemovalCostsAFifth()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		GameItem helmet = Give(hero, "Great Helmet");
		hero.equipItemInInventorySlotWithItemID(helmet.itemID);
		GameItem life = Give(hero, "Gem of Life");
		Give(hero, "Gem of Strength");
		hero.saveCharacterInformation();
		Open();
		int gold = Hero.coinBalance;
		float hp = Hero.getPlayerTotalAttributeValue(HP);

		Click(inv.hud.slotButtons[2]); // the equipped helmet, then its first gem slot
		Click(inv.right.gemEnchantmentIconSlots[0], "Button");
		Assert.True(enchant.menuIsOpen);
		Assert.Equal("Great Helmet", enchant.itemNameTxt.text);
		Assert.True(enchant.gemEnchantmentIconSlots[0].highlightImage.gameObject.activeSelf);
		Assert.Equal("Please select a gem to insert.", enchant.gemDisplayFooterTxt.text);
		Assert.False(enchant.gemEnchantmentIconSlots[3].gameObject.activeSelf); // 3 slots only

		Click(InventoryMenu.Cell(enchant.gemItemsScroller.scrollerContent, "Gem of Life").gameItemIcon);
		Assert.Equal("Gem of Life (Lv. 1)", enchant.displayGemName.text);
		Assert.True(enchant.insertGemBtn.activeSelf);
		Click(enchant.insertGemBtn);
		Assert.Equal("125", enchant.transactionPopupGUI.priceTxt.text); // 100 + (3 - 2) x 25 + 0 x 12
		Click(enchant.transactionPopupGUI, "OkBtn");
		// Inserting spends the 125 and takes the gem out of the bag; the player's HP rises by the
		// gem's 25.
		Assert.Equal(gold - 125, Hero.coinBalance);
		Assert.False(Hero.inventoryGameItemsDict.ContainsKey(life.itemID));
		// Index 2 is the helmet's inventory slot, the same index as the HUD button clicked
		// earlier.
		GameItemGemEnchantmentSlot slot = Hero.inventorySlotsArray[2].equippedItem.gemEnchantmentSlots[0];
		Assert.True(slot.slotIsFilled);
		Assert.Equal("Gem of Life", slot.gemItemName);
		Assert.Equal(hp + 25, Hero.getPlayerTotalAttributeValue(HP));
		Assert.Equal("Gem of Life", enchant.gemEnchantmentIconSlots[0].displayedGemItem.itemName);
		Assert.Null(InventoryMenu.Cell(enchant.gemItemsScroller.scrollerContent, "Gem of Life"));

		// Gem of Strength is also an Octagon gem, so with the Octagon slot already filled it is
		// refused and the insert button stays hidden.
		Click(InventoryMenu.Cell(enchant.gemItemsScroller.scrollerContent, "Gem of Strength").gameItemIcon);
		Assert.Equal("Your equipment already has a gem of this type.", enchant.gemDisplayFooterTxt.text);
		Assert.False(enchant.insertGemBtn.activeSelf);

		Click(enchant.gemEnchantmentIconSlots[0], "Button");
		Assert.True(enchant.removeGemBtn.activeSelf);
		Click(enchant.removeGemBtn);
		// Removal costs a fifth of the 125 insert price, which is 25, so gold ends 150 below the
		// start. The gem returns to the bag and HP returns to its old value.
		Assert.Equal("25", enchant.transactionPopupGUI.priceTxt.text);
		Click(enchant.transactionPopupGUI, "OkBtn");
		Assert.Equal(gold - 150, Hero.coinBalance);
		Assert.False(Hero.inventorySlotsArray[2].equippedItem.gemEnchantmentSlots[0].slotIsFilled);
		Assert.True(Hero.inventoryGameItemsDict.ContainsKey(life.itemID));
		Assert.Equal(hp, Hero.getPlayerTotalAttributeValue(HP));
		Assert.NotNull(InventoryMenu.Cell(enchant.gemItemsScroller.scrollerContent, "Gem of Life"));
	}

	[Fact]
	public void Merge_TwoLikeGemsBecomeOneALevelHigherForTheirPrice_TooLittleGoldSaysInsufficientFunds_OneGemCannotMerge()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		for (int n = 0; n < 4; n++) Give(hero, "Gem of Life");
		Give(hero, "Gem of Energy");
		// 600 gold pays for one merge at 525 and leaves 75, which is too little for a second
		// merge.
		hero.saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, 600);
		hero.saveCharacterInformation();
		Open();

		inv.Select("Gem of Life");
		Assert.Equal("Gem of Life (Lv. 1)", inv.other.itemNameTxt.text);
		// Four identical level-1 gems show as one entry with the count x4.
		Assert.Equal("x4", inv.other.itemCountTxt.text);
		Assert.True(inv.other.mergeBtn.activeSelf);
		Click(inv.other.mergeBtn);
		Assert.True(merge.gameObject.activeSelf);
		Assert.Equal("525", merge.priceTxt.text); // (525 x 1 + 0 x 12) x 1
		Click(merge, "MergeBtn");
		Assert.False(merge.gameObject.activeSelf);
		Assert.Equal(75, Hero.coinBalance);
		// A merge uses two level-1 gems: the four become 2 at level 1 plus 1 at level 2.
		Assert.Equal(2, Hero.numberOfGemItemsInInventoryWithNameAndLvl("Gem of Life", 1));
		Assert.Equal(1, Hero.numberOfGemItemsInInventoryWithNameAndLvl("Gem of Life", 2));
		GameItem merged = Hero.inventoryGameItemsDict.Values.First(g => g.itemFusionLevel == 2);
		Assert.True(merged.fusionAttributes[0].totalAttributeValue > 25); // Lv. 1 gives HP +25
		// The level-2 gem gets its own cell in the selected tab, separate from the level-1 stack.
		Assert.NotNull(InventoryMenu.Cell(inv.scroller.selectedTab, "Gem of Life", 2));

		Click(InventoryMenu.Cell(inv.scroller.selectedTab, "Gem of Life", 1).gameItemIcon);
		Click(inv.other.mergeBtn);
		Click(merge, "MergeBtn"); // 525 wanted, 75 held
		Assert.Equal("Insufficient Funds", inv.town.notification.msgTxt.text);
		Assert.Equal(75, Hero.coinBalance);
		Assert.Equal(2, Hero.numberOfGemItemsInInventoryWithNameAndLvl("Gem of Life", 1));
		Click(merge, "CloseBtn");
		Assert.False(merge.gameObject.activeSelf);

		Click(InventoryMenu.Cell(inv.scroller.selectedTab, "Gem of Life", 2).gameItemIcon);
		Assert.False(inv.other.mergeBtn.activeSelf); // only one at level 2
		inv.Select("Gem of Energy");
		// A single Gem of Energy has no partner to merge with, so its merge button stays hidden.
		Assert.False(inv.other.mergeBtn.activeSelf);
	}
}
