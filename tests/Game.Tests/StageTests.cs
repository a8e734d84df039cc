/*
 * Tests story stage play by driving a Blade Master through GameStage01 and, in the last test, a
 * town portal. Play captures the log, stores the difficulty preference and saves a new profile
 * before the stage loads, then advances simulated time. Each test then moves forward with
 * StandInPlayer.Frame, StandInPlayer.Run and RunUntil, calling game methods directly where an
 * animation event or touch input would normally do it. KillWave is the shared way to clear an
 * area. The log field holds the capture between Play and Dispose, and NoExceptions reads it at the
 * end of each test.
 */
using System.Collections.Generic;
using PixelCrushers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Story stage play in the stage scenes StageScene builds.</summary>
public class StageTests : GameTest
{
	/// <summary>
	/// Records the parameter of each message it receives, in arrival order, so a test can check
	/// both which messages came and how many.
	/// </summary>
	class Listener : IMessageHandler
	{
		public List<string> parameters = new List<string>();
		public void OnMessage(MessageArgs args) { parameters.Add(args.parameter); }
	}

	/// <summary>
	/// Holds the capture opened by Play or by the portal test; it stays null if neither ran, which
	/// is why Dispose checks it.
	/// </summary>
	LogCapture log;

	/// <summary>
	/// Closes the log capture when one was opened, then hands the rest of teardown to GameTest.
	/// </summary>
	public override void Dispose()
	{
		if (log != null) log.Dispose();
		base.Dispose();
	}

	// A Blade Master in GameStage01 after the landing; `place` puts objects into the scene before its first frame.
	StageScene Play(GameDifficultyMode mode = GameDifficultyMode.kGameDifficultyModeNormal, System.Action<StageScene> place = null, bool canBeHit = false)
	{
		// Capture starts before anything is loaded, so an exception thrown while the stage loads
		// still fails NoExceptions.
		log = Scenes.CaptureLog();
		// The preference key joins the name with the class's integer value, and the mode is stored
		// as its integer too; both are written before the stage loads.
		PlayerPrefs.SetInt("GameDifficultyModeForPlayer" + (int)GamePlayerClassType.kPlayerClassBladeMaster, (int)mode);
		CharacterInformation hero = Scenes.SaveProfile(GamePlayerClassType.kPlayerClassBladeMaster);
		// Zeroing dodge chance, defence and HP regen, then saving, means the stored profile takes
		// full trap damage and keeps it, which the trap tests measure.
		if (canBeHit)
		{
			// The new profile's test values dodge everything, shrug off 1000 and regain 200 HP a second.
			foreach (PlayerAttributeType a in new[] { PlayerAttributeType.kPlayerAttributeTypeDodgeChance, PlayerAttributeType.kPlayerAttributeTypeDefence, PlayerAttributeType.kPlayerAttributeTypeHPRegen })
				hero.setPlayerBaseAttribute(a, 0f, 0f, 0f);
			hero.saveCharacterInformation();
		}
		// Place runs after the load but before any simulated time passes.
		StageScene stage = StageScene.Load("GameStage01");
		if (place != null) place(stage);
		// Every test starts 1.5 simulated seconds into the stage.
		StandInPlayer.Run(1.5f);
		return stage;
	}

	/// <summary>
	/// On failure, the whole captured log text becomes the assertion message.
	/// </summary>
	void NoExceptions() { Assert.True(log.Exceptions.Count == 0, log.Text); }

	/// <summary>
	/// Returns the first GameSceneTxt whose selected Text is set, active on its own object and
	/// shows exactly this text, or null when none does. Because it checks activeSelf, a text under
	/// an inactive parent still matches.
	/// </summary>
	static GameSceneTxt Text(System.Func<GameSceneTxt, Text> field, string text)
	{
		foreach (GameSceneTxt t in Object.FindObjectsOfType<GameSceneTxt>())
		{
			Text shown = field(t);
			if (shown != null && shown.gameObject.activeSelf && shown.text == text) return t;
		}
		return null;
	}

