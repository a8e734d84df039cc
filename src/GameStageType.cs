/// <summary>ClassicRPGStory (the world map's stage buttons) is the main story stage under another name.</summary>
public enum GameStageType
{
	kGameStageTypeMainStory,
	kGameStageTypeMainStoryBoss,
	kGameStageTypeClassicRPGStory = kGameStageTypeMainStory,
}
