/*
 * Plays GameStage01 with a saved Blade Master and checks the victory, defeat, pause, replay and
 * quit paths. Play opens a log capture that Dispose closes, loads the stage and runs 1.5 s. Clear
 * forces a clear with a chosen time, coins and rewards, then waits for the victory screen. Results
 * are read back from disk through Saved, and InTown waits for HomeTown to load. Each test ends by
 * asserting the log holds no exceptions.
 */
using ExtensionMethods;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Victory screen and rewards, defeat screen, pause, replay and quit in GameStage01.</summary>
public class GameOverTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	const GameDifficultyMode Normal = GameDifficultyMode.kGameDifficultyModeNormal;
	const CharacterInformationProperty CP = CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy;
	static readonly string Stage1 = GameStageInfoManager.gameStageOneID;

	LogCapture log;

	public override void Dispose()
	{
		// log is set only by Play, so it can still be null here.
		if (log != null) log.Dispose();
		base.Dispose();
	}

	StageScene Play()
	{
		log = Scenes.CaptureLog();
		Scenes.SaveProfile(Blade);
		SurvivalScene.Load("GameStage01");
		StandInPlayer.Run(1.5f);
		return StageScene.Current;
	}

	/// <summary>
	/// Reloads the profile from its file, so checks see what was saved rather than the live object.
	/// </summary>
	static CharacterInformation Saved() { return GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade); }

	static GameItem Item(string name, int count)
	{
		GameItem item = GameItemManager.Instance.generateNewItemFromItemName(name);
		// count is the stack size; for example, Item("Gold", 2000) is one reward worth 2000 gold.
		item.identicalNumberOfItems = count;
		return item;
	}

	// The stage is cleared after `seconds` with `coins` dropped; the victory screen opens 5 s later.
	static GameOverVictoryGUI Clear(StageScene stage, int seconds, int coins, params GameItem[] rewards)
	{
		stage.scene.gameDurationInSeconds = seconds;
		stage.scene.gameStageInfo.coinsCollectedFromStage = coins;
		stage.scene.rewardItemsArray.AddRange(rewards);
		// The time, coins and rewards are set before the clear is triggered, so the rating and
		// payout use them.
		stage.scene.playerHasCompletedGameStage();
		// Waits up to 7 s to cover the 5 s delay before the victory screen.
		Assert.True(RunUntil(() => stage.gui.gameOverVictoryGUI.menuIsOpen, 7f));
		return stage.gui.gameOverVictoryGUI;
	}

	/// <summary>
	/// Returns true only once the level is HomeTown and both HomeTownScene.Current and its scene
	/// are set; it gives up after 3 s.
	/// </summary>
	static bool InTown() { return RunUntil(() => Application.loadedLevelName == "HomeTown" && HomeTownScene.Current != null && HomeTownScene.Current.scene != null, 3f); }

	[Fact]
	public void VictoryRatesTheTimeGrantsGoldAndItemsRecordsTheClearAndATapReturnsToTown()
	{
		StageScene stage = Play();
		CharacterInformation hero = stage.player.characterInfoSave;
		hero.subtractFromCharacterInformationPropertyWithResult(CP, 10);
		hero.saveCharacterInformation();
		int xp = hero.playerXP, gold = hero.coinBalance, crystals = hero.crystalBalance, cp = hero.battleEnergyBalance, bag = hero.inventoryGameItemsDict.Count;
		List<PossibleGameRewardItem> offered = GameStageInfoManager.Instance.getGameStageInfoForStageID(Stage1).possibleRewardItems;
		// Counts the one-time rewards in the stage's own definition, to show later that a clear
		// does not remove them from it.
		int oneTime = offered.FindAll(p => p.isOneTimeOnlyItem).Count;
		GameOverVictoryGUI win = Clear(stage, 50, 300, Item("Gold", 2000), Item("Crystals", 15), Item("Combat Points", 3), Item("Novice Helmet", 1));

		// 50 s is under the 58 s shown for an S rating, so the rating is S.
		Assert.Same(win.ratingLetterSprites[(int)GameVictoryRating.kGameVictoryRating_S], win.ratingLetterImg.sprite);
		Assert.Equal("Clear Time: " + 50.GetTimeStringFormattedFromSeconds(), win.timerText.text);
		Assert.Equal(58.GetTimeStringFormattedFromSeconds(), win.timeReqForS.text);
		Assert.Equal(50.GetDecimalStyleStringFromInt(), win.xpTxt.text);        // the stage's XP reward
		Assert.Equal(1500.GetDecimalStyleStringFromInt(), win.coinsTxt.text);   // 300 coins + 1200 x (1 + 0 %)
		// Four rewards give four rows.
		Assert.Equal(4, win.scrollerContentTab.transform.childCount);

		CharacterInformation after = Saved();
		// Gold gains the 1500 payout plus the 2000 from the Gold item. Only the helmet adds a bag
		// entry; gold, crystals and CP go to balances.
		Assert.Equal(gold + 1500 + 2000, after.coinBalance);
		Assert.Equal(crystals + 15, after.crystalBalance);
		Assert.Equal(cp + 3, after.battleEnergyBalance);
		Assert.Equal(bag + 1, after.inventoryGameItemsDict.Count);
		Assert.Equal(xp + 50, after.playerXP);
		Assert.True(after.hasPlayerCompletedGameStage(Stage1, Normal));
		Assert.Equal(GameVictoryRating.kGameVictoryRating_S, after.getGameStageClearRatingScore(Stage1, Normal));
		Assert.Equal(50, after.getCompletedGameStageWithID(Stage1, Normal).stageCompletionTime);
		// The one-time "Gold" x2000 is not offered again to this hero, but stays in the stage's definition.
		Assert.DoesNotContain(after.getCompletedGameStageWithID(Stage1, Normal).possibleRewardItems, p => p.isOneTimeOnlyItem && p.itemForGameDifficultyMode == Normal);
		Assert.Equal(oneTime, offered.FindAll(p => p.isOneTimeOnlyItem).Count);

		win.screenWasTapped();   // taps in the first 1.5 s are ignored
		StandInPlayer.Run(0.5f);
		Assert.Equal("GameStage01", Application.loadedLevelName);
		// 0.5 + 1.2 = 1.7 s, which is past the 1.5 s, so this tap is accepted and returns to town.
		StandInPlayer.Run(1.2f);
		win.screenWasTapped();
		Assert.True(InTown());
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void AWorseTimeKeepsTheBetterRecordAndAFullBagShowsButKeepsNoEquipment()
	{
		StageScene stage = Play();
		Clear(stage, 50, 0);
		stage.gui.returnToMainMenu();
		Assert.True(InTown());

		CharacterInformation hero = ActiveCharacter.getActiveCharacterInformation();
		int capacity = hero.inventoryCapacity;
		while (hero.inventoryGameItemsDict.Count < capacity) hero.addGameItemToInventoryWithSuccessResult(Item("Novice Helmet", 1));
		hero.saveCharacterInformation();
		int gold = hero.coinBalance;
		SurvivalScene.Load("GameStage01");
		StandInPlayer.Run(1.5f);
		stage = StageScene.Current;
		GameOverVictoryGUI win = Clear(stage, 100, 0, Item("Novice Rags", 1));   // rated B

		Assert.Same(win.ratingLetterSprites[(int)GameVictoryRating.kGameVictoryRating_B], win.ratingLetterImg.sprite);
		// The reward row still shows, but the saved bag stays at capacity and holds no Novice
		// Rags.
		Assert.Equal(1, win.scrollerContentTab.transform.childCount);
		hero = Saved();
		Assert.Equal(capacity, hero.inventoryGameItemsDict.Count);
		Assert.Null(hero.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayInventoryBagItems, "Novice Rags"));
		// With 0 coins dropped the payout is 1200, which matches 1500 − 300 in the first test.
		Assert.Equal(gold + 1200, hero.coinBalance);
		// The slower 100 s clear does not replace the stored 50 s time or its S rating.
		Assert.Equal(50, hero.getCompletedGameStageWithID(Stage1, Normal).stageCompletionTime);
		Assert.Equal(GameVictoryRating.kGameVictoryRating_S, hero.getGameStageClearRatingScore(Stage1, Normal));
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void DeathShowsTheLoseScreenWithTheCPCostAndButtonFiveReturnsToTheSurvivalMenu()
	{
		StageScene stage = Play();
		stage.Enter(1);
		// Waits up to 5 s for three spawns, so Spawned()[0] exists to act as the attacker.
		Assert.True(RunUntil(() => stage.Spawned().Count == 3, 5f));
		MainPlayerCharacter player = stage.player;
		Assert.Equal(0f, player.reviveChance);
		player.dodgeChance = 0f;   // the new hero's base dodge chance is 100.2 %
		// The damage is ten times max health plus the defence value, with dodge at 0 and revive
		// chance at 0.
		player.sufferDamageFromGamePlayer(stage.Spawned()[0], 10 * player.maxHealth + player.defence);
		Assert.True(player.gamePlayerIsDead);
		Assert.Equal(GamePlayState.kGamePlayStateCompleted, stage.scene.gamePlayState);

		GameOverLoseGUI lose = stage.gui.gameOverLoseGUI;
		// After 1.5 s the lose screen is not yet open; it opens within the next second.
		StandInPlayer.Run(1.5f);
		Assert.False(lose.menuIsOpen);
		Assert.True(RunUntil(() => lose.menuIsOpen, 1f));
		// The lose screen shows the stage's CP cost.
		Assert.Equal(stage.scene.gameStageInfo.stageEnergyCost.ToString(), lose.transform.Find("CPValue").GetComponent<Text>().text);
		Assert.False(stage.gui.joystick.enableJoystick);

		lose.improvePlayerButtonWasPressed(5);   // within 1.5 s: ignored
		Assert.False(PlayerPrefs.HasKey("OpenGameMenuOnHomeMenuLoad"));
		StandInPlayer.Run(1.6f);
		// After 1.6 s the press is accepted. It stores the survival menu under
		// "OpenGameMenuOnHomeMenuLoad", and the town opens that menu once it loads.
		lose.improvePlayerButtonWasPressed(5);
		Assert.Equal((int)GameMenuGUI.kGameSurvivalMenuGUI, PlayerPrefs.GetInt("OpenGameMenuOnHomeMenuLoad"));
		Assert.True(InTown());
		Assert.True(RunUntil(() => SurvivalScene.Menu.menuIsOpen, 1f));
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void PauseStopsTimeReplaySpendsCPOrSaysNotEnoughAndQuitAsksFirst()
	{
		StageScene stage = Play();
		InGameGUIScript gui = stage.gui;
		// Pausing sets timeScale to 0, and it stays 0 through 0.5 s of play; resuming restores 1
		// and the active state.
		gui.pauseGame();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GamePlayState.kGamePlayStatePaused, stage.scene.gamePlayState);
		StandInPlayer.Run(0.5f);
		Assert.Equal(0f, Time.timeScale);
		gui.resumeGame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GamePlayState.kGamePlayStateActive, stage.scene.gamePlayState);

		CharacterInformation hero = stage.player.characterInfoSave;
		int cost = stage.scene.gameStageInfo.stageEnergyCost;
		// Subtracting balance − (cost − 1) leaves exactly cost − 1, one short of a replay; for
		// example, balance 20 and cost 5 give a subtraction of 16, leaving 4.
		hero.subtractFromCharacterInformationPropertyWithResult(CP, hero.battleEnergyBalance - (cost - 1));
		gui.replayGameStage();
		Assert.True(gui.notificationBox.gameObject.activeSelf);
		Assert.Equal("Not enough CP", gui.notificationBox.msgTxt.text);
		StandInPlayer.Run(0.5f);
		// A refused replay keeps the same stage loaded.
		Assert.Same(stage, StageScene.Current);

		// Sets the balance to exactly 20, so a successful replay leaves 20 − cost in the saved
		// file.
		hero.addToCharacterInformationProperty(CP, 20 - hero.battleEnergyBalance);
		gui.replayGameStage();
		Assert.Equal(20 - cost, Saved().battleEnergyBalance);
		Assert.True(RunUntil(() => StageScene.Current != stage, 2f));
		Assert.Equal("GameStage01", Application.loadedLevelName);

		stage = StageScene.Current;
		StandInPlayer.Run(1.5f);
		// The confirm popup starts hidden, and quitWasPressed only shows it; the level stays
		// loaded.
		GameObject confirm = stage.guiRoot.transform.Find("ConfirmQuitPopup").gameObject;
		Assert.False(confirm.activeSelf);
		stage.gui.quitWasPressed();
		Assert.True(confirm.activeSelf);
		StandInPlayer.Run(0.5f);
		Assert.Equal("GameStage01", Application.loadedLevelName);
		stage.gui.returnToMainMenu();   // the popup's Yes
		Assert.True(InTown());
		// Quitting through the popup spends no CP, so the saved balance is still 20 − cost.
		Assert.Equal(20 - cost, Saved().battleEnergyBalance);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}
}