	// Waits for `count` monsters of the active area to be up, then kills them (bosses last).
	static void KillWave(StageScene stage, int count)
	{
		// Waits up to 5 s for exactly this count, so extra spawns fail the wait as well. The
		// message reports how many did spawn.
		Assert.True(RunUntil(() => stage.Spawned().Count == count, 5f), "spawned " + stage.Spawned().Count + " of " + count);
		List<Monster> wave = stage.Spawned();
		// Comparing bools orders false before true, so regular monsters are killed before any
		// boss.
		wave.Sort((a, b) => a.monsterIsBoss.CompareTo(b.monsterIsBoss));
		foreach (Monster m in wave) stage.Kill(m);
		// One frame at 30 fps lets the scene react to the deaths before the caller asserts.
		StandInPlayer.Frame(1f / 30f);
	}

	[Fact]
	public void AreasLockAndSpawnWavesAndTheLastBossClearsTheStageThenVictoryFollows()
	{
		StageScene stage = Play();
		GameStageScene scene = stage.scene;
		Listener cleared = new Listener();
		// The empty-parameter filter is used for the "Cleared Stage" listener; the finally block
		// removes it so the shared MessageSystem does not keep it for later tests.
		MessageSystem.AddListener(cleared, "Cleared Stage", "");
		try
		{
			Assert.Equal(GameStageInfoManager.gameStageOneID, scene.gameStageInfo.stageID);
			// Gate 1 is open before the area is entered and closes after one frame inside it.
			Assert.False(stage.gates[1].gameObject.activeSelf);
			stage.Enter(1);
			StandInPlayer.Frame(1f / 30f);
			Assert.True(stage.gates[1].gameObject.activeSelf);
			Assert.Same(scene.battleAreas[0], scene.activeBattleArea);
			KillWave(stage, 3);
			Assert.Null(scene.activeBattleArea);
			// Clearing the area releases it, and the gate must reopen within 3 s.
			Assert.True(RunUntil(() => !stage.gates[1].gameObject.activeSelf, 3f));

			stage.Enter(2);
			KillWave(stage, 4);
			// Area 2 has two waves (4 then 3), and its gate stays closed between them.
			Assert.Equal(2, scene.battleAreas[1].currentEnemyWave);   // the next wave comes, gates stay shut
			Assert.True(stage.gates[2].gameObject.activeSelf);
			KillWave(stage, 3);

			stage.Enter(3);
			KillWave(stage, 4);
			// After area 3's first wave the stage has not been cleared yet.
			Assert.Empty(cleared.parameters);
			KillWave(stage, 5);   // the second wave brings the Manticore boss
			Assert.Equal(GamePlayState.kGamePlayStateCompleted, scene.gamePlayState);
			// Two messages are expected, in this order.
			Assert.Equal(new[] { GameStageInfoManager.gameStageOneID, "" }, cleared.parameters);
			// 3 + 4 + 3 + 4 + 5 = 19, the sum of every wave killed above.
			Assert.Equal(19, scene.totalEnemiesKilled);

			// After 4 s the victory menu is still closed, and it must open within the next 2.5 s,
			// so between 4 s and 6.5 s after completion.
			StandInPlayer.Run(4f);
			Assert.False(stage.gui.gameOverVictoryGUI.menuIsOpen);
			Assert.True(RunUntil(() => stage.gui.gameOverVictoryGUI.menuIsOpen, 2.5f));
			Assert.True(stage.player.characterInfoSave.hasPlayerCompletedGameStage(GameStageInfoManager.gameStageOneID, GameDifficultyMode.kGameDifficultyModeNormal));
			NoExceptions();
		}
		finally { MessageSystem.RemoveListener(cleared); }
	}

