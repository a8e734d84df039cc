/// <summary>Only the type of GamePlayerAutoAttackCast.attackType, which the code never reads; no member is named.</summary>
public enum AttackCastType
{
}
