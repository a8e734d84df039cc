// The start: plays the host's part for the first scene and runs the player loop until CharacterSelect loads.
// The game's Debug.Log lines print as they come; the lines in brackets are what the host observes.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		// With no argument the High tab is pressed; the name must match an entry of TabNames
		// exactly, case included.
		string tabName = args.Length > 0 ? args[0] : "High";
		int tab = Array.IndexOf(LaunchScene.TabNames, tabName);
		if (tab < 0)
		{
			Console.Error.WriteLine("usage: dotnet run --project examples/Launch -- [Low|Medium|High]");
			// Exit codes: 2 for a bad tab name, 1 if CharacterSelect is not reached within the
			// time limit, 0 on success.
			return 2;
		}

		GraphicQualitySettingsGUI quality = LaunchScene.Build();
		LaunchSceneGUI launch = quality.launchGUI;
		StandInPlayer.Frame(1f / 30f);
		for (int i = 0; i < quality.tabBtns.tabButtons.Length; i++)
		{
			if (quality.tabBtns.tabButtons[i].transform.Find("Highlighted").gameObject.activeSelf) Host("selected tab at start: " + LaunchScene.TabNames[i]);
		}

		// stage moves from 0 to 4, each step at most once and in order: logo in, logo out, title
		// shown and tab pressed, loading screen seen.
		int stage = 0;
		// At 1/30 s per frame, the 30 s limit allows about 900 frames.
		while (Time.time < 30f)
		{
			StandInPlayer.Frame(1f / 30f);
			if (SceneManager.GetActiveScene().name == "CharacterSelect")
			{
				// A non-null GameManager.instance after the scene change is reported as the
				// manager being kept.
				Host("scene loaded: CharacterSelect; GameManager kept: " + (GameManager.instance != null));
				return 0;
			}
			float logo = launch.ixdaLor.color.a;
			if (stage == 0 && logo >= 1f) { Host("logo faded in"); stage = 1; }
			else if (stage == 1 && logo <= 0f) { Host("logo faded out"); stage = 2; }
			else if (stage == 2 && launch.dawnblade.color.a >= 1f)
			{
				Host("title shown; pressing the " + tabName + " tab");
				// Invoking onClick runs the listener LaunchScene.Build added, so the High tab
				// (index 2) calls setGameQualityInindex(8).
				quality.tabBtns.tabButtons[tab].onClick.Invoke();
				Host("quality chosen: PlayerPrefs GameQuality = " + PlayerPrefs.GetInt("GameQuality")
					+ ", Unity quality level = " + QualitySettings.GetQualityLevel());
				stage = 3;
			}
			else if (stage == 3 && launch.loadingScreenObj.activeSelf)
			{
				Host("loading screen shown");
				stage = 4;
			}
		}
		Host("CharacterSelect was not reached");
		return 1;
	}

	static void Host(string line)
	{
		Console.WriteLine("[" + Time.time.ToString("0.00") + " s] " + line);
	}
}
