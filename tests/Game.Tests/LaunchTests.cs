/*
 * Drives the launch scene through its logo fade, title and graphics quality tabs. It checks that a
 * chosen tab saves the quality to PlayerPrefs, sets Unity's quality level and loads
 * CharacterSelect, and that a rebuilt scene selects the saved tab. Time advances through RunUntil
 * and StandInPlayer, so each assertion reads state after the frames it waited for.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Launch and graphics quality choice, through the launch scene the start example builds.</summary>
public class LaunchTests : GameTest
{
	/// <summary>
	/// A tab counts as selected while its child named Highlighted is active; Find returns null when
	/// that child is missing.
	/// </summary>
	static bool Selected(Button tab) { return tab.transform.Find("Highlighted").gameObject.activeSelf; }

	[Fact]
	public void LogoFadesTitleShowsHighTabSavesQualityAndCharacterSelectLoadsThenHighIsSelectedOnRelaunch()
	{
		GraphicQualitySettingsGUI quality = LaunchScene.Build();
		LaunchSceneGUI launch = quality.launchGUI;
		Image bar = launch.loadingScreenObj.GetComponent<LoadingScreenGUI>().loadingBarImg;
		GameManager manager = GameManager.instance;

		// RunUntil waits up to the given seconds for the condition, so a missed fade fails the
		// assertion instead of hanging.
		Assert.True(RunUntil(() => launch.ixdaLor.color.a >= 1f, 3f));
		Assert.True(RunUntil(() => launch.ixdaLor.color.a <= 0f, 5f));
		Assert.True(RunUntil(() => launch.dawnblade.color.a >= 1f, 2f));
		Assert.Equal(6, PlayerPrefs.GetInt("GameQuality"));   // fresh folder: Unity's level 0 saved as Low
		Assert.True(Selected(quality.tabBtns.tabButtons[0]));
		StandInPlayer.Run(2f);
		Assert.Equal("", SceneManager.GetActiveScene().name);  // the title waits for a tab

		quality.tabBtns.tabButtons[2].onClick.Invoke();
		Assert.Equal(8, PlayerPrefs.GetInt("GameQuality"));
		Assert.Equal(8, QualitySettings.GetQualityLevel());
		Assert.False(quality.gameObject.activeSelf);
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "CharacterSelect", 1f));
		Assert.Equal(1f, bar.fillAmount);
		// Unity's overloaded == treats a destroyed object as null, so this shows the launch GUI
		// went away with the scene change while the GameManager lives on as the same instance.
		Assert.True(launch == null);
		Assert.True(manager != null && GameManager.instance == manager);

		// Relaunch: the saved High tab is the selected one.
		StandInPlayer.Reset();
		quality = LaunchScene.Build();
		// One frame lets the rebuilt scene start and read the quality the first run saved.
		StandInPlayer.Frame(1f / 30f);
		Assert.True(Selected(quality.tabBtns.tabButtons[2]));
		Assert.False(Selected(quality.tabBtns.tabButtons[0]));
	}

	[Fact]
	public void ChoosingTheSavedQualityLeavesUnityLevelAndAnEmptyLoadingScreenFieldStillLoads()
	{
		GraphicQualitySettingsGUI quality = LaunchScene.Build();
		// The tab's load must still reach CharacterSelect with no loading screen assigned, within
		// a ten second limit instead of the first test's one second.
		quality.launchGUI.loadingScreenObj = null;
		StandInPlayer.Frame(1f / 30f);

		quality.tabBtns.tabButtons[0].onClick.Invoke();   // Low, already saved as 6 by Start
		Assert.Equal(6, PlayerPrefs.GetInt("GameQuality"));
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "CharacterSelect", 10f));
	}
}
