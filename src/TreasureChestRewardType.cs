/// <summary>Only the type of GameStageTreasureChest.treasureType, which the code never reads; no member is named.</summary>
public enum TreasureChestRewardType
{
}
