using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading screen shown while a scene loads; its bar shows the load progress.
/// </summary>
public class LoadingScreenGUI : MonoBehaviour
{
	public Image loadingBarImg;

	/// <summary>
	/// pct runs from 0 (nothing loaded) to 1 (loaded), e.g. 0.5 fills half the bar.
	/// </summary>
	public void setLoadingBarFillPercent(float pct)
	{
		loadingBarImg.fillAmount = pct;
	}
}
