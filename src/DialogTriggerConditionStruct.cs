//--
// The condition that auto-triggers a story dialog; the default is kTriggerRequiresNothing
//--
public struct DialogTriggerConditionStruct {

	public DialogTriggerConditionType condition;
	public int conditionValue;
	public GreaterLessThanOperator valueOperator;
}
