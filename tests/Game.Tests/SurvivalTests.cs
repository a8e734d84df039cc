/*
 * Exercises survival mode end to end: the HomeTown survival menu's stakes, buffs and skip mode,
 * each level's timer, monster queue and kills, and the results screen's payouts, records and
 * buttons. Each test starts from a freshly saved Blade Master profile. It adjusts that profile
 * through helpers that save at once (SetStones, AddItem, SaveRecord), loads scenes through
 * SurvivalScene and advances time with StandInPlayer. Results are checked against the profile read
 * back from its save file by Saved. Dispose unloads the scene before releasing the log, so the
 * next test starts without the previous one's scene or builder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The survival menu in HomeTown, the survival levels and their results.</summary>
public class SurvivalTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	/// <summary>
	/// The property that SetStones lowers to reach its target balance.
	/// </summary>
	const CharacterInformationProperty Stones = CharacterInformationProperty.kCharacterInformationPropertyStonesBalance;
	/// <summary>
	/// Skip scrolls are looked up in the materials inventory.
	/// </summary>
	const InventoryArrayType Materials = InventoryArrayType.kInventoryArrayMaterialItems;

	readonly LogCapture log = Scenes.CaptureLog();
	readonly CharacterInformation hero;

	public SurvivalTests()
	{
		// The profile's save makes the account folder that SurvivalLevelInfoManager writes into when first touched.
		hero = Scenes.SaveProfile(Blade);
		// The manager's default level entries are process-wide and a run without a saved record plays on them.
		foreach (GameStageSurvivalLevelInfo level in SurvivalLevelInfoManager.Instance.allGameStageSurvivalLevels) level.resetLevelInfoPropertiesToDefault();
	}

	public override void Dispose()
	{
		// The scene is unloaded as Unity does (OnDisable), so its combo HUD leaves the game's GamePlayerEventManager.
		StandInPlayer.SceneBuilder = null;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
		// One frame lets the load and the old scene's teardown happen before the log is released.
		StandInPlayer.Frame(1f / 30f);
		log.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// Reads the save file, so only changes that were saved show up, not state held only by the
	/// live hero.
	/// </summary>
	static CharacterInformation Saved() { return GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade); }

	void SetStones(int stones)
	{
		// Works by subtracting the difference: a balance of 12 and a target of 5 subtracts 7.
		hero.subtractFromCharacterInformationPropertyWithResult(Stones, hero.stonesBalance - stones);
		hero.saveCharacterInformation();
	}

	void AddItem(string name, int count)
	{
		GameItem item = GameItemManager.Instance.generateNewItemFromItemName(name);
		// The whole count goes on one item, so AddItem("Skip Scroll", 39) adds 39 scrolls in one
		// call.
		item.identicalNumberOfItems = count;
		hero.addGameItemToInventoryWithSuccessResult(item);
		hero.saveCharacterInformation();
	}

	static int Count(CharacterInformation info, string item)
	{
		GameItem found = info.searchInventoryArrayForItemName(Materials, item);
		// A missing item counts as 0, e.g. after skip mode has used all 40 scrolls.
		return found == null ? 0 : found.identicalNumberOfItems;
	}

	// A best run of level 1 kept in the survival save file, as the results screen saves one.
	void SaveRecord(int kills, int gold, int xp)
	{
		// A level 1 record with the given best kills, gold and XP; skip mode pays from it, and the
		// clear tests compare their kill counts to it.
		GameStageSurvivalLevelInfo record = new GameStageSurvivalLevelInfo("Level 1 - Courtyard", 1);
		record.levelKills = kills;
		record.goldCollectedFromStage = gold;
		record.xpCollectedFromStage = xp;
		SurvivalLevelInfoManager.Instance.saveSurvivelLevelInfo(hero, record);
	}

	/// <summary>
	/// Invokes onClick directly, without pointer events; works with any component on the button's
	/// object.
	/// </summary>
	static void Click(Component c) { c.GetComponent<Button>().onClick.Invoke(); }

	static SurvivalMenuGUI OpenMenu()
	{
		// Loads HomeTown with the survival menu, lets it settle for half a second, then opens the
		// menu through the town's main menu.
		SurvivalScene.Load("HomeTown");
		StandInPlayer.Run(0.5f);
		HomeTownScene.Current.menu.showMenu(SurvivalScene.Menu.gameObject);
		return SurvivalScene.Menu;
	}

	/// <summary>
	/// Waits up to 3 s, so it also covers loads started by button handlers.
	/// </summary>
	static bool Loaded(string sceneName) { return RunUntil(() => Application.loadedLevelName == sceneName, 3f); }

	// A survival level as the menu starts it, played until the intro is over.
	static SurvivalScene Play(string sceneName = "SurvivalLevel1")
	{
		SurvivalScene.Load(sceneName);
		// 2.2 s covers the intro; after that, up to 3 s is allowed for the first eight monsters to
		// be on the field.
		StandInPlayer.Run(2.2f);
		Assert.True(RunUntil(() => SurvivalScene.Current.scene.enemyTeam.Count == 8, 3f));
		return SurvivalScene.Current;
	}

	// The countdown runs out: the level is cleared and its results open a second later.
	static SurvivalLevelFinishedGUI RunOut(SurvivalScene level)
	{
		// With 0.1 s left, the countdown ends within a few frames instead of after 90 s, and the 2
		// s wait covers the results opening a second later.
		level.scene.timeRemaining = 0.1f;
		Assert.True(RunUntil(() => level.finish.menuIsOpen, 2f));
		return level.finish;
	}

	[Fact]
	public void StartTakesTheStakedStonesAndBuffCrystalsStoresTheChoicesAndLoadsTheLevel()
	{
		SetStones(5);
		int crystals = hero.crystalBalance;
		SurvivalMenuGUI menu = OpenMenu();
		SurvivalScrollerItem[] levels = menu.survivalLevelItems;

		Click(levels[1]);   // Nightmare needs level 10
		Assert.True(levels[1].itemSelectedObj.activeSelf);
		Assert.Equal("Unlock at Lv. 10", levels[1].unlockLvlTxt.text);
		Assert.False(menu.startBtn.gameObject.activeSelf);
		Assert.True(menu.startBtnDisabled.gameObject.activeSelf);
		Click(levels[0]);
		Assert.False(levels[1].itemSelectedObj.activeSelf);
		Assert.Equal("Level 1 - Courtyard", menu.levelNameTxt.text);
		Assert.True(menu.startBtn.gameObject.activeSelf);
		// The 5 stones from SetStones are shown.
		Assert.Equal("5", menu.currencyTxt.text);

		// Index 1 stakes two stones, and buff 0 is the health buff at 20 crystals.
		Click(menu.stageSaphiresBtns[1].transform);
		Assert.True(menu.stageSaphiresBtns[1].transform.Find("Highlighted").gameObject.activeSelf);
		Click(menu.stageBuffs[0]);
		Assert.True(menu.stageBuffs[0].highlightedObj.activeSelf);
		Click(menu.startBtn);

		// After Start, 5 - 2 = 3 stones and 20 fewer crystals are saved, and PlayerPrefs store
		// level 1, a stake of two and a bitmask holding only the health buff.
		CharacterInformation saved = Saved();
		Assert.Equal(3, saved.stonesBalance);
		Assert.Equal(crystals - SurvivalScene.BuffPrices[0], saved.crystalBalance);
		Assert.Equal(1, PlayerPrefs.GetInt("SurvivalSelectedLevelNumber"));
		Assert.Equal(2, PlayerPrefs.GetInt("NumberOfSahpiresToUseInSurvivalLevel"));
		Assert.Equal((int)GameStageBuff.kGameStageBuffHealthBoost, PlayerPrefs.GetInt("GameStageBuffsBitmask"));
		Assert.True(Loaded("SurvivalLevel1"));
		Assert.IsType<GameStageCourtyard>(SurvivalScene.Current.scene);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void NoStonesOrTooFewCrystalsStopTheStart()
	{
		SetStones(0);
		// Leaves exactly 25 crystals.
		hero.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance, hero.crystalBalance - 25);
		hero.saveCharacterInformation();
		SurvivalMenuGUI menu = OpenMenu();
		// With no stones, the balance is shown in red.
		Assert.Equal(Color.red, menu.currencyTxt.color);

		Click(menu.stageBuffs[0]);   // 20 of 25 crystals
		Click(menu.stageBuffs[2]);   // 30 more is too much
		Assert.Equal("Insufficient Crystals", menu.notificationBox.msgTxt.text);
		Assert.False(menu.stageBuffs[2].highlightedObj.activeSelf);
		Assert.Equal((int)GameStageBuff.kGameStageBuffHealthBoost, PlayerPrefs.GetInt("GameStageBuffsBitmask"));
		// Only the accepted health buff counts toward the total price.
		Assert.Equal(SurvivalScene.BuffPrices[0], menu.totalBuffsCrystalPrice);

		// With zero stones, Start only shows a notice: the scene stays HomeTown and the 25
		// crystals stay in the save.
		Click(menu.startBtn);
		Assert.Equal("Insufficient Stones", menu.notificationBox.msgTxt.text);
		StandInPlayer.Run(0.5f);
		Assert.Equal("HomeTown", Application.loadedLevelName);
		Assert.Equal(25, Saved().crystalBalance);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void SkipModeNeedsFortyScrollsLastsAnHourAndPaysTheBestRunTimesTheStones()
	{
		SetStones(5);
		// One scroll short: the bar reads 39/40 and the skip button cannot be pressed.
		AddItem("Skip Scroll", 39);
		SaveRecord(80, 1000, 200);
		int gold = hero.coinBalance;
		SurvivalMenuGUI menu = OpenMenu();
		Assert.Equal("39/40", menu.skipBar.fillValueTxt.text);
		Assert.False(menu.skipBtn.interactable);

		// The open menu is refreshed by hand after the 40th scroll is added.
		AddItem("Skip Scroll", 1);
		menu.refreshGUI();
		Assert.True(menu.skipBtn.interactable);
		Click(menu.skipBtn);
		Assert.Equal(1, PlayerPrefs.GetInt("SkipModeActive"));
		Assert.Equal(0, Count(Saved(), "Skip Scroll"));
		// About an hour, with up to 10 s allowed for the time the test itself takes.
		Assert.InRange(GameTimeManager.GetGameTimeInfoForActivePlayer().timeRemainingForSurvivalSkipMode(), 3590, 3600);
		Assert.False(menu.skipBtn.gameObject.activeSelf);

		Click(menu.stageSaphiresBtns[1].transform);
		Click(menu.startBtn);   // in skip mode Start first asks: skip or play
		Assert.True(menu.skipOrPlayGUI.activeSelf);
		// Nothing is taken until skip or play is chosen.
		Assert.Equal(5, Saved().stonesBalance);
		Click(menu.skipOrPlayGUI.transform.Find("SkipBtn"));
		Assert.True(menu.skipLevelClearGUI.activeSelf);
		// The best run times the stake: 200 XP x 2 = 400 and 1000 gold x 2 = 2000, with 2 stones
		// taken from 5.
		Assert.Equal("400", menu.rewardPieces[0].transform.Find("ValueTxt").GetComponent<Text>().text);
		CharacterInformation saved = Saved();
		Assert.Equal(3, saved.stonesBalance);
		Assert.Equal(gold + 2000, saved.coinBalance);
		Assert.Equal(2, saved.playerLevel);   // 400 XP: level 1 needs 150, level 2 needs 318
		Assert.Equal("HomeTown", Application.loadedLevelName);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void SkipModeTakesFortyOfFiftyScrolls_AndAnAllStonesStakeFallsBackToOneOnceSpent()
	{
		SetStones(5);
		AddItem("Skip Scroll", 50);
		SurvivalMenuGUI menu = OpenMenu();
		Click(menu.skipBtn);
		// 50 - 40 = 10 scrolls are left.
		Assert.Equal(10, Count(Saved(), "Skip Scroll"));

		Click(menu.stageSaphiresBtns[3].transform);   // the whole balance
		Click(menu.startBtn);
		Click(menu.skipOrPlayGUI.transform.Find("SkipBtn"));
		// All 5 stones are spent, and the stored stake drops to 1 because nothing is left to
		// stake.
		Assert.Equal(0, Saved().stonesBalance);
		Assert.Equal(1, PlayerPrefs.GetInt("NumberOfSahpiresToUseInSurvivalLevel"));
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void TheHealthBuffTheTimerTheQueueAndKillsThenTheLevelClearsAtZero()
	{
		// Only the health buff is set, stored directly as the menu would store it.
		PlayerPrefs.SetInt("GameStageBuffsBitmask", (int)GameStageBuff.kGameStageBuffHealthBoost);
		SurvivalScene.Load("SurvivalLevel1");
		SurvivalScene level = SurvivalScene.Current;
		GameStageSurvivalLevel scene = level.scene;
		InGameGUIScript gui = level.stage.gui;
		StandInPlayer.Run(1f);
		MainPlayerCharacter player = level.stage.player;
		int hp = (int)player.characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
		// The 20 % bonus is truncated: a base of 105 HP gives 105 + 21 = 126.
		Assert.Equal(hp + (int)(hp * 0.2f), player.maxHealth);
		Assert.Equal(player.maxHealth, player.health);
		Assert.True(gui.playerInfoGUI.playerBuffsHolder.Find("HPBuffIcon").gameObject.activeSelf);
		Assert.Equal("Level 1 - Courtyard", gui.survivalNameTxt.text);
		Assert.Equal(90f, scene.timeRemaining);   // the intro holds the timer for 2.2 s

		List<GameStageBattleAreaEnemyInfo> queue = scene.monsterQueueList;
		// 510 monsters are queued, with a boss every 51 entries starting at index 46.
		Assert.Equal(510, queue.Count);
		List<int> bosses = new List<int>();
		for (int i = 0; i < queue.Count; i++) if (queue[i].monsterObj.GetComponent<Monster>() is MonsterBoss) bosses.Add(i);
		Assert.Equal(new[] { 46, 97, 148, 199, 250, 301, 352, 403, 454, 505 }, bosses);

		Assert.True(RunUntil(() => scene.enemyTeam.Count == 1, 2f));   // it stands where it spawns for a second
		Vector3 at = scene.enemyTeam[0].transform.position;
		// The first monster stands within 0.1 m of one of the ring's eight points, which are the
		// group's direct children.
		Assert.Contains(level.stage.spawnGroups[1].GetComponentsInChildren<Transform>(), p => p.parent == level.stage.spawnGroups[1].transform && (p.position - at).sqrMagnitude < 0.01f);
		Assert.True(RunUntil(() => scene.enemyTeam.Count == 8, 3f));
		// Eight spawned monsters take eight entries: 510 - 8 = 502.
		Assert.Equal(502, queue.Count);
		Assert.InRange(scene.timeRemaining, 87.5f, 89.9f);   // counting down since the intro ended

		StandInPlayer.Run(1f);   // spawned monsters can be hurt after 0.5 s
		int xp = player.characterInfoSave.playerXP;
		// Half a second after the kill, the counter, gold, XP and the player's XP all reflect it.
		level.stage.Kill(scene.enemyTeam[0]);
		StandInPlayer.Run(0.5f);
		Assert.Equal(1, scene.totalEnemiesKilled);
		Assert.Equal("1", gui.survivalKillCountTracker.killsTxt.text);
		Assert.InRange(scene.gameStageSurvivalLevelInfo.goldCollectedFromStage, 40, 100);   // 20-50 x (1 + level 5 / 5)
		Assert.InRange(scene.gameStageSurvivalLevelInfo.xpCollectedFromStage, 5, 10);       // a quarter of 5-10 x 3.5 + 5
		Assert.Equal(xp + scene.gameStageSurvivalLevelInfo.xpCollectedFromStage, player.characterInfoSave.playerXP);

		// The level clears with the timer at 0 and the kill recorded in the level info.
		SurvivalLevelFinishedGUI finish = RunOut(level);
		Assert.Equal(GamePlayState.kGamePlayStateCompleted, scene.gamePlayState);
		Assert.Equal(0f, scene.timeRemaining);
		Assert.False(gui.survivalCountdownTimer.gameObject.activeSelf);
		Assert.Equal("Level Cleared", finish.headerTxt.text);
		Assert.Equal(1, scene.gameStageSurvivalLevelInfo.levelKills);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void NightmareAndHellSpawnTheirOwnEnemiesAtTheirAverageLevel()
	{
		SurvivalScene level = Play("SurvivalLevel2");   // trolls first, tortoises from the 6th, dark knights from the 21st
		Assert.IsType<SurvivalLevel2>(level.scene);
		Assert.Equal("Level 2 - Nightmare", level.scene.gameStageSurvivalLevelInfo.levelName);
		// Every monster on the field at the start has the level's average level and is one of its
		// first kinds.
		Assert.All(level.scene.enemyTeam, m => Assert.True(m.monsterLevel == 15 && (m is MonsterTroll || m is MonsterMagicTortoise), m.name));

		level = Play("SurvivalLevel3");   // trolls and lava leapers first, dark knights from the 11th
		Assert.IsType<GameStageHell>(level.scene);
		Assert.Equal("Level 3 - Hell", level.scene.gameStageSurvivalLevelInfo.levelName);
		Assert.All(level.scene.enemyTeam, m => Assert.True(m.monsterLevel == 25 && (m is MonsterTroll || m is MonsterLavaLeaper), m.name));
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void ClearingPaysTheMultipliedGoldAndBonusTimesTheStonesAddsScrollsKeepsTheRecordAndReplays()
	{
		SetStones(5);
		// A stake of two stones, stored as the menu would store it.
		PlayerPrefs.SetInt("NumberOfSahpiresToUseInSurvivalLevel", 2);
		// The record of 50 kills is weaker than this run's 100, so the run replaces it.
		SaveRecord(50, 0, 0);
		int gold = hero.coinBalance;
		SurvivalScene level = Play();
		// Kills and gold are set directly instead of fought for.
		level.scene.totalEnemiesKilled = 100;
		level.scene.gameStageSurvivalLevelInfo.goldCollectedFromStage = 1000;
		SurvivalLevelFinishedGUI finish = RunOut(level);

		// Multipliers: combo 0, kills 0.5 + 100/120 + 2 x 0.1, damage 2.5 -> (1000 x 4.03 + 10000) x 2 stones.
		Assert.Equal("100", finish.killsTxt.text);
		Assert.Equal("0%", finish.dmgSufferedTxt.text);
		// Worked out: 0.5 + 0.8333 + 0.1 + 0.1 + 2.5 = 4.0333, and 1000 x 4.0333 truncates to
		// 4033; adding 10000 gives 14033, and two stones give 28066.
		int paid = ((int)(1000 * (0f + (0.5f + 100f / 120f + 0.1f + 0.1f) + 2.5f)) + 10000) * 2;
		Assert.Equal(paid.ToString("n0"), finish.rewardPieces[1].transform.Find("ValueTxt").GetComponent<Text>().text);
		CharacterInformation saved = Saved();
		Assert.Equal(gold + paid, saved.coinBalance);
		// Two skip scrolls are paid and shown in reward piece 2, while piece 3 stays hidden.
		Assert.Equal(2, Count(saved, "Skip Scroll"));
		Assert.Equal("2", finish.rewardPieces[2].transform.Find("ValueTxt").GetComponent<Text>().text);
		Assert.False(finish.rewardPieces[3].activeSelf);
		Assert.Equal(100, SurvivalLevelInfoManager.Instance.getSurvivalLevelInfo(saved, 1).levelKills);

		Click(level.replayBtn);   // back to HomeTown, whose survival menu starts the level again
		Assert.True(Loaded("HomeTown"));
		// The menu restarts the stored level and takes the two stones: 5 - 2 = 3.
		Assert.True(Loaded("SurvivalLevel1"));
		Assert.Equal(3, Saved().stonesBalance);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void ALostRunPaysNoBonusNorScrollsKeepsTheBetterRecordAndSelectReturnsToTheMenu()
	{
		// The record of 150 kills beats this run's 40, so the record stays.
		SaveRecord(150, 0, 0);
		int gold = hero.coinBalance;
		SurvivalScene level = Play();
		level.scene.totalEnemiesKilled = 40;
		level.scene.gameStageSurvivalLevelInfo.goldCollectedFromStage = 1000;
		MainPlayerCharacter player = level.stage.player;
		player.dodgeChance = 0f;   // the new hero's base dodge chance is 100.2 %
		// A single hit of ten times max health plus defence ends the run at once.
		player.sufferDamageFromGamePlayer(level.scene.enemyTeam[0], 10 * player.maxHealth + player.defence);
		Assert.Equal(GamePlayState.kGamePlayStateCompleted, level.scene.gamePlayState);
		Assert.True(RunUntil(() => level.finish.menuIsOpen, 2f));
		Assert.Equal("Level Failed", level.finish.headerTxt.text);
		Assert.True(level.finish.levelFailedHeader.activeSelf);

		CharacterInformation saved = Saved();
		Assert.Equal("100%", level.finish.dmgSufferedTxt.text);
		// Worked out: 0.5 + 40 / 108 + 0.1 = 0.9704, so 1000 gold pays 970.
		Assert.Equal(gold + (int)(1000 * (0.5f + 40f / 108f + 0.1f)), saved.coinBalance);   // one stone, no bonus
		Assert.Equal(0, Count(saved, "Skip Scroll"));
		Assert.Equal(150, SurvivalLevelInfoManager.Instance.getSurvivalLevelInfo(saved, 1).levelKills);

		// Select returns to HomeTown with the survival menu open, and HomeTown stays loaded
		// instead of starting a level.
		Click(level.selectBtn);
		Assert.True(Loaded("HomeTown"));
		Assert.True(RunUntil(() => SurvivalScene.Menu.menuIsOpen, 1f));
		StandInPlayer.Run(1f);
		Assert.Equal("HomeTown", Application.loadedLevelName);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}
}
