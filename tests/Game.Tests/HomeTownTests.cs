/*
 * Tests of the home town hub. Each test saves a hero profile, then builds the town with
 * HomeTownScene.Build or loads it by name through SurvivalScene. It advances time with
 * StandInPlayer frames and checks the hero, the HUD texts, the menus and the profile read back
 * from its save file. AddSettingsMenu wires a settings menu onto the town as the scene would, and
 * SetCpClock rewinds the saved combat point clock so a return after some minutes is tested without
 * waiting. GameTest gives every test a fresh data folder and reset statics, so profiles saved here
 * stay within their test.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Home town hub, combat points, settings, test tools.</summary>
public class HomeTownTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	/// <summary>
	/// The battle energy property is what the HUD shows as "CP x/120"; the combat point test
	/// subtracts from and adds to it through this constant.
	/// </summary>
	const CharacterInformationProperty CP = CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy;

	/// <summary>
	/// Shorthand for Scenes.Child&lt;T&gt;, so the settings wiring below stays one call per line.
	/// </summary>
	static T C<T>(GameObject parent, string name) where T : Component { return Scenes.Child<T>(parent, name); }

	// The settings menu with its Low/Medium/High tabs, font and volume sliders and "Change character" button wired as
	// the inspector would.
	static SettingsMenuGUI AddSettingsMenu(HomeTownScene town, out Button changeCharacter)
	{
		// AddMenu creates the menu inactive under the town's Menus object and appends it to
		// MainMenuGUIScript.allMenus, so showMenu and closeMenu can find it.
		SettingsMenuGUI s = town.AddMenu<SettingsMenuGUI>("SettingsMenu");
		GameObject g = s.gameObject;
		s.fontSizeTxt = C<Text>(g, "FontSize");
		s.fontSizeSlider = C<Slider>(g, "FontSlider");
		// The range -4..4 bounds the font offset; the settings test moves the slider to 2 and
		// expects Global.textSizeModify to read 2.
		s.fontSizeSlider.minValue = -4;
		s.fontSizeSlider.maxValue = 4;
		// The listener drops v and calls changeGlobalFontSize with 0; the settings test still
		// expects textSizeModify and fontSizeTxt to follow the slider's value.
		s.fontSizeSlider.onValueChanged.AddListener(v => s.changeGlobalFontSize(0));
		s.audioVolumeSlider = C<Slider>(g, "Volume");
		s.audioVolumeSlider.onValueChanged.AddListener(v => s.onAudioVolumeChanged());
		s.qualityTabButtons = C<MultiTabButtons>(g, "QualityTabs");
		// Three tabs in array order: index 0 low, 1 medium, 2 high, matching the order of the
		// quality actions bound below.
		s.qualityTabButtons.tabButtons = new Button[3];
		UnityEngine.Events.UnityAction[] quality = { s.setGameQualityLow, s.setGameQualityMedium, s.setGameQualityHigh };
		for (int i = 0; i < 3; i++)
		{
			Button tab = C<Button>(s.qualityTabButtons.gameObject, "Tab" + i);
			// Each tab gets a "Highlighted" child, which the settings test reads to see which
			// quality the menu marks as current.
			Scenes.Child(tab.gameObject, "Highlighted");
			tab.onClick.AddListener(quality[i]);
			s.qualityTabButtons.tabButtons[i] = tab;
		}
		// Handed back through out, so the test can invoke the button and watch the scene change.
		changeCharacter = C<Button>(g, "ChangeCharacter");
		changeCharacter.onClick.AddListener(s.changeCharacters);
		return s;
	}

	// The saved CP clock as a return after minutesAway finds it.
	static void SetCpClock(CharacterInformation hero, double minutesAway)
	{
		// The saved GameTimeInfo is loaded, its private collection date is moved back by
		// minutesAway, and it is saved again. The next check then sees that much time passed; 12
		// minutes away is two points at one per five minutes.
		GameTimeInfo time = GameTimeManager.GetGameTimeInfoForCharacter(hero);
		typeof(GameTimeInfo).GetField("prevEnergyCollectionDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(time, DateTime.Now.AddMinutes(-minutesAway));
		GameTimeManager.SaveGameTimeInfo(time, hero);
	}

	static CharacterInformation SavedProfile(GamePlayerClassType cls)
	{
		// Reads the profile back from its save file, so asserts see what was persisted rather than
		// the hero object in memory.
		return GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(cls);
	}

	/// <summary>
	/// One run per hero class: the saved class decides which concrete player type the town spawns.
	/// </summary>
	[Theory]
	[InlineData(GamePlayerClassType.kPlayerClassBladeMaster, typeof(NinjaCharacter))]
	[InlineData(GamePlayerClassType.kPlayerClassMage, typeof(FlyingMage))]
	[InlineData(GamePlayerClassType.kPlayerClassRogueAssassin, typeof(RogueAssassin))]
	public void HomeTown_RunsWithTheSavedHero_ArmedAndShownInTheHud(GamePlayerClassType cls, Type playerClass)
	{
		using (LogCapture log = Scenes.CaptureLog())
		{
			Scenes.SaveProfile(cls, "Hero01");
			HomeTownScene town = HomeTownScene.Build();
			// Five seconds of frames lets the hero land; gamePlayerIsReady then holds and
			// shouldStopMoving is cleared again.
			StandInPlayer.Run(5f);

			// LogCapture collects logged exceptions; the log text is the failure message, so any
			// exception during the build shows in the report.
			Assert.True(log.Exceptions.Count == 0, log.Text);
			Assert.IsType(playerClass, town.player);
			Assert.NotNull(town.player.activeWeapon);
			Assert.True(town.player.gamePlayerIsReady); // landed
			Assert.False(town.player.shouldStopMoving);
			Assert.Equal("Hero01", town.hud.playerUsernameTxt.text);
			Assert.Equal("1", town.hud.playerLvlTxt.text);
			// A fresh profile starts with full combat points, so the HUD shows the 120 limit on
			// both sides.
			Assert.Equal("CP 120/120", town.hud.CPTxt.text);
			Assert.False(town.cheatsButton.activeSelf); // not in test mode
		}
	}

	[Fact]
	public void Hub_OpensTheStoredMenuOnceAtStart_AndMenusOpenAndClose()
	{
		Scenes.SaveProfile(Blade);
		PlayerPrefs.SetInt("OpenGameMenuOnHomeMenuLoad", (int)GameMenuGUI.kGameSurvivalMenuGUI); // the defeat screen's "improve"
		// The town is loaded by name, and one frame later both HomeTownScene.Current and
		// SurvivalScene.Menu refer to what that load built.
		SurvivalScene.Load("HomeTown");
		StandInPlayer.Frame(1f / 30f);
		HomeTownScene town = HomeTownScene.Current;
		SurvivalMenuGUI survival = SurvivalScene.Menu;

		Assert.True(survival.menuIsOpen);
		Assert.True(survival.gameObject.activeSelf);
		// The stored menu id is replaced by -1 once used, which is why a later return to town
		// opens nothing.
		Assert.Equal(-1, PlayerPrefs.GetInt("OpenGameMenuOnHomeMenuLoad"));
		Assert.False(town.player.shouldStopMoving); // no landing under a menu
		Assert.False(town.guiHolder.activeSelf);
		Assert.False(town.menu.joystick.enableJoystick);
		// The switch from the live camera to the render picture takes frames, so the check waits
		// 0.4 s first.
		StandInPlayer.Run(0.4f);
		Assert.False(town.shared.camera.activeSelf); // the town shows as a picture behind the menu
		Assert.True(town.renderImage.activeSelf);

		town.menu.closeMenu(survival.gameObject);
		Assert.False(survival.menuIsOpen);
		Assert.False(survival.gameObject.activeSelf);
		Assert.True(town.shared.camera.activeSelf);
		Assert.True(town.guiHolder.activeSelf);
		Assert.True(town.menu.joystick.enableJoystick);
		// The picture stays shown a short while after closing; 0.2 s of frames is enough for it to
		// hide.
		StandInPlayer.Run(0.2f);
		Assert.False(town.renderImage.activeSelf);

		town.menu.showMenu(survival.gameObject);
		Assert.True(survival.menuIsOpen);
		Assert.True(survival.gameObject.activeSelf);

		// Back in town later: nothing is opened again and the hero lands.
		SceneManager.LoadScene("HomeTown");
		// Two frames: the loaded town must wake and reach Start before Current and the landing
		// state are read.
		StandInPlayer.Frame(1f / 30f);
		StandInPlayer.Frame(1f / 30f);
		town = HomeTownScene.Current;
		Assert.False(SurvivalScene.Menu.menuIsOpen);
		Assert.True(town.player.shouldStopMoving);
		// The landing that was skipped under the menu now runs; after 1.3 s the hero moves freely
		// again.
		StandInPlayer.Run(1.3f);
		Assert.False(town.player.shouldStopMoving);
	}

	[Fact]
	public void CombatPoints_ComeBackOnePerFiveMinutesAway_UpToTheLimit()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		// 120 - 20 leaves 100; the profile is saved so the town loads the reduced balance.
		Assert.True(hero.subtractFromCharacterInformationPropertyWithResult(CP, 20));
		hero.saveCharacterInformation();
		SetCpClock(hero, 12);
		HomeTownScene town = HomeTownScene.Build();
		StandInPlayer.Run(1.1f);

		// 12 minutes at one point per five gives 2 points: 100 + 2 = 102, in memory, in the save
		// file and in the HUD.
		Assert.Equal(102, hero.battleEnergyBalance);
		Assert.Equal(102, SavedProfile(Blade).battleEnergyBalance);
		Assert.Equal("CP 102/120", town.hud.CPTxt.text);
		// Collecting restarts the clock, so the 2 minutes past the second point are not kept.
		Assert.Matches("^More in: (5:00|4:5[0-9])$", town.hud.CPCountdownTxt.text);

		// 102 + 50 is over the limit. With another 12 minutes away the balance is expected to end
		// at 120, and the countdown is empty once full.
		hero.addToCharacterInformationProperty(CP, 50);
		SetCpClock(hero, 12);
		StandInPlayer.Run(1.1f);
		Assert.Equal(120, hero.battleEnergyBalance);
		Assert.Equal("CP 120/120", town.hud.CPTxt.text);
		Assert.Equal("", town.hud.CPCountdownTxt.text);
	}

	[Fact]
	public void Settings_SetQualityFontAndVolume_AndChangeCharacterLoadsCharacterSelect()
	{
		Scenes.SaveProfile(GamePlayerClassType.kPlayerClassMage);
		HomeTownScene town = HomeTownScene.Build();
		Button changeCharacter;
		SettingsMenuGUI settings = AddSettingsMenu(town, out changeCharacter);
		Scenes.Add<FontSettingsManager>(town.canvas);
		// One frame first, so the town's Start has run before the quality level is set and the
		// menu opens.
		StandInPlayer.Frame(1f / 30f);
		QualitySettings.SetQualityLevel(7, false); // Medium, as the launch screen sets it after the GameManager woke
		town.menu.showMenu(settings.gameObject);
		StandInPlayer.Frame(1f / 30f);
		Button[] tabs = settings.qualityTabButtons.tabButtons;
		Assert.True(tabs[1].transform.Find("Highlighted").gameObject.activeSelf);
		Assert.True(tabs[1].enabled);
		Assert.False(tabs[0].transform.Find("Highlighted").gameObject.activeSelf);

		// Each tab click sets a quality level: tab 2 gives 8, tab 0 gives 6, tab 1 gives 7, and
		// the GameManager records the matching setting.
		tabs[2].onClick.Invoke();
		Assert.Equal(8, QualitySettings.GetQualityLevel());
		Assert.Equal(CustomQualitySetting.kGameQualityHigh, GameManager.instance.activeQualitySetting);
		tabs[0].onClick.Invoke();
		Assert.Equal(6, QualitySettings.GetQualityLevel());
		tabs[1].onClick.Invoke();
		Assert.Equal(7, QualitySettings.GetQualityLevel());
		// Reopening the menu must mark the last chosen tab (1), not the one that was highlighted
		// before it.
		town.menu.closeMenu(settings.gameObject);
		town.menu.showMenu(settings.gameObject);
		Assert.True(tabs[1].transform.Find("Highlighted").gameObject.activeSelf);
		Assert.False(tabs[2].transform.Find("Highlighted").gameObject.activeSelf);

		// The font offset is applied to texts already on screen: the HUD's CP text grows by the
		// same 2.
		int size = town.hud.CPTxt.fontSize;
		settings.fontSizeSlider.value = 2;
		Assert.Equal(2, Global.textSizeModify);
		Assert.Equal(size + 2, town.hud.CPTxt.fontSize);
		Assert.Equal("2", settings.fontSizeTxt.text);

		settings.audioVolumeSlider.value = 0.4f;
		Assert.Equal(0.4f, AudioController.GetGlobalVolume());

		string loaded = null;
		// The scene builder only records the name, so loading CharacterSelect builds nothing and
		// the test can see which scene was asked for.
		StandInPlayer.SceneBuilder = name => loaded = name;
		changeCharacter.onClick.Invoke();
		Assert.False(settings.gameObject.activeSelf);
		Assert.True(town.loadingScreen.activeSelf);
		// The load waits behind the loading screen, so frames run for up to 1 s until the name
		// comes in.
		Assert.True(RunUntil(() => loaded != null, 1f));
		Assert.Equal("CharacterSelect", loaded);
		// Unity's == treats a destroyed object as null; Assert.Null compares references and would
		// not see the destroyed town.
		Assert.True(town.scene == null); // the town is gone; the GameManager stays
		Assert.True(GameManager.instance != null);
	}

	[Fact]
	public void TestTools_InTestMode_AddGoldAndLevelUpAreSaved_AnUnknownNameChangesNothing()
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		Global.playInTestMode = true; // the character screen's test-mode switch
		HomeTownScene town = HomeTownScene.Build();
		// playInTestMode is set before Build, so the town shows the cheats button from the start.
		Assert.True(town.cheatsButton.activeSelf);
		StandInPlayer.Frame(1f / 30f);
		int gold = hero.coinBalance;

		// Each test action saves the profile at once: the file read back holds the gold plus
		// 1,000,000.
		town.menu.doTestActionWithName("Add Gold");
		Assert.Equal(gold + 1000000, SavedProfile(Blade).coinBalance);

		town.menu.doTestActionWithName("Level Up");
		Assert.Equal(2, hero.playerLevel);
		Assert.Equal(2, SavedProfile(Blade).playerLevel);

		// A name that matches no action: the saved gold, level 2 and XP 0 stay as they were.
		town.menu.doTestActionWithName("Add Glod");
		CharacterInformation saved = SavedProfile(Blade);
		Assert.Equal(gold + 1000000, saved.coinBalance);
		Assert.Equal(2, saved.playerLevel);
		Assert.Equal(0, saved.playerXP);
	}
}
