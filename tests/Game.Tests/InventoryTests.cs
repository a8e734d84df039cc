/*
 * Builds HomeTown's inventory menu in code and drives it through clicks the way a player would.
 * InventoryMenu.Open builds the town, wires every HUD, scroller, tab, popup and button onto the
 * menu, runs an optional callback for extra parts, runs one frame and opens the menu. Click sends
 * a pointer click to a Button and then Settle waits until no scroller is sorting on its worker
 * thread and runs frames, so asserts see the updated screen. Cell, Select, Number, Hero and Give
 * find bag cells, read numeric labels, reach the active character and add items. InventoryTests
 * saves a Blade profile, gives it items, opens the menu and checks the live hero, the HUD numbers
 * and the profile read back from disk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// HomeTown's inventory menu as the scene holds it: the character HUD with its 8 slots, the bag scroller with its items
/// and materials tabs, the left (bag) and right (equipped) item HUDs, the non-equipment HUD, the sell popup and the
/// upgrade options popup. Open() builds the town around it and shows it; FusionTests adds the fusion, enchantment
/// and merge parts with Add().
/// </summary>
public class InventoryMenu
{
	/// <summary>
	/// The town the menu is built into, shared with its notification bar, popups and server
	/// connection.
	/// </summary>
	public HomeTownScene town;
	public InventoryMenuGUI gui;
	/// <summary>
	/// The character HUD: 8 equipment slot buttons, the 3D preview, the XP bar and the HP, MP,
	/// attack and defence labels that Number parses.
	/// </summary>
	public CharacterHUD hud;
	public InventoryScroller scroller;
	/// <summary>
	/// Item HUDs for the selected item; bag items open in left, equipped ones in right.
	/// </summary>
	public GameItemHUD left, right;
	/// <summary>
	/// HUD for items that cannot be equipped, such as materials, with sell, use and merge buttons.
	/// </summary>
	public GameItemNonEquipmentHUD other;
	public ItemTransactionPopupGUI sellPopup;

	/// <summary>
	/// The add callback runs after the base wiring but before the first frame, so the extra parts
	/// already exist when the menu's Start runs.
	/// </summary>
	public static InventoryMenu Open(Action<InventoryMenu> add = null)
	{
		InventoryMenu inv = new InventoryMenu();
		inv.town = HomeTownScene.Build();
		inv.Build();
		if (add != null) add(inv);
		StandInPlayer.Frame(1f / 30f);
		inv.town.menu.showMenu(inv.gui.gameObject);
		// Opening fills the bag scroller on worker threads; Settle waits for that before the
		// caller asserts.
		Settle();
		return inv;
	}

	void Build()
	{
		gui = town.AddMenu<InventoryMenuGUI>("InventoryMenu");
		GameObject m = gui.gameObject;
		gui.isFullScreenMenu = true;
		gui.useBothGameItemHUDs = true; // bag items open on the left, equipped ones on the right
		gui.msgNotificationBar = town.notification;
		gui.overlayGUI = G(m, "Overlay");

		GameObject ch = G(m, "CharacterHUD");
		gui.characterHUD = hud = Scenes.Add<CharacterHUD>(ch);
		// Slots are named from 1 but listed from 0: "Slot3" is slotButtons[2] and reports slot 3,
		// which the tests use as the head slot in inventorySlotsArray[2].
		for (int i = 1; i <= 8; i++)
		{
			// A copy per pass: the lambda would otherwise capture the shared loop variable and
			// every slot would report 9.
			int n = i;
			GameObject slot = Btn(ch, "Slot" + i, () => gui.slotButtonWasPressed(n)).gameObject;
			G(slot, "SlotHighlight");
			Scenes.ItemIcon(slot, "GameItemIcon");
			// Both highlights start hidden; the set bonus test expects EquipmentSetHighlight on
			// the seven set slots only while the set is complete.
			G(slot, "EquipmentHighlight", false);
			G(slot, "EquipmentSetHighlight", false);
			hud.slotButtons.Add(slot);
		}
		hud.character3DPreviewCamera = G(ch, "PreviewCamera");
		hud.character3DGUIPreview = C<GamePlayerGUIPreview>(ch, "Preview");
		// The preview takes the town's shared prefab references to build the hero's 3D model into
		// ModelHolder.
		hud.character3DGUIPreview.prefabReferencesObj = town.shared.prefabRefs;
		hud.character3DGUIPreview.model3DHolder = G(hud.character3DGUIPreview.gameObject, "ModelHolder");
		hud.characterAttributesHUD = C<CharacterAttributesHUD>(ch, "AttributesHUD");
		hud.characterAttributesHUD.attributesContentHolder = G(hud.characterAttributesHUD.gameObject, "Content");
		hud.characterAttributesHUD.attributeTxtPiece = AttrPiece();
		hud.equipmentSetGlowObj = G(ch, "SetGlow");
		hud.XpBar = C<XPBarScript>(ch, "XPBar");
		hud.XpBar.barImg = C<Image>(hud.XpBar.gameObject, "Bar");
		hud.XpBar.levelTxt = C<Text>(hud.XpBar.gameObject, "Level");
		hud.XpBar.fillValueTxt = C<Text>(hud.XpBar.gameObject, "Value");
		hud.playerNameTxt = C<Text>(ch, "Name");
		// Only the label objects are stored; InventoryMenu.Number reads their Text components.
		hud.healthLbl = C<Text>(ch, "HP").gameObject;
		hud.manaLbl = C<Text>(ch, "MP").gameObject;
		hud.attackLbl = C<Text>(ch, "Attack").gameObject;
		hud.defenseLbl = C<Text>(ch, "Defence").gameObject;

		gui.inventoryBag = G(m, "InventoryBag");
		scroller = C<InventoryScroller>(gui.inventoryBag, "Scroller");
		scroller.scrollRectScript = Scenes.Add<CustomScrollRect>(scroller.gameObject);
		// The scroller instantiates this cell prefab for each bag entry; the tests find cells by
		// their InventoryScrollerItem.
		scroller.scrollerItemPrefab = Row<InventoryScrollerItem>("InventoryScrollerItem");
		// Two tab pages: index 0 holds items, index 1 holds materials; each needs a RectTransform
		// to lay out cells.
		for (int i = 0; i < 2; i++)
		{
			GameObject tab = G(scroller.gameObject, "Tab" + i);
			tab.AddComponent<RectTransform>();
			scroller.tabsArray.Add(tab);
		}
		scroller.inventoryItemCountObj = G(gui.inventoryBag, "ItemCount");
		scroller.inventoryItemCountTxt = C<Text>(scroller.inventoryItemCountObj, "Txt");
		gui.inventoryScroller = scroller;
		// The tab buttons pass their page to selectScrollerTab; Cell(itemName) searches only the
		// selected page.
		gui.itemsTabBtn = Btn(gui.inventoryBag, "ItemsTab", () => gui.selectScrollerTab(scroller.tabsArray[0]));
		gui.materialsTabBtn = Btn(gui.inventoryBag, "MaterialsTab", () => gui.selectScrollerTab(scroller.tabsArray[1]));
		G(gui.itemsTabBtn.gameObject, "Highlighted");
		G(gui.materialsTabBtn.gameObject, "Highlighted");
		// Selling from the bag goes through sellButtonWasPressed, which opens the sell popup wired
		// below.
		gui.sellBtn = Btn(gui.inventoryBag, "SellBtn", gui.sellButtonWasPressed).gameObject;
		gui.sellPriceTxt = C<Text>(gui.sellBtn, "Price");

		left = ItemHud(m, "LeftGameItemHUD");
		right = ItemHud(m, "RightGameItemHUD");
		gui.leftGameItemHUD = left.gameObject;
		gui.rightGameItemHUD = right.gameObject;

		// Starts hidden and opens when a non-equipment cell is selected; tags 1, 2 and 3 mean
		// sell, use and merge.
		GameObject o = G(m, "NonEquipmentHUD", false);
		other = Scenes.Add<GameItemNonEquipmentHUD>(o);
		other.gameItemIcon = Scenes.ItemIcon(o, "Icon").gameObject;
		other.multipleItemsBG = G(o, "MultipleBG");
		other.itemCountTxt = C<Text>(o, "Count");
		other.itemNameTxt = C<Text>(o, "Name");
		other.itemDescriptionTxt = C<Text>(o, "Description");
		other.gemItemDescriptionTxt = C<Text>(o, "GemDescription");
		other.gemItemDescriptionAttrIcon = C<Image>(o, "GemAttrIcon");
		other.itemTypeTxt = C<Text>(o, "Type");
		other.sellPriceTxt = C<Text>(o, "SellPrice");
		other.sellBtn = Btn(o, "SellBtn", () => other.buttonPressedWithTag(1)).gameObject;
		other.useBtn = Btn(o, "UseBtn", () => other.buttonPressedWithTag(2)).gameObject;
		other.mergeBtn = Btn(o, "MergeBtn", () => other.buttonPressedWithTag(3)).gameObject;
		gui.gameItemHUDForNonEquipmentItems = o;

		// One yes/no popup serves both sell paths; OkBtn confirms the sale and CloseBtn cancels
		// it.
		sellPopup = HomeTownScene.TransactionPopup(m);
		gui.sellItemPopupObj = sellPopup.gameObject;
		// Hidden popup that leads to the fusion and enchantment menus; those menus come from the
		// add callback.
		gui.upgradeOptionsPopupGUI = G(m, "UpgradeOptionsPopup", false);
		Btn(gui.upgradeOptionsPopupGUI, "FusionBtn", gui.showFusionMenu);
		Btn(gui.upgradeOptionsPopupGUI, "EnchantBtn", gui.showEnchantMenu);
	}

	// The item HUD: icon, 5 stars, texts, equip (tag 1) / unequip (2) / upgrade (3) buttons, attribute rows,
	// 5 gem slots (tag 4 through their buttons), set bonus rows (one in place) and its scroll view.
	static GameItemHUD ItemHud(GameObject parent, string name)
	{
		// Created inactive; the menu shows it when an item is selected. Tags 1, 2 and 3 on its
		// buttons mean equip, unequip and upgrade.
		GameObject h = G(parent, name, false);
		GameItemHUD hud = Scenes.Add<GameItemHUD>(h);
		hud.gameItemIcon = Scenes.ItemIcon(h, "Icon").gameObject;
		hud.starRatingGroup = G(h, "StarRating");
		for (int i = 1; i <= 5; i++) G(hud.starRatingGroup, "Star" + i);
		hud.itemNameTxt = C<Text>(h, "Name");
		hud.itemFusionLvlTxt = C<Text>(h, "FusionLvl");
		hud.itemTypeTxt = C<Text>(h, "Type");
		hud.itemQualityTxt = C<Text>(h, "Quality");
		hud.equipBtn = Btn(h, "EquipBtn", () => hud.buttonPressedWithTag(1)).gameObject;
		hud.unequipBtn = Btn(h, "UnequipBtn", () => hud.buttonPressedWithTag(2)).gameObject;
		hud.upgradeBtn = Btn(h, "UpgradeBtn", () => hud.buttonPressedWithTag(3)).gameObject;
		hud.attributesContentHolder = G(h, "Attributes");
		hud.attributeTxtPiecePrefab = AttrPiece();
		// Five gem slots, numbered from 0, each built by GemIcon.
		hud.gemEnchantmentIconSlots = new GemEnchantmentIcon[5];
		for (int i = 0; i < 5; i++) hud.gemEnchantmentIconSlots[i] = GemIcon(h, "GemSlot" + i);
		hud.itemSetBonusContentTransform = G(h, "SetBonuses").transform;
		// One set bonus row sits in place; SetBonusTxt is a prefab for further rows.
		C<Text>(hud.itemSetBonusContentTransform.gameObject, "Bonus");
		hud.itemSetBonusTxt = Scenes.Prefab("SetBonusTxt");
		Scenes.Add<Text>(hud.itemSetBonusTxt);
		hud.itemSpecialEffectsContent = G(h, "SpecialEffects");
		GameObject scroll = G(h, "Scroll");
		Scenes.Add<CustomScrollRect>(scroll);
		// The scroll view's content needs a RectTransform the HUD can resize to fit its rows.
		hud.scrollerContentRect = G(scroll, "Content").AddComponent<RectTransform>();
		return hud;
	}

	/// <summary>
	/// Public so other menu builders can reuse the same gem slot wiring.
	/// </summary>
	public static GemEnchantmentIcon GemIcon(GameObject parent, string name)
	{
		GameObject g = G(parent, name);
		GemEnchantmentIcon icon = Scenes.Add<GemEnchantmentIcon>(g);
		icon.gemIconImage = C<Image>(g, "Gem");
		icon.highlightImage = C<Image>(g, "Highlight");
		icon.attributeTxt = C<Text>(g, "Attribute");
		icon.attributeIcon = C<Image>(g, "AttributeIcon");
		icon.emptyTxtObj = G(g, "Empty");
		C<GemEnchantmentIconButton>(g, "Button");
		return icon;
	}

	// A scroller cell prefab: its image, selection mark and item icon, which is its button.
	public static GameObject Row<T>(string name) where T : InventoryScrollerItem
	{
		// Generic, so a scroller that uses a subclass of InventoryScrollerItem can share this cell
		// layout.
		GameObject row = Scenes.Prefab(name);
		Scenes.Add<Image>(row);
		GameObject icon = Scenes.ItemIcon(row, "GameItemIcon_Inv").gameObject;
		// The item icon carries the button behaviour, so Select taps gameItemIcon rather than the
		// row.
		Scenes.Add<IconButtonBehaviour>(icon);
		T item = Scenes.Add<T>(row);
		item.itemSelectedObj = G(row, "Selected");
		item.gameItemIcon = icon;
		return row;
	}

	// One attribute row prefab for every attribute list (icon, value with its increase, type and value texts).
	public static GameObject AttrPiece()
	{
		// Each attribute list instantiates this row, so it needs every text and icon child a row
		// may fill.
		GameObject p = Scenes.Prefab("AttributePiece");
		Scenes.Add<Text>(p);
		C<Image>(p, "AttributeIcon");
		C<Text>(C<Text>(p, "ValueTxt").gameObject, "IncreaseValueTxt");
		C<Text>(p, "AttrTypeTxt");
		C<Text>(p, "AttrValueTxt");
		return p;
	}

	public static GameObject G(GameObject parent, string name, bool active = true) { return Scenes.Child(parent, name, active); }
	public static T C<T>(GameObject parent, string name) where T : Component { return Scenes.Child<T>(parent, name); }

	public static Button Btn(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
	{
		Button b = C<Button>(parent, name);
		b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>A tap on the button of c (or of its child at path), as the event system sends it.</summary>
	public static void Click(Component c, string path = null)
	{
		// With no path the component's own object is clicked; a path finds a child, such as
		// "OkBtn" under a popup.
		Transform t = path == null ? c.transform : c.transform.Find(path);
		// Button.OnPointerClick acts only for a left click on an active, interactable button, so
		// unlike onClick.Invoke a hidden or disabled button does nothing here.
		t.GetComponent<Button>().OnPointerClick(new PointerEventData(null));
		Settle();
	}

	/// <summary>
	/// The GameObject overload goes through its transform, so both overloads share the same path
	/// lookup.
	/// </summary>
	public static void Click(GameObject go, string path = null) { Click(go.transform, path); }

	/// <summary>Lets the scrollers' worker threads finish and their results reach the screen (two frames).</summary>
	public static void Settle()
	{
		// Each of the three rounds waits until no scroller is sorting, then runs one frame. The
		// assert stops a sort that never ends after 10 seconds.
		Stopwatch watch = Stopwatch.StartNew();
		for (int i = 0; i < 3; i++)
		{
			while (Sorting()) { Assert.True(watch.ElapsedMilliseconds < 10000, "a scroller never finished"); Thread.Sleep(1); }
			StandInPlayer.Frame(1f / 30f);
		}
	}

	static bool Sorting()
	{
		// True while any of the three kinds of scroller still sorts on its worker thread.
		return UnityEngine.Object.FindObjectsOfType<InventoryScroller>().Any(s => s.isSortingItemsOnBGThread)
			|| UnityEngine.Object.FindObjectsOfType<GemEnchantmentMenuGemScroller>().Any(s => s.isSortingItemsOnBGThread)
			|| UnityEngine.Object.FindObjectsOfType<ItemFusionEquipmentPickerPopup>().Any(s => s.isSortingItemsOnBGThread);
	}

	/// <summary>The shown cell of the item with this name (and level) under parent, or null.</summary>
	public static InventoryScrollerItem Cell(GameObject parent, string itemName, int level = 0)
	{
		// Empty slots are skipped, and a level of 0 means any level. With no match the result is
		// null, which tests use to show an item left the bag.
		return parent.GetComponentsInChildren<InventoryScrollerItem>().FirstOrDefault(r => r.inventoryItemName == itemName && !r.isEmptyItemSlot && (level == 0 || r.itemLevel == level));
	}

	/// <summary>
	/// Searches only the selected tab, so a material can be found here only after the materials tab
	/// is chosen.
	/// </summary>
	public InventoryScrollerItem Cell(string itemName) { return Cell(scroller.selectedTab, itemName); }

	/// <summary>Taps the icon of the named bag cell.</summary>
	public void Select(string itemName) { Click(Cell(itemName).gameItemIcon); }

	/// <summary>
	/// Thousands commas are removed first: "1,234" reads as 1234. Text that is not a number throws.
	/// </summary>
	public static int Number(GameObject label) { return int.Parse(label.GetComponent<Text>().text.Replace(",", "")); }

	/// <summary>
	/// The active character held by GameAccountManager, not the object a test saved; tests read it
	/// after the menu changes items.
	/// </summary>
	public static CharacterInformation Hero { get { return GameAccountManager.GetActiveCharacterInformation(); } }

	public static GameItem Give(CharacterInformation hero, string itemName)
	{
		GameItem item = GameItemManager.Instance.generateNewItemFromItemName(itemName);
		// Fails the test at once if the bag refuses the item, so later asserts never run on a
		// missing item.
		Assert.True(hero.addGameItemToInventoryWithSuccessResult(item));
		return item;
	}
}

/// <summary>Inventory and equipment, set bonuses, selling.</summary>
public class InventoryTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	const PlayerAttributeType HP = PlayerAttributeType.kPlayerAttributeTypeHP;
	const CharacterInformationProperty Gold = CharacterInformationProperty.kCharacterInformationPropertyCoinBalance;

	static GameItem Give(CharacterInformation hero, string name) { return InventoryMenu.Give(hero, name); }
	static void Click(Component c, string path = null) { InventoryMenu.Click(c, path); }
	static void Click(GameObject go, string path = null) { InventoryMenu.Click(go, path); }
	static CharacterInformation Hero { get { return InventoryMenu.Hero; } }

	/// <summary>
	/// The saved Blade profile from disk, used to check that each change was persisted and not only
	/// held in memory.
	/// </summary>
	static CharacterInformation SavedProfile()
	{
		return GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade);
	}

	[Fact]
	public void Equip_BagHelmetFillsHeadSlotAndRaisesTotals_SwapsAndUnequipsBack_WeaponStays_TooHighLevelStaysInBag()
	{
		using LogCapture log = Scenes.CaptureLog();
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		GameItem novice = Give(hero, "Novice Helmet"), great = Give(hero, "Great Helmet"), armour = Give(hero, "Great Armour");
		// Raised above the level-1 hero, so equipping it must be refused.
		armour.requiredPlayerLevel = 10;
		// Saved before Open, so the menu loads the three items from the profile.
		hero.saveCharacterInformation();
		InventoryMenu inv = InventoryMenu.Open();
		CharacterHUD hud = inv.hud;
		// Baselines before any change; every later total is compared to them.
		int hp = InventoryMenu.Number(hud.healthLbl), def = InventoryMenu.Number(hud.defenseLbl);
		// Three filled cells for three different items; empty slots are not counted.
		Assert.Equal(3, inv.scroller.tabsArray[0].GetComponentsInChildren<InventoryScrollerItem>().Count(r => !r.isEmptyItemSlot));

		inv.Select("Novice Helmet");
		Assert.True(inv.left.gameObject.activeSelf);
		Assert.Equal("Novice Helmet", inv.left.itemNameTxt.text);
		Assert.False(hud.gameObject.activeSelf); // the bag item's HUD covers the character
		Click(inv.left.equipBtn);
		Assert.Equal(novice.itemID, Hero.inventorySlotsArray[2].equippedItem.itemID); // slot 3: head
		Assert.False(Hero.inventoryGameItemsDict.ContainsKey(novice.itemID));
		Assert.Null(inv.Cell("Novice Helmet"));
		Assert.Same(novice, hud.slotButtons[2].GetComponentInChildren<GameItemIcon>().displayedGameItem);
		// The novice helmet adds 25 HP and 7 defence to the shown totals.
		Assert.Equal(hp + 25, InventoryMenu.Number(hud.healthLbl));
		Assert.Equal(def + 7, InventoryMenu.Number(hud.defenseLbl));
		Assert.False(inv.left.gameObject.activeSelf);
		Assert.True(hud.gameObject.activeSelf);

		inv.Select("Great Helmet"); // over the filled slot: the old helmet goes back to the bag
		Click(inv.left.equipBtn);
		Assert.Equal(great.itemID, Hero.inventorySlotsArray[2].equippedItem.itemID);
		Assert.NotNull(inv.Cell("Novice Helmet"));
		// +95 with the great helmet instead of +25 with the novice one: the swap removes the old
		// item's bonus.
		Assert.Equal(hp + 95, InventoryMenu.Number(hud.healthLbl));

		Click(hud.slotButtons[2]); // the equipped helmet opens on the right, over the bag
		Assert.Equal("Great Helmet", inv.right.itemNameTxt.text);
		Assert.False(inv.gui.inventoryBag.activeSelf);
		// An equipped item shows no equip button.
		Assert.False(inv.right.equipBtn.activeSelf);
		Click(inv.right.unequipBtn);
		Assert.Equal(InventorySlotState.kInventorySlotStateEmpty, Hero.inventorySlotsArray[2].inventorySlotState);
		Assert.True(inv.gui.inventoryBag.activeSelf);
		Assert.NotNull(inv.Cell("Great Helmet"));
		Assert.Equal(hp, InventoryMenu.Number(hud.healthLbl));
		Assert.Equal(def, InventoryMenu.Number(hud.defenseLbl));
		// Unequipping is saved to the profile at once.
		Assert.Equal(InventorySlotState.kInventorySlotStateEmpty, SavedProfile().inventorySlotsArray[2].inventorySlotState);

		inv.Select("Great Armour"); // needs level 10; the hero is level 1
		Click(inv.left.equipBtn);
		// The refused armour leaves slot index 1 empty and stays in the bag.
		Assert.Equal(InventorySlotState.kInventorySlotStateEmpty, Hero.inventorySlotsArray[1].inventorySlotState);
		Assert.True(Hero.inventoryGameItemsDict.ContainsKey(armour.itemID));
		Assert.False(inv.left.gameObject.activeSelf); // the HUD still closes

		// Slot index 0 holds the weapon; unequipping it is refused with a notification and the
		// sword stays.
		Click(hud.slotButtons[0]);
		Click(inv.right.unequipBtn);
		Assert.Equal("Cannot unequip your weapon", inv.town.notification.msgTxt.text);
		Assert.True(inv.town.notification.gameObject.activeSelf);
		Assert.Equal("Novice Sword", Hero.inventorySlotsArray[0].equippedItem.itemName);
		Assert.Empty(log.Exceptions);
	}

	// Novice set: sword, rags, helmet, bandages, boots, necklace, ring (all green). Items give HP 50+30+25+40+25+20+20;
	// completed bonuses give HP 70 (sword with rags) + 30 (helmet, 4 green) + 50 (rags, 6 green) + 25 (bandages, 3 green).
	[Fact]
	public void SetBonus_AllSevenNovicePiecesCompleteTheSetAndAddItsBonuses_UnequippingOneTakesThemAway()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		foreach (string piece in new[] { "Novice Rags", "Novice Helmet", "Novice Arm Bandages", "Novice Boots", "Novice Necklace", "Novice Ring" })
			Assert.True(hero.equipItemInInventorySlotWithItemID(Give(hero, piece).itemID) > 0);
		hero.saveCharacterInformation();
		float baseHP = hero.getPlayerBaseAttributeValue(HP);
		// 210 from the items plus 175 from completed bonuses, 385 in all on top of the base HP.
		Assert.Equal(210f + 175f, hero.getPlayerBonusAttributeValue(HP));
		Assert.Equal("Novice", hero.getCompletedEquipmentSetIfExist().setName);

		InventoryMenu inv = InventoryMenu.Open();
		Assert.Equal((int)baseHP + 385, InventoryMenu.Number(inv.hud.healthLbl));
		// Only the first seven slots belong to the set; the eighth is left unchecked.
		Assert.All(inv.hud.slotButtons.Take(7), s => Assert.True(s.transform.Find("EquipmentSetHighlight").gameObject.activeSelf));

		Click(inv.hud.slotButtons[1]);
		Click(inv.right.unequipBtn); // the rags: the set and three of its bonuses go
		Assert.Null(Hero.getCompletedEquipmentSetIfExist());
		// Without the rags, items give 210 - 30 = 180 HP; only the helmet and bandage bonuses
		// stay, 30 + 25 = 55, for 235 in all.
		Assert.Equal(180f + 55f, Hero.getPlayerBonusAttributeValue(HP));
		Assert.Equal((int)baseHP + 235, InventoryMenu.Number(inv.hud.healthLbl));
		Assert.All(inv.hud.slotButtons.Take(7), s => Assert.False(s.transform.Find("EquipmentSetHighlight").gameObject.activeSelf));
	}

	[Fact]
	public void Sell_BagItemAddsItsPriceAndLeaves_CancelChangesNothing()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		GameItem helmet = Give(hero, "Great Helmet"); // quality 11, 3 stars
		helmet.levelUpItemFusion(); // fusion level 2: (25 + 11) x 3 x 2 = 216
		hero.saveCharacterInformation();
		InventoryMenu inv = InventoryMenu.Open();
		int gold = Hero.coinBalance;
		// The sell button is hidden until a bag item is selected.
		Assert.False(inv.gui.sellBtn.activeSelf); // nothing selected

		inv.Select("Great Helmet");
		Assert.True(inv.gui.sellBtn.activeSelf);
		Assert.Equal("216", inv.gui.sellPriceTxt.text);
		Click(inv.gui.sellBtn);
		Assert.True(inv.sellPopup.gameObject.activeSelf);
		Assert.Equal("216", inv.sellPopup.priceTxt.text);
		// Cancelling hides the popup and leaves gold and the helmet as they were.
		Click(inv.sellPopup, "CloseBtn");
		Assert.False(inv.sellPopup.gameObject.activeSelf);
		Assert.Equal(gold, Hero.coinBalance);
		Assert.True(Hero.inventoryGameItemsDict.ContainsKey(helmet.itemID));

		Click(inv.gui.sellBtn);
		// Confirming adds 216 gold, removes the helmet and its cell, closes the item HUD, hides
		// the sell button and saves the profile.
		Click(inv.sellPopup, "OkBtn");
		Assert.Equal(gold + 216, Hero.coinBalance);
		Assert.False(Hero.inventoryGameItemsDict.ContainsKey(helmet.itemID));
		Assert.Null(inv.Cell("Great Helmet"));
		Assert.False(inv.left.gameObject.activeSelf);
		Assert.False(inv.gui.sellBtn.activeSelf);
		CharacterInformation saved = SavedProfile();
		Assert.Equal(gold + 216, saved.coinBalance);
		Assert.Empty(saved.inventoryGameItemsDict);
	}

	[Fact]
	public void Sell_TheLastOfAMaterialTakesItsCellAway()
	{
		using LogCapture log = Scenes.CaptureLog();
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		Give(hero, "Pet Food");
		hero.saveCharacterInformation();
		InventoryMenu inv = InventoryMenu.Open();
		Click(inv.gui.materialsTabBtn);
		inv.Select("Pet Food");
		Click(inv.other.sellBtn);
		Click(inv.sellPopup, "OkBtn");
		// The materials page is searched directly; after the last one is sold no cell should be
		// left, and no exception logged.
		Assert.Null(InventoryMenu.Cell(inv.scroller.tabsArray[1], "Pet Food"));
		Assert.Empty(log.Exceptions);
	}

	[Fact]
	public void Tabs_ListBagAndMaterials_AMaterialSellsFromItsHud_ClosingQueuesTheProfileForTheServer()
	{
		// Signed in so that closing the menu can send the profile to the server.
		LoginPro.Session.SignIn("alice");
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		Give(hero, "Novice Helmet");
		Give(hero, "Gem of Life");
		Give(hero, "Gem of Life");
		for (int i = 0; i < 3; i++) Give(hero, "Pet Food");
		hero.saveCharacterInformation();
		InventoryMenu inv = InventoryMenu.Open();
		int gold = Hero.coinBalance;
		GameObject items = inv.scroller.tabsArray[0], materials = inv.scroller.tabsArray[1];

		Assert.True(items.activeSelf);
		Assert.True(inv.gui.itemsTabBtn.transform.Find("Highlighted").gameObject.activeSelf);
		// Gems are listed on the items page, not among materials; names are sorted so cell order
		// does not matter.
		Assert.Equal(new[] { "Gem of Life", "Novice Helmet" }, items.GetComponentsInChildren<InventoryScrollerItem>().Where(r => !r.isEmptyItemSlot).Select(r => r.inventoryItemName).OrderBy(n => n));
		Assert.Equal(2, InventoryMenu.Cell(items, "Gem of Life").multipleItemsCount); // one cell for both gems
		// The count is per item: two gems in one cell plus the helmet give 3 of 60.
		Assert.Equal("3/60", inv.scroller.inventoryItemCountTxt.text);

		Click(inv.gui.materialsTabBtn);
		Assert.False(items.activeSelf);
		Assert.True(materials.activeSelf);
		Assert.True(inv.gui.materialsTabBtn.transform.Find("Highlighted").gameObject.activeSelf);
		// The selected tab's button is disabled, so it cannot be chosen again.
		Assert.False(inv.gui.materialsTabBtn.enabled);
		// The bag count is hidden while the materials page shows.
		Assert.False(inv.scroller.inventoryItemCountObj.activeSelf);
		Assert.Equal(3, InventoryMenu.Cell(materials, "Pet Food").multipleItemsCount);
		Assert.Null(InventoryMenu.Cell(materials, "Novice Helmet"));

		inv.Select("Pet Food");
		Assert.True(inv.other.gameObject.activeSelf);
		Assert.True(inv.other.useBtn.activeSelf);
		Assert.False(inv.other.mergeBtn.activeSelf);
		Assert.Equal("50", inv.other.sellPriceTxt.text); // 25 x 2 stars
		Click(inv.other.sellBtn);
		Click(inv.sellPopup, "OkBtn");
		Assert.Equal(gold + 50, Hero.coinBalance);
		// Selling takes one from the stack: 3 becomes 2 and the cell stays.
		Assert.Equal(2, InventoryMenu.Cell(materials, "Pet Food").multipleItemsCount);

		// Closing the menu queues the profile for the server; the connection's state text turns to
		// "Success!" within 3 s of frames.
		inv.town.menu.closeMenu(inv.gui.gameObject);
		Assert.False(inv.gui.menuIsOpen);
		Assert.True(RunUntil(() => inv.town.server.stateTxt.text == "Success!", 3f));
		string[] account = null;
		// Account files come back as an array of names, each followed by its Base64 data; the
		// profile is decoded from the entry after "SwordsmanProfile".
		GameAccountManager.GetPlayerAccountFilesFromWebServer(datas => account = datas, error => { });
		Assert.True(RunUntil(() => account != null, 0.1f));
		CharacterInformation uploaded = (CharacterInformation)GameUtilities.ByteArrayToObject(Convert.FromBase64String(account[Array.IndexOf(account, "SwordsmanProfile") + 1]));
		Assert.Equal(gold + 50, uploaded.coinBalance);
		// The uploaded profile carries the sale: the gold plus 50 and two Pet Food left.
		Assert.Equal(2, uploaded.inventoryGameItemMaterialsDict["Pet Food_ID"].identicalNumberOfItems);
	}
}
