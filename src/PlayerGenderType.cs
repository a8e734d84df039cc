/// <summary>
/// Player gender: Male is 0 and Female is 1.
/// </summary>
public enum PlayerGenderType
{
	kPlayerGenderMale,
	kPlayerGenderFemale,
}
