/*
 * Exercises three presentation features by loading scenes and running simulated frames: mini map
 * icons on the player, chests, quest givers and monsters; the music tracks and the audio toggles
 * and click sounds of the stage GUI; and camera preset cycling, including the preset a quest giver
 * imposes. Each test builds or loads a scene through StageScene, HomeTownScene or SceneManager
 * with StandInPlayer's scene builder. It then advances time with StandInPlayer.Frame and Run, or
 * the inherited RunUntil, and asserts on components. The constructor opens a log capture and saves
 * a Blade Master profile before every test, and every test ends by requiring that no exception was
 * logged.
 */
using System.Collections.Generic;
using DMM;
using PixelCrushers;
using PixelCrushers.QuestMachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The mini map, sound and music, and camera presets.</summary>
public class PresentationTests : GameTest
{
	/// <summary>
	/// The class whose profile the constructor saves, so the loaded scenes have a player to build.
	/// </summary>
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;

	/// <summary>
	/// Records log output for the whole test, and each test's last assertion requires its exception
	/// list to be empty, with the captured text as the failure message.
	/// </summary>
	readonly LogCapture log;

	public PresentationTests()
	{
		// The capture starts before the profile is saved, so anything logged while saving is
		// recorded too.
		log = Scenes.CaptureLog();
		Scenes.SaveProfile(Blade);
	}

	public override void Dispose()
	{
		// The capture is closed before the base teardown runs.
		log.Dispose();
		base.Dispose();
	}

	// The stage's mini map as the scene holds it: the DMMap, and MiniMapControl (on its own object, after the prefab
	// references) with the map's (inactive) camera and the player icon.
	static MiniMapControl MiniMap(DMMap map)
	{
		GameObject go = new GameObject("MiniMapControl");
		MiniMapControl c = Scenes.Add<MiniMapControl>(go);
		c.dmmap = map;
		// The false argument makes the camera's object start inactive; the mini map test expects
		// it to be active once the stage has run.
		c.minimapCamera = Scenes.Add<Camera>(Scenes.Child(go, "MiniMapCamera", false));
		c.playerIcon = Scenes.Sprite("PlayerArrow");
		return c;
	}

