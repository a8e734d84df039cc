/// <summary>An item's gem slot i gets value i and the empty-slot sprites and prices are indexed by it, so values run from 0 (value 4 has no name).</summary>
public enum GameItemGemSlotType
{
	kGameItemGemSlotTypeOctagon = 0,
	kGameItemGemSlotTypeTriangle = 1,
	kGameItemGemSlotTypePear = 2,
	kGameItemGemSlotTypeBaguette = 3,
}
