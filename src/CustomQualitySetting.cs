/// <summary>Low, Medium, High in the order of the quality tabs 0 to 2 (Unity levels 6 to 8); Low is the fallback.</summary>
public enum CustomQualitySetting
{
	kGameQualityLow = 0,
	kGameQualityMedium = 1,
	kGameQualityHigh = 2,
}
