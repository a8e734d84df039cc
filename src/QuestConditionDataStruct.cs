//--
// The success condition of a quest-maker template
//--
[System.Serializable]
public class QuestConditionDataStruct {
}
