/*
 * Shows progress as a filled bar with a label, either as a count against a maximum or as time
 * remaining on a fixed one-hour scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivalLevelSkipProgressBar : MonoBehaviour
{
	public Image barImg;
	public Text fillValueTxt;

	void Start ()
	{
	
	}

	public virtual void setBarFillValue (int fillValue, int maxFillValue)
	{
		barImg.fillAmount = (float)fillValue / (float)maxFillValue;

		fillValueTxt.text = fillValue + "/" + maxFillValue;
	}
	

	public virtual void setBarTimeRemaining (int timeSecs)
	{
		int maxFill = 3600;
		// For example, 900 seconds left gives a fill of 0.25.
		barImg.fillAmount = (float)timeSecs / (float)maxFill;

		fillValueTxt.text = "Time Remaining " + timeSecs.GetTimeStringFormattedFromSeconds ();
	}
}
