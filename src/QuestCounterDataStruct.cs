//--
// The progress counter of a quest-maker template
//--
[System.Serializable]
public class QuestCounterDataStruct {

	public PixelCrushers.QuestMachine.QuestCounter counter = new PixelCrushers.QuestMachine.QuestCounter();
}
