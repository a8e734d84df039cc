/*
 * Drives the quest system from offer to reward through the game's own events. The constructor
 * captures the log, saves a Blade Master profile and fills the quest prefabs with QuestScene.Fill.
 * LoadTown installs a hook that places the Elder giver and loads HomeTown through
 * QuestScene.Builder, so the elder field is set only once a town has loaded, and TalkToElder must
 * follow LoadTown. Tests then send troll deaths, MessageSystem messages and pickups. They check
 * quest states and counters, notices, per class metadata, saves, the journal UI, the camera and
 * which bosses stages spawn.
 */
using System.Collections.Generic;
using PixelCrushers;
using PixelCrushers.QuestMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Quest system, quest givers, quest journal, quests inside stages.</summary>
public class QuestTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	/// <summary>
	/// The rich text tag that notices wrap a quest title in; the expected strings close it with
	/// &lt;/color&gt;.
	/// </summary>
	const string Gold = "<color=#FFD731FF>";

	LogCapture log;
	/// <summary>
	/// Set by the Town hook on each home town load; TalkToElder reads its action button.
	/// </summary>
	QuestTrigger elder;

	public QuestTests()
	{
		log = Scenes.CaptureLog();
		Scenes.SaveProfile(Blade);
		QuestScene.Fill();
	}

	public override void Dispose()
	{
		log.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// The extra "Golden Fleece" reward names an item the game does not have, and the claim test
	/// expects the log line that reports it.
	/// </summary>
	static Quest Trolls()
	{
		Quest quest = QuestScene.MakeQuest("Quest-1", "Troll Trouble", 3, "KilledMonster", "Troll");
		QuestSystemManager.GetQuestDataFromQuest(quest).rewards.Add(new QuestRewardDataStruct { rewardItemName = new StringField("Golden Fleece"), amount = 1 });
		return quest;
	}
	static Quest Lumber() { return QuestScene.MakeQuest("Quest-2", "Lumber", 2, "Collected", "Wood"); }

	// Loads "HomeTown" by name with the Elder offering the quests; the quest save is loaded 1 s after.
	HomeTownScene LoadTown(bool auto, params System.Func<Quest>[] quests)
	{
		// Quests are passed as factories, so every load gives the Elder newly built Quest objects.
		QuestScene.Town = t => elder = QuestScene.Giver("Elder", new Vector3(0f, 0f, 6f), auto, System.Array.ConvertAll(quests, q => q()));
		StandInPlayer.SceneBuilder = QuestScene.Builder;
		SceneManager.LoadScene("HomeTown");
		StandInPlayer.Frame(1f / 30f);
		// Two seconds cover the quest save load, which comes 1 s after the town loads.
		StandInPlayer.Run(2f);
		return HomeTownScene.Current;
	}

	string Notice { get { return QuestScene.Control.notificationUI.msgTxt.text; } }

	static PlayerQuestsMetadata Metadata(GamePlayerClassType cls)
	{
		return QuestSystemManager.Instance.getQuestMetadataSaveFile().getPlayerQuestsMetadata(cls);
	}

	// A troll of a stage dies: the game's death event reaches the quest system.
	static void KillTroll()
	{
		// The name "Troll" matches the counter parameter of the Trolls quest, so each death adds
		// one to it.
		MonsterTroll troll = Scenes.Add<MonsterTroll>(Scenes.Root("Troll"));
		troll.playerName = "Troll";
		GamePlayerEventManager.Instance.gamePlayerDied(troll);
	}

	// The player walks up to the Elder and presses the action button above it.
	void TalkToElder(HomeTownScene town)
	{
		// Two units from the Elder at z 6: inside the action radius of 2.5, and the 0.3 s run lets
		// the button show before it is asserted.
		town.player.transform.position = new Vector3(0f, 0f, 4f);
		StandInPlayer.Run(0.3f);
		GameObject button = elder.GetComponent<PerformActionButton>()._performActionBtn;
		Assert.True(button.activeSelf);
		button.GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>
	/// Accepts both quests, completes Troll Trouble with three kills, then claims it from the
	/// journal and checks the saved profile and metadata.
	/// </summary>
	[Fact]
	public void AcceptedQuestIsRecorded_KillsCompleteIt_AndClaimingPaysAndHidesIt()
	{
		HomeTownScene town = LoadTown(false, Trolls, Lumber);
		CharacterInformation hero = ActiveCharacter.getActiveCharacterInformation();
		// Taken before accepting, so the claim can be checked as a difference.
		int coins = hero.coinBalance, xp = hero.playerXP;
		TalkToElder(town);

		Quest trolls = QuestMachine.GetQuestInstance("Quest-1");
		Assert.Equal(2, QuestScene.Journal.questList.Count);
		Assert.Equal(QuestState.Active, trolls.GetState());
		// Both quests were accepted; the notice holds the later one, Lumber.
		Assert.Equal("New Quest Added: " + Gold + "Lumber</color>", Notice);
		Assert.NotNull(Metadata(Blade).getQuestMetadata("Quest-1"));
		// Quest metadata is kept per class, so the Mage has no entry for the quest.
		Assert.Null(Metadata(GamePlayerClassType.kPlayerClassMage).getQuestMetadata("Quest-1"));
		Assert.True(SaveSystem.HasSavedGameInSlot(1), log.Text);

		KillTroll();
		KillTroll();
		// Two of three kills: the counter is 2 and the quest is not yet completed; the third kill
		// brings success.
		Assert.Equal(2, trolls.GetCounter("Troll").currentValue);
		Assert.False(Metadata(Blade).getQuestCompleted("Quest-1"));
		KillTroll();
		Assert.Equal(QuestState.Successful, trolls.GetState());
		Assert.Equal("Quest Completed: " + Gold + "Troll Trouble</color>", Notice);
		Assert.True(Metadata(Blade).getQuestCompleted("Quest-1"));
		Assert.NotNull(GameObject.Find("AudioObject QuestComplete"));

		town.menu.showQMQuestJournal();
		QuestJournalGUI gui = QuestScene.Control.questJournalGUI;
		// The claim applies to the quest selected in the list, so its row is pressed first.
		QuestListItem item = System.Array.Find(gui.questListScroller.scrollerContent.GetComponentsInChildren<QuestListItem>(), i => i.targetQuest == trolls);
		item.GetComponent<Button>().onClick.Invoke();
		gui.claimRewardsBtn.onClick.Invoke();
		CharacterInformation saved = GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade);
		Assert.Equal(coins + 500, saved.coinBalance);   // the "Gold" x500 reward
		Assert.Equal(3, saved.inventoryGameItemMaterialsDict["Pet Food_ID"].identicalNumberOfItems);
		Assert.Equal(xp, saved.playerXP);               // xpReward and goldReward are only shown
		Assert.Contains("Couldn't add game item Golden Fleece because it doesn't exist!", log.Text);
		Assert.True(Metadata(Blade).checkQuestHasClaimedRewards("Quest-1"));
		// A claimed quest is no longer listed.
		Assert.DoesNotContain(gui.questListScroller.scrollerContent.GetComponentsInChildren<QuestListItem>(), i => i.targetQuest == trolls);
		StandInPlayer.Run(0.3f);
		Assert.Equal("Rewards Claimed", Notice);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void ProgressIsSavedOnLeavingForCharacterSelect_AndLoadedBackWhenHomeTownLoadsAgain()
	{
		HomeTownScene town = LoadTown(false, Trolls, Lumber);
		TalkToElder(town);
		KillTroll();
		KillTroll();
		QuestJournal journal = QuestScene.Journal;

		// Leaving the town after two kills must save the progress before the journal is destroyed.
		SceneManager.LoadScene("CharacterSelect");
		StandInPlayer.Run(0.5f);
		Assert.True(journal == null);   // saved, then destroyed with the outgoing character
		Assert.False(QuestScene.Control.questsAreLoadedFromSave);
		QuestScene.Control.saveQuestProgressForActivePlayer();   // refused until the next load: the slot keeps the progress
		Assert.Contains("CANNOT SAVE AS QUESTS ARENT LOADED FROM SAVE YET", log.Text);

		SceneManager.LoadScene("HomeTown");
		StandInPlayer.Frame(1f / 30f);
		// Right after the load the journal is empty; the save arrives about 1 s later, so after
		// 1.5 s both quests and the count of 2 are back.
		Assert.Empty(QuestScene.Journal.questList);
		StandInPlayer.Run(1.5f);
		Quest trolls = QuestMachine.GetQuestInstance("Quest-1");
		Assert.Equal(2, QuestScene.Journal.questList.Count);
		Assert.Equal(QuestState.Active, trolls.GetState());
		Assert.Equal(2, trolls.GetCounter("Troll").currentValue);
		// With the restored count of 2, one more kill completes the quest.
		KillTroll();
		Assert.Equal("Quest Completed: " + Gold + "Troll Trouble</color>", Notice);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	/// <summary>
	/// Checks that a fast pass through the Elder's radius opens nothing, that a slow approach
	/// accepts the quest and applies the Elder's camera preset, and that leaving restores the
	/// normal preset.
	/// </summary>
	[Fact]
	public void WalkingSlowlyIntoTheGiversRadiusOpensTheDialogueAndCamera_RunningByDoesNot_LeavingClosesThem()
	{
		HomeTownScene town = LoadTown(true, Trolls);
		PlayerCameraScript camera = town.shared.playerCamera;
		CameraPresetObject normal = camera.activeCameraPreset;
		Transform player = town.player.transform;
		// Moves the player along z toward to by step per 1/30 s frame, clamping so it lands
		// exactly on to. A step of 0.3 is 9 units a second, and 0.02 is 0.6.
		System.Action<float, float> walk = (to, step) =>
		{
			for (float z = player.position.z; System.Math.Abs(to - z) > 0.001f; StandInPlayer.Frame(1f / 30f))
			{
				z = to > z ? Mathf.Min(to, z + step) : Mathf.Max(to, z - step);
				player.position = new Vector3(0f, player.position.y, z);
			}
		};

		// From z 0 to 12, crossing the Elder's radius around z 6 at running speed.
		walk(12f, 0.3f);   // runs through the Elder's radius
		Assert.Empty(QuestScene.Journal.questList);
		Assert.Same(normal, camera.activeCameraPreset);

		// Back from 12 to 7, entering the 2 unit radius at z 8 at walking speed.
		walk(7f, 0.02f);   // comes back slowly
		Assert.Equal(QuestState.Active, QuestMachine.GetQuestInstance("Quest-1").GetState());
		Assert.Same(elder.cameraPreset, camera.activeCameraPreset);
		Assert.Same(elder.gameObject, elder.cameraPreset.cameraPreset_Data.overrideTargetObj);
		// While the Elder's preset is on, other presets may not override it.
		Assert.False(camera.allowPresetOverride);

		walk(12f, 0.3f);   // leaves
		StandInPlayer.Run(0.3f);
		Assert.Same(normal, camera.activeCameraPreset);
		Assert.True(camera.allowPresetOverride);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	QuestListItem[] ListedItems(QuestJournalGUI gui) { return gui.questListScroller.scrollerContent.GetComponentsInChildren<QuestListItem>(); }

	/// <summary>
	/// Opens the journal with both quests listed, abandons Lumber, completes and claims Troll
	/// Trouble, and checks the buttons and the list at each step.
	/// </summary>
	[Fact]
	public void JournalShowsActiveQuests_AbandonNotifiesAndRefreshes_ASuccessfulQuestOffersItsClaim()
	{
		HomeTownScene town = LoadTown(false, Trolls, Lumber);
		TalkToElder(town);
		town.menu.showQMQuestJournal();
		QuestJournalGUI gui = QuestScene.Control.questJournalGUI;
		Assert.True(gui.isVisible);
		// Opening the journal hides the town's guiHolder.
		Assert.False(town.guiHolder.activeSelf);
		Assert.Equal(2, ListedItems(gui).Length);

		QuestListItem lumber = System.Array.Find(ListedItems(gui), i => i.targetQuest.id.value == "Quest-2");
		lumber.GetComponent<Button>().onClick.Invoke();
		List<string> shown = new List<string>();
		foreach (Text t in gui.questInfoGUI.contentHolderTrans.GetComponentsInChildren<Text>()) shown.Add(t.text);
		Assert.Contains("Lumber", shown);
		// The info panel shows the counter as value, then max, then name: no wood collected out of
		// 2.
		Assert.Contains("0 / 2 Wood", shown);
		Assert.True(gui.abandonQuestBtn.gameObject.activeSelf);
		Assert.False(gui.claimRewardsBtn.gameObject.activeSelf);

		// Abandoning refreshes the list, leaving only Troll Trouble in both the list and the
		// journal.
		gui.abandonQuestBtn.onClick.Invoke();
		Assert.Equal("Quest Abandoned: " + Gold + "Lumber</color>", Notice);
		QuestListItem[] left = ListedItems(gui);
		Assert.Single(left);
		Assert.Equal("Quest-1", left[0].targetQuest.id.value);
		Assert.Single(QuestScene.Journal.questList);

		// Three kills make Troll Trouble successful; selecting it again swaps the abandon button
		// for the claim button.
		KillTroll();
		KillTroll();
		KillTroll();
		left[0].GetComponent<Button>().onClick.Invoke();
		Assert.True(gui.claimRewardsBtn.gameObject.activeSelf);
		Assert.False(gui.abandonQuestBtn.gameObject.activeSelf);

		gui.claimRewardsBtn.onClick.Invoke(); // the last listed quest: an empty list, no quest shown
		Assert.Empty(ListedItems(gui));
		Assert.False(gui.questInfoGUI.isVisible);
		Assert.False(gui.claimRewardsBtn.gameObject.activeSelf);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	/// <summary>
	/// Four boss counters of max 1 each, all fed by "KilledBoss" messages.
	/// </summary>
	static Quest BabyBosses() { return QuestScene.MakeQuest("Quest-96716", "Baby Bosses", 1, "KilledBoss", "Littlehoof", "Zunkan", "Naknak", "Minturok"); }

	/// <summary>
	/// One frame lets the load run, and the 1 s run lets the stage spawn its monsters.
	/// </summary>
	static StageScene LoadStage(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
		StandInPlayer.Frame(1f / 30f);
		StandInPlayer.Run(1f);
		return StageScene.Current;
	}

	static List<T> Monsters<T>(StageScene stage) where T : Monster
	{
		// The true argument includes inactive monsters, so monsters spawned inactive are counted
		// too.
		return new List<T>(stage.shared.monsterHolder.GetComponentsInChildren<T>(true));
	}

	/// <summary>
	/// Checks that while Littlehoof is wanted, GameStage01 spawns him as a level 10 boss with level
	/// 6 trolls. After his kill message a reload shows no Minotaur boss and level 1 trolls.
	/// </summary>
	[Fact]
	public void WhileLittlehoofIsWantedStageOneSpawnsHimAsBossAndStrongerMonsters_OnceHuntedTheStageIsAsUsual()
	{
		HomeTownScene town = LoadTown(false, BabyBosses);
		TalkToElder(town);

		StageScene stage = LoadStage("GameStage01");
		MonsterMinotaurBoss boss = Monsters<MonsterMinotaurBoss>(stage).Find(m => m.preset == MonsterMinotaurBoss.Preset.Littlehoof);
		Assert.NotNull(boss);
		Assert.Equal(10, boss.monsterLevel);
		Assert.All(Monsters<MonsterTroll>(stage), m => Assert.Equal(6, m.monsterLevel));

		// This raises only the Littlehoof counter, so with three bosses left the quest stays
		// active.
		MessageSystem.SendMessage(this, "KilledBoss", "Littlehoof");
		stage = LoadStage("GameStage01");
		Assert.Empty(Monsters<MonsterMinotaurBoss>(stage));
		Assert.All(Monsters<MonsterTroll>(stage), m => Assert.Equal(1, m.monsterLevel));
		Assert.Equal(QuestState.Active, QuestMachine.GetQuestInstance("Quest-96716").GetState());
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void WhileBonebreakerIsWantedStageEightsWolfBossIsReplacedByTheManticoreBoss()
	{
		// One counter, Bonebreaker, with max 1.
		HomeTownScene town = LoadTown(false, () => QuestScene.MakeQuest("Quest-68126", "Bonebreaker", 1, "KilledBoss", "Bonebreaker"));
		TalkToElder(town);

		StageScene stage = LoadStage("GameStage08");
		MonsterManticoreBoss boss = Monsters<MonsterManticoreBoss>(stage).Find(m => m.preset == MonsterManticoreBoss.Preset.Bonebreaker);
		Assert.NotNull(boss);
		Assert.Equal(10, boss.monsterLevel);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void InStageTwoAMinotaurDropsStolenJewels_PickingThemUpAndTheKillAdvanceTheQuests()
	{
		GameObject jewels = QuestScene.Drop<StolenJewelsDropCollectable>("StolenJewelsDrop");
		// Set before any scene loads, so stage 2's Minotaur has the jewels prefab to drop.
		Scenes.Configure(s => s.vfx.stolenJewelsDropCollectable = jewels);
		HomeTownScene town = LoadTown(false,
			() => QuestScene.MakeQuest("Quest-117044", "Stolen Heirloom", 3, "Collected", "Jewel"),
			() => QuestScene.MakeQuest("Quest-3", "Monster Hunt", 5, "KilledMonster", "Any"));
		TalkToElder(town);

		StageScene stage = LoadStage("GameStage02");
		stage.Enter(1);
		Assert.True(RunUntil(() => stage.Spawned().Count == 4, 5f));
		// The expected wave is 2 trolls, a Minotaur and a tortoise; each kill adds one to the Any
		// counter, 4 of 5, so Monster Hunt stays open.
		foreach (Monster m in stage.Spawned()) stage.Kill(m);   // 2 trolls, a minotaur, a tortoise
		Assert.Equal(4, QuestMachine.GetQuestInstance("Quest-3").GetCounter("Any").currentValue);
		StolenJewelsDropCollectable drop = Object.FindObjectOfType<StolenJewelsDropCollectable>();
		// Placing the player on the drop's text box location is expected to collect it within 2 s,
		// adding one jewel out of 3.
		stage.player.transform.position = drop.textBoxWorldLoc;
		Assert.True(RunUntil(() => drop == null, 2f));
		Assert.Equal(1, QuestMachine.GetQuestInstance("Quest-117044").GetCounter("Jewel").currentValue);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}
}
