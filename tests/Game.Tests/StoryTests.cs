/*
 * Checks the story dialogs and tutorials against scenes built in code. Each test saves a Blade
 * Master profile and builds GameStage01 or HomeTown. It then attaches a StorylineDialogGUI through
 * DialogGUI and, where needed, Tutorial Master with its extras through Tutorials. The test drives
 * frames with StandInPlayer and pokes trigger zones, buttons and the joystick. Shown and Line read
 * back what the dialog GUI currently displays, and Key rebuilds the PlayerPrefs key that holds a
 * dialog's completion for one dialog, class, character name and account. Every test ends by
 * asserting that the captured log holds no exceptions.
 */
using System.Collections.Generic;
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Story dialog and tutorials in GameStage01 and HomeTown.</summary>
public class StoryTests : GameTest
{
	/// <summary>
	/// Every profile here is saved for this class, and Key embeds its integer value, so changing it
	/// changes the PlayerPrefs keys the assertions read.
	/// </summary>
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	/// <summary>
	/// The intro's first line is compared character for character, including the space before the
	/// question mark.
	/// </summary>
	const string Intro0 = "Hrmm. Did the Shadow Slayers want me to come this way ? ";

	/// <summary>
	/// Started in the constructor so the whole test's log is collected; tests assert its Exceptions
	/// list is empty and print its Text on failure.
	/// </summary>
	readonly LogCapture log;
	/// <summary>
	/// Assigned by LoadStage or by a HomeTown test; Shown searches under it, so it must be set
	/// before Shown is called.
	/// </summary>
	StorylineDialogGUI dialogs;
	/// <summary>
	/// Index 0 holds trigger number 1 and index 1 holds number 2; LoadStage clears and refills it,
	/// so a reloaded stage does not keep the old zones.
	/// </summary>
	readonly List<GameStoryDialogTrigger> zones = new List<GameStoryDialogTrigger>();

	public StoryTests()
	{
		log = Scenes.CaptureLog();
	}

	public override void Dispose()
	{
		log.Dispose();
		base.Dispose();
	}

	// --- scene parts (public for other tests): the dialog GUI with its dialog prefab, Tutorial Master ---

	/// <summary>The StorylineDialogGUI under parent (InGameGUI or the HomeTown menu): BGTint, its yes/no box and the
	/// dialog prefab (LeftDialog/RightDialog with AvatarNameTxt, Avatar, DialogTxt; TapTxt).</summary>
	public static StorylineDialogGUI DialogGUI(GameObject parent)
	{
		// The third argument false keeps the object inactive until the end of this method, so
		// msgBox and the prefab are wired before the GUI is enabled.
		GameObject go = Scenes.Child(parent, "StorylineDialogGUI", false);
		StorylineDialogGUI gui = Scenes.Add<StorylineDialogGUI>(go);
		Scenes.Child(go, "BGTint", false);
		gui.msgBox = Scenes.MessageBox(go);
		// Each side of the template gets the three children the tests read by path, such as
		// LeftDialog/AvatarNameTxt, and Line reads DialogTxt.
		GameObject piece = Scenes.Prefab("StorylineDialogPiece");
		Scenes.Add<StorylineDialogPiece>(piece);
		foreach (string side in new[] { "LeftDialog", "RightDialog" })
		{
			GameObject s = Scenes.Child(piece, side);
			Scenes.Child<Text>(s, "AvatarNameTxt");
			Scenes.Child<Image>(s, "Avatar");
			Scenes.Child<Text>(s, "DialogTxt");
		}
		// The intro test expects TapTxt to be active after it steps back a line.
		Scenes.Child(piece, "TapTxt");
		gui.dialogGUIPrefab = piece;
		// Activated last, once the message box and dialog prefab are set.
		go.SetActive(true);
		return gui;
	}

