/*
 * XP bar for item fusion that adds a "(+n)" level-gain label and a second fill image previewing
 * incoming XP. The caller sets levelIncrementsAmount before calling setBarFillValueWithIncomingXP.
 */
using UnityEngine;
using UnityEngine.UI;

public class FusionXPBarScript : XPBarScript
{
	public Text			levelIncrementsTxt;
	public Image		incomingXPBarImg;

	public int levelIncrementsAmount { get; set; }

	protected override void Awake() {
		base.Awake();
		levelIncrementsAmount = 0;
	}

	void Start ()
	{

	}

	public override void setXPBarFillValueWithLevel(int fillValue, int maxFillValue, int lvl) {
		setXPBarFillValue(fillValue, maxFillValue);

		levelTxt.text = "Fusion Lv. " + lvl;
	}

	public void setBarFillValueWithIncomingXP(int fillValue, int fullValue, int incomingXP, int forLvl) {
		levelIncrementsTxt.text = string.Empty;
		if (levelIncrementsAmount > 0) {
			levelIncrementsTxt.text = "(+" + levelIncrementsAmount + ")";
		}
		setXPBarFillValueWithLevel (fillValue, fullValue, forLvl);
		fillValueTxt.text = "Fusion EXP: " + fillValue + "/" + fullValue;
		float overflowFillValue = Mathf.Min ((float)fillValue / (float)fullValue, 1.0f);
		// The incoming bar shows current plus incoming XP over the level span, capped at a full
		// bar. For example, 40 + 30 over 100 gives 0.7.
		float curFillValue = Mathf.Min ((float)(fillValue + incomingXP) / (float)fullValue, 1.0f);
		incomingXPBarImg.fillAmount = curFillValue;
	}
}