	[Fact]
	public void HardScalesMonsterHealthAndDamageAndTheStageRewards()
	{
		StageScene stage = Play(GameDifficultyMode.kGameDifficultyModeHard);
		GameStageInfo info = stage.scene.gameStageInfo;
		Assert.Equal(GameDifficultyMode.kGameDifficultyModeHard, info.stageDifficultyMode);
		Assert.Equal(100, info.xpRewardFromStage);     // 50 x2
		Assert.Equal(2400, info.goldRewardFromStage);  // 1200 x2
		stage.Enter(1);
		Assert.True(RunUntil(() => stage.Spawned().Count == 3, 5f));
		Monster troll = stage.Spawned().Find(m => m is MonsterTroll);
		// Hard multiplies health by 15 (a 400-500 base) and attack damage by 8 (a base of 25 or
		// 30), and the troll spawns at full health.
		Assert.InRange(troll.maxHealth, 400 * 15, 500 * 15);
		Assert.Contains(troll.attackDamage, new[] { 25 * 8, 30 * 8 });
		Assert.Equal(troll.maxHealth, troll.health);
		troll.activateAttackVisualEffects(2);   // the slash attack's animation event: two slash trails
		// 0.6 s lets the slash effects play before the kill, so any exception they throw shows up
		// in NoExceptions.
		StandInPlayer.Run(0.6f);
		stage.Kill(troll);
		StandInPlayer.Run(0.3f);
		// Integer arithmetic gives 20*6/5*2 = 48 up to 50*6/5*2 = 120 gold; XP runs from 16 to 33.
		Assert.InRange(info.coinsCollectedFromStage, 20 * 6 / 5 * 2, 50 * 6 / 5 * 2);   // kill gold and XP x2 too
		Assert.InRange(info.xpCollectedFromStage, 8 * 2, 16 * 2 + 1);
		NoExceptions();
	}

	[Fact]
	public void TheBossRagesBelowAQuarterOfItsHealthAndTheLastBossRollsTheRewardTable()
	{
		StageScene stage = Play();
		GameStageScene scene = stage.scene;
		stage.Enter(3);
		KillWave(stage, 4);
		Assert.True(RunUntil(() => stage.Spawned().Count == 5, 5f));
		MonsterBoss boss = (MonsterBoss)stage.Spawned().Find(m => m.monsterIsBoss);
		Assert.Equal("Manticore", boss.playerName);
		Assert.Single(stage.gui.bossMonsterHPBars);

		// maxHealth / 4 truncates, and rage needs health strictly below it; for example, with 1000
		// max health, 250 does not trigger rage but 249 does.
		boss.health = boss.maxHealth / 4;   // at a quarter: no rage yet
		StandInPlayer.Frame(1f / 30f);
		Assert.False(boss.isInRageMode);
		boss.health--;
		// Speed is read before the frame that starts rage, so the assertion measures the doubling.
		float speed = boss.movementSpeed;
		StandInPlayer.Frame(1f / 30f);
		Assert.True(boss.isInRageMode);
		Assert.Equal(speed * 2f, boss.movementSpeed);
		Assert.Equal(1.25f, boss.animController.GetFloat("AnimSpeed"));
		Assert.True(stage.gui.bossMonsterHPBars[0].transform.Find("RedGlow").gameObject.activeSelf);
		Assert.NotNull(Text(t => t.bossRageModeTxt, "RAGE MODE"));

		stage.Kill(boss);   // its wave is still up: the stage goes on
		// The dead boss's HP bar goes away, but the four other monsters of its wave keep the stage
		// active.
		Assert.Empty(stage.gui.bossMonsterHPBars);
		Assert.Equal(GamePlayState.kGamePlayStateActive, scene.gamePlayState);
		// First clear on Normal: the table's chances are doubled, so every Normal entry at 50 % or more drops: the
		// three Novice items and the one-time "Gold" x2000 (if no earlier code in this run took it off the shared table).
		int certain = 0;
		foreach (PossibleGameRewardItem r in scene.gameStageInfo.possibleRewardItems)
		{
			// Only Normal entries at 50 % or more are checked; each must appear in
			// rewardItemsArray with the same name and count.
			if (r.itemForGameDifficultyMode != GameDifficultyMode.kGameDifficultyModeNormal || r.percentChanceToGetItem < 50) continue;
			Assert.Contains(scene.rewardItemsArray, i => i.itemName == r.rewardItemName && i.identicalNumberOfItems == r.itemCount);
			certain++;
		}
		// At least three, because the one-time gold entry may already be gone.
		Assert.True(certain >= 3);
		// Killing the rest of the boss's wave completes the stage.
		KillWave(stage, 4);
		Assert.Equal(GamePlayState.kGamePlayStateCompleted, scene.gamePlayState);
		NoExceptions();
	}

