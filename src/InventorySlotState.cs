/// <summary>
/// Whether an inventory slot holds something: Empty is 0, Full is 1.
/// </summary>
public enum InventorySlotState
{
	kInventorySlotStateEmpty,
	kInventorySlotStateFull,
}
