using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.QuestMachine;

/// <summary>
/// Template for a progress tracker's progress bar.
/// </summary>
public class UnityUIQuestProgressBarTemplate : UnityUIContentTemplate
{

    public Image progressBarImg;

    public virtual void Awake()
    {
    }

    /// <summary>
    /// fillAmount is clamped to 0 to 1, e.g. 3 of 4 gives 0.75; a zero maximum divides by zero.
    /// </summary>
    public void setProgressBarData(float fillValue, float maxFillValue){
        progressBarImg.fillAmount = fillValue/maxFillValue;
    }
}
