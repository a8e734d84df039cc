// Stand-in for Unity's engine: Application. persistentDataPath is the environment variable
// PERSISTENT_DATA_PATH (read on each access), else "./persistent-data".
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		static int s_targetFrameRate = -1;

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(path) ? "./persistent-data" : path;
			}
		}

		public static int targetFrameRate
		{
			get { return s_targetFrameRate; }
			set { s_targetFrameRate = value; }
		}

		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }

		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }

		internal static void ResetValues() { s_targetFrameRate = -1; }
	}
}
