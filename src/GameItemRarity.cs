/// <summary>
/// Item rarity colors, valued 0 to 4 from Green to Gem.
/// </summary>
public enum GameItemRarity
{
	kGameItemRarityGreen,
	kGameItemRarityBlue,
	kGameItemRarityPurple,
	kGameItemRarityOrange,
	kGameItemRarityGem,
}
