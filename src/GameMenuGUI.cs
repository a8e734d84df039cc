/// <summary>Stored in "OpenGameMenuOnHomeMenuLoad": the defeat screen writes 0 to 4 and the survival screens write 3; None is outside them.</summary>
public enum GameMenuGUI
{
	kGameMenuNone = -1,
	kGameInventoryMenuGUI = 0,
	kGameSkillMenuGUI = 1,
	kGamePetMenuGUI = 2,
	kGameSurvivalMenuGUI = 3,
	kGameTreasureMenuGUI = 4,
	kGameWorldMapMenuGUI = 5,
}
