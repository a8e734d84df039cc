/*
 * Holds a progress tracker's list of objective items and progress bars. Each add method places the
 * instance in the container through the base class's AddInstanceToContainer. It then records the
 * instance in a list for its type and in a combined list of GameObjects.
 */
using UnityEngine;
using PixelCrushers.QuestMachine;

/// <summary>
/// Template for a progress tracker's objective item or progress bar lists.
/// </summary>
public class UnityUIProgressTrackerListTemplate : UnityUIContainerTemplate
{

    private System.Collections.Generic.List<GameObject> allProgressItemObjects;
    private System.Collections.Generic.List<UnityUIQuestObjectiveItemTemplate> objectiveItemsList;
    private System.Collections.Generic.List<UnityUIQuestProgressBarTemplate> progressBarList;

    /// <summary>
    /// The lists are created in Awake, so the add methods must not run before it.
    /// </summary>
    public virtual void Awake()
    {
        allProgressItemObjects = new System.Collections.Generic.List<GameObject>();
        objectiveItemsList = new System.Collections.Generic.List<UnityUIQuestObjectiveItemTemplate>();
        progressBarList = new System.Collections.Generic.List<UnityUIQuestProgressBarTemplate>();
    }

    public void addObjectiveToList(UnityUIQuestObjectiveItemTemplate objItem)
    {
        AddInstanceToContainer(objItem);
        allProgressItemObjects.Add(objItem.gameObject);
        objectiveItemsList.Add(objItem);
    }

    public void addProgressBarToList(UnityUIQuestProgressBarTemplate progressBar){
        AddInstanceToContainer(progressBar);
        allProgressItemObjects.Add(progressBar.gameObject);
        progressBarList.Add(progressBar);
    }
}
