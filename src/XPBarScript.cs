using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Experience bar: fills by fillValue over maxFillValue and shows the values as "x/y", with the
/// level beside it.
/// </summary>
public class XPBarScript : MonoBehaviour
{
	public Image barImg;
	public Text levelTxt;
	public Text fillValueTxt;

	// Subclasses set up their own parts here and call the base first.
	protected virtual void Awake()
	{
	}

	/// <summary>
	/// For example 300 of 1000 fills 0.3 of the bar and shows "300/1000".
	/// </summary>
	public void setXPBarFillValue(int fillValue, int maxFillValue)
	{
		barImg.fillAmount = (float)fillValue / (float)maxFillValue;

		fillValueTxt.text = fillValue + "/" + maxFillValue;
	}

	public virtual void setXPBarFillValueWithLevel(int fillValue, int maxFillValue, int lvl)
	{
		setXPBarFillValue(fillValue, maxFillValue);

		levelTxt.text = "Lv. " + lvl;
	}
}
