using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.QuestMachine;

/// <summary>
/// Template for a progress tracker's objective item.
/// </summary>
public class UnityUIQuestObjectiveItemTemplate : UnityUIContentTemplate
{

    public GameObject checkIcon;
    public Text objectiveNameTxt;

    public virtual void Awake()
    {
    }

    public void setObjectiveData(bool completed, string title){
        checkIcon.SetActive(completed);
        objectiveNameTxt.text = title;
    }
}
