/// <summary>
/// Skill kinds: active is 0, passive 1 and special 2.
/// </summary>
public enum PlayerSkillType
{
	kPlayerSkillTypeActiveSkill,
	kPlayerSkillTypePassiveSkill,
	kPlayerSkillTypeSpecialSkill,
}
