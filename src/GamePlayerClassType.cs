/// <summary>None is 0 (items open to every class); values stay below 10 (CharacterSelectGUI's bool[10]); kPlayerClass* names go into quest keys by ToString(), so nothing else shares their values.</summary>
public enum GamePlayerClassType
{
	kPlayerClassNone = 0,
	kPlayerClassBladeMaster = 1,
	kPlayerClassMage = 2,
	kPlayerClassNecromancer = 3,
	kPlayerClassRogueAssassin = 4,
	kPlayerClassTypeNone = kPlayerClassNone,
	kGamePlayerClassTypeNone = kPlayerClassNone,
	kBaseClassNone = kPlayerClassNone,
}