	/// <summary>
	/// Checks mini map icons on the player, a chest, a quest giver and both monster waves, that the
	/// giver's icon hides once nothing is on offer, and that a killed monster's icon stays until
	/// its object is destroyed.
	/// </summary>
	[Fact]
	public void TheMiniMapMarksThePlayerChestsGiversAndMonsters_AndAKilledMonstersIconGoesWithIt()
	{
		// The order fixes the indices asserted below: icons[0] for ordinary monsters, icons[1] for
		// the boss, icons[2] for the chest and icons[3] for the quest giver.
		string[] names = { "GlowCircle_ExtraSmall", "GlowCircle", "BaddieIcon", "EventIcon" };
		Sprite[] icons = System.Array.ConvertAll(names, Scenes.Sprite);
		// Configured before the scene loads, so the sprites are in place when the stage creates
		// its icons.
		Scenes.Configure(sh => sh.sprites.minimapSprites = icons);
		MiniMapControl mini = null;
		Quest offer = ScriptableObject.CreateInstance<Quest>();
		offer.id = new StringField("Quest-1");
		QuestGiver elder = null;
		// Runs when the scene loads. The DMMap and the Elder, with its offer already in its quest
		// list, exist before StageScene.Builder builds the stage, and the MiniMapControl is
		// attached last.
		StandInPlayer.SceneBuilder = n =>
		{
			DMMap map = Scenes.Add<DMMap>(new GameObject("MiniMap"));
			elder = Scenes.Add<QuestGiver>(Scenes.Root("Elder"));
			elder.id = new StringField("Elder");
			elder.questList.Add(offer);
			Scenes.Wake(elder.gameObject);
			StageScene.Builder(n);
			mini = MiniMap(map);
		};
		// One frame of 1/30 s lets the load and the builder run before StageScene.Current is read.
		SceneManager.LoadScene("GameStage01");
		StandInPlayer.Frame(1f / 30f);
		StageScene stage = StageScene.Current;
		// The chest is added after the load, so the 1.5 s run that follows must give it an icon
		// too.
		GameStageTreasureChest chest = stage.Add<GameStageTreasureChest>("TreasureChest", new Vector3(3f, 0f, 3f));
		StandInPlayer.Run(1.5f);

		// The stage's minimap is the map built above, and its first config focuses on the player's
		// transform.
		Assert.Same(mini.dmmap, stage.scene.minimap);
		Assert.Same(stage.player.transform, mini.dmmap.configs[0].objectToFocusOn);
		Assert.True(mini.minimapCamera.gameObject.activeSelf);
		DMMapIcon icon = stage.player.GetComponent<DMMapIcon>();
		Assert.Same(mini.playerIcon, icon.icon);
		Assert.Equal(Color.green, icon.tint);
		Assert.True(icon.rotate);
		icon = chest.GetComponent<DMMapIcon>();
		Assert.Same(icons[2], icon.icon);
		Assert.Equal(Color.yellow, icon.tint);
		icon = elder.GetComponent<DMMapIcon>();
		Assert.Same(icons[3], icon.icon);
		Assert.True(icon.iconGO.activeSelf);
		offer.SetState(QuestState.Active);   // nothing more to offer
		StandInPlayer.Run(0.2f);
		// Within 0.2 s of the quest going active the giver's icon object is hidden.
		Assert.False(icon.iconGO.activeSelf);

		stage.Enter(3);
		// Waits up to 5 s for the first wave of four monsters.
		Assert.True(RunUntil(() => stage.Spawned().Count == 4, 5f));
		StandInPlayer.Run(0.7f);   // ready 1 s after spawning
		List<Monster> wave = stage.Spawned();
		foreach (Monster m in wave)
		{
			icon = m.GetComponent<DMMapIcon>();
			Assert.Same(icons[0], icon.icon);
			Assert.Equal(Color.red, icon.tint);
		}
		// Killing every monster of the first wave must bring a spawned count of five, which the
		// test treats as the boss wave.
		foreach (Monster m in wave) stage.Kill(m);
		Assert.True(RunUntil(() => stage.Spawned().Count == 5, 5f));   // the boss wave
		StandInPlayer.Run(0.7f);
		Monster boss = stage.Spawned().Find(m => m.monsterIsBoss);
		Assert.Same(icons[1], boss.GetComponent<DMMapIcon>().icon);
		Assert.NotNull(wave[0].GetComponent<DMMapIcon>());   // a dead monster keeps its icon until it goes
		foreach (Monster m in wave) m.deathAnimationFinished();   // the death animation's end (its state behaviour)
		// Destroyed Unity objects compare equal to null, so this waits up to 2 s for every monster
		// of the first wave to be destroyed once its death animation reports its end.
		Assert.True(RunUntil(() => wave.TrueForAll(m => m == null), 2f));
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	/// <summary>
	/// The audio ID of the track the AudioController reports as current; the music tests poll it by
	/// name.
	/// </summary>
	static string Music { get { return AudioController.GetCurrentMusic().audioID; } }

	/// <summary>
	/// Waits up to 5 s for exactly count spawned monsters, then kills each, so a wave of another
	/// size fails the test.
	/// </summary>
	static void KillWave(StageScene stage, int count)
	{
		Assert.True(RunUntil(() => stage.Spawned().Count == count, 5f));
		foreach (Monster m in stage.Spawned()) stage.Kill(m);
	}

	/// <summary>
	/// Checks GameStage08's theme then its battle theme after entering, and that the music and
	/// effect toggles act independently. It also checks that each click sound component plays.
	/// </summary>
	[Fact]
	public void GameStage08PlaysItsThemeThenItsBattleTheme_AndThePauseTogglesAndClickSoundsDriveTheAudio()
	{
		StageScene stage = StageScene.Load("GameStage08");
		StandInPlayer.Run(0.5f);
		Assert.Equal("LavaCaves_ThemeSong", Music);
		stage.Enter(1);
		Assert.True(RunUntil(() => Music == "LavaCaves_Battle", 3f));

		InGameGUIScript gui = stage.gui;   // the pause menu's music and effects toggles
		// Turning music off must leave effects unmuted; only the effects toggle mutes sound.
		gui.toggleSoundMusic(false);
		Assert.False(AudioController.musicEnabled);
		Assert.False(AudioController.soundMuted);
		gui.toggleSoundEffects(false);
		Assert.True(AudioController.soundMuted);
		gui.toggleSoundMusic(true);
		gui.toggleSoundEffects(true);
		Assert.True(AudioController.musicEnabled);
		Assert.False(AudioController.soundMuted);

		GameObject pause = stage.guiRoot.transform.Find("PauseBtn").gameObject;
		Scenes.Add<GUIButtonClickSound>(pause).audioID = "Button_Click_HT_Open";
		// A GUIButtonClickSound click is expected to create an object named "AudioObject "
		// followed by its audio ID.
		pause.GetComponent<GUIButtonClickSound>().OnPointerClick(new PointerEventData(null));
		Assert.NotNull(GameObject.Find("AudioObject Button_Click_HT_Open"));
		// The resume button is created inactive and activated before the click. The plugin's
		// GUIButtonClickSound gets no audio ID here, and the click is expected to play
		// Button_Click_Default.
		GameObject resume = Scenes.Child(stage.guiRoot, "ResumeBtn", false);
		Button button = Scenes.Add<Button>(resume);
		Scenes.Add<Assets.Plugins.ButtonSoundsEditor.GUIButtonClickSound>(resume);
		resume.SetActive(true);
		button.onClick.Invoke();
		Assert.NotNull(GameObject.Find("AudioObject Button_Click_Default"));
		Assets.Plugins.ButtonSoundsEditor.ButtonClickSound click = Scenes.Add<Assets.Plugins.ButtonSoundsEditor.ButtonClickSound>(pause);
		click.AudioSource = Scenes.Add<AudioSource>(pause);
		click.ClickSound = new AudioClip();
		Assert.False(click.AudioSource.isPlaying);
		// ButtonClickSound plays its clip on the AudioSource it is given, so isPlaying turns true
		// only after the click.
		click.OnPointerClick(new PointerEventData(null));
		Assert.True(click.AudioSource.isPlaying);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	/// <summary>
	/// Traces the music of GameStage01 from its theme to the boss theme, through a fade, to the win
	/// theme and the open victory menu, then to the home town theme after returning to the main
	/// menu.
	/// </summary>
	[Fact]
	public void ABossBringsTheBossTheme_ClearingTheStageTheWinTheme_AndHomeTownItsOwn()
	{
		StageScene stage = StageScene.Load("GameStage01");
		StandInPlayer.Run(0.5f);
		Assert.Equal("MountainTheme_ThemeSong", Music);
		stage.Enter(3);
		// A first wave of four and then one of five; the boss theme must start between them.
		KillWave(stage, 4);
		Assert.True(RunUntil(() => Music == "MountainTheme_Boss", 5f));
		KillWave(stage, 5);
		Assert.True(RunUntil(() => Music == "FadeToNoMusic", 1.5f));   // a second after the boss dies
		Assert.True(RunUntil(() => Music == "GameOverWin", 7f));
		Assert.True(stage.gui.gameOverVictoryGUI.menuIsOpen);
		// The builder is switched first, so the scene that returning to the main menu loads is
		// built as the home town.
		StandInPlayer.SceneBuilder = n => HomeTownScene.Build();
		stage.gui.returnToMainMenu();
		Assert.True(RunUntil(() => Music == "HomeTown_ThemeSong", 3f));
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	/// <summary>
	/// A preset with the given name and distance, pitch 40 and target tracking on; the distance is
	/// what the tests read back as cam.distanceFromPlayer.
	/// </summary>
	static CameraPresetObject Preset(string name, float distance)
	{
		CameraPresetObject p = ScriptableObject.CreateInstance<CameraPresetObject>();
		p.cameraPreset_Data = new PlayerCameraPreset { presetName = name, distanceFromTarget = distance, pitchAngle = 40f, shouldTrackTarget = true };
		return p;
	}

	/// <summary>
	/// Cycles three presets with the next button, and checks that a giver's preset holds while the
	/// player talks and gives way to the selected one after the player leaves.
	/// </summary>
	[Fact]
	public void NextPresetSwitchesTheCameraAndWraps_AndAQuestGiverSetsItsPresetUntilThePlayerLeaves()
	{
		HomeTownScene town = HomeTownScene.Build();
		CameraPresetSetter setter = Scenes.Add<CameraPresetSetter>(Scenes.Root("CameraPresetSetter"));
		CameraPresetObject[] presets = { Preset("Near", 6f), Preset("Mid", 9f), Preset("Far", 12f) };
		setter.cameraPresets.AddRange(presets);
		Button next = Scenes.Add<Button>(Scenes.Child(town.canvas, "NextCameraBtn"));
		next.onClick.AddListener(setter.nextCameraPresetIndex);
		// Woken only after its presets are added and the button is wired.
		Scenes.Wake(setter.gameObject);
		// An Elder with no quests and auto triggering off, 6 units along z from the origin.
		QuestTrigger elder = QuestScene.Giver("Elder", new Vector3(0f, 0f, 6f), false);
		StandInPlayer.Run(0.5f);
		PlayerCameraScript cam = town.shared.playerCamera;
		// The first preset, Near, applies at start, so the distance is 6.
		Assert.Same(presets[0], cam.activeCameraPreset);
		Assert.Equal(6f, cam.distanceFromPlayer);
		next.onClick.Invoke();
		Assert.Same(presets[1], cam.activeCameraPreset);
		next.onClick.Invoke();
		next.onClick.Invoke();   // past the last: the first again
		Assert.Same(presets[0], cam.activeCameraPreset);
		setter.setCameraPresetIndex(5);   // no such preset: the camera keeps its own
		Assert.Same(presets[0], cam.activeCameraPreset);
		// After the out of range index, the next press lands on Near rather than Mid, so the press
		// wraps as if from past the end. The press after that reaches Mid, so the distance is 9.
		next.onClick.Invoke();
		Assert.Same(presets[0], cam.activeCameraPreset);
		next.onClick.Invoke();
		Assert.Equal(9f, cam.distanceFromPlayer);

		town.player.transform.position = new Vector3(0f, 0f, 4f);   // talk to the Elder with its action button
		StandInPlayer.Run(0.3f);
		// The Elder's action button calls the trigger's activateQuestDialog, which is expected to
		// apply the Elder's preset and target the Elder.
		elder.GetComponent<PerformActionButton>()._performActionBtn.GetComponent<Button>().onClick.Invoke();
		Assert.Same(elder.cameraPreset, cam.activeCameraPreset);
		Assert.Same(elder.gameObject, cam.targetObject);
		next.onClick.Invoke();   // no other preset while talking
		Assert.Same(elder.cameraPreset, cam.activeCameraPreset);
		// At z -6 the player is 12 from the Elder, far outside both radii. The test expects the
		// Mid preset chosen earlier to be restored and overrides allowed again.
		town.player.transform.position = new Vector3(0f, 0f, -6f);
		StandInPlayer.Run(0.3f);
		Assert.Same(presets[1], cam.activeCameraPreset);
		Assert.True(cam.allowPresetOverride);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}
}
