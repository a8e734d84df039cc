/// <summary>
/// Comparison operators equal, greater, greater-or-equal, less and less-or-equal, numbered 0 to 4.
/// </summary>
public enum GreaterLessThanOperator
{
	kEqualTo,
	kGreaterThan,
	kGreaterThanOrEqualTo,
	kLessThan,
	kLessThanOrEqualTo,
}
