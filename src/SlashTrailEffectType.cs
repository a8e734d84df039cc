/// <summary>DefaultTrail (the troll's) is the default trail, spelt Defualt where SlashTrailEffect tests it.</summary>
public enum SlashTrailEffectType
{
	kSlashTrailEffectTypeDefualt,
	kSlashTrailEffectTypeStraightTrail,
	kSlashTrailEffectTypeNinjaCharacterTrail,
	kSlashTrailEffectTypeDefaultTrail = kSlashTrailEffectTypeDefualt,
}