	[Fact]
	public void TheAttackButtonStartsTheComboWhoseHitHurtsKnocksBackAndKillsAMonster()
	{
		StageScene stage = Play(GameDifficultyMode.kGameDifficultyModeHard);
		MainPlayerCharacter player = stage.player;
		stage.Enter(1);
		Monster troll = null;   // hit as soon as it can be hurt, before its AI starts an attack (which knockback would not stop)
		Assert.True(RunUntil(() => (troll = stage.Spawned().Find(m => m is MonsterTroll)) != null, 5f));
		// The hero stands 1.3 units short of the troll on the z axis and turns to face it, so the
		// swing reaches it.
		player.transform.position = troll.transform.position + new Vector3(0f, 0f, -1.3f);
		player.rotateToFaceLocation(troll.transform.position);

		// A PointerEventData with no EventSystem is enough to press the attack button.
		stage.gui.atkBtn.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
		StandInPlayer.Frame(1f / 30f);
		Assert.Equal(PlayerState.kPlayerStateAttacking, player.currentPlayerState);
		Assert.Equal(1, player.animController.GetInteger("AttackComboAnim"));
		int before = troll.health;
		player.checkIfHitEnemyWithComboAttackNumber(1);   // the swing's animation event
		// Damage is attackDamage within ±10 %, with one more allowed below for truncation; for
		// example, attackDamage 100 accepts losses from 89 to 110.
		Assert.InRange(before - troll.health, (int)(player.attackDamage * 0.9f) - 1, (int)(player.attackDamage * 1.1f));
		Assert.Equal(MonsterState.kMonsterStateKnockBackFromAttack, troll.monsterState);
		Assert.True(troll.animController.GetBool("TriggerDefaultKnockback"));
		// Up to four more hits, stopping once the troll is dead; its health must then be exactly
		// 0, not negative.
		for (int i = 0; i < 4 && !troll.gamePlayerIsDead; i++) player.checkIfHitEnemyWithComboAttackNumber(1);
		Assert.Equal(0, troll.health);
		Assert.True(troll.gamePlayerIsDead);
		// A dead monster leaves enemyTeam.
		Assert.DoesNotContain(troll, stage.scene.enemyTeam);
		// Releasing the button ends the held attack.
		stage.gui.atkBtn.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
		NoExceptions();
	}

