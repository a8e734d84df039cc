// Stand-in for Unity's engine: UnityEngine.SceneManagement (Scene, LoadSceneMode, SceneManager).
// A load takes effect at the end of the frame (StandInPlayer): the old scene's root objects not kept by
// DontDestroyOnLoad are destroyed, the scene name is set, sceneUnloaded fires for the old scene,
// StandInPlayer.SceneBuilder builds the new one, then sceneLoaded fires. The first scene has the name "".
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0
	}

	public struct Scene
	{
		readonly string m_name;

		internal Scene(string name) { m_name = name; }

		public string name { get { return m_name; } }
	}

	public static class SceneManager
	{
		static string s_activeScene = "";

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static Scene GetActiveScene() { return new Scene(s_activeScene); }

		public static void LoadScene(string sceneName) { StandInPlayer.RequestSceneLoad(sceneName, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			StandInPlayer.RequestSceneLoad(sceneName, op);
			return op;
		}

		internal static void SetActiveSceneName(string sceneName) { s_activeScene = sceneName; }

		internal static void RaiseSceneUnloaded(Scene scene)
		{
			UnityAction<Scene> handlers = sceneUnloaded;
			if (handlers == null) return;
			foreach (UnityAction<Scene> h in handlers.GetInvocationList())
			{
				try { h(scene); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			UnityAction<Scene, LoadSceneMode> handlers = sceneLoaded;
			if (handlers == null) return;
			foreach (UnityAction<Scene, LoadSceneMode> h in handlers.GetInvocationList())
			{
				try { h(scene, mode); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void ResetScenes()
		{
			s_activeScene = "";
			sceneLoaded = null;
			sceneUnloaded = null;
		}
	}
}