	/// <summary>Tutorial Master under canvas with TutorialMasterExtras: each tutorial (name, frame count) with frames
	/// "name0".."nameN"; popups for the frames of the first tutorial listed in withPopups; the skip button; the
	/// asset's frame-enter and tutorial-end events wired to the extras as the scenes wire them.</summary>
	public static TutorialMasterExtras Tutorials(GameObject canvas, MessagePopupBoxNotification box, bool withPopups, params (string name, int frames)[] tutorials)
	{
		// Created inactive like the dialog GUI and activated only after the tutorials, popups and
		// event listeners are in place.
		GameObject go = Scenes.Child(canvas, "TutorialMaster", false);
		TutorialMasterScript tm = Scenes.Add<TutorialMasterScript>(go);
		// The dark background and the popup and skip objects hang from the canvas, not from the
		// TutorialMaster object.
		tm.darkBackgroundUI = Scenes.Child(canvas, "TutorialDarkBG", false);
		TutorialMasterExtras x = Scenes.Add<TutorialMasterExtras>(go);
		x.msgBox = box;
		x.tutPopupsHolder = Scenes.Child(canvas, "TutorialPopups", false);
		x.skipTutorialBtn = Scenes.Child(canvas, "SkipTutorialBtn", false);
		// The skip button calls skipTutorialNotice, which first asks through box (the HomeTown
		// test sees the "Skip Tutorial" header) before the tutorial stops.
		Scenes.Add<Button>(x.skipTutorialBtn).onClick.AddListener(x.skipTutorialNotice);
		foreach ((string name, int frames) in tutorials)
		{
			TutorialMasterScript.Tutorial t = new TutorialMasterScript.Tutorial { tutorialName = name };
			// Frame names are the tutorial name plus the index, e.g. ("HomeIntroTutorial", 3)
			// gives HomeIntroTutorial0, HomeIntroTutorial1 and HomeIntroTutorial2.
			for (int f = 0; f < frames; f++) t.frames.Add(new TutorialMasterScript.FrameData { frameName = name + f });
			tm.myTutorials.Add(t);
		}
		if (withPopups)
		{
			// Only tutorials[0] gets popups, so when withPopups is true at least one tutorial must
			// be passed.
			TutorialFramePopups links = new TutorialFramePopups { tutorialName = tutorials[0].name };
			for (int f = 0; f < tutorials[0].frames; f++)
			{
				// Popup f is linked to frame ID f, and a click calls popupWasClicked; the HomeTown
				// test clicks Popup0 to Popup2 in turn and expects the frame to follow.
				TutorialPopup popup = Scenes.Add<TutorialPopup>(Scenes.Child(x.tutPopupsHolder, "Popup" + f, false));
				Scenes.Add<Button>(popup.gameObject).onClick.AddListener(popup.popupWasClicked);
				links.popupTriggers.Add(new TutorialFramePopupTrigger { frameID = f, triggerPopup = popup });
			}
			x.tutPopupLinker.Add(links);
		}
		// The extras learn of frame entries and tutorial ends only through these two listeners.
		tm.tmEvents.OnFrameEnter.AddListener(x.configureTutorialFrameChange);
		tm.tmEvents.OnTutorialEnd.AddListener(x.configureTutorialEnd);
		go.SetActive(true);
		return x;
	}

	// GameStage01 with the dialog GUI under InGameGUI and story zones 1 and 2 on the map (added before Start).
	StageScene LoadStage()
	{
		StageScene stage = StageScene.Load("GameStage01");
		dialogs = DialogGUI(stage.guiRoot);
		// Clearing first keeps zones[0] and zones[1] pointing at this stage's triggers when a test
		// loads the stage a second time.
		zones.Clear();
		for (int n = 1; n <= 2; n++)
		{
			// Zone n sits 15 m per number along z, so zone 1 is at z = 15 and zone 2 at z = 30.
			GameStoryDialogTrigger zone = stage.Add<GameStoryDialogTrigger>("StoryTrigger" + n, new Vector3(0f, 0f, 15f * n));
			// triggerNumber selects the stage's dialog: zone 2 plays stage 1's second dialog in
			// the intro test.
			zone.triggerNumber = n;
			zones.Add(zone);
		}
		return stage;
	}

	// The player stands in the zone: physics calls OnTriggerStay every frame.
	static void Stay(StageScene stage, GameStoryDialogTrigger zone, float seconds)
	{
		// Steps at 30 frames per second, so 1 s gives about 30 OnTriggerStay calls; any positive
		// duration gives at least one, since t starts at 0.
		for (float t = 0f; t < seconds; t += 1f / 30f)
		{
			// Each frame starts with the zone touched, so the trigger's stay logic runs before the
			// frame advances.
			stage.Touch(zone.gameObject, "OnTriggerStay");
			StandInPlayer.Frame(1f / 30f);
		}
	}

