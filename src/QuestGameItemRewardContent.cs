using PixelCrushers;
using PixelCrushers.QuestMachine;

//--
// Quest content that names a game item reward and how many of it
//--
public class QuestGameItemRewardContent : QuestContent {

	public StringField gameItemName = new StringField();
	public int count;
}
