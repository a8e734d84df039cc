// SurvivalScene.cs -- the survival level scenes "SurvivalLevel1".."SurvivalLevel3" (GameStageCourtyard, SurvivalLevel2,
// GameStageHell) built on StageScene's parts, and HomeTown's survival menu. API (add, never rename):
//   SurvivalScene.Builder(sceneName)   the host's builder: "SurvivalLevelN", "HomeTown" (with the survival menu) and
//                                      "GameStageNN" (StageScene.Builder)
//   SurvivalScene.Load(sceneName)      sets that builder, loads the scene and runs the frame that builds it
//   SurvivalScene.Build(sceneName)     the level, woken now; SurvivalScene.Current is the last one built
//   SurvivalScene.AddSurvivalMenu(town) -> SurvivalMenuGUI   a closed survival menu in the town: level entries 1-4,
//                                      stone buttons 1/2/5/all, the buffs (prices BuffPrices), skip bar and skip
//                                      buttons, start buttons; each Button wired as the inspector would.
//                                      SurvivalScene.Menu is the last one added.
//   fields: stage (StageScene.Arena() with BuildGUI/Open: shared, gui, guiRoot, map, spawnGroups[1], scene; stage.Kill),
//           scene (GameStageSurvivalLevel), finish (SurvivalLevelFinishedGUI), selectBtn/replayBtn (its buttons)
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static fields outlive scene loads, so tests can reach the level and menu that a load's
/// builder created.
/// </summary>
public class SurvivalScene
{
	public static SurvivalScene Current;
	public static SurvivalMenuGUI Menu;
	/// <summary>
	/// Element i is the price of stageBuffs[i], in the order of the buffs array in AddSurvivalMenu;
	/// tests compare crystal balances against these values.
	/// </summary>
	public static readonly int[] BuffPrices = { 20, 20, 30, 30, 50 };   // HP, MP, damage, critical, revive

	public StageScene stage;
	public GameStageSurvivalLevel scene;
	public SurvivalLevelFinishedGUI finish;
	public Button selectBtn, replayBtn;

	public static void Builder(string sceneName)
	{
		// Every name starting with SurvivalLevel goes to Build, which only handles 1 to 3; a
		// higher number or a missing one throws there.
		if (sceneName.StartsWith("SurvivalLevel")) Build(sceneName);
		else if (sceneName == "HomeTown")
		{
			HomeTownScene town = HomeTownScene.Build();
			AddSurvivalMenu(town);
		}
		else StageScene.Builder(sceneName);
	}

	public static void Load(string sceneName)
	{
		// The builder stays set for every later load until it is replaced; SurvivalTests.Dispose
		// sets it to null.
		StandInPlayer.SceneBuilder = Builder;
		SceneManager.LoadScene(sceneName);
		StandInPlayer.Frame(1f / 30f);
	}

	/// <summary>
	/// Adds a child with the given name that carries component T.
	/// </summary>
	static T C<T>(GameObject parent, string name) where T : Component { return Scenes.Child<T>(parent, name); }

	/// <summary>
	/// Every animated number gets a GameObjectScaleAnimator; active defaults to true, while the
	/// final-seconds and finished texts start hidden.
	/// </summary>
	static Text Popping(GameObject parent, string name, bool active = true)
	{
		Text t = C<Text>(parent, name);
		t.gameObject.SetActive(active);
		Scenes.Add<GameObjectScaleAnimator>(t.gameObject);
		return t;
	}

	public static SurvivalScene Build(string sceneName)
	{
		// E.g. "SurvivalLevel2" gives n = 2, which picks the SurvivalLevel2 script.
		int n = int.Parse(sceneName.Substring("SurvivalLevel".Length));
		Type script = new[] { typeof(GameStageCourtyard), typeof(SurvivalLevel2), typeof(GameStageHell) }[n - 1];   // level 4 has none
		SurvivalScene s = new SurvivalScene();
		StageScene st = s.stage = StageScene.Arena();
		// The arena: battle area 1's spawn points in a ring of 12 m around the player's spawn point.
		st.spawnGroups[1] = C<BattleAreaSpawnPointGroup>(st.map, "SpawnPoints1");
		// Marks the group as battle area 1's, where the survival tests expect monsters to appear.
		st.spawnGroups[1].spawnPointsForBattleAreaNumber = 1;
		// Eight points in 45 degree steps: p = 2 rotates (0, 0, 12) by 90 degrees to (12, 0, 0).
		for (int p = 0; p < 8; p++)
		{
			Scenes.Child(st.spawnGroups[1].gameObject, "SpawnPoint" + p).transform.position = Quaternion.Euler(0f, 45f * p, 0f) * new Vector3(0f, 0f, 12f);
		}

		// BuildSurvivalGUI dereferences gui.playerInfoGUI, so BuildGUI has to run first.
		st.BuildGUI();
		s.BuildSurvivalGUI(st.gui, st.guiRoot);
		// Current is set before Open, so it already refers to this level while the level script
		// starts.
		Current = s;
		// The cast requires each listed script type to derive from GameStageSurvivalLevel.
		s.scene = (GameStageSurvivalLevel)st.Open(script);
		return s;
	}

