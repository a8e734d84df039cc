/// <summary>
/// A pet's attack phase: not attacking, attacking or cooling down.
/// </summary>
public enum PetPlayerAttackState
{
	kPetPlayerAttackStateNotAttacking,
	kPetPlayerAttackStateIsAttacking,
	kPetPlayerAttackStateCoolingDown,
}
