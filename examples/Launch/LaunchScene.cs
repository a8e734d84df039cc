// The host's part: the first scene as Unity would load it, built from the game's own classes only.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The launch scene: a GameManager; the LaunchSceneGUI with its logo and title images (both transparent until
/// they fade in) and its loading screen (inactive until a load); the GraphicQualitySettingsGUI with its
/// Low/Medium/High tabs, each Button's onClick wired as the inspector would to setGameQualityInindex(6/7/8).
/// </summary>
public static class LaunchScene
{
	public static readonly string[] TabNames = { "Low", "Medium", "High" };

	/// <summary>Builds the scene; its quality panel leads to the rest (launchGUI, tabBtns).</summary>
	public static GraphicQualitySettingsGUI Build()
	{
		new GameObject("GameManager").AddComponent<GameManager>();

		// Inactive while the fields are set, so Awake finds them set, as in a loaded scene.
		GameObject canvas = new GameObject("LaunchCanvas");
		canvas.SetActive(false);

		LaunchSceneGUI launch = canvas.AddComponent<LaunchSceneGUI>();
		launch.ixdaLor = Add<Image>(canvas, "PresentsLogo");
		launch.ixdaLor.color = new Color(1f, 1f, 1f, 0f);
		launch.dawnblade = Add<Image>(canvas, "Title");
		launch.dawnblade.color = new Color(1f, 1f, 1f, 0f);

		LoadingScreenGUI loading = Add<LoadingScreenGUI>(canvas, "LoadingScreen");
		loading.loadingBarImg = Add<Image>(loading.gameObject, "LoadingBar");
		loading.gameObject.SetActive(false);
		launch.loadingScreenObj = loading.gameObject;

		GraphicQualitySettingsGUI quality = Add<GraphicQualitySettingsGUI>(canvas, "GraphicQualitySettings");
		quality.launchGUI = launch;
		quality.tabBtns = quality.gameObject.AddComponent<MultiTabButtons>();
		quality.tabBtns.tabButtons = new Button[TabNames.Length];
		for (int i = 0; i < TabNames.Length; i++)
		{
			Button tab = Add<Button>(quality.gameObject, TabNames[i]);
			Add<Image>(tab.gameObject, "Highlighted");
			int level = 6 + i;
			tab.onClick.AddListener(() => quality.setGameQualityInindex(level));
			quality.tabBtns.tabButtons[i] = tab;
		}

		canvas.SetActive(true);
		return quality;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}
}