	// What InGameGUIScript's survival mode and the results screen dereference.
	void BuildSurvivalGUI(InGameGUIScript gui, GameObject root)
	{
		// Five icons, created hidden; the health buff test expects HPBuffIcon to be active once
		// the level has started.
		foreach (string icon in new[] { "HPBuffIcon", "MPBuffIcon", "AtkBuffIcon", "CritBuffIcon", "ReviveBuffIcon" })
		{
			Scenes.Child(gui.playerInfoGUI.playerBuffsHolder.gameObject, icon, false);
		}
		GameObject mode = gui.survivalModeGUIObj = Scenes.Child(root, "SurvivalModeGUI", false);
		gui.survivalLevelStartHUD = Scenes.Child(mode, "LevelStartHUD", false);
		gui.survivalNameTxt = C<Text>(gui.survivalLevelStartHUD, "LevelName");
		GamePlayCountdownTimer timer = gui.survivalCountdownTimer = C<GamePlayCountdownTimer>(mode, "CountdownTimer");
		timer.textHolder = Scenes.Child(timer.gameObject, "TextHolder");
		timer.timeTxt = Popping(timer.textHolder, "Time");
		timer.finalSecsTxt = Popping(timer.gameObject, "FinalSecs", false);
		timer.finishedTxt = Popping(timer.gameObject, "Finished", false);
		gui.survivalKillCountTracker = C<GamePlayKillCountHUD>(mode, "KillCount");
		gui.survivalKillCountTracker.killsTxt = Popping(gui.survivalKillCountTracker.gameObject, "Kills");
		GamePlayComboHitsHUD combo = gui.comboHitsCounterHUD = C<GamePlayComboHitsHUD>(root, "ComboHits");
		combo.comboHitHolder = Scenes.Child(combo.gameObject, "Holder");
		combo.comboHitsTxt = Popping(combo.comboHitHolder, "Hits");

		finish = gui.survivalFinishGUI = Scenes.Add<SurvivalLevelFinishedGUI>(Scenes.Child(root, "SurvivalLevelFinishedGUI", false));
		GameObject f = finish.gameObject;
		finish.levelClearHeader = Scenes.Child(f, "ClearHeader");
		finish.levelFailedHeader = Scenes.Child(f, "FailedHeader");
		// Every public Text field of SurvivalLevelFinishedGUI gets a child named after the field,
		// such as killsTxt, headerTxt and dmgSufferedTxt, so a new Text field needs no change
		// here.
		foreach (FieldInfo field in typeof(SurvivalLevelFinishedGUI).GetFields())
		{
			if (field.FieldType == typeof(Text)) field.SetValue(finish, C<Text>(f, field.Name));
		}
		// The order matters: tests read rewardPieces[1] as gold, [2] as the first item (skip
		// scrolls) and [3] as the second item.
		foreach (string piece in new[] { "XP", "Gold", "Item1", "Item2" })
		{
			GameObject go = Scenes.Child(f, piece);
			C<Image>(go, "Icon");
			C<Text>(go, "ValueTxt");
			finish.rewardPieces.Add(go);
		}
		selectBtn = C<Button>(f, "SelectLevelBtn");
		// The two buttons call the GUI's own handlers; the tests expect each of them to load
		// HomeTown.
		selectBtn.onClick.AddListener(gui.selectSurvivalLvlBtnWasPressed);
		replayBtn = C<Button>(f, "ReplayBtn");
		replayBtn.onClick.AddListener(gui.replaySurvivalLvlBtnWasPressed);
	}

