/// <summary>Default, Strong, Fall index the knockback animation names (weak to strong for the fallback loops); None is outside them.</summary>
public enum GamePlayerKnockBackType
{
	kKnockBackTypeDefault = 0,
	kKnockBackTypeStrong = 1,
	kKnockBackTypeFall = 2,
	kKnockBackTypeNone = 3,
}
