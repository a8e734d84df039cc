/*
 * Settings panel that shows and edits the global options: text size, quality tier, audio volume,
 * camera distance and graphics level. Start caches the scene manager, the player camera and the
 * FontSettingsManager objects that exist at that moment. showMenu calls refreshGUI to load the
 * current values into the controls. Each change handler writes its value to Global, GameManager,
 * AudioController or PlayerPrefs and applies it right away.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenuGUI : BaseMenuGUI
{
	public Text fontSizeTxt;
	List<FontSettingsManager> allFontManagers;
	public Slider fontSizeSlider;
	public MultiTabButtons qualityTabButtons;
	public Slider audioVolumeSlider;


	private MainGameScene mainGameScene;
	private PlayerCameraScript playerCamera;
	[SerializeField] private Slider sliderCameraDistance;
	[SerializeField] private Slider sliderGraphics;



	private void Start ()
	{
		mainGameScene = GameObject.FindGameObjectWithTag ("GameSceneManager").GetComponent<MainGameScene> ();

		playerCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<PlayerCameraScript> ();

		// changeGlobalFontSize updates only the managers found here, so managers created after
		// Start are not updated.
		allFontManagers = new List<FontSettingsManager> (GameObject.FindObjectsOfType<FontSettingsManager> ());
	}

	public override void showMenu ()
	{
		base.showMenu ();

		refreshGUI ();
	}

	public override void refreshGUI ()
	{
		base.refreshGUI ();

		Debug.Log ("Settings Menu Refresh");
		fontSizeTxt.text = Global.textSizeModify.ToString ();
		if (Global.textSizeModify == 0)
		{
			// A modifier of zero is shown as "Default" instead of "0".
			fontSizeTxt.text = "Default";
		}
		fontSizeSlider.value = Global.textSizeModify;


		GameManager.instance.activeQualitySetting = GameManager.instance.getGameQuality ();
		// Low, Medium and High map to tabs 0, 1 and 2, and any other setting falls back to tab 0.
		int gSetIndex = 0;
		if (GameManager.instance.activeQualitySetting == CustomQualitySetting.kGameQualityLow)
		{
			gSetIndex = 0;
		}
		if (GameManager.instance.activeQualitySetting == CustomQualitySetting.kGameQualityMedium)
		{
			gSetIndex = 1;
		}
		if (GameManager.instance.activeQualitySetting == CustomQualitySetting.kGameQualityHigh)
		{
			gSetIndex = 2;
		}
		qualityTabButtons.selectTab (gSetIndex);

		audioVolumeSlider.value = AudioController.GetGlobalVolume ();
	}

	public void onAudioVolumeChanged() 
	{
		AudioController.SetGlobalVolume (audioVolumeSlider.value);
	}

	public void changeCharacters ()
	{
		mainGameScene.loadGameScene ("CharacterSelect");
		closeMenu ();
	}

	public void playTutorial ()
	{
		Global.SetTutorialIsOn (true);
		closeMenu ();
	}

	public void changeGlobalFontSize (int modifyPoint)
	{
		// The slider value is used rather than modifyPoint, and the int cast truncates it, so 2.7
		// becomes 2.
		Global.textSizeModify = (int)fontSizeSlider.value;
		foreach (FontSettingsManager fontSetMng in allFontManagers)
		{
			fontSetMng.updateFontSizes ();
		}

		refreshGUI ();

		Debug.Log ("We have " + allFontManagers.Count + " font managers in scene");
	}

	public void setGameQualityLow ()
	{
		GameManager.instance.setGameQualityLow ();
	}

	public void setGameQualityMedium ()
	{
		GameManager.instance.setGameQualityMedium ();
	}

	public void setGameQualityHigh ()
	{
		GameManager.instance.setGameQualityHigh ();
	}

	public void OnValueChangedForCameraDistance ()
	{
		if (!GameManager.instance)
		{
			Debug.Log ("Add a GameManager prefab to the scene.");
			return;
		}

		PlayerPrefs.SetFloat ("addedCameraDistance", sliderCameraDistance.value);

		// The distance is the stored minimum plus the slider offset, for example 5 + 3 = 8. If the
		// minimum key is missing, GetFloat returns 0 for it.
		playerCamera.distanceFromPlayer = (PlayerPrefs.GetFloat ("minCameraDistance") + PlayerPrefs.GetFloat ("addedCameraDistance"));
	}

	public void OnValueChangedForGraphics ()
	{
		PlayerPrefs.SetInt ("Graphics", (int)sliderGraphics.value);

		// The stored slider value is read back and applied as the Unity quality level index.
		QualitySettings.SetQualityLevel (PlayerPrefs.GetInt ("Graphics"));
	}
}