	public static SurvivalMenuGUI AddSurvivalMenu(HomeTownScene town)
	{
		// Menu is reassigned on each call, so after a reload it refers to the newest menu.
		SurvivalMenuGUI s = Menu = town.AddMenu<SurvivalMenuGUI>("SurvivalMenu");
		GameObject g = s.gameObject;
		s.mainMenuGUI = town.menu;
		s.notificationBox = town.notification;
		s.scrollRectScript = C<CustomScrollRect>(g, "LevelScroller");
		s.survivalLevelItems = new SurvivalScrollerItem[4];
		for (int i = 0; i < 4; i++)
		{
			// The array is 0-based but levelNumber is 1-based: survivalLevelItems[1] is level 2.
			SurvivalScrollerItem item = s.survivalLevelItems[i] = C<SurvivalScrollerItem>(s.scrollRectScript.gameObject, "Level" + (i + 1));
			GameObject go = item.gameObject;
			item.levelNumber = i + 1;
			item.levelNameTxt = C<Text>(go, "Name");
			item.killCountHolder = Scenes.Child(go, "Kills");
			item.killCountTxt = C<Text>(item.killCountHolder, "Count");
			item.lockedImgObj = Scenes.Child(go, "Locked");
			item.unlockLvlTxt = C<Text>(item.lockedImgObj, "UnlockLvl");
			// Selected starts hidden; clicking an item shows it on that item and hides it on the
			// one selected before.
			item.itemSelectedObj = Scenes.Child(go, "Selected", false);
			item.levelPreviewImg = C<Image>(go, "Preview");
			Scenes.Add<Button>(go).onClick.AddListener(item.scrollerItemWasPressed);
		}
		s.rightContent = Scenes.Child(g, "RightContent");
		GameObject r = s.rightContent;
		s.levelNameTxt = C<Text>(r, "LevelName");
		s.survivalLevelPreviewImg = C<Image>(r, "LevelPreview");
		s.levelKillCountTxt = C<Text>(r, "LevelKills");
		s.levelRankTxt = C<Text>(r, "LevelRank");
		s.playerLvlTxt = C<Text>(r, "PlayerLvl");
		s.playerRecLvlTxt = C<Text>(r, "RecommendedLvl");
		s.currencyTxt = C<Text>(r, "Stones");

		s.stageSaphiresBtns = new GameObject[4];
		// The order 1, 2, 5, all is the order the tests rely on: index 1 stakes two stones and
		// index 3 stakes the whole balance.
		string[] stones = { "Stones1", "Stones2", "Stones5", "StonesAll" };
		for (int i = 0; i < 4; i++)
		{
			GameObject btn = s.stageSaphiresBtns[i] = Scenes.Child(r, stones[i]);
			Scenes.Child(btn, "Highlighted", false);
			// btn is declared inside the loop body, so each lambda captures its own button.
			Scenes.Add<Button>(btn).onClick.AddListener(() => s.stageSaphiresBtnWasPressed(btn));
		}
		GameStageBuff[] buffs = { GameStageBuff.kGameStageBuffHealthBoost, GameStageBuff.kGameStageBuffManaBoost, GameStageBuff.kGameStageBuffDamageBoost, GameStageBuff.kGameStageBuffCriticalBoost, GameStageBuff.kGameStageBuffReviveChance };
		s.stageBuffs = new GameStageBuffButton[buffs.Length];
		for (int i = 0; i < buffs.Length; i++)
		{
			// Children are named "Buff" plus the enum name, e.g. BuffkGameStageBuffHealthBoost; b
			// is per iteration, like btn above.
			GameStageBuffButton b = s.stageBuffs[i] = C<GameStageBuffButton>(r, "Buff" + buffs[i]);
			b.stageBuffType = buffs[i];
			b.buffPrice = BuffPrices[i];
			b.highlightedObj = Scenes.Child(b.gameObject, "Highlighted", false);
			b.glowObj = Scenes.Child(b.gameObject, "Glow", false);
			b.buffDescObj = Scenes.Child(b.gameObject, "Description", false);
			Scenes.Add<Button>(b.gameObject).onClick.AddListener(() => s.stageBuffButtonWasPressed(b));
		}

		s.skipBar = C<SurvivalLevelSkipProgressBar>(r, "SkipBar");
		s.skipBar.barImg = C<Image>(s.skipBar.gameObject, "Bar");
		s.skipBar.fillValueTxt = C<Text>(s.skipBar.gameObject, "Value");
		s.skipBtn = C<Button>(r, "SkipModeBtn");
		Scenes.Child(s.skipBtn.gameObject, "BtnGlow", false);
		// The skip mode button activates skip mode straight away, with no confirmation box.
		s.skipBtn.onClick.AddListener(s.activateSkipMode);
		s.skipAvailableVFX = Scenes.Child(r, "SkipAvailableVFX", false);
		s.skipActiveBar = Scenes.Child(r, "SkipActiveBar", false);
		s.skipOrPlayGUI = Scenes.Child(g, "SkipOrPlay", false);
		// The Play button of the skip-or-play box and StartBtn both call startButtonWasPressed.
		C<Button>(s.skipOrPlayGUI, "PlayBtn").onClick.AddListener(s.startButtonWasPressed);
		C<Button>(s.skipOrPlayGUI, "SkipBtn").onClick.AddListener(s.skipBtnWasPressed);
		s.skipLevelClearGUI = Scenes.Child(g, "SkipLevelClear", false);
		// Only XP and Gold pieces exist here, and the skip test reads XP as rewardPieces[0].
		foreach (string piece in new[] { "XP", "Gold" })
		{
			GameObject go = Scenes.Child(s.skipLevelClearGUI, piece);
			C<Text>(go, "ValueTxt");
			s.rewardPieces.Add(go);
		}
		s.startBtn = C<Button>(r, "StartBtn");
		s.startBtn.onClick.AddListener(s.startButtonWasPressed);
		// The disabled Start button gets no listener; the menu shows it in place of StartBtn when
		// the level is locked.
		s.startBtnDisabled = C<Button>(r, "StartBtnDisabled");

		LevelUpHUD lvl = s.playerLvlUpHUD = C<LevelUpHUD>(g, "LevelUpHUD");
		lvl.gameObject.SetActive(false);
		// Same reflection as on the results screen: every public Text field gets a child named
		// after it.
		foreach (FieldInfo field in typeof(LevelUpHUD).GetFields())
		{
			if (field.FieldType == typeof(Text)) field.SetValue(lvl, C<Text>(lvl.gameObject, field.Name));
		}
		return s;
	}
}
