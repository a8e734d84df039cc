// Stand-in for Unity's engine: Random. Range(int, int) excludes max; Range(float, float) includes both ends
// (the double draw below 1 rounds to max in float when close enough).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			if (maxExclusive <= minInclusive) return minInclusive;
			return s_random.Next(minInclusive, maxExclusive);
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			return (float)(minInclusive + (maxInclusive - minInclusive) * s_random.NextDouble());
		}
	}
}
