using UnityEngine;
using PixelCrushers;

//--
// Saves and loads the quest state through the PixelCrushers SaveSystem; saving stays blocked while allowedToSave is false
//--
public class DawnbladeAutoSaver : MonoBehaviour {

	// QuestSystemControl.deleteQuestSave clears this same slot.
	public int saveSlot = 1;

	public bool allowedToSave;

	public void loadQuestSave()
	{
		if (SaveSystem.HasSavedGameInSlot(saveSlot))
		{
			SaveSystem.LoadFromSlot(saveSlot);
		}
	}

	public void saveQuests()
	{
		if (!allowedToSave)
		{
			Debug.Log("Quest save refused: quests are not loaded from the save yet");
			return;
		}
		SaveSystem.SaveToSlot(saveSlot);
	}
}
