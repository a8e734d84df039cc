/// <summary>Better ratings are lower and the value indexes the rating letter sprites.</summary>
public enum GameVictoryRating
{
	kGameVictoryRating_S = 0,
	kGameVictoryRating_A = 1,
	kGameVictoryRating_B = 2,
	kGameVictoryRating_C = 3,
	kGameVictoryRatingS = kGameVictoryRating_S,
}