	[Fact]
	public void SkillsSpendManaAndCoolDownAndALevelUpUnlocksTheNextSkill()
	{
		StageScene stage = Play();
		MainPlayerCharacter player = stage.player;
		InGameGUIScript gui = stage.gui;
		GamePlaySkillIcon dash = gui.skillActivationButtons[0], spin = gui.skillActivationButtons[1];

		player.mana = 50;   // Blade Dash costs 70
		gui.skillIconButtonWasPressed(dash);
		StandInPlayer.Frame(1f / 30f);
		// Without enough mana the press does nothing: the hero stays idle, no cooldown starts and
		// mana is unchanged.
		Assert.Equal(PlayerState.kPlayerStateIdle, player.currentPlayerState);
		Assert.False(dash.skillIconCoolingDown);
		Assert.Equal(50, player.mana);

		player.mana = player.maxMana;
		gui.skillIconButtonWasPressed(spin);   // locked until level 2
		gui.skillIconButtonWasPressed(dash);
		StandInPlayer.Frame(1f / 30f);
		Assert.Equal(PlayerState.kPlayerStateUsingSkill, player.currentPlayerState);
		Assert.True(player.playerActiveSkills[0].skillIsActive);
		// Pressing the locked Whirl Spin icon before Blade Dash activated only the dash.
		Assert.False(player.playerActiveSkills[1].skillIsActive);
		Assert.True(player.animController.GetBool("TriggerSkill1"));
		// Mana drops by exactly the dash's 70.
		Assert.Equal(player.maxMana - 70, player.mana);
		Assert.True(dash.skillIconCoolingDown);
		player.playerSkillAnimationFinishedForSkillNumber(1);   // the skill animation's end
		Assert.Equal(PlayerState.kPlayerStateIdle, player.currentPlayerState);
		gui.skillIconButtonWasPressed(dash);   // still cooling down
		StandInPlayer.Frame(1f / 30f);
		// A press during cooldown does not reactivate the skill.
		Assert.False(player.playerActiveSkills[0].skillIsActive);
		// The cooldown must end within 10 simulated seconds.
		Assert.True(RunUntil(() => !dash.skillIconCoolingDown, 10f));

		Assert.True(spin.skillLockImageObj.activeSelf);
		// 160 XP minus the 150 that level 1 needs leaves 10 at level 2.
		stage.scene.addXPToPlayer(160);   // level 1 needs 150
		Assert.Equal(2, player.characterInfoSave.playerLevel);
		Assert.Equal(10, player.characterInfoSave.playerXP);
		// Half a second lets the level-up HUD appear and the next skill unlock.
		StandInPlayer.Run(0.5f);
		Assert.True(gui.levelUpHUD.gameObject.activeSelf);
		Assert.Equal("Reached Lv. 2", gui.levelUpHUD.levelReachedTxt.text);
		Assert.False(player.playerActiveSkills[1].skillInfo.skillIsLocked);
		Assert.False(spin.skillLockImageObj.activeSelf);
		gui.skillIconButtonWasPressed(spin);
		StandInPlayer.Frame(1f / 30f);
		Assert.True(player.playerActiveSkills[1].skillIsActive);
		Assert.True(spin.skillIconCoolingDown);
		NoExceptions();
	}

	[Fact]
	public void AKillDropsGoldAndXpByTheStageFormulasAndTheGoldIsPickedUpWithinReach()
	{
		StageScene stage = Play();
		GameStageInfo info = stage.scene.gameStageInfo;
		CharacterInformation hero = stage.player.characterInfoSave;
		stage.Enter(1);
		Monster first = null;
		// The match-all predicate takes whichever monster spawns first.
		Assert.True(RunUntil(() => (first = stage.Spawned().Find(m => true)) != null, 5f));
		stage.Kill(first);
		StandInPlayer.Run(0.3f);
		CoinDropCollectable coin = Object.FindObjectOfType<CoinDropCollectable>();
		int gold = info.coinsCollectedFromStage;
		Assert.InRange(gold, 20 * 6 / 5, 50 * 6 / 5);   // rand(20-50) x (1 + level/5), no gold bonus, Normal
		// The shown label must carry the same amount the stage counted.
		Assert.Equal(gold + " Gold", coin.activeTextBox.GetComponent<GameSceneGUITextBox>().goldCoinsTxt.text);
		Assert.InRange(info.xpCollectedFromStage, 8, 16);   // rand(5-10) x (1 + level/2) + level
		Assert.Equal(info.xpCollectedFromStage, hero.playerXP);

		StandInPlayer.Run(1f);   // out of reach: still lying there
		// Unity's overloaded equality makes a destroyed object compare equal to null, so the check
		// compares with null rather than using Assert.NotNull.
		Assert.True(coin != null);
		// Standing on the coin's text box location and letting two frames pass picks it up; the
		// coin then reads as destroyed.
		stage.player.transform.position = coin.textBoxWorldLoc;
		StandInPlayer.Frame(1f / 30f);
		StandInPlayer.Frame(1f / 30f);
		Assert.True(coin == null);
		Assert.NotNull(Text(t => t.collectedCoinsIcon.GetComponentInChildren<Text>(), "+" + gold + " Gold"));
		Assert.Equal(gold, info.coinsCollectedFromStage);   // counted when dropped, not when picked up

		Monster second = null;
		// The second kill's coin is left where it dropped.
		Assert.True(RunUntil(() => (second = stage.Spawned().Find(m => m != first)) != null, 5f));
		stage.Kill(second);
		StandInPlayer.Run(0.3f);
		Assert.True(info.coinsCollectedFromStage > gold);
		CoinDropCollectable left = Object.FindObjectOfType<CoinDropCollectable>();
		// The variable is captured once; Unity's null check turns true when the coin destroys
		// itself.
		Assert.True(RunUntil(() => left == null, 6f));   // gone after 5 s, its gold still counted
		NoExceptions();
	}

