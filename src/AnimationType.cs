/// <summary>
/// Animation kinds, valued 0 to 3: attack, knockback, death, return-to-idle.
/// </summary>
public enum AnimationType
{
	kAnimationTypeAttack,
	kAnimationTypeKnockback,
	kAnimationTypeDeath,
	kAnimationTypeReturnToIdle,
}
