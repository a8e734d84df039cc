/// <summary>Bit mask of save files (None = 0); the names TreasureMenuGUI, PetMenuGUI and the survival screens queue are the files GameServerConnect saves.</summary>
public enum GameSaveFileType
{
	kGameSaveFileTypeNone = 0,
	kGameSaveFileTypePlayerProfile = 1,
	kGameSaveFileTypePetsProfile = 2,
	kGameSaveFileTypeGameTimeTrackerFile = 4,
	kGameSaveFileTypeSurvivalModeFile = 8,
	kGameSaveFileTypeQuestMetadataFile = 16,
	kGameSaveFileTypeCharacterInformation = kGameSaveFileTypePlayerProfile,
	kGameSaveFileTypePetCharacterProfile = kGameSaveFileTypePetsProfile,
	kGameSaveFileTypeUnlockedLevels = kGameSaveFileTypeSurvivalModeFile,
}