	[Fact]
	public void WithAFullBagEquipmentIsNotDroppedButOtherItemsAreAndLootIsPickedUp()
	{
		StageScene stage = Play();
		GameStageScene scene = stage.scene;
		CharacterInformation hero = stage.player.characterInfoSave;
		// Fills the bag with Novice Rags until the count reaches capacity, and each add must
		// succeed.
		while (hero.inventoryGameItemsDict.Count < hero.inventoryCapacity)
			Assert.True(hero.addGameItemToInventoryWithSuccessResult(GameItemManager.Instance.generateNewItemFromItemName("Novice Rags")));
		stage.Enter(1);
		Monster mon = null;
		Assert.True(RunUntil(() => (mon = stage.Spawned().Find(m => true)) != null, 5f));
		// Cleared so that only the drops below are counted.
		scene.rewardItemsArray.Clear();

		scene.dropRewardItemInGameWithItemName(GameItemManager.Instance.generateNewItemFromItemName("Novice Helmet"), mon);
		// Equipment is refused outright: nothing is recorded, a message is logged and no
		// collectable appears.
		Assert.Empty(scene.rewardItemsArray);
		Assert.Contains("Inventory is full! Cannot drop item Novice Helmet", log.Text);
		Assert.Null(Object.FindObjectOfType<GameItemDropCollectable>());

		GameItem food = GameItemManager.Instance.generateNewItemFromItemName("Pet Food");
		scene.dropRewardItemInGameWithItemName(food, mon);
		Assert.Equal(new[] { food }, scene.rewardItemsArray);
		GameItemDropCollectable drop = Object.FindObjectOfType<GameItemDropCollectable>();
		// One second passes before the hero steps onto the drop, and pickup must follow within a
		// second.
		StandInPlayer.Run(1f);
		stage.player.transform.position = drop.transform.position;
		Assert.True(RunUntil(() => drop == null, 1f));
		Assert.Contains("Pet Food", stage.gui.transform.Find("ItemLootedNotification(Clone)").GetComponentInChildren<Text>().text);
		NoExceptions();
	}

