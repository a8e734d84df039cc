/*
 * Picks and stores the graphics quality. The saved choice lives in PlayerPrefs under GameQuality
 * as Unity quality level 6, 7 or 8, meaning low, medium and high, and the tab buttons are numbered
 * from 0 for level 6. On first run the save is seeded from Unity's current level. A tab choice
 * applies and saves the level only when it differs from the saved one.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class GraphicQualitySettingsGUI : MonoBehaviour {
	public CustomQualitySetting activeQuality;

	public LaunchSceneGUI launchGUI;
	public MultiTabButtons tabBtns;

	// Use this for initialization
	void Start () {
		Debug.Log("Start activated");
		activeQuality = getGameQualityFromSave();

		// Levels start at 6, so Medium (7) selects tab 1.
		int tabBtnNum = calculateValueFromQuality(activeQuality)-6;
		tabBtns.selectTab(tabBtnNum);
		Debug.Log("Active quality on Start is "+activeQuality+" sel tab "+tabBtnNum);
	}

	CustomQualitySetting getGameQualityFromSave() {
		
		string getSettingsKey = "GameQuality";
		// GetInt returns 0 for a missing key, which is treated as no saved choice.
		int gameQualityFromFile = PlayerPrefs.GetInt(getSettingsKey);

		if (gameQualityFromFile == 0) {
			// Unity levels other than 6 to 8 map to Low, so a current level of 2 is saved as 6.
			int currentUnityQualityValue = QualitySettings.GetQualityLevel();
			saveGameQualityToFile(calculateQualityFromValue(currentUnityQualityValue));
			Debug.Log("Getting Game Quality from Unity "+currentUnityQualityValue);
			return calculateQualityFromValue(currentUnityQualityValue);
		} else {
			return calculateQualityFromValue(gameQualityFromFile);
		}
	}

	void saveGameQualityToFile(CustomQualitySetting qualitySetting) {
		Debug.Log("Saving game qualty setting to prefs "+qualitySetting);

		string setSettingsKey = "GameQuality";
		PlayerPrefs.SetInt(setSettingsKey, calculateValueFromQuality(qualitySetting));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// q is passed to QualitySettings unchanged, so it is a Unity level; 7 becomes Medium. The
	/// panel hides and the launch scene may proceed even when nothing changes.
	/// </summary>
	public void setGameQualityInindex(int q) {

		activeQuality = getGameQualityFromSave();
		CustomQualitySetting newQuality = calculateQualityFromValue(q);

		this.gameObject.SetActive(false);
		if (launchGUI != null) {
			launchGUI.proceedToNextScene = true;
		}
		if (activeQuality != newQuality) {
			Debug.Log("Game Quality has been changed. Setting Now.");
			// Passing false skips applying expensive changes such as anti-aliasing at this point.
			QualitySettings.SetQualityLevel(q, false); 
			saveGameQualityToFile(newQuality);

		}

	}

	/// <summary>
	/// Any value other than 7 or 8 gives Low.
	/// </summary>
	CustomQualitySetting calculateQualityFromValue(int q) {
		CustomQualitySetting qualitySetting = CustomQualitySetting.kGameQualityLow;
		switch (q) {
		case 6:
			qualitySetting = CustomQualitySetting.kGameQualityLow;
			break;
		case 7:
			qualitySetting = CustomQualitySetting.kGameQualityMedium;
			break;
		case 8:
			qualitySetting = CustomQualitySetting.kGameQualityHigh;
			break;
		}
		return qualitySetting;
	}

	int calculateValueFromQuality(CustomQualitySetting qualitySetting) {
		int retValue = 6;
		switch (qualitySetting) {
		case CustomQualitySetting.kGameQualityLow:
			retValue = 6;
			break;
		case CustomQualitySetting.kGameQualityMedium:
			retValue = 7;
			break;
		case CustomQualitySetting.kGameQualityHigh:
			retValue = 8;
			break;
		}
		return retValue;
	}
}
