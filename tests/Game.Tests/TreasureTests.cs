/*
 * Builds the treasure menu inside a HomeTownScene and exercises it only through button clicks and
 * StandInPlayer time. AddTreasureMenu creates the three chests, the reward icons and the
 * open-again button, and wires their fields and listeners. TreasureMenu first saves a Blade Master
 * profile with a chosen gold, crystal and free-slot budget, and only then builds the town, so the
 * menu reads that profile as the active character. Each test presses a chest and its x1 or x10
 * button through Open, then checks balances, bag size, reward icons, free-open timers and the
 * saved or uploaded profile.
 */
using System;
using System.Collections.Generic;
using LoginPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The treasure menu's chests, paid and free opens.</summary>
public class TreasureTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	/// <summary>
	/// The tests derive their balances from these prices. For example, TreasureMenu(8 *
	/// BeginnerPrice, ...) gives exactly 4000 gold, so a paid ten-open of chest 1 must leave 0.
	/// </summary>
	const int BeginnerPrice = 500, LegendaryPrice = 100; // the inspector's prices: chest 1 in gold, chest 3 in crystals

	/// <summary>
	/// Each access asks GameAccountManager again, so a test can read the profile before and after
	/// an action without holding its own reference.
	/// </summary>
	static CharacterInformation Profile { get { return GameAccountManager.GetActiveCharacterInformation(); } }

	static T C<T>(GameObject parent, string name) where T : Component { return Scenes.Child<T>(parent, name); }

	// A chest with its button (chestWasPressed) and the selection box's x1 / x10 buttons (openChestsWasPressed).
	static TreasureChestMenuChest Chest(GameObject menu, int number, int price)
	{
		// The object is named "Chest" + number and given the sprite of the same name; the first
		// test relies on this when it expects the open animation's sprite to be named "Chest1".
		TreasureChestMenuChest c = C<TreasureChestMenuChest>(menu, "Chest" + number);
		GameObject g = c.gameObject;
		c.treasureChestNumber = number;
		c.openPrice = price;
		c.chestImage = C<Image>(g, "ChestImage");
		c.chestImage.sprite = Scenes.Sprite("Chest" + number);
		c.openPriceTxt = C<Text>(g, "Price");
		c.freeOpenTimeTxt = C<Text>(g, "FreeTime");
		// Open presses this button through the chest's own GetComponent<Button>, and finds the
		// selection box buttons by the names "Open1" and "Open10", so these names must stay in
		// step with Open.
		Scenes.Add<Button>(g).onClick.AddListener(c.chestWasPressed);
		c.openChestSelectionBox = Scenes.Child(g, "SelectionBox");
		C<Button>(c.openChestSelectionBox, "Open1").onClick.AddListener(() => c.openChestsWasPressed(1));
		C<Button>(c.openChestSelectionBox, "Open10").onClick.AddListener(() => c.openChestsWasPressed(10));
		return c;
	}

	static TreasureRewardItemIcon Reward(GameObject parent, string name)
	{
		TreasureRewardItemIcon r = C<TreasureRewardItemIcon>(parent, name);
		r.gameItemIcon = Scenes.ItemIcon(r.gameObject, "GameItemIcon");
		r.itemNameTxt = C<Text>(r.gameObject, "Name");
		r.itemAmountTxt = C<Text>(r.gameObject, "Amount");
		return r;
	}

	static TreasureMenuGUI AddTreasureMenu(HomeTownScene town)
	{
		TreasureMenuGUI t = town.AddMenu<TreasureMenuGUI>("TreasureMenu");
		GameObject g = t.gameObject;
		t.notificationTxtBox = town.notification;
		// Array order is chest order: the tests use index 0 as chest 1 and index 2 as chest 3.
		// Chest 2's price of 5000 is set only here.
		t.allTreasureChests = new[] { Chest(g, 1, BeginnerPrice), Chest(g, 2, 5000), Chest(g, 3, LegendaryPrice) };
		// The animation root and the rewards root are both created with false; the tests expect
		// them inactive until an open shows them.
		t.chestOpenAnimObj = Scenes.Child(g, "ChestOpenAnim", false);
		t.chestOpenAnimChestImage = C<Image>(t.chestOpenAnimObj, "Chest");
		GameObject rewards = t.chestRewardItemsGUI = Scenes.Child(g, "ChestRewards", false);
		t.singleChestRewardItem = Reward(rewards, "Single");
		// Exactly ten icons, one per chest of an x10 open; a single open uses
		// singleChestRewardItem instead.
		t.tenChestRewardItems = new TreasureRewardItemIcon[10];
		for (int i = 0; i < 10; i++) t.tenChestRewardItems[i] = Reward(rewards, "Reward" + i);
		t.openAgainBtn = C<Button>(rewards, "OpenAgain");
		t.openAgainBtn.onClick.AddListener(t.openChestAgain);
		t.openAgainBtnCurrencyIcon = C<Image>(t.openAgainBtn.gameObject, "Currency");
		t.openAgainBtnPriceTxt = C<Text>(t.openAgainBtn.gameObject, "Price");
		// The sprites are named "GoldCoin" and "Crystal"; the tests compare
		// openAgainBtnCurrencyIcon.sprite.name against these names to tell which currency the next
		// open costs.
		t.goldCoinSprite = Scenes.Sprite("GoldCoin");
		t.crytalSprite = Scenes.Sprite("Crystal");
		return t;
	}

	// A saved Blade Master with the gold, crystals and free bag slots given, in town with the treasure menu.
	static TreasureMenuGUI TreasureMenu(int gold, int crystals, int freeSlots, out HomeTownScene town)
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		hero.saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, gold);
		hero.saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance, crystals);
		// Capacity is set to the current bag count plus freeSlots, so exactly freeSlots are free.
		// For example, 9 free slots makes a ten-open fail for lack of room.
		hero.saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyInventoryCapacity, hero.inventoryGameItemsDict.Count + freeSlots);
		hero.saveCharacterInformation();
		town = HomeTownScene.Build();
		TreasureMenuGUI menu = AddTreasureMenu(town);
		// One frame passes so that the new town and menu have run once before any test shows the
		// menu.
		StandInPlayer.Frame(1f / 30f);
		return menu;
	}

	static void Open(TreasureChestMenuChest chest, int amount)
	{
		chest.GetComponent<Button>().onClick.Invoke();
		// Pressing the chest must show its selection box, and choosing an amount must hide it
		// again. amount must be 1 or 10, or Find returns null.
		Assert.True(chest.openChestSelectionBox.activeSelf);
		chest.openChestSelectionBox.transform.Find("Open" + amount).GetComponent<Button>().onClick.Invoke();
		Assert.False(chest.openChestSelectionBox.activeSelf);
	}

	/// <summary>
	/// Drops the first character and the thousands commas of the amount text. For example, one
	/// prefix character followed by "1,250" parses to 1250.
	/// </summary>
	static int Amount(TreasureRewardItemIcon icon) { return int.Parse(icon.itemAmountTxt.text.Substring(1).Replace(",", "")); }

	static int MaterialCount(string name)
	{
		GameItem stack = Profile.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, name);
		// Returns 0 when no stack of that material exists yet.
		return stack == null ? 0 : stack.identicalNumberOfItems;
	}

	[Fact]
	public void OpeningChest1TenTimes_TakesEightPrices_AddsAndShowsTenRewards_AndClosingSendsTheProfile()
	{
		using LogCapture log = Scenes.CaptureLog();
		// Signing in gives the closing of the menu a server account to upload the profile to,
		// which the test reads back at the end.
		Session.SignIn("alice");
		TreasureMenuGUI menu = TreasureMenu(8 * BeginnerPrice, 0, 10, out HomeTownScene town);
		town.menu.showMenu(menu.gameObject);
		// The bag count is taken before opening, so that later checks measure only what the open
		// added.
		int bag = Profile.inventoryGameItemsDict.Count;

		Open(menu.allTreasureChests[0], 10);

		Assert.Equal(0, Profile.coinBalance); // ten chests cost 8 x 500
		Assert.True(menu.chestOpenAnimObj.activeSelf);
		Assert.Equal("Chest1", menu.chestOpenAnimChestImage.sprite.name);
		// After 1.4 s the rewards must still be hidden, and they must then appear within another
		// 0.2 s. This pins the reveal to between 1.4 and 1.6 s.
		StandInPlayer.Run(1.4f);
		Assert.False(menu.chestRewardItemsGUI.activeSelf);
		Assert.True(RunUntil(() => menu.chestRewardItemsGUI.activeSelf, 0.2f));
		Assert.False(menu.singleChestRewardItem.gameObject.activeSelf);
		int equipment = 0;
		Dictionary<string, int> materials = new Dictionary<string, int>();
		foreach (TreasureRewardItemIcon icon in menu.tenChestRewardItems)
		{
			Assert.True(icon.gameObject.activeSelf);
			GameItem item = GameItemManager.Instance.getGameItemWithNameFromDB(icon.itemNameTxt.text);
			Assert.Same(item, icon.gameItemIcon.displayedGameItem);
			if (item.itemType == GameItemType.kGameItemTypeEquipment)
			{
				Assert.InRange(item.itemStarRating, 2, 3); // the beginner pool
				Assert.NotEqual(GameItemEquipmentType.kGameItemEquipmentTypeWings, item.itemEquipmentType);
				equipment++;
			}
			else
			{
				Assert.Contains(item.itemName, new[] { "Pet Spiritstone", "Pet Food", "Pet Evolution Stone" });
				// Amounts are summed per name because the same material can come from several of
				// the ten chests.
				materials[item.itemName] = (materials.TryGetValue(item.itemName, out int n) ? n : 0) + Amount(icon);
			}
		}
		// Only equipment adds bag entries; materials are checked through their stack counts on the
		// next line.
		Assert.Equal(bag + equipment, Profile.inventoryGameItemsDict.Count);
		foreach (KeyValuePair<string, int> m in materials) Assert.Equal(m.Value, MaterialCount(m.Key));
		// The file saved on disk already holds the new equipment before the menu closes, so the
		// open itself saves the profile.
		Assert.Equal(equipment, GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade).inventoryGameItemsDict.Count - bag);
		Assert.Equal((8 * BeginnerPrice).ToString("n0"), menu.openAgainBtnPriceTxt.text);
		Assert.Equal("GoldCoin", menu.openAgainBtnCurrencyIcon.sprite.name);

		town.menu.closeMenu(menu.gameObject);
		// Closing the menu uploads the profile under "SwordsmanProfile". The payload is Base64 of
		// the serialized CharacterInformation, which the next line decodes.
		Assert.True(RunUntil(() => Manager.FilesOf("alice").ContainsKey("SwordsmanProfile"), 2.5f));
		CharacterInformation onServer = (CharacterInformation)GameUtilities.ByteArrayToObject(Convert.FromBase64String(Manager.FilesOf("alice")["SwordsmanProfile"]));
		Assert.Equal(0, onServer.coinBalance);
		Assert.Equal(bag + equipment, onServer.inventoryGameItemsDict.Count);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void Opens_NeedBagRoomForEveryChest_AndEnoughCurrency_Chest3TakesCrystals()
	{
		// The gold is ample, but the crystals are one short of chest 3's price and only 9 bag
		// slots are free.
		TreasureMenuGUI menu = TreasureMenu(1000000, LegendaryPrice - 1, 9, out HomeTownScene town);
		town.menu.showMenu(menu.gameObject);
		int bag = Profile.inventoryGameItemsDict.Count;

		// Ten opens need ten free slots, so with 9 free the open is refused before any gold is
		// taken.
		Open(menu.allTreasureChests[0], 10);
		Assert.Equal("Not enough inventory space", town.notification.msgTxt.text);
		Assert.Equal(1000000, Profile.coinBalance);
		Assert.False(menu.chestOpenAnimObj.activeSelf);

		Open(menu.allTreasureChests[2], 1);
		Assert.Equal("Insufficient Funds", town.notification.msgTxt.text);
		Assert.Equal(LegendaryPrice - 1, Profile.crystalBalance);
		Assert.Equal(bag, Profile.inventoryGameItemsDict.Count);

		// Raising the crystals to exactly the price makes the same single open succeed.
		Profile.saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance, LegendaryPrice);
		Open(menu.allTreasureChests[2], 1);
		Assert.True(RunUntil(() => menu.chestRewardItemsGUI.activeSelf, 1.6f));
		TreasureRewardItemIcon won = menu.singleChestRewardItem;
		Assert.True(won.gameObject.activeSelf);
		Assert.False(menu.tenChestRewardItems[0].gameObject.activeSelf);
		string name = won.itemNameTxt.text;
		// The crystals end at 0 unless the reward was itself crystals. Likewise, gold changes only
		// if the reward was gold.
		Assert.Equal(name == "Crystals" ? Amount(won) : 0, Profile.crystalBalance);
		Assert.Equal(1000000 + (name == "Gold" ? Amount(won) : 0), Profile.coinBalance);
		GameItem item = GameItemManager.Instance.getGameItemWithNameFromDB(name);
		// Only an equipment reward takes a bag slot.
		Assert.Equal(bag + (item.itemType == GameItemType.kGameItemTypeEquipment ? 1 : 0), Profile.inventoryGameItemsDict.Count);
		Assert.Equal("Crystal", menu.openAgainBtnCurrencyIcon.sprite.name);
	}

	[Fact]
	public void AChestWhoseTimerRanOut_OpensOnceFree_AndRestartsItsTimer_WhichShowsWhileItRuns()
	{
		TreasureMenuGUI menu = TreasureMenu(0, 0, 10, out HomeTownScene town);
		GameTimeInfo time = GameTimeManager.GetGameTimeInfoForCharacter(Profile);
		// 1801 s ago is one second past chest 1's wait, so its free open is ready. Index 0 is
		// chest 1, while timeRemainingForFreeChest takes the chest number 1.
		time.treasureChestPrevFreeOpenTime[0] = DateTime.Now.AddSeconds(-1801); // chest 1 waits 30 min
		GameTimeManager.SaveGameTimeInfo(time, Profile);
		town.menu.showMenu(menu.gameObject);
		TreasureChestMenuChest[] chests = menu.allTreasureChests;
		Assert.Equal("Free", chests[0].openPriceTxt.text);
		Assert.Equal("Free open ready", chests[0].freeOpenTimeTxt.text);
		// Each pattern allows the clock to tick a second between saving and display. Chest 3's
		// longer wait is shown with a leading day field.
		Assert.Matches("^Free in (02:59:\\d\\d|03:00:00)$", chests[1].freeOpenTimeTxt.text); // 3 h
		Assert.Matches("^Free in (23:59:\\d\\d|1:00:00:00)$", chests[2].freeOpenTimeTxt.text); // 24 h
		Assert.Equal(LegendaryPrice.ToString(), chests[2].openPriceTxt.text);

		Open(chests[0], 1);
		Assert.True(menu.chestOpenAnimObj.activeSelf);
		Assert.Equal(0, Profile.coinBalance);
		// The free open restarts the 1800 s timer; the lower bound allows for a few seconds of
		// test run time.
		Assert.InRange(GameTimeManager.GetGameTimeInfoForCharacter(Profile).timeRemainingForFreeChest(1), 1795, 1800);
		// After a second of running, the chest shows its countdown again and goes back to its paid
		// price.
		StandInPlayer.Run(1.1f);
		Assert.Matches("^Free in (29:5\\d|30:00)$", chests[0].freeOpenTimeTxt.text);
		Assert.Equal(BeginnerPrice.ToString(), chests[0].openPriceTxt.text);

		Open(chests[0], 1); // the free open is spent
		Assert.Equal("Insufficient Funds", town.notification.msgTxt.text);
	}
}
