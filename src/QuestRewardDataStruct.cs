//--
// One quest reward: the game item's name, how many, and the chance out of 100 to get it
//--
[System.Serializable]
public class QuestRewardDataStruct {

	public PixelCrushers.StringField rewardItemName = new PixelCrushers.StringField();
	public int amount;
	public int chanceToObtain;
}
