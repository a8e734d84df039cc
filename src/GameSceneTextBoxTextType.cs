/// <summary>Standard (the portal title) is the default text box under another name.</summary>
public enum GameSceneTextBoxTextType
{
	kGameSceneTextBoxTypeDefault,
	kGameSceneTextBoxTypeGoldCoins,
	kGameSceneTextBoxTypeGreenGameItem,
	kGameSceneTextBoxTypeBlueGameItem,
	kGameSceneTextBoxTypePurpleGameItem,
	kGameSceneTextBoxTypeOrangeGameItem,
	kGameSceneTextBoxTypeStandard = kGameSceneTextBoxTypeDefault,
}