	StorylineDialogPiece Shown()
	{
		// GetComponentsInChildren skips inactive pieces by default, so closed dialogs are not
		// counted.
		StorylineDialogPiece[] open = dialogs.GetComponentsInChildren<StorylineDialogPiece>();
		// Null both when no piece is open and when more than one is, so a second dialog opening at
		// the same time fails the assertions.
		return open.Length == 1 ? open[0] : null;
	}

	static string Line(StorylineDialogPiece p, string side = "LeftDialog")
	{
		Transform s = p.transform.Find(side);
		// Null when that side is inactive, so reading the wrong side (the town's guide speaks on
		// the right) yields null rather than leftover text.
		return s.gameObject.activeSelf ? s.Find("DialogTxt").GetComponent<Text>().text : null;
	}

	static string Key(StorylineDialogData d, string character)
	{
		// For Hero01 this is "StoryDialogID", the dialog's unique ID, "ForPlayerClass" and Blade's
		// integer, "NameHero01", then "Account" and the current username; the tests read 0 before
		// completion and 1 after.
		return "StoryDialogID" + d.getUniqueIDString() + "ForPlayerClass" + (int)Blade + "Name" + character + "Account" + GameAccountManager.GetAccountUsername();
	}

	[Fact]
	public void TheIntroDialogShowsInItsZone_NextPreviousSkipMoveAndCloseIt_AndItIsNotShownAgain()
	{
		Scenes.SaveProfile(Blade);
		StageScene stage = LoadStage();
		// stage1[0] is the intro that zone 1 plays, and stage1[1] is the dialog that zone 2 plays.
		StorylineDialogData[] stage1 = StorylineDialogDatabase.Instance.GetAllDialogsForStageNumber(1);
		StandInPlayer.Run(1f);
		Assert.Null(Shown());   // stage 1's dialogs wait for their zones

		// One second in zone 1 opens the intro.
		Stay(stage, zones[0], 1f);
		StorylineDialogPiece p = Shown();
		Assert.Equal(Intro0, Line(p));
		Assert.Equal("Hero01", p.transform.Find("LeftDialog/AvatarNameTxt").GetComponent<Text>().text);   // "You"
		Assert.True(dialogs.transform.Find("BGTint").gameObject.activeSelf);
		// The stage's play state is inactive while the dialog is open and returns to active once
		// the last line is passed.
		Assert.Equal(GamePlayState.kGamePlayStateInactive, stage.scene.gamePlayState);
		dialogs.playNextConversationOnActiveDialog();
		Assert.Equal("These damned woodlands may be the death of me.", Line(p));
		p.playPrevDialog();
		Assert.Equal(Intro0, Line(p));
		Assert.True(p.transform.Find("TapTxt").gameObject.activeSelf);
		dialogs.playNextConversationOnActiveDialog();
		dialogs.playNextConversationOnActiveDialog();
		Assert.StartsWith("I better push through.", Line(p));
		// Nothing is recorded while the last line is still showing; the next step closes the
		// dialog and writes 1.
		Assert.Equal(0, PlayerPrefs.GetInt(Key(stage1[0], "Hero01")));
		dialogs.playNextConversationOnActiveDialog();
		Assert.Null(Shown());
		Assert.False(StorylineDialogManager.StoryDialogIsActive);
		Assert.False(dialogs.transform.Find("BGTint").gameObject.activeSelf);
		Assert.Equal(GamePlayState.kGamePlayStateActive, stage.scene.gamePlayState);
		Assert.Equal(1, PlayerPrefs.GetInt(Key(stage1[0], "Hero01")));

		Stay(stage, zones[1], 0.3f);   // zone 2 shows the dialog numbered 2; skip asks first
		p = Shown();
		Assert.Equal(stage1[1].dialogConversations[0].dialogSpeech, Line(p));
		// The first skip is cancelled by closing the box, which leaves the same piece shown; the
		// second is confirmed, which closes it and still records the dialog as completed.
		p.skipAllDialog();
		Assert.Equal("Skip", dialogs.msgBox.headerTxt.text);
		dialogs.msgBox.closeBox();
		Assert.Same(p, Shown());
		p.skipAllDialog();
		dialogs.msgBox.confirmWasPressed();
		Assert.Null(Shown());
		Assert.Equal(1, PlayerPrefs.GetInt(Key(stage1[1], "Hero01")));

		stage = LoadStage();   // the stage again: both are done
		// Longer stays than before in both zones open nothing, because both records are already 1.
		Stay(stage, zones[0], 1.5f);
		Stay(stage, zones[1], 0.5f);
		Assert.Null(Shown());
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void AZoneWaitsForItsConditionAndForTheOpenDialog_TheConditionRules_AndEachCharacterHasItsOwnRecord()
	{
		Scenes.SaveProfile(Blade);
		StageScene stage = LoadStage();
		// Zone 1 now needs at least one cleared stage, so its dialog waits until a stage is marked
		// completed on the live character.
		zones[0].triggerCondition = DialogTriggerConditionType.kTriggerRequiresStageCleared;
		zones[0].valueOperator = GreaterLessThanOperator.kGreaterThanOrEqualTo;
		zones[0].conditionValue = 1;
		Stay(stage, zones[0], 1.5f);
		Assert.Null(Shown());   // no stage cleared yet
		stage.player.characterInfoSave.setGameStageCompleted(stage.scene.gameStageInfo);
		Stay(stage, zones[0], 0.3f);
		Assert.Equal(Intro0, Line(Shown()));
		Stay(stage, zones[1], 0.5f);   // one dialog at a time
		Assert.Equal(Intro0, Line(Shown()));

		const DialogTriggerConditionType pets = DialogTriggerConditionType.kTriggerRequiresPet;
		// This is refused even though it requires nothing, because the intro is still open.
		Assert.False(dialogs.conditionsAreMetToActivateDialogPiece(DialogTriggerConditionType.kTriggerRequiresNothing, GreaterLessThanOperator.kEqualTo, 0));
		StorylineDialogManager.StoryDialogIsActive = false;   // as if none were open: the rules themselves
		// The new character has no pet, so "equal to 0" holds and "greater than 0" does not.
		Assert.True(dialogs.conditionsAreMetToActivateDialogPiece(pets, GreaterLessThanOperator.kEqualTo, 0));
		Assert.False(dialogs.conditionsAreMetToActivateDialogPiece(pets, GreaterLessThanOperator.kGreaterThan, 0));
		// The wave condition fails before any battle area is entered and holds once battle area 1
		// reaches wave 1.
		Assert.False(dialogs.conditionsAreMetToActivateDialogPiece(DialogTriggerConditionType.kTriggerRequiresBattleWave, GreaterLessThanOperator.kGreaterThanOrEqualTo, 1));
		Assert.False(dialogs.conditionsAreMetToActivateDialogPiece(DialogTriggerConditionType.kTriggerRequiresBossKill, GreaterLessThanOperator.kEqualTo, 1));
		// The freshly saved character is level 1, so "less than or equal to 1" holds.
		Assert.True(dialogs.conditionsAreMetToActivateDialogPiece(DialogTriggerConditionType.kTriggerRequresPlayerLevel, GreaterLessThanOperator.kLessThanOrEqualTo, 1));
		stage.Enter(1);
		Assert.True(RunUntil(() => stage.scene.activeBattleArea != null && stage.scene.activeBattleArea.currentEnemyWave == 1, 3f));
		Assert.True(dialogs.conditionsAreMetToActivateDialogPiece(DialogTriggerConditionType.kTriggerRequiresBattleWave, GreaterLessThanOperator.kGreaterThanOrEqualTo, 1));

		StorylineDialogData intro = StorylineDialogDatabase.Instance.GetAllDialogsForStageNumber(1)[0];
		// Completion is kept per character: after switching to Hero02 a different key is read,
		// while Hero01's key keeps 1.
		StorylineDialogManager.SetCompletedStoryDialogID(true, intro.getUniqueIDString());
		Assert.True(StorylineDialogManager.HasCompletedDialogID(intro.getUniqueIDString()));
		Scenes.SaveProfile(Blade, "Hero02");   // another character of the class: not seen yet
		Assert.False(StorylineDialogManager.HasCompletedDialogID(intro.getUniqueIDString()));
		Assert.Equal(1, PlayerPrefs.GetInt(Key(intro, "Hero01")));
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	static GameStageInfo Cleared(string stageID)
	{
		// Returns the stage info for stageID with its difficulty set to Normal, for passing to
		// setGameStageCompleted.
		GameStageInfo info = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
		info.stageDifficultyMode = GameDifficultyMode.kGameDifficultyModeNormal;
		return info;
	}

	[Fact]
	public void TheHomeTownMenuShowsTheTownDialogOnceTheSixthStageIsCleared()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		// Stage five is cleared and saved before the town is built, so no town dialog opens at
		// first.
		hero.setGameStageCompleted(Cleared(GameStageInfoManager.gameStageFiveID));
		hero.saveCharacterInformation();
		HomeTownScene town = HomeTownScene.Build();
		dialogs = DialogGUI(town.canvas);
		StandInPlayer.Run(1.5f);
		Assert.Null(Shown());
		// Clearing stage six on the live character is enough: within 0.2 s the guide's dialog
		// appears on the right side.
		town.player.characterInfoSave.setGameStageCompleted(Cleared(GameStageInfoManager.gameStageSixID));
		Assert.True(RunUntil(() => Shown() != null, 0.2f));
		Assert.Equal("Oh good, you’re back.", Line(Shown(), "RightDialog"));
		Assert.Equal(StorylineDialogDatabase.GameStory_GuideName, Shown().transform.Find("RightDialog/AvatarNameTxt").GetComponent<Text>().text);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	// A new character (tutorial on) in GameStage01 with its story zones and the gameplay tutorial.
	StageScene StageWithTutorial()
	{
		Scenes.SaveProfile(Blade);
		// Tutorial mode is turned on before the stage loads.
		Global.SetTutorialIsOn(true);
		StageScene stage = LoadStage();
		// GameplayIntroTutorial gets 18 frames, GameplayIntroTutorial0 to GameplayIntroTutorial17,
		// and no popups.
		Tutorials(stage.guiRoot, Scenes.MessageBox(stage.guiRoot), false, ("GameplayIntroTutorial", 18));
		return stage;
	}

	static void Drag(StageScene stage, float x)
	{
		// A drag to x = 40 and y = 0; no EventSystem is passed because only the position is read.
		PointerEventData e = new PointerEventData(null);
		e.position = new Vector2(x, 0f);
		stage.gui.joystick.OnDrag(e);
	}

	[Fact]
	public void TheGameplayTutorialStartsAfterTheIntroDialog_AndMovingTheJoystickAdvancesItsFirstFrame()
	{
		StageScene stage = StageWithTutorial();
		// The zone opens the intro, and the gameplay tutorial waits until a confirmed skip closes
		// the dialog, then starts at frame 0.
		Stay(stage, zones[0], 2f);
		Assert.NotNull(Shown());
		Assert.False(tutorial.isPlaying);   // it waits for the dialog
		Shown().skipAllDialog();
		dialogs.msgBox.confirmWasPressed();
		Assert.True(tutorial.isPlaying);
		Assert.Equal("GameplayIntroTutorial", Global.activeTutorialName);
		Assert.Equal(0, frame.id);

		// Half a second of idling keeps frame 0; one drag followed by a single frame moves to
		// frame 1.
		StandInPlayer.Run(0.5f);
		Assert.Equal(0, frame.id);
		Drag(stage, 40f);
		StandInPlayer.Frame(1f / 30f);
		Assert.Equal(1, frame.id);
		stage.gui.joystick.OnPointerUp(new PointerEventData(null));
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void StageFramesWaitForAnEnemyAndTheAttackButton_AndKeepTheXPBonusAt100()
	{
		StageScene stage = StageWithTutorial();
		StandInPlayer.Run(2f);   // outside the zone: no dialog, the tutorial starts at 1.5 s
		Assert.True(tutorial.isPlaying);
		// The XP bonus is expected to stay at 100 while the tutorial plays.
		Assert.Equal(100f, stage.player.xpBonus);
		// Jumps straight to frame index 2, which waits for an enemy.
		frame.Goto(2);
		StandInPlayer.Run(0.5f);
		Assert.Equal(2, frame.id);   // no enemy yet
		stage.Enter(1);
		Assert.True(RunUntil(() => frame.id != 2, 3f));
		Assert.Equal(3, frame.id);   // activateTutorialStep(4) = frame index 3
		frame.Next();
		StandInPlayer.Run(0.5f);
		Assert.Equal(4, frame.id);
		// Frame 4 advances to 5 only after the attack button is pressed, held for 0.2 s and
		// released.
		stage.gui.atkBtn.OnPointerDown(new PointerEventData(null));
		StandInPlayer.Run(0.2f);
		stage.gui.atkBtn.OnPointerUp(new PointerEventData(null));
		Assert.Equal(5, frame.id);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	// HomeTown for a character that cleared stage 1 on Normal, with the town's tutorials and the home one's popups.
	HomeTownScene TownWithTutorials(params string[] noviceItems)
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		Global.SetTutorialIsOn(true);
		// Stage one is cleared on Normal and the given novice items are added, all saved before
		// the town is built.
		hero.setGameStageCompleted(Cleared(GameStageInfoManager.gameStageOneID));
		foreach (string item in noviceItems) hero.addGameItemToInventoryWithSuccessResult(GameItemManager.Instance.generateNewItemFromItemName(item));
		hero.saveCharacterInformation();
		HomeTownScene town = HomeTownScene.Build();
		// Three tutorials of three frames each; popups go only to HomeIntroTutorial, the first one
		// listed, and skips are confirmed through the town's popup box.
		tut = Tutorials(town.canvas, town.popup, true, ("HomeIntroTutorial", 3), ("EquipmentAndSkillsTutorial", 3), ("TreasureAndPetsTutorial", 3));
		return town;
	}

	/// <summary>
	/// Set by TownWithTutorials, so a town test must build the town before calling Popup.
	/// </summary>
	TutorialMasterExtras tut;

	/// <summary>
	/// Throws when no such popup exists; only frames 0 to 2 of the home tutorial have one.
	/// </summary>
	GameObject Popup(int f) { return tut.tutPopupsHolder.transform.Find("Popup" + f).gameObject; }

	[Fact]
	public void HomeTownStartsTheHomeTutorial_SkippingAsksThenStopsItAndMarksItCompleted()
	{
		// With all three novice items, the home tutorial starts within one frame and shows its
		// first popup.
		HomeTownScene town = TownWithTutorials("Novice Rags", "Novice Helmet", "Novice Arm Bandages");
		StandInPlayer.Frame(1f / 30f);
		Assert.True(tutorial.isPlaying);
		Assert.Equal("HomeIntroTutorial", Global.activeTutorialName);
		Assert.True(Popup(0).activeSelf);
		GameObject skip = tut.skipTutorialBtn;
		Assert.True(skip.activeSelf);

		// Closing the box cancels the skip; confirming it stops the tutorial, marks it completed,
		// sets HasCompletedAllTutorial to 1 and hides the popups.
		skip.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Skip Tutorial", town.popup.headerTxt.text);
		town.popup.closeBox();
		Assert.True(tutorial.isPlaying);
		skip.GetComponent<Button>().onClick.Invoke();
		town.popup.confirmWasPressed();
		Assert.False(tutorial.isPlaying);
		Assert.True(Global.HasCompletedTutorial("HomeIntroTutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("HasCompletedAllTutorial"));
		Assert.False(Popup(0).activeSelf);
		Assert.False(tut.tutPopupsHolder.activeSelf);
		Assert.Equal("None", Global.activeTutorialName);
		StandInPlayer.Run(2f);
		Assert.False(tutorial.isPlaying);   // done; the other two wait for stages 2 and 3
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void TheHomeTutorialWaitsForTheNoviceItems_AndPlayedThroughItsPopupsItIsCompleted()
	{
		// With only one of the three novice items, the home tutorial does not start.
		HomeTownScene town = TownWithTutorials("Novice Rags");
		StandInPlayer.Run(1.5f);
		Assert.False(tutorial.isPlaying);
		Assert.False(Global.HasCompletedTutorial("HomeIntroTutorial"));
		CharacterInformation hero = town.player.characterInfoSave;
		// Adding the other two items starts it within 1.1 s.
		hero.addGameItemToInventoryWithSuccessResult(GameItemManager.Instance.generateNewItemFromItemName("Novice Helmet"));
		hero.addGameItemToInventoryWithSuccessResult(GameItemManager.Instance.generateNewItemFromItemName("Novice Arm Bandages"));
		Assert.True(RunUntil(() => tutorial.isPlaying, 1.1f));

		// Clicking popup f while on frame f advances the tutorial; after the third click it ends
		// and counts as completed.
		for (int f = 0; f < 3; f++)
		{
			Assert.Equal(f, frame.id);
			Popup(f).GetComponent<Button>().onClick.Invoke();
		}
		Assert.False(tutorial.isPlaying);
		Assert.True(Global.HasCompletedTutorial("HomeIntroTutorial"));
		StandInPlayer.Run(2f);
		Assert.False(tutorial.isPlaying);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}
}
