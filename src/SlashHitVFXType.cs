/// <summary>
/// Slash hit effect kinds; kSlashHitVFXDefualt, value 0, is the only one.
/// </summary>
public enum SlashHitVFXType
{
	kSlashHitVFXDefualt,
}
