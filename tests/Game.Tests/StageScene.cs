// StageScene.cs -- the story stage scenes "GameStage01".."GameStage20", built on Scenes.Shared(). API (add, never rename):
//   StageScene.Load(sceneName = "GameStage01") -> stage   loads the scene by name (SceneBuilder = StageScene.Builder)
//                                      and runs the frame that builds it: Awake done, Start comes with the next frame
//   StageScene.Builder(sceneName)      the host's builder: builds "GameStageNN" (script GameStage1..8, GameStage09, 10..20)
//   StageScene.Build(sceneName) -> stage   the shared parts and the stage, woken now; StageScene.Current is the last one
//   StageScene.Arena() -> stage        what every battle scene starts with: Scenes.Shared() with the stage prefabs below,
//                                      map and playerSpawn; then stage.BuildGUI() (the InGameGUI canvas: gui, guiRoot) and
//                                      stage.Open(script) -> scene (GameSceneManager with the script; all woken now)
//   StageScene.MonsterPrefab<T>(name) / MonsterPrefab(type, name)  a monster prefab (Animator with knockback states;
//                                      meshes BodyMesh, Weapon, golem, BigFins, L/RWeapon1-4; its VFX fields filled)
//   StageScene.Controller(states...)   an animator controller having these states (HasState finds them)
//   StageScene.TextBoxPrefab(name)     a GameSceneGUITextBox prefab (drop labels, portal titles)
//   fields: shared, scene (GameStageScene, tag GameSceneManager), gui (InGameGUIScript on "InGameGUI"), guiRoot,
//           map (tag GameMap), triggers[n], gates[n], spawnGroups[n] (n = 1..Areas; area n centred at z = 30n),
//           playerSpawn (origin); player (after Load/Build)
//   stage.Add<T>(name, position)       an object with T under the map (do it before the first frame if the stage's
//                                      Start must find it, e.g. AttackableObjects); it wakes at once
//   stage.Enter(area)                  the player walks into battle area n (physics: OnTriggerEnter on its trigger)
//   stage.Touch(obj, message)          physics calls message ("OnTriggerEnter", "OnTriggerExit"...) with the player's collider
//   stage.Spawned()                    the monsters and bosses of the active area that have spawned and can be hurt
//   stage.Kill(monster)                the player hits the monster for more than its health and defence
// Shared parts written here for now (Scenes.cs lacks them): player prefabs' layer COL_MAINPLAYER and knockback
// states and VFX fields; every MonsterReferences prefab (class named after the field); every GeneralVFXReferences
// prefab (coin and item drops with their text box); GeneralSFXReferences.audioController and barrierGate; the
// Resources "SlashTrailVFX" and "NinjaSlashTrailVFX" with their "SlashTrail" particle child.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class StageScene
{
	public const int Areas = 8;
	public static StageScene Current;

	public SharedParts shared;
	public GameStageScene scene;
	public InGameGUIScript gui;
	public GameObject map, playerSpawn, guiRoot;
	public BattleTriggerAreaScript[] triggers = new BattleTriggerAreaScript[Areas + 1];
	public BattleAreaGate[] gates = new BattleAreaGate[Areas + 1];
	public BattleAreaSpawnPointGroup[] spawnGroups = new BattleAreaSpawnPointGroup[Areas + 1];

	public MainPlayerCharacter player { get { return scene.player; } }

	public static StageScene Load(string sceneName = "GameStage01")
	{
		StandInPlayer.SceneBuilder = Builder;
		SceneManager.LoadScene(sceneName);
		StandInPlayer.Frame(1f / 30f);
		return Current;
	}

	public static void Builder(string sceneName)
	{
		if (sceneName.StartsWith("GameStage")) Build(sceneName);
	}

	public static StageScene Build(string sceneName)
	{
		int n = int.Parse(sceneName.Substring("GameStage".Length));
		Type script = typeof(GameStageScene).Assembly.GetType(n == 9 ? "GameStage09" : "GameStage" + n);
		StageScene s = Arena();
		for (int a = 1; a <= Areas; a++)
		{
			Vector3 centre = new Vector3(0f, 0f, 30f * a);
			s.triggers[a] = Scenes.Child<BattleTriggerAreaScript>(s.map, "BattleTriggerArea" + a);
			s.triggers[a].battleAreaNumber = a;
			s.triggers[a].transform.position = centre;
			s.gates[a] = Scenes.Add<BattleAreaGate>(Mesh(s.map, "BarrierGate" + a));
			s.gates[a].gateForBattleAreas = new[] { a };
			s.gates[a].transform.position = centre + new Vector3(0f, 0f, -10f);
			foreach (string part in new[] { "BarrierPattern", "LEdge", "REdge", "TopEdge", "EdgeP2" }) Mesh(s.gates[a].gameObject, part);
			s.spawnGroups[a] = Scenes.Child<BattleAreaSpawnPointGroup>(s.map, "SpawnPoints" + a);
			s.spawnGroups[a].spawnPointsForBattleAreaNumber = a;
			for (int p = 0; p < 6; p++)
			{
				Scenes.Child(s.spawnGroups[a].gameObject, "SpawnPoint" + p).transform.position = centre + new Vector3(3f * (p % 3) - 3f, 0f, 3f * (p / 3));
			}
		}

		s.BuildGUI();
		Current = s;
		s.Open(script);
		return s;
	}

	// What every battle scene starts with: the shared parts with the stage prefabs, the map with the player's spawn point.
	public static StageScene Arena()
	{
		StageScene s = new StageScene();
		s.shared = Scenes.Shared();
		SharedPrefabs(s.shared);
		s.map = Scenes.Root("GameMap", "GameMap");
		s.playerSpawn = Scenes.Child(s.map, "PlayerSpawnPoint");
		s.playerSpawn.tag = "PlayerSpawnPoint";
		Scenes.Add<PlayerSpawnPoint>(s.playerSpawn);
		return s;
	}

	// The scene manager with the scene's script (tag GameSceneManager); then wakes the shared parts, map, GUI and it.
	public GameStageScene Open(Type script)
	{
		GameObject sceneObj = Scenes.Root("GameSceneManager", "GameSceneManager");
		scene = (GameStageScene)Scenes.Add(sceneObj, script);
		shared.Wake();
		Scenes.Wake(map, guiRoot, sceneObj);
		return scene;
	}

	// Shared parts the stage scripts reach that Scenes.Shared() leaves empty: the player prefabs' layer and
	// knockback states, the monsters, the VFX, drop and audio prefabs.
	static GameObject prefabsMadeIn;
	static readonly Dictionary<string, GameObject> monsters = new Dictionary<string, GameObject>();
	static GameObject coinDrop, itemDrop, audioCtrl, gateSound, hpBar, bossHPBar, sceneText, lootedBox, itemIcon;

	static void SharedPrefabs(SharedParts sh)
	{
		if (prefabsMadeIn != Scenes.Prefabs) MakePrefabs();
		foreach (FieldInfo f in typeof(MonsterReferences).GetFields()) f.SetValue(sh.monsters, monsters[f.Name]);
		foreach (FieldInfo f in typeof(GeneralVFXReferences).GetFields())
		{
			if (f.FieldType == typeof(GameObject) && f.GetValue(sh.vfx) == null) f.SetValue(sh.vfx, Scenes.Prefabs.transform.Find(f.Name).gameObject);
		}
		sh.vfx.coinDropCollectable = coinDrop;
		sh.vfx.gameItemDropCollectable = itemDrop;
		sh.sfx.audioController = audioCtrl;
		sh.sfx.barrierGate = gateSound;
	}

	static void MakePrefabs()
	{
		prefabsMadeIn = Scenes.Prefabs;
		foreach (GamePlayerClassType cls in new[] { GamePlayerClassType.kPlayerClassBladeMaster, GamePlayerClassType.kPlayerClassMage, GamePlayerClassType.kPlayerClassRogueAssassin })
		{
			GameObject p = Scenes.PlayerPrefab(cls);
			p.layer = LayerMask.NameToLayer("COL_MAINPLAYER");
			p.GetComponent<Animator>().runtimeAnimatorController = Controller("DefaultKnockback", "StrongKnockback", "FallKnockback");
			FillPrefabFields(p);
		}
		// One prefab per MonsterReferences field, of the class named after it (plain Monster where the game has none).
		foreach (FieldInfo f in typeof(MonsterReferences).GetFields())
		{
			Type t = f.Name == "trollBeserker" ? typeof(MonsterTrollBerserker)
				: typeof(Monster).Assembly.GetType("Monster" + char.ToUpper(f.Name[0]) + f.Name.Substring(1)) ?? typeof(Monster);
			monsters[f.Name] = MonsterPrefab(t, f.Name);
		}
		MonsterMagicTortoise tortoise = monsters["magicTortoise"].GetComponent<MonsterMagicTortoise>();
		Scenes.Add<GameObjectTransformAnimator>(tortoise.incomingAtkWarningMarker);
		Scenes.Add<ProjectileShooter>(tortoise.magicShotVFXPrefab);

		// The slash trail resources that slashes load, each with its particle child.
		foreach (string trail in new[] { "SlashTrailVFX", "NinjaSlashTrailVFX" }) Scenes.Child<ParticleSystem>((GameObject)Resources.Load(trail), "SlashTrail");
		foreach (FieldInfo f in typeof(GeneralVFXReferences).GetFields()) if (f.FieldType == typeof(GameObject)) Scenes.Prefab(f.Name);
		Scenes.Add<GameObjectTransformAnimator>(Scenes.Prefabs.transform.Find("incomingAtkRoundMarker").gameObject);
		foreach (string marker in new[] { "incomingAtkRectMarker", "incomingAtkAngleMarker" })
		{
			GameObject go = Scenes.Prefabs.transform.Find(marker).gameObject;
			Scenes.Add<DestroyWithTimer>(go);
			Scenes.Add<MaterialFadeInOutAnimator>(Mesh(go, "Marker"));
		}
		GameObject textBox = TextBoxPrefab("DropTextBox");
		CoinDropCollectable coin = Scenes.Add<CoinDropCollectable>(Scenes.Prefab("CoinDrop"));
		coin.guiTextBox = textBox;
		coin.coinPickupVFX = Scenes.Prefab("CoinPickupVFX");
		coinDrop = coin.gameObject;
		itemDrop = Scenes.Prefab("GameItemDrop");
		Scenes.Add<Rigidbody>(itemDrop);
		Scenes.Child(itemDrop, "Wrapper");
		GameItemDropCollectable item = Scenes.Add<GameItemDropCollectable>(itemDrop);
		item.guiTextBox = textBox;
		item.gameItemRarityBG = Scenes.Child<SpriteRenderer>(itemDrop, "RarityBG");
		item.gameItemArtwork = Scenes.Child<SpriteRenderer>(itemDrop, "Artwork");
		item.greenVFX = item.blueVFX = item.purpleVFX = item.orangeVFX = Scenes.Prefab("ItemRarityVFX");
		audioCtrl = Scenes.Prefab("GameStageAudioCTRL");
		gateSound = Scenes.Prefab("BarrierGateSound");

		EnemyHPBarScript bar = Scenes.Add<EnemyHPBarScript>(Scenes.Prefab("EnemyHPBar"));
		bar.gameObject.AddComponent<RectTransform>();
		Scenes.Child<Image>(bar.gameObject, "Bar");
		hpBar = bar.gameObject;
		EnemyHPBarScript bossBar = Scenes.Add<EnemyHPBarScript>(Scenes.Prefab("BossHPBar"));
		Scenes.Child<Image>(bossBar.gameObject, "Bar");
		Scenes.Child<Image>(bossBar.gameObject, "UnderBar");
		Scenes.Child<Text>(bossBar.gameObject, "BossNameTxt");
		Scenes.Child(bossBar.gameObject, "RedGlow", false);
		bossHPBar = bossBar.gameObject;
		GameSceneTxt txt = Scenes.Add<GameSceneTxt>(Scenes.Prefab("GameSceneText"));
		GameObject t2 = sceneText = txt.gameObject;
		Scenes.Add<Animator>(t2);
		txt.defaultTxt = Scenes.Child<Text>(t2, "Default");
		txt.damageTxt = Scenes.Child<Text>(t2, "Damage");
		txt.criticalDamageTxt = Scenes.Child<Text>(t2, "CriticalDamage");
		txt.damageToPlayerTxt = Scenes.Child<Text>(t2, "DamageToPlayer");
		txt.bossRageModeTxt = Scenes.Child<Text>(t2, "BossRageMode");
		txt.collectedCoinsIcon = Scenes.Child(t2, "CollectedCoins");
		Scenes.Child<Text>(txt.collectedCoinsIcon, "CoinsTxt");
		txt.playerBuffAttrIcon = Scenes.Child<Image>(t2, "BuffIcon");
		txt.playerBuffTxt = Scenes.Child<Text>(t2, "BuffTxt");
		lootedBox = Scenes.Prefab("ItemLootedNotification");
		Scenes.Child<Text>(lootedBox, "Txt");
		itemIcon = Scenes.ItemIcon(Scenes.Prefabs, "GameItemIcon").gameObject;
	}

	public static GameObject MonsterPrefab<T>(string name) where T : Monster { return MonsterPrefab(typeof(T), name); }

	public static GameObject MonsterPrefab(Type monsterClass, string name)
	{
		GameObject go = Scenes.Prefab(name);
		Scenes.Add<Animator>(go).runtimeAnimatorController = Controller("DefaultKnockback", "StrongKnockback", "FallKnockback");
		foreach (string mesh in new[] { "BodyMesh", "Weapon", "golem", "BigFins" }) Mesh(go, mesh);
		for (int i = 1; i <= 4; i++)
		{
			Mesh(go, "LWeapon" + i);
			Mesh(go, "RWeapon" + i);
		}
		Scenes.Add(go, monsterClass);
		FillPrefabFields(go);
		return go;
	}

	// The VFX prefab fields (GameObject) left empty on a prefab's scripts get an empty prefab each.
	static void FillPrefabFields(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			foreach (FieldInfo f in mb.GetType().GetFields())
			{
				if (f.FieldType == typeof(GameObject) && f.GetValue(mb) == null) f.SetValue(mb, Scenes.Prefab(go.name + "." + f.Name));
			}
		}
	}

	public static RuntimeAnimatorController Controller(params string[] states)
	{
		RuntimeAnimatorController c = new RuntimeAnimatorController();
		AnimationClip[] clips = new AnimationClip[states.Length];
		for (int i = 0; i < states.Length; i++)
		{
			clips[i] = new AnimationClip();
			clips[i].name = states[i];
		}
		c.animationClips = clips;
		return c;
	}

	static GameObject Mesh(GameObject parent, string name)
	{
		GameObject go = Scenes.Child(parent, name);
		Material mat = new Material();
		mat.shader = Shader.Find("Standard");
		Scenes.Add<Renderer>(go).material = mat;
		return go;
	}

	public static GameObject TextBoxPrefab(string name)
	{
		GameSceneGUITextBox box = Scenes.Add<GameSceneGUITextBox>(Scenes.Prefab(name));
		GameObject go = box.gameObject;
		box.standardTxt = Scenes.Child<Text>(go, "Standard");
		box.goldCoinsTxt = Scenes.Child<Text>(go, "GoldCoins");
		box.purpleGameItemTxt = Scenes.Child<Text>(go, "Purple");
		box.blueGameItemTxt = Scenes.Child<Text>(go, "Blue");
		box.greenGameItemTxt = Scenes.Child<Text>(go, "Green");
		box.orangeGameItemTxt = Scenes.Child<Text>(go, "Orange");
		return go;
	}

	// The "InGameGUI" canvas with what the stage flow dereferences.
	public void BuildGUI()
	{
		guiRoot = Scenes.Root("InGameGUI");
		gui = Scenes.Add<InGameGUIScript>(guiRoot);
		gui.gameSceneGUIElementsHolder = Scenes.Child(guiRoot, "GameSceneGUIElements");
		gui.joystick = Scenes.Child<CnControls.SimpleJoystick>(guiRoot, "Joystick");
		gui.atkBtn = Scenes.Child<AttackButtonScript>(guiRoot, "AttackBtn");
		Scenes.Add<Image>(gui.atkBtn.gameObject);
		Scenes.Child(guiRoot, "PauseBtn");
		Scenes.Child(guiRoot, "ConfirmQuitPopup", false);
		gui.timerCounterTxt = Scenes.Child<Text>(Scenes.Child(guiRoot, "Timer"), "TimerTxt");

		PlayerInfoHUD hud = gui.playerInfoGUI = Scenes.Child<PlayerInfoHUD>(guiRoot, "PlayerInfoHUD");
		hud.avatarImg = Scenes.Child<Image>(hud.gameObject, "Avatar");
		hud.playerLvlTxt = Scenes.Child<Text>(hud.gameObject, "Level");
		hud.HPTxt = Scenes.Child<Text>(hud.gameObject, "HP");
		hud.MPTxt = Scenes.Child<Text>(hud.gameObject, "MP");
		hud.hpBar = Scenes.Child<Image>(hud.gameObject, "HPBar");
		hud.mpBar = Scenes.Child<Image>(hud.gameObject, "MPBar");
		hud.xpBar = Scenes.Child<Image>(hud.gameObject, "XPBar");
		hud.playerBuffsHolder = Scenes.Child(hud.gameObject, "Buffs").transform;

		gui.skillActivationButtons = new GamePlaySkillIcon[5];
		for (int i = 0; i < 5; i++)
		{
			GamePlaySkillIcon icon = gui.skillActivationButtons[i] = Scenes.Child<GamePlaySkillIcon>(guiRoot, "SkillIcon" + (i + 1));
			GameObject go = icon.gameObject;
			icon.skillArtImage = Scenes.Child<Image>(go, "Art");
			icon.skillIconOutline = Scenes.Child<Image>(go, "Outline");
			icon.skillLockImageObj = Scenes.Child(go, "Lock");
			icon.skillUnlockLvlTxt = Scenes.Child<Text>(go, "UnlockLvl");
			icon.skillDisabledImg = Scenes.Child<Image>(go, "Disabled");
			icon.radialFillImg = Scenes.Child<Image>(go, "RadialFill");
			icon.cooldownCounterTxt = Scenes.Child<Text>(go, "Cooldown");
		}
		gui.rapidButtonMasherGUI = Scenes.Add<GamePlayRapidButtonMasher>(Scenes.Child(guiRoot, "RapidButtonMasher", false));

		gui.enemyHPBarRef = hpBar;
		gui.bossEnemyHPBarRef = bossHPBar;
		gui.gameSceneText = sceneText;
		gui.itemLootedNotificationTxtBox = lootedBox;
		gui.lowHPScreenBloodEffect = Scenes.Child(guiRoot, "LowHPBlood", false);
		gui.extremeLowHPScreenBloodEffect = Scenes.Child(guiRoot, "ExtremeLowHPBlood", false);

		LevelUpHUD lvl = gui.levelUpHUD = Scenes.Child<LevelUpHUD>(guiRoot, "LevelUpHUD");
		lvl.levelReachedTxt = Scenes.Child<Text>(lvl.gameObject, "LevelReached");
		lvl.hpTxt = Scenes.Child<Text>(lvl.gameObject, "HP");
		lvl.mpTxt = Scenes.Child<Text>(lvl.gameObject, "MP");
		lvl.atkTxt = Scenes.Child<Text>(lvl.gameObject, "Atk");
		lvl.defTxt = Scenes.Child<Text>(lvl.gameObject, "Def");

		GameOverVictoryGUI win = gui.gameOverVictoryGUI = Scenes.Add<GameOverVictoryGUI>(Scenes.Child(guiRoot, "GameOverVictoryGUI", false));
		GameObject w = win.gameObject;
		win.ratingLetterImg = Scenes.Child<Image>(w, "RatingLetter");
		win.ratingLetterSprites = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		win.timerText = Scenes.Child<Text>(w, "Timer");
		win.timeReqForS = Scenes.Child<Text>(w, "TimeS");
		win.timeReqForA = Scenes.Child<Text>(w, "TimeA");
		win.timeReqForB = Scenes.Child<Text>(w, "TimeB");
		win.xpTxt = Scenes.Child<Text>(w, "XP");
		win.coinsTxt = Scenes.Child<Text>(w, "Coins");
		win.itemScroller = Scenes.Child<CustomScrollRect>(w, "ItemScroller");
		win.scrollerContentTab = Scenes.Child(win.itemScroller.gameObject, "Content");
		win.scrollerContentRect = win.scrollerContentTab.AddComponent<RectTransform>();
		win.gameItemHUD = Scenes.Child(w, "GameItemHUD", false);
		win.gameItemNonEquipmentHUD = Scenes.Child(w, "GameItemNonEquipmentHUD", false);
		win.gameItemIconPrefab = itemIcon;
		gui.gameOverLoseGUI = Scenes.Add<GameOverLoseGUI>(Scenes.Child(guiRoot, "GameOverLoseGUI", false));
		Scenes.Child<Text>(gui.gameOverLoseGUI.gameObject, "CPValue");

		gui.loadingScreenGUI = Scenes.Child(guiRoot, "LoadingScreen", false);
		Scenes.Add<LoadingScreenGUI>(gui.loadingScreenGUI).loadingBarImg = Scenes.Child<Image>(gui.loadingScreenGUI, "LoadingBar");
		Scenes.Child<GameServerConnect>(guiRoot, "GameServerConnect").stateTxt = Scenes.Child<Text>(guiRoot, "ServerState");
		gui.notificationBox = Scenes.Add<NotificationMsgBar>(Scenes.Child(guiRoot, "NotificationMsgBar", false));
		gui.notificationBox.msgTxt = Scenes.Child<Text>(gui.notificationBox.gameObject, "Msg");
	}

	public T Add<T>(string name, Vector3 position) where T : Component
	{
		T c = Scenes.Child<T>(map, name);
		c.transform.position = position;
		return c;
	}

	public void Enter(int area) { Touch(triggers[area].gameObject, "OnTriggerEnter"); }

	public void Touch(GameObject obj, string message)
	{
		obj.SendMessage(message, player.physicsCharacterController);
	}

	public List<Monster> Spawned()
	{
		List<Monster> found = new List<Monster>();
		GameStageBattleArea area = scene.activeBattleArea;
		if (area == null) return found;
		foreach (Monster m in area.activeMonstersInBattle) if (!m.isImmuneToDamage) found.Add(m);
		foreach (Monster m in area.activeBossesInBattle) if (!m.isImmuneToDamage) found.Add(m);
		return found;
	}

	public void Kill(Monster m)
	{
		m.sufferDamageFromGamePlayer(player, 2 * (m.health + m.defence) + 10);
	}
}
