/*
 * Rebuilds HomeTown's world map menu object by object. It adds named children, sets component
 * fields and hooks buttons to the script methods, and Fill gives every still-empty Text, Image,
 * Button or GameObject field a child named after the field. WorldMapTests saves a Blade Master
 * profile, records stage clears with Clear, and opens the map with Open. It then presses stage,
 * Enter, chest and auto battle buttons and checks texts, notifications and the profile reloaded
 * from its save file. StandInPlayer.SceneBuilder is replaced to catch the scene a stage entry
 * loads, and PlayerPrefs carry the last chapter and each class's difficulty.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// <summary>
/// HomeTown's world map menu as the inspector wires it: chapter 1 (stages 1-6) on the page scroller, the difficulty
/// dropdown, the stage intro (Enter, Auto battle), the chest bar with its chest panel and the auto battle HUD.
/// </summary>
public class WorldMap
{
	public WorldMapGUIScript gui;
	/// <summary>
	/// Stage n's button sits at index n - 1.
	/// </summary>
	public GameStageBtn[] stages = new GameStageBtn[6];
	public GameStageIntroHUD intro;
	public Button enter;
	public WorldMapChestRewards chestBar;
	/// <summary>
	/// Chest i's button sits at index i - 1, and each one calls chestWasPressed(i).
	/// </summary>
	public Button[] chests = new Button[4];
	public WorldMapTreasureRewardHUD chestHUD;
	public AutoBattleHUD autoHUD;

	static T C<T>(GameObject parent, string name) where T : Component { return Scenes.Child<T>(parent, name); }

	// Each unset Text, Image, Button and GameObject field gets a child named after it (the inspector's links).
	static T Fill<T>(T c) where T : Component
	{
		// Fill reads only the public fields of the static type T. Because fields that already hold
		// a value are skipped, any explicit wiring must happen before Fill is called on the same
		// object.
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.GetValue(c) != null) continue;
			// A GameObject field gets a bare child. A Text, Image or Button field gets a child
			// with that component added, and fields of any other type are left as they are.
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Scenes.Child(c.gameObject, f.Name));
			else if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image) || f.FieldType == typeof(Button)) f.SetValue(c, Scenes.Add(Scenes.Child(c.gameObject, f.Name), f.FieldType));
		}
		return c;
	}

	// Item slots on a background Image (what the HUDs hide behind a shown item).
	static GameObject[] Slots(GameObject parent, int count)
	{
		GameObject[] slots = new GameObject[count];
		// Each slot is an item icon named "Slot" inside an Image child "SlotBg" + i. The array
		// holds the icon objects, not the backgrounds.
		for (int i = 0; i < count; i++) slots[i] = Icon(Scenes.Add<Image>(Scenes.Child(parent, "SlotBg" + i)).gameObject, "Slot");
		return slots;
	}

	static GameObject Icon(GameObject parent, string name) { return Scenes.Add<IconButtonBehaviour>(Scenes.ItemIcon(parent, name).gameObject).gameObject; }

	public static WorldMap Build(HomeTownScene town)
	{
		WorldMap w = new WorldMap();
		WorldMapGUIScript g = w.gui = town.AddMenu<WorldMapGUIScript>("WorldMap");
		GameObject m = g.gameObject;
		g.mainMenuGUI = town.menu;
		g.notificationBox = town.notification;
		g.chapterPageScroller = C<ScrollSnap>(m, "ChapterPages");
		g.difficultyDropdownBtn = C<Dropdown>(m, "Difficulty");
		WorldMapDifficultyDropdown dropdown = Scenes.Add<WorldMapDifficultyDropdown>(g.difficultyDropdownBtn.gameObject);
		dropdown.worldMapGUI = g;
		// Setting the dropdown's value, as the difficulty test does, fires modeBtnPressed through
		// this listener.
		g.difficultyDropdownBtn.onValueChanged.AddListener(dropdown.modeBtnPressed);
		// Runs after the explicit fields above, so they are kept. It also creates topContentObj,
		// which the chest bar is built under later.
		Fill(g);

		WorldMapChapter chapter = C<WorldMapChapter>(g.chapterPageScroller.gameObject, "Chapter1");
		chapter.chapterNumber = 1;
		chapter.chapterName = "Forest Mountains";
		g.allMapChapters = new[] { chapter };
		// One shared array is given to every stage and to the intro HUD, indexed by
		// GameVictoryRating. This lets tests check a rating with Assert.Same on the sprite.
		Sprite[] letters = { new Sprite(), new Sprite(), new Sprite(), new Sprite() }; // S, A, B, C
		for (int n = 1; n <= 6; n++)
		{
			GameStageBtn b = w.stages[n - 1] = C<GameStageBtn>(chapter.gameObject, "Stage" + n);
			GameObject o = b.gameObject;
			b.gameStageNumber = n;
			// Stage n unlocks once stage n - 1 is cleared; stage 1 needs 0, so it is open from the
			// start.
			b.requiredStageNumberCompletion = n - 1;
			b.gameStageType = GameStageInfoManager.Instance.allGameStages[n - 1].gameStageType;
			b.stageNameTxt = C<Text>(C<Image>(o, "NamePlate").gameObject, "Name");
			b.ratingLetterImg = C<Image>(Scenes.Child(o, "Rating"), "Letter");
			// Highlight starts inactive; the tests expect the menu to turn it on for the next
			// stage to play.
			b.highlightVFX = Scenes.Child(o, "Highlight", false);
			b.highlightCircleVFX = C<Image>(b.highlightVFX, "Circle");
			b.ratingLetterSprites = letters;
			b.worldMapGUI = g;
			// Fill comes after the nested fields, so only the remaining ones, such as lockedImg,
			// become direct children of the stage.
			Fill(b);
			Scenes.Add<Button>(o).onClick.AddListener(b.stageButtonWasPressed);
		}

		GameStageIntroHUD h = w.intro = g.gameStageIntroHUD = Scenes.Add<GameStageIntroHUD>(Scenes.Child(m, "StageIntro", false));
		h.worldMapGUI = g;
		h.ratingLetterSprites = letters;
		h.rewardItemsScroller = C<CustomScrollRect>(h.gameObject, "RewardScroller");
		h.scrollerContentRect = h.rewardItemsScroller.gameObject.AddComponent<RectTransform>();
		// The reward prefab lives under Scenes.Prefabs and carries an "ItemPercent" Text, which
		// the first test reads from each shown reward.
		h.rewardGameItemPrefab = Icon(Scenes.Prefabs, "StageRewardItem");
		C<Text>(h.rewardGameItemPrefab, "ItemPercent");
		// Fill returns h, so its newly created autoBattleBtn can be wired at once to
		// autoBattleBtnWasPressed for this HUD.
		Fill(h).autoBattleBtn.onClick.AddListener(() => g.autoBattleBtnWasPressed(h));
		w.enter = C<Button>(h.gameObject, "EnterBtn");
		// Enter is not a HUD field, so it is kept on WorldMap for the tests to press.
		w.enter.onClick.AddListener(() => g.enterBattle(h));

		WorldMapTreasureRewardHUD t = w.chestHUD = Scenes.Add<WorldMapTreasureRewardHUD>(Scenes.Child(m, "ChestRewardHUD", false));
		t.worldMapGUI = g;
		t.notificationMsgBar = town.notification;
		t.itemSlotsArray = Slots(t.gameObject, 8);
		Fill(t).claimBtn.onClick.AddListener(t.claimRewardItems);

		// topContentObj exists only because Fill(g) ran earlier.
		WorldMapChestRewards bar = w.chestBar = g.chestRewardsBar = C<WorldMapChestRewards>(g.topContentObj, "ChestRewards");
		bar.chestRewardHUD = t;
		for (int i = 1; i <= 4; i++)
		{
			GameObject chest = Scenes.Child(bar.gameObject, "Chest" + i);
			// Both effects start inactive; the chest test reads their activeSelf to tell claimable
			// chests from claimed ones.
			foreach (string vfx in new[] { "ClaimableVFX", "ClaimedVFX" }) Scenes.Child(chest, vfx, false);
			C<Text>(chest, "PointsReqTxt");
			// A for loop shares one variable across all its passes. Without this copy, every
			// listener would see i after the loop ended, which is 5.
			int num = i;
			w.chests[i - 1] = C<Button>(chest, "ChestBtn");
			Scenes.Add<Image>(w.chests[i - 1].gameObject);
			w.chests[i - 1].onClick.AddListener(() => bar.chestWasPressed(num));
			// The list order is chest order, and the tests use index 0 as chest 1.
			bar.chestRewardBtns.Add(chest);
		}
		Fill(bar);

		AutoBattleHUD a = w.autoHUD = g.autoBattleHUD = Scenes.Add<AutoBattleHUD>(Scenes.Child(m, "AutoBattleHUD", false));
		a.itemSlotsArray = Slots(a.gameObject, 12);
		a.playerLvlUpHUD = Fill(Scenes.Add<LevelUpHUD>(Scenes.Child(a.gameObject, "LevelUpHUD", false)));
		// Auto battle again reuses the intro HUD h, so repeating it acts on the stage last
		// selected in the intro.
		Fill(a).autoBattleAgainBtn.onClick.AddListener(() => g.autoBattleBtnWasPressed(h));
		return w;
	}
}

/// <summary>World map and stage entry, chapter chests, auto battle.</summary>
public class WorldMapTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	const GameDifficultyMode Normal = GameDifficultyMode.kGameDifficultyModeNormal;
	const CharacterInformationProperty CP = CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy;

	// A clear of stage n as the victory screen records it in the profile (rating S <= 58 s, A <= 85 s for stage 1).
	static void Clear(CharacterInformation hero, int n, int seconds, GameDifficultyMode mode = Normal)
	{
		// The clone keeps the shared GameStageInfoManager entry unchanged when difficulty and time
		// are set. The clear is then saved, so Open loads it.
		GameStageInfo stage = ExtensionMethods.Extensions.SerializedClone(GameStageInfoManager.Instance.allGameStages[n - 1]);
		stage.stageDifficultyMode = mode;
		stage.stageCompletionTime = seconds;
		hero.setGameStageCompleted(stage);
		hero.saveCharacterInformation();
	}

	static CharacterInformation Saved()
	{
		// Reloads the save file, so asserts check what was persisted rather than only what is in
		// memory.
		return GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade);
	}

	static void FillBag(CharacterInformation hero, int freeSlots)
	{
		// Adds Novice Rings until exactly freeSlots remain; if fewer are already free, it adds
		// nothing.
		while (hero.inventoryCapacity - hero.inventoryGameItemsDict.Count > freeSlots)
			hero.addGameItemToInventoryWithSuccessResult(GameItemManager.Instance.generateNewItemFromItemName("Novice Ring"));
	}

	static WorldMap Open(out HomeTownScene town)
	{
		town = HomeTownScene.Build();
		WorldMap map = WorldMap.Build(town);
		StandInPlayer.Frame(1f / 30f);
		town.menu.showMenu(map.gui.gameObject);
		// A short run after showing the menu lets it lay out stages, chests and texts before the
		// asserts.
		StandInPlayer.Run(0.1f);
		return map;
	}

	static List<string> Names(Dictionary<string, GameItem> bag)
	{
		List<string> names = new List<string>();
		foreach (GameItem item in bag.Values) names.Add(item.itemName);
		return names;
	}

	[Fact]
	public void EnterStage1_SpendsItsCp_SavesAndLoadsGameStage01()
	{
		using (LogCapture log = Scenes.CaptureLog())
		{
			Scenes.SaveProfile(Blade);
			HomeTownScene town;
			WorldMap map = Open(out town);

			Assert.Equal("Chapter 1 - Forest Mountains", map.gui.chapterNameTxt.text);
			Assert.Equal("1 - 1", map.stages[0].stageNameTxt.text);
			Assert.True(map.stages[0].highlightVFX.activeSelf);
			Assert.True(map.stages[1].lockedImg.activeSelf);
			Assert.Equal("0/30", map.chestBar.pointsTxt.text);

			map.stages[1].GetComponent<Button>().onClick.Invoke(); // locked: nothing opens
			Assert.False(map.intro.gameObject.activeSelf);
			map.stages[0].GetComponent<Button>().onClick.Invoke();
			Assert.True(map.intro.gameObject.activeSelf);
			Assert.Equal("Huntsman's Covert", map.intro.stageTitleTxt.text);
			Assert.Equal("5", map.intro.energyCostTxt.text);
			Assert.Equal("Req Player Lv. 1", map.intro.reqPlayerLvlTxt.text);
			Assert.False(map.intro.autoBattleBtn.interactable);
			// Normal rewards with the chances doubled for a stage not cleared yet. (The one-time 2000 gold, shown as
			// "Get" before them, is dropped from the shared stage info once any test has cleared stage 1.)
			List<string> shown = new List<string>();
			foreach (GameObject item in map.intro.rewardItemsArray)
				shown.Add(item.GetComponent<GameItemIcon>().displayedGameItem.itemName + " " + item.transform.Find("ItemPercent").GetComponent<Text>().text);
			// Only the last four entries are compared, because what comes before them depends on
			// whether stage 1 was ever cleared.
			Assert.Equal(new[] { "Novice Rags 100%", "Novice Helmet 100%", "Novice Arm Bandages 100%", "Gem of Life 52%" }, shown.GetRange(shown.Count - 4, 4));

			string loaded = null;
			// The scene name is captured instead of loaded, which lets the test check which scene
			// Enter asks for.
			StandInPlayer.SceneBuilder = name => loaded = name;
			map.enter.onClick.Invoke();
			Assert.True(RunUntil(() => loaded != null, 1f));
			Assert.Equal("GameStage01", loaded);
			// 120 CP at start less stage 1's cost of 5 leaves 115.
			Assert.Equal(115, Saved().battleEnergyBalance);
			Assert.Equal(1, PlayerPrefs.GetInt("GameCampaignPreviousOpenedChapterNumber"));
			Assert.True(log.Exceptions.Count == 0, log.Text);
		}
	}

	[Fact]
	public void Enter_IsRefusedBelowTheStageLevel_WithTooFewCp_AndWithAFullBag()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		// Clearing stages 1-4 makes stage 5 the next one, but the new character is still level 1.
		for (int n = 1; n <= 4; n++) Clear(hero, n, 50);
		HomeTownScene town;
		WorldMap map = Open(out town);
		hero = ActiveCharacter.getActiveCharacterInformation();
		string loaded = null;
		StandInPlayer.SceneBuilder = name => loaded = name;

		Assert.True(map.stages[4].highlightVFX.activeSelf);
		map.stages[4].GetComponent<Button>().onClick.Invoke();
		map.enter.onClick.Invoke();
		Assert.Equal("Requires level 5.", town.notification.msgTxt.text);

		map.stages[0].GetComponent<Button>().onClick.Invoke();
		// 120 - 117 leaves 3 CP, below stage 1's cost of 5.
		hero.subtractFromCharacterInformationPropertyWithResult(CP, 117);
		map.enter.onClick.Invoke();
		Assert.Equal("Not enough CP", town.notification.msgTxt.text);
		Assert.Equal(3, hero.battleEnergyBalance);

		hero.addToCharacterInformationProperty(CP, 117);
		// CP is back to 120, so the bag being full is now the only reason to refuse.
		FillBag(hero, 0);
		map.enter.onClick.Invoke();
		Assert.Equal("Your inventory is full", town.notification.msgTxt.text);
		// Even after a second of running, no scene has loaded and no CP was taken, either in
		// memory or in the save.
		StandInPlayer.Run(1f);
		Assert.Null(loaded);
		Assert.Equal(120, hero.battleEnergyBalance);
		Assert.Equal(120, Saved().battleEnergyBalance);
	}

	[Fact]
	public void ClearingAStage_UnlocksTheNextOnThatDifficulty_WhichIsKeptPerClass()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		Clear(hero, 1, 70); // rating A
		HomeTownScene town;
		WorldMap map = Open(out town);

		Assert.True(map.stages[0].ratingLetterImg.transform.parent.gameObject.activeSelf);
		Assert.Same(map.stages[0].ratingLetterSprites[(int)GameVictoryRating.kGameVictoryRating_A], map.stages[0].ratingLetterImg.sprite);
		Assert.False(map.stages[0].lockedImg.activeSelf);
		Assert.True(map.stages[1].highlightVFX.activeSelf);
		Assert.False(map.stages[1].lockedImg.activeSelf);
		Assert.True(map.stages[2].lockedImg.activeSelf);
		// The A clear's 3 points count only on Normal, which is why Hard shows 0/30 below.
		Assert.Equal("3/30", map.chestBar.pointsTxt.text);

		map.gui.difficultyDropdownBtn.value = (int)GameDifficultyMode.kGameDifficultyModeHard;
		// The choice is stored per class in PlayerPrefs under the class's number; Hard is stored
		// as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("GameDifficultyModeForPlayer" + (int)Blade));
		Assert.True(map.stages[0].highlightVFX.activeSelf); // nothing cleared on Hard
		Assert.True(map.stages[1].lockedImg.activeSelf);
		Assert.Equal("0/30", map.chestBar.pointsTxt.text);

		town.menu.closeMenu(map.gui.gameObject);
		// difficultyMode is reset while the menu is closed; showing the menu again restores Hard
		// from PlayerPrefs.
		map.gui.difficultyMode = Normal;
		town.menu.showMenu(map.gui.gameObject);
		StandInPlayer.Run(0.1f);
		Assert.Equal(GameDifficultyMode.kGameDifficultyModeHard, map.gui.difficultyMode);
		Assert.True(map.stages[1].lockedImg.activeSelf);

		Scenes.SaveProfile(GamePlayerClassType.kPlayerClassMage); // another class keeps its own choice
		town.menu.closeMenu(map.gui.gameObject);
		town.menu.showMenu(map.gui.gameObject);
		Assert.Equal(Normal, map.gui.difficultyMode);
		Assert.Equal(0, map.gui.difficultyDropdownBtn.value);
	}

	[Fact]
	public void ChapterChest_ClaimsItsItemsGoldAndCpOnce_AndIsRefusedWithTooFewFreeSlots()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		Clear(hero, 1, 50); // S: 5 of 30 points, chest 1 needs 4
		// 120 - 20 leaves 100 CP, so the chest's 10 CP later shows as 110.
		hero.subtractFromCharacterInformationPropertyWithResult(CP, 20);
		// Two free slots, against the chest's three items.
		FillBag(hero, 2);
		hero.saveCharacterInformation();
		HomeTownScene town;
		WorldMap map = Open(out town);
		hero = ActiveCharacter.getActiveCharacterInformation();
		int gold = hero.coinBalance, bag = hero.inventoryGameItemsDict.Count;
		GameObject chest1 = map.chestBar.chestRewardBtns[0];

		Assert.Equal("5/30", map.chestBar.pointsTxt.text);
		Assert.Equal("4", chest1.transform.Find("PointsReqTxt").GetComponent<Text>().text);
		Assert.True(chest1.transform.Find("ClaimableVFX").gameObject.activeSelf);
		Assert.False(map.chestBar.chestRewardBtns[1].transform.Find("ClaimableVFX").gameObject.activeSelf);

		map.chests[1].onClick.Invoke(); // chest 2 needs 12
		Assert.Equal("Requires 12 points to claim this treasure.", map.chestHUD.pointsReqtxt.text);
		Assert.False(map.chestHUD.claimBtn.interactable);

		map.chests[0].onClick.Invoke();
		Assert.Equal("Common Loot Chest", map.chestHUD.titleTxt.text);
		Assert.True(map.chestHUD.claimBtn.interactable);
		map.chestHUD.claimBtn.onClick.Invoke(); // 3 items, 2 free slots
		Assert.Equal("Your inventory is full", town.notification.msgTxt.text);
		Assert.Equal(gold, hero.coinBalance);
		Assert.Equal(bag, hero.inventoryGameItemsDict.Count);
		Assert.Equal(100, hero.battleEnergyBalance);
		Assert.False(hero.hasClaimedStoryChestReward(1, 1, Normal));

		// Removing one item makes three slots free, which is exactly enough for the chest's items.
		hero.removeItemFromInventory(new List<string>(hero.inventoryGameItemsDict.Keys)[0]);
		map.chestHUD.claimBtn.onClick.Invoke();
		Assert.Equal("Successfully claimed items", town.notification.msgTxt.text);
		Assert.False(map.chestHUD.gameObject.activeSelf);
		CharacterInformation saved = Saved();
		Assert.Equal(gold + 2000, saved.coinBalance);
		Assert.Equal(110, saved.battleEnergyBalance);
		// The chest's three items fill the bag exactly, so the count equals the capacity.
		Assert.Equal(saved.inventoryCapacity, saved.inventoryGameItemsDict.Count);
		List<string> names = Names(saved.inventoryGameItemsDict);
		foreach (string n in new[] { "Novice Boots", "Novice Rags", "Gem of Life" }) Assert.Contains(n, names);
		Assert.True(saved.hasClaimedStoryChestReward(1, 1, Normal));
		// Claims are kept per difficulty, so the Hard chest 1 is still unclaimed.
		Assert.False(saved.hasClaimedStoryChestReward(1, 1, GameDifficultyMode.kGameDifficultyModeHard));
		Assert.True(chest1.transform.Find("ClaimedVFX").gameObject.activeSelf);
		Assert.False(chest1.transform.Find("ClaimableVFX").gameObject.activeSelf);

		map.chests[0].onClick.Invoke(); // once only
		Assert.Equal("Claimed", map.chestHUD.btnClaimTxt.text);
		Assert.False(map.chestHUD.claimBtn.interactable);
	}

	[Fact]
	public void AutoBattle_OnAnSClear_SpendsCpAndGrantsGoldXpAndItems_FiveTimes_AndNeedsAnS()
	{
		using (LogCapture log = Scenes.CaptureLog())
		{
			CharacterInformation hero = Scenes.SaveProfile(Blade);
			Clear(hero, 1, 50); // S
			Clear(hero, 2, 70); // A
			HomeTownScene town;
			WorldMap map = Open(out town);
			hero = ActiveCharacter.getActiveCharacterInformation();
			int gold = hero.coinBalance;
			List<string> before = new List<string>(hero.inventoryGameItemsDict.Keys);

			map.stages[1].GetComponent<Button>().onClick.Invoke();
			// An A clear disables the button, so the handler is called directly to check the
			// refusal message.
			Assert.False(map.intro.autoBattleBtn.interactable);
			map.gui.autoBattleBtnWasPressed(map.intro);
			Assert.Equal("Requires score of S", town.notification.msgTxt.text);
			Assert.Equal(120, hero.battleEnergyBalance);

			map.stages[0].GetComponent<Button>().onClick.Invoke();
			Assert.True(map.intro.autoBattleBtn.interactable);
			// Each stage allows five auto battles; each run costs 5 CP and gives 1200 gold and 50
			// XP.
			Assert.Equal("Remaining: 5", map.intro.autoBattleTxt2.text);
			map.intro.autoBattleBtn.onClick.Invoke();
			Assert.True(map.autoHUD.gameObject.activeSelf);
			Assert.Equal(1200.ToString("n0"), map.autoHUD.goldRewardTxt.text);
			Assert.Equal("Remaining: 4", map.autoHUD.autoBattleBtnTxt2.text);
			Assert.Equal("Remaining: 4", map.intro.autoBattleTxt2.text);
			CharacterInformation saved = Saved();
			Assert.Equal(115, saved.battleEnergyBalance);
			Assert.Equal(gold + 1200, saved.coinBalance);
			Assert.Equal(50, saved.playerXP);
			Assert.Equal(1, saved.getCompletedGameStageWithID(GameStageInfoManager.gameStageOneID, Normal).autoBattlesUsed);

			for (int run = 2; run <= 5; run++)
			{
				// Each repeat waits up to a second for the again button to show.
				Assert.True(RunUntil(() => map.autoHUD.autoBattleAgainBtn.gameObject.activeSelf, 1f));
				map.autoHUD.autoBattleAgainBtn.onClick.Invoke();
			}
			Assert.Equal("Limit Reached", map.autoHUD.autoBattleBtnTxt2.text);
			Assert.Equal("Limit Reached", map.intro.autoBattleTxt2.text);
			Assert.False(map.intro.autoBattleBtn.interactable);
			Assert.Equal("Reached Lv. 2", map.autoHUD.playerLvlUpHUD.levelReachedTxt.text); // 250 XP: level 2 at 150

			map.gui.autoBattleBtnWasPressed(map.intro);
			Assert.Equal("Reached auto-battle limit", town.notification.msgTxt.text);
			saved = Saved();
			// Five runs cost 25 CP (120 - 25 = 95) and give 5 x 1200 = 6000 gold.
			Assert.Equal(95, saved.battleEnergyBalance);
			Assert.Equal(gold + 6000, saved.coinBalance);
			Assert.Equal(2, saved.playerLevel);
			// playerXP holds only what is left after the level-up threshold.
			Assert.Equal(100, saved.playerXP);
			// Removing the keys held before the runs leaves only the items the runs added.
			foreach (string id in before) saved.inventoryGameItemsDict.Remove(id);
			Assert.InRange(saved.inventoryGameItemsDict.Count, 0, 20); // 0-4 a run
			foreach (string n in Names(saved.inventoryGameItemsDict)) Assert.Contains(n, new[] { "Novice Rags", "Novice Helmet", "Novice Arm Bandages", "Gem of Life" });
			Assert.True(log.Exceptions.Count == 0, log.Text);
		}
	}
}
