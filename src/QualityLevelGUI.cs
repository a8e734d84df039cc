/*
 * A quality picker that cycles Unity quality levels 6, 7 and 8. It shows one checkmark and a label
 * for the current level and applies that level at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityLevelGUI : MonoBehaviour
{
	public int currentQuality;
	public Button button;
	public Text text;

	public GameObject checkmark1;
	public GameObject checkmark2;
	public GameObject checkmark3;

	// Use this for initialization
	void Start ()
	{
		currentQuality = QualitySettings.GetQualityLevel();
		CheckQuality();
	}

	public void Next()
	{
		// From any level below 8 the value steps up by one. A start at level 2 needs four presses
		// before a level from 6 to 8 shows.
		if (currentQuality < 8)
		{
			currentQuality++;
		}
		else
		{
			currentQuality = 6;
		}
		CheckQuality();
	}

	public void CheckQuality()
	{
		if (currentQuality == 6)
		{
			checkmark1.SetActive(true);
			checkmark2.SetActive(false);
			checkmark3.SetActive(false);

			text.text = "Low";
			// With one argument, SetQualityLevel also applies Unity's expensive changes.
			QualitySettings.SetQualityLevel(6);
		}
		else if (currentQuality == 7)
		{
			checkmark1.SetActive(false);
			checkmark2.SetActive(true);
			checkmark3.SetActive(false);

			text.text = "Medium";
			QualitySettings.SetQualityLevel(7);
		}
		else if (currentQuality == 8)
		{
			checkmark1.SetActive(false);
			checkmark2.SetActive(false);
			checkmark3.SetActive(true);

			text.text = "High";
			QualitySettings.SetQualityLevel(8);
		}
	}
}
