// Stand-in for Unity's engine: Screen (a fixed size) and QualitySettings (keeps its level).
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class QualitySettings
	{
		static int level;

		public static int vSyncCount { get; set; } = 1;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }

		// For StandInPlayer.Reset.
		internal static void Reset()
		{
			level = 0;
			vSyncCount = 1;
		}
	}
}
