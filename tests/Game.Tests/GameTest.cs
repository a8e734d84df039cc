using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine stand-in, its own persistent data folder, and the game's statics
/// as a new start of the program has them.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		StandInPlayer.Reset();
		GameAccountManager.InitStaticVariables();
		Global.refreshGlobalVariables();
		Global.playInTestMode = false;
		Global.textSizeModify = 0;
		StorylineDialogManager.ForceDialogOnForTesting = false;
		StorylineDialogManager.StoryDialogIsActive = false;
		// The pet catalogue is a static singleton that synthesis and the pet scroller write into.
		PetCharacterManager.Instance.allGamePetProfilesArray = new PetCharacterManager().allGamePetProfilesArray;
		// The event manager keeps the listeners of objects the reset destroyed without OnDisable.
		foreach (FieldInfo f in typeof(GamePlayerEventManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			f.SetValue(GamePlayerEventManager.Instance, null);
		}
	}

	public virtual void Dispose()
	{
		StandInPlayer.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}

	/// <summary>Runs frames of 1/30 s until the condition holds; false if it did not within the time.</summary>
	protected static bool RunUntil(Func<bool> condition, float maxSeconds)
	{
		for (float t = 0f; t < maxSeconds; t += 1f / 30f)
		{
			if (condition()) return true;
			StandInPlayer.Frame(1f / 30f);
		}
		return condition();
	}
}
