/// <summary>
/// Five pet characters, numbered 0 (Wolf) to 4 (LavaLeaper).
/// </summary>
public enum PetCharacterType
{
	kPetCharacterWolf,
	kPetCharacterTurtleMan,
	kPetCharacterHydra,
	kPetCharacterDarkKnight,
	kPetCharacterLavaLeaper,
}