	[Fact]
	public void AChestOpensWhenAttackedAndShowsItsGoldWhenTheHeroReachesIt()
	{
		GameStageTreasureChest chest = null;
		StageScene stage = Play(GameDifficultyMode.kGameDifficultyModeNormal, s =>
		{
			// The chest sits 1.5 units ahead on z, gets a collider, and removeWhenFinished makes
			// it destroy itself at the end.
			chest = s.Add<GameStageTreasureChest>("TreasureChest", new Vector3(0f, 0f, 1.5f));
			chest.gameObject.AddComponent<SphereCollider>();
			chest.removeWhenFinished = true;
		});
		MainPlayerCharacter player = stage.player;
		// Adding the chest registers it as attackable, so the swing can target it.
		Assert.Contains(chest, stage.scene.stageAttackableObjects);

		stage.gui.atkBtn.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
		StandInPlayer.Frame(1f / 30f);
		stage.gui.atkBtn.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
		player.checkIfHitEnemyWithComboAttackNumber(1);   // the swing turned to the chest; its animation event
		Assert.True(chest.objectHasBeenCollected);
		StandInPlayer.Run(0.2f);
		Assert.NotNull(GameObject.Find("AudioObject Chest_Gold_Open"));   // its sound
		Assert.Equal(0, chest.goldValue);   // shown only when the hero comes within 1.2

		// z = 1 is 0.5 from the chest, inside the 1.2 reach.
		player.transform.position = new Vector3(0f, 0f, 1f);
		StandInPlayer.Frame(1f / 30f);
		Assert.InRange(chest.goldValue, 600, 1200);   // 50-100 % of the stage's 1200 gold reward
		Assert.NotNull(Text(t => t.collectedCoinsIcon.GetComponentInChildren<Text>(), "+" + chest.goldValue + " Gold"));
		// The chest's gold is shown only; the stage's collected coins stay 0.
		Assert.Equal(0, stage.scene.gameStageInfo.coinsCollectedFromStage);   // shown, never added
		// The chest destroys itself within 2.5 s and leaves the attackable list.
		Assert.True(RunUntil(() => chest == null, 2.5f));
		Assert.DoesNotContain(chest, stage.scene.stageAttackableObjects);
		NoExceptions();
	}

	/// <summary>
	/// Builds a spike trap that strikes within 1.5 units once a second with the default knockback.
	/// </summary>
	static BattleTrap Trap(StageScene s, Vector3 at)
	{
		BattleTrap trap = s.Add<BattleTrap>("SpikeTrap", at);
		trap.strikeRange = 1.5f;
		trap.strikeInterval = 1f;
		trap.knockbackType = GamePlayerKnockBackType.kKnockBackTypeDefault;
		return trap;
	}

	[Fact]
	public void ATrapStrikesAHeroInRangeOncePerIntervalWithTheStageDamageAndKnocksBack()
	{
		BattleTrap trap = null;
		StageScene stage = Play(GameDifficultyMode.kGameDifficultyModeNormal, s => trap = Trap(s, new Vector3(5f, 0f, 0f)), true);
		MainPlayerCharacter player = stage.player;
		Assert.Equal(10, trap.damage);   // base 10 at stage level 1, x1 on Normal
		Assert.Equal(player.maxHealth, player.health);

		// x = 4 is one unit from the trap at x = 5, inside its 1.5 range.
		player.transform.position = new Vector3(4f, 0f, 0f);
		StandInPlayer.Frame(1f / 30f);
		int hit = player.maxHealth - player.health;
		// The hit is 10 ± 1.
		Assert.InRange(hit, 9, 11);
		Assert.Equal(PlayerState.kPlayerStateKnockBackFromAttack, player.currentPlayerState);
		Assert.True(player.animController.GetBool("TriggerDefaultKnockback"));
		// No second strike by 0.8 s; the next one lands within 0.5 s after that, the same size as
		// the first.
		StandInPlayer.Run(0.8f);
		Assert.Equal(player.maxHealth - hit, player.health);
		Assert.True(RunUntil(() => player.health < player.maxHealth - hit, 0.5f));
		Assert.InRange(player.maxHealth - hit - player.health, 9, 11);
		NoExceptions();
	}

