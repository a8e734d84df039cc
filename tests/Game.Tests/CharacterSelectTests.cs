/*
 * Drives CharacterSelectGUI through LoadAsGuest and checks what it shows, the PlayerPrefs and
 * Global flags it sets, and the guest save files. SaveGuestMage writes a profile before the scene
 * loads. A test therefore sees the create panel when there is no profile and the stats panel when
 * there is one. AssertShown checks the visible model, the name text and both places where the
 * active class is kept.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Character select and profile creation in "CharacterSelect".</summary>
public class CharacterSelectTests : GameTest
{
	const GamePlayerClassType Mage = GamePlayerClassType.kPlayerClassMage;

	string GuestProfileFile(GamePlayerClassType playerClass)
	{
		// Guest profiles are files named by the class's integer value: dataPath, then
		// User_Guest_Files, then "PlayerPofile" + (int)playerClass + ".gamefile".
		return Path.Combine(dataPath, "User_Guest_Files", "PlayerPofile" + (int)playerClass + ".gamefile");
	}

	// A level-2 Mage (50 XP) saved by an earlier guest session, with the Mage chosen last; then the game restarts.
	static void SaveGuestMage()
	{
		CharacterInformation mage = Scenes.SaveProfile(Mage, "Merlin01");
		// 200 XP leaves the hero at level 2 with 50 XP, so the step to level 2 took 150. The stats
		// test then expects "50/318" toward level 3.
		mage.addPlayerXPWithResult(200);
		mage.saveCharacterInformation();
		GameAccountManager.InitStaticVariables();
	}

	static void AssertShown(CharacterSelectGUI gui, int index)
	{
		CharacterSelectStruct shown = gui.charactersList[index];
		foreach (CharacterSelectStruct css in gui.charactersList)
		{
			// Exactly one preview model is active, the one at index; every other model must be
			// hidden.
			Assert.Equal(css == shown, css.character3dModel.activeSelf);
		}
		Assert.Equal(shown.characterName, gui.characterNameTxt.text);
		Assert.Equal(shown.playerClass, Global.activeGamePlayerClassType);
		// The active class is held in two places, Global and the PlayerPrefs key
		// "ActiveGamePlayerClassType", and both must match the class shown.
		Assert.Equal((int)shown.playerClass, PlayerPrefs.GetInt("ActiveGamePlayerClassType"));
	}

	[Fact]
	public void Browsing_ShowsEachClassInTurnAndMakesItActive()
	{
		using LogCapture log = Scenes.CaptureLog();
		CharacterSelectGUI gui = CharacterSelectScene.LoadAsGuest().characterGUI;
		AssertShown(gui, 0);
		Assert.Equal(3, gui.playerIconsList.Count);
		Assert.True(gui.playerIconsList[0].highlighter.activeSelf);

		// With three classes the index wraps. Next goes 0 → 1, then 1 → 2 → 0, and
		// displayPrevCharacter from 0 goes to 2.
		gui.displayNextCharacter();
		AssertShown(gui, 1);
		gui.displayNextCharacter();
		gui.displayNextCharacter();
		AssertShown(gui, 0);
		gui.displayPrevCharacter();
		AssertShown(gui, 2);

		// Clicking icon 1 selects the class at index 1 and moves the highlight away from icon 2,
		// which was shown before.
		gui.playerIconsList[1].GetComponent<IconButtonBehaviour>().OnPointerClick(new PointerEventData(null));
		AssertShown(gui, 1);
		Assert.True(gui.playerIconsList[1].highlighter.activeSelf);
		Assert.False(gui.playerIconsList[2].highlighter.activeSelf);
		// No Mage profile yet: the create panel shows and the tutorial is switched on.
		Assert.True(gui.createCharSetup.activeSelf);
		Assert.False(gui.playerInfoBox.activeSelf);
		Assert.True(Global.tutorialIsOn);
		// Another half second of play runs whatever the selection started, before the log is
		// checked for exceptions.
		StandInPlayer.Run(0.5f);
		Assert.Empty(log.Exceptions);
	}

	[Fact]
	public void Creating_RefusesBadNames_ThenSavesStartingKitAndStartsFirstStage()
	{
		CharacterSelectGUI gui = CharacterSelectScene.LoadAsGuest().characterGUI;
		// Index 1 is the Mage, whose profile file is checked below.
		gui.displayNextCharacter();

		// "Bob" has 3 characters and "HeroOfTheNorthernHill" has 21, so both are refused with
		// their messages and no file is written. "Hero01", with 6 characters, is accepted.
		gui.nameInputField.text = "Bob";
		gui.createCharacter();
		Assert.Equal("Player name must be at least 5 characters long.", gui.msgBar.msgTxt.text);
		gui.nameInputField.text = "HeroOfTheNorthernHill";
		gui.createCharacter();
		Assert.Equal("Player name should be under 20 characters long.", gui.msgBar.msgTxt.text);
		Assert.False(File.Exists(GuestProfileFile(Mage)));

		gui.nameInputField.text = "Hero01";
		gui.createCharacter();
		// Reads the profile back from its file, so these asserts check what was saved, not what is
		// in memory.
		CharacterInformation saved = GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClassAndPath(Mage, GuestProfileFile(Mage));
		Assert.Equal("Hero01", saved.characterUserName);
		Assert.Equal(1, saved.playerLevel);
		Assert.Equal(0, saved.playerXP);
		Assert.True(saved.isGameItemNameEquipped("Novice Staff"));
		Assert.Equal(4, saved.playerActiveSkills.Count);
		Assert.True(gui.loadingScreenObj.activeSelf);
		// A newly created character is sent to "GameStage01" within one second of play.
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "GameStage01", 1f));
	}

	[Fact]
	public void Entering_WithProfilePastTutorial_ShowsItsStatsAndLoadsHomeTown()
	{
		SaveGuestMage();
		CharacterSelectGUI gui = CharacterSelectScene.LoadAsGuest().characterGUI;
		// Index 1 is shown without any browsing, which matches the saved Mage profile.
		AssertShown(gui, 1);
		Assert.True(gui.playerInfoBox.activeSelf);
		Assert.Equal("Merlin01 (Lv. 2)", gui.playerUsernameTxt.text);
		Assert.Equal("50/318", gui.playerXPBar.fillValueTxt.text);
		Assert.Equal("Lv. 2", gui.playerIconsList[1].playerLvlTxt.text);

		// Entering with this profile leads to "HomeTown", while a new character goes to
		// "GameStage01".
		gui.enterGame();
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "HomeTown", 1f));
	}

	[Fact]
	public void TestModeSwitches_DoWhatTheirCodeSays()
	{
		SaveGuestMage();
		CharacterSelectGUI gui = CharacterSelectScene.LoadAsGuest().characterGUI;
		gui.switchPlayInTestMode(true);
		Assert.True(Global.playInTestMode);

		// The tutorial is first marked done and switched off, so the asserts below show
		// forceTutorialOn reversing both.
		Global.SetCompletedTutorial(true, "HomeIntroTutorial");
		Global.SetTutorialIsOn(false);
		gui.forceTutorialOn();
		Assert.True(StorylineDialogManager.ForceDialogOnForTesting);
		Assert.False(Global.HasCompletedTutorial("HomeIntroTutorial"));
		Assert.True(Global.tutorialIsOn);

		// A "GameQuality" key is set so its removal can be checked. The active class and
		// "TutorialOn" = 1 are expected to be set again after the reset.
		PlayerPrefs.SetInt("GameQuality", 8);
		gui.resetPlayerProgress();
		Assert.False(File.Exists(GuestProfileFile(Mage)));
		Assert.False(PlayerPrefs.HasKey("GameQuality"));
		Assert.Equal((int)Mage, PlayerPrefs.GetInt("ActiveGamePlayerClassType"));
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialOn"));
		Assert.True(gui.createCharSetup.activeSelf);
		Assert.False(gui.playerInfoBox.activeSelf);
	}
}