	[Fact]
	public void HardTrapsHitEightTimesHarderADodgeTakesNothingAndMonsterTrapsWakeWhenTheHeroComesNear()
	{
		BattleTrap trap = null;
		MonsterBattleTrap plant = null;
		StageScene stage = Play(GameDifficultyMode.kGameDifficultyModeHard, s =>
		{
			trap = Trap(s, new Vector3(5f, 0f, 0f));
			trap.removeOnHit = true;
			// A new "MonsterTrap" object gets its Animator first; the trap component is then added
			// to that object, found by name under the map.
			Scenes.Add<Animator>(s.Add<Transform>("MonsterTrap", new Vector3(-10f, 0f, 0f)).gameObject);
			plant = Scenes.Add<MonsterBattleTrap>(s.map.transform.Find("MonsterTrap").gameObject);
			plant.sleepUntilProximityAwaken = true;
		});
		MainPlayerCharacter player = stage.player;
		// 10 × 8 = 80.
		Assert.Equal(80, trap.damage);   // 10 x8 on Hard

		player.transform.position = new Vector3(4f, 0f, 0f);   // the new profile dodges (test values)
		StandInPlayer.Frame(1f / 30f);
		Assert.Equal(player.maxHealth, player.health);
		// A dodge takes no health, causes no knockback and shows "Dodge".
		Assert.NotEqual(PlayerState.kPlayerStateKnockBackFromAttack, player.currentPlayerState);
		Assert.NotNull(Text(t => t.damageTxt, "Dodge"));
		StandInPlayer.Frame(1f / 30f);
		Assert.True(trap == null);   // removeOnHit

		// The monster trap joins both enemyTeam and the stage's trap list, and its health is
		// scaled ×15 for Hard from a 100-200 base.
		Assert.Contains(plant, stage.scene.enemyTeam);
		Assert.Contains(plant, stage.scene.monsterBattleTraps);
		Assert.InRange(plant.maxHealth, 100 * 15, 200 * 15);
		Assert.False(plant.trapIsAwake);
		// Standing 0.5 away from the plant wakes it.
		player.transform.position = new Vector3(-9.5f, 0f, 0f);
		Assert.True(RunUntil(() => plant.trapIsAwake, 1f));   // after its 2 s start delay
		// Moving back to the origin puts it back to sleep within one frame.
		player.transform.position = Vector3.zero;
		StandInPlayer.Frame(1f / 30f);
		Assert.False(plant.trapIsAwake);
		NoExceptions();
	}

	[Fact]
	public void AQuestPortalInTownAsksToTeleportAndLoadsTheQuestStage()
	{
		// This test does not use Play, so it captures the log itself.
		log = Scenes.CaptureLog();
		Scenes.SaveProfile(GamePlayerClassType.kPlayerClassBladeMaster);
		HomeTownScene town = HomeTownScene.Build();
		// Scene loads from here on go through StageScene.Builder, so the portal's stage load
		// builds a stage scene.
		StandInPlayer.SceneBuilder = StageScene.Builder;
		GameStagePortal portal = Scenes.Child<GameStagePortal>(Scenes.Root("TravelPortal"), "Portal");
		// A trigger collider, the label prefab and Wake prepare the portal before its first frame.
		portal.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		portal.portalDestinationTxtPrefab = StageScene.TextBoxPrefab("PortalLabel");
		Scenes.Wake(portal.transform.parent.gameObject);
		StandInPlayer.Frame(1f / 30f);

		portal.activatePortalWithStageID(GameStageInfoManager.gameStageSevenID);
		Text title = town.guiHolder.GetComponentInChildren<GameSceneGUITextBox>().standardTxt;
		Assert.Equal("Enter Stage: Obsidian Plains", title.text);
		// SendMessage calls the trigger handler directly with the hero's controller, which stands
		// in for the hero walking in.
		portal.gameObject.SendMessage("OnTriggerEnter", town.player.physicsCharacterController);
		Assert.True(town.popup.gameObject.activeSelf);
		Assert.Equal("Do you want to teleport to this area: Obsidian Plains?", town.popup.bodyTxt.text);
		town.popup.closeBox();   // "No": stays in town
		StandInPlayer.Run(0.5f);
		Assert.False(town.popup.gameObject.activeSelf);
		// After "No", the town scene is still there.
		Assert.True(town.scene != null);

		portal.gameObject.SendMessage("OnTriggerEnter", town.player.physicsCharacterController);
		// Confirming loads GameStage07, which must become the active scene within 2 s.
		town.popup.confirmWasPressed();
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "GameStage07", 2f));
		Assert.NotNull(Object.FindObjectOfType<GameStage7>());
		NoExceptions();
	}
}
