// Scenes.cs -- the parts many scenes share, built as Unity loads them. Public API (add to it, never rename):
//   Scenes.Add<T>(go) / Add(go, type)  component T with the defaults Unity gives serialized fields (null arrays,
//                                      lists and strings become empty). Build on inactive objects: Awake waits.
//   Scenes.Child(parent, name[, active]) / Scenes.Child<T>(parent, name)   a child object (with component T)
//   Scenes.Root(name[, tag])           a scene root, inactive until Scenes.Wake(roots...) wakes them in order
//   Scenes.Prefabs / Scenes.Prefab(name[, tag])   the inactive holder of prefabs (kept through scene loads, like
//                                      assets; new for each test) and a new prefab under it. Prefabs sleep;
//                                      the copies Instantiate makes wake.
//   Scenes.PlayerPrefab(cls), Scenes.PlayerPreviewPrefab(cls), Scenes.WeaponPrefab(file), Scenes.PetPrefab(name),
//   Scenes.QuestJournalPrefab, Scenes.QuestSystemPrefab (tag "QuestSystem"; empty: the quest tests add to it)
//   Scenes.Configure(Action<SharedParts>)  runs on every Shared() of this test (e.g. VFX or monster prefabs)
//   Scenes.SaveProfile(cls[, name])    a saved character profile of the active class (guest unless signed in)
//   Scenes.Shared() -> SharedParts     GameManager (if none yet), "PrefabReferences", MainCamera,
//                                      "MonsterHolderNode"; all inactive until shared.Wake()
//   Scenes.CaptureLog() -> LogCapture  the console while alive: .Text, .Exceptions
//   Scenes.Sprite(name)                a sprite of that name
//   Scenes.ItemIcon(parent, name)      a GameItemIcon on a new child, with its "RarityOutline" and "ItemIcon" images
//   Scenes.MessageBox(parent)          a hidden yes/no MessagePopupBoxNotification with its header and body texts
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// holder is the inactive container of every prefab. A Unity-null holder (never made, or
	/// destroyed) makes the next Prefabs access rebuild it, together with questSystem and
	/// questJournal.
	/// </summary>
	static GameObject holder, questSystem, questJournal;
	/// <summary>
	/// Maps each prefab name to its object. Prefab overwrites an entry that has the same name, so
	/// the last one wins, though the earlier object stays under holder. The map is cleared whenever
	/// holder is rebuilt.
	/// </summary>
	static readonly Dictionary<string, GameObject> prefabsByName = new Dictionary<string, GameObject>();
	/// <summary>
	/// Actions that Shared() runs on its parts, in the order they were registered. The list is
	/// cleared with each new holder, so a registration lasts only as long as the holder it was made
	/// under.
	/// </summary>
	static readonly List<Action<SharedParts>> configure = new List<Action<SharedParts>>();

	public static T Add<T>(GameObject go) where T : Component
	{
		return (T)Add(go, typeof(T));
	}

	/// <summary>
	/// Walks the component's class chain from the concrete type upward. It stops at object or at
	/// the first type from UnityEngine's own assembly, so Component and MonoBehaviour fields are
	/// left alone. A serialized field that is still null after construction gets a default: string
	/// becomes "", any array an empty array, List&lt;T&gt; a new list. For example, a null public
	/// int[] becomes int[0]. Other reference types stay null, and values set by field initializers
	/// are kept.
	/// </summary>
	public static Component Add(GameObject go, Type type)
	{
		Component c = go.AddComponent(type);
		for (Type t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Skips readonly fields, [NonSerialized] fields, private fields without
				// [SerializeField], and fields that already hold a value. This mirrors which
				// fields Unity would serialize.
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
			}
		}
		return c;
	}

	/// <summary>
	/// The active flag is set before parenting. Parenting with worldPositionStays false keeps the
	/// child's local transform at identity under the parent. An active child of an inactive parent
	/// stays inactive in the hierarchy until the parent wakes.
	/// </summary>
	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Add<T>(Child(parent, name));
	}

	public static GameObject Root(string name, string tag = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>
	/// Roots activate in argument order, so their Awake and OnEnable run in that order. Null
	/// entries are skipped, such as a GameManager object that Shared() did not create.
	/// </summary>
	public static void Wake(params GameObject[] roots)
	{
		foreach (GameObject go in roots) if (go != null) go.SetActive(true);
	}

	public static GameObject Prefabs
	{
		get
		{
			// The map and the configure list are cleared before BuildPrefabs, because BuildPrefabs
			// refills the map through Prefab. DontDestroyOnLoad keeps the holder across
			// SceneManager.LoadScene.
			if (holder == null)
			{
				holder = new GameObject("Prefabs");
				holder.SetActive(false);
				Object.DontDestroyOnLoad(holder);
				prefabsByName.Clear();
				configure.Clear();
				BuildPrefabs();
			}
			return holder;
		}
	}

	/// <summary>
	/// Going through Child calls Prefabs first, so the holder and the built-in prefabs exist before
	/// this one is added. The new object is active itself but inactive in the hierarchy.
	/// </summary>
	public static GameObject Prefab(string name, string tag = null)
	{
		GameObject go = Child(Prefabs, name);
		if (tag != null) go.tag = tag;
		prefabsByName[name] = go;
		return go;
	}

	/// <summary>
	/// A null name, or a name that was never made, gives null rather than an exception.
	/// </summary>
	static GameObject Named(string name)
	{
		GameObject go;
		EnsurePrefabs();
		return name != null && prefabsByName.TryGetValue(name, out go) ? go : null;
	}

	/// <summary>
	/// The discard exists only to run the Prefabs getter.
	/// </summary>
	static void EnsurePrefabs() { _ = Prefabs; }

	/// <summary>
	/// The key uses the enum's name, e.g. kPlayerClassMage gives "PlayerkPlayerClassMage", which
	/// matches the names BuildPlayer gives.
	/// </summary>
	public static GameObject PlayerPrefab(GamePlayerClassType cls) { return Named("Player" + cls); }
	public static GameObject PlayerPreviewPrefab(GamePlayerClassType cls) { return Named("Preview" + cls); }
	public static GameObject WeaponPrefab(string fileName) { return Named(fileName); }
	public static GameObject PetPrefab(string petName) { return Named("Pet " + petName); }
	public static GameObject QuestSystemPrefab { get { EnsurePrefabs(); return questSystem; } }
	public static GameObject QuestJournalPrefab { get { EnsurePrefabs(); return questJournal; } }

	/// <summary>
	/// EnsurePrefabs runs first so that building a fresh holder cannot clear this action right
	/// after it is added.
	/// </summary>
	public static void Configure(Action<SharedParts> action)
	{
		EnsurePrefabs();
		configure.Add(action);
	}

	/// <summary>
	/// The quest prefabs come first because BuildPlayer reads questJournal. Weapon, wings and aura
	/// prefabs are made once per file name, so items that share a model share one prefab.
	/// </summary>
	static void BuildPrefabs()
	{
		questSystem = Prefab("QuestSystem", "QuestSystem");
		questJournal = Prefab("PlayerQuestJournal", "PlayerQuestJournal");
		Add<PixelCrushers.QuestMachine.QuestJournal>(questJournal);

		foreach (GameItem item in GameItemManager.Instance.allGameItemsArray)
		{
			string file = item.equipment3DModelFileName;
			if (item.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWeapon && !prefabsByName.ContainsKey(file))
			{
				GameObject weapon = Prefab(file);
				GameObject fusion = Child(Child(weapon, "Weapon"), "WeaponFusionVFX");
				// Gives five inactive children, VFX1 to VFX5.
				for (int i = 1; i <= 5; i++) Child(fusion, "VFX" + i, false);
				Child(weapon, "WeaponSheath");
			}
			if (item.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings && !prefabsByName.ContainsKey(file)) Prefab(file);
			// Aura names of one character or fewer get no prefab. Shared() applies the same test,
			// so it never asks for them.
			if (item.equipmentAura3DFile.Length > 1 && !prefabsByName.ContainsKey(item.equipmentAura3DFile)) Prefab(item.equipmentAura3DFile);
		}
		foreach (EquipmentSet set in EquipmentSetDatabase.Instance.allEquipmentSetsArray)
		{
			if (set.setAura3DPrefabFileName.Length > 1 && !prefabsByName.ContainsKey(set.setAura3DPrefabFileName)) Prefab(set.setAura3DPrefabFileName);
		}

		BuildPlayer<NinjaCharacter>(GamePlayerClassType.kPlayerClassBladeMaster, "Novice Sword", false,
			typeof(SwordsmanSkill1), typeof(SwordsmanSkill2), typeof(SwordsmanSkill3), typeof(SwordsmanSkill4));
		BuildPlayer<FlyingMage>(GamePlayerClassType.kPlayerClassMage, "Novice Staff", false,
			typeof(FlyingMageSkill1), typeof(FlyingMageSkill2), typeof(FlyingMageSkill3), typeof(FlyingMageSkill4));
		BuildPlayer<RogueAssassin>(GamePlayerClassType.kPlayerClassRogueAssassin, "Novice Daggers", true,
			typeof(RogueAssassinSkill1), typeof(RogueAssassinSkill2), typeof(RogueAssassinSkill3), typeof(RogueAssassinSkill4));
		// Only the rogue's in-game prefab gets a SlashTrailVFXGenerator.
		Add<SlashTrailVFXGenerator>(PlayerPrefab(GamePlayerClassType.kPlayerClassRogueAssassin));

		BuildPet<PetTurtleman>("Turtleman");
		BuildPet<PetDarkKnight>("Dark Knight");
		BuildPet<PetWolf>("Wolf");
		BuildPet<PetHydraSnake>("Hydra");
		BuildPet<LavaLeaperPet>("Lava Leaper");

		Add<AudioListenerPlayerTracker>(Prefab("AudioListener"));
		Prefab("GlobalAudioController", "GlobalAudioCTRL");
	}

	// The in-game prefab (tag "Player", the class skills 1-4 and the dash as 5th) and the preview prefab
	// (isInPreviewMode, no skills) of a class.
	static void BuildPlayer<T>(GamePlayerClassType cls, string defaultWeapon, bool dualWield, params Type[] skills) where T : MainPlayerCharacter
	{
		foreach (bool preview in new[] { false, true })
		{
			// Only the in-game prefab gets the "Player" tag and the COL_MAINPLAYER layer. The
			// preview prefab keeps the defaults.
			GameObject go = Prefab((preview ? "Preview" : "Player") + cls, preview ? null : "Player");
			if (!preview) go.layer = LayerMask.NameToLayer("COL_MAINPLAYER");
			Add<Animator>(go);
			T player = Add<T>(go);
			player.isInPreviewMode = preview;
			player.defaultWeaponName = defaultWeapon;
			player.questJournalObject = questJournal;
			foreach (string n in new[] { "WeaponPlaceHolder", "WeaponSheathPlaceHolder", "WingsPlaceHolder", "Root_Jnt" }) Child(go, n);
			if (dualWield)
			{
				Child(go, "WeaponPlaceHolder2");
				Child(go, "WeaponSheathPlaceHolder2");
			}
			if (preview) continue;
			List<PlayerSkill> active = new List<PlayerSkill>();
			foreach (Type s in skills) active.Add((PlayerSkill)Add(go, s));
			active.Add(Add<QuickDashSkill>(go));
			// Numbers follow array order. With four class skills they are numbered 1 to 4 and the
			// dash gets 5.
			for (int i = 0; i < active.Count; i++) active[i].skillNumber = i + 1;
			player.playerActiveSkills = active.ToArray();
		}
	}

	static void BuildPet<T>(string petName) where T : PetGamePlayer
	{
		GameObject go = Prefab("Pet " + petName);
		Add<Animator>(go);
		Add<T>(go).playerName = petName;
	}

	/// <summary>
	/// Order matters: the guest flag and the save folder are set up before anything is written, and
	/// the active class is set before the profile is made and saved.
	/// </summary>
	public static CharacterInformation SaveProfile(GamePlayerClassType cls, string name = "Hero01")
	{
		if (!LoginPro.Session.LoggedIn) GameAccountManager.isPlayingAsGuest = true;
		GameFileSaveManager.EnsureFolderPathExists(Application.persistentDataPath + GameFileSaveManager.GetSaveFolderForActiveAccount());
		Global.setActiveGamePlayerClassType(cls);
		CharacterInformation info = GameAccountManager.CreateCharacterProfileWithUserNameForCharacter(cls, name);
		info.saveCharacterInformation();
		return info;
	}

	/// <summary>
	/// Each call makes new, inactive roots. Only the GameManager is conditional. The configure
	/// actions run last, so they see every part filled and can overwrite any of it.
	/// </summary>
	public static SharedParts Shared()
	{
		EnsurePrefabs();
		SharedParts s = new SharedParts();
		// When a GameManager survives from an earlier scene, gameManagerObject and gameManager
		// stay null, and Wake skips the null root.
		if (GameManager.instance == null)
		{
			s.gameManagerObject = Root("GameManager");
			s.gameManager = Add<GameManager>(s.gameManagerObject);
			s.gameManager.addQuestSystemOnSceneName = "HomeTown";
			s.gameManager.questSystemPrefab = questSystem;
		}

		s.prefabRefs = Root("PrefabReferences");
		s.characters = Add<CharacterPrefabReferences>(s.prefabRefs);
		foreach (GamePlayerClassType cls in new[] { GamePlayerClassType.kPlayerClassBladeMaster, GamePlayerClassType.kPlayerClassMage, GamePlayerClassType.kPlayerClassRogueAssassin })
		{
			GameObject prefab = PlayerPrefab(cls), preview = PlayerPreviewPrefab(cls);
			// Blade Master maps onto the ninja fields.
			if (cls == GamePlayerClassType.kPlayerClassBladeMaster) { s.characters.ninjaCharacterPrefab = prefab; s.characters.ninjaCharacterPreviewPrefab = preview; }
			if (cls == GamePlayerClassType.kPlayerClassMage) { s.characters.mageCharacterPrefab = prefab; s.characters.mageCharacterPreviewPrefab = preview; }
			if (cls == GamePlayerClassType.kPlayerClassRogueAssassin) { s.characters.rogueAssassinCharacterPrefab = prefab; s.characters.rogueAssassinCharacterPreviewPrefab = preview; }
		}
		s.pets = Add<PetCharacterPrefabReferences>(s.prefabRefs);
		foreach (string pet in new[] { "Turtleman", "Dark Knight", "Wolf", "Hydra", "Lava Leaper" }) s.pets.allPets.Add(PetPrefab(pet));
		s.monsters = Add<MonsterReferences>(s.prefabRefs);
		s.vfx = Add<GeneralVFXReferences>(s.prefabRefs);
		s.sfx = Add<GeneralSFXReferences>(s.prefabRefs);
		s.sfx.audioListener = Named("AudioListener");
		s.sfx.globalAudioController = Named("GlobalAudioController");
		s.sprites = Add<SpriteAssetReferences>(s.prefabRefs);
		s.sprites.playerAvatarSprites = new[] { Sprite("BlademasterAvatar"), Sprite("FMageAvatar01"), Sprite("RogueAssassinAvatar") };
		s.equipment = Add<Player3DEquipmentReferences>(s.prefabRefs);
		// Buckets by owning class: 1 for the rogue, 2 for the mage, 0 for every other owner. For
		// example, an item unique to kPlayerClassMage lands in flyingMageWeapons.
		List<GameObject>[] weapons = { new List<GameObject>(), new List<GameObject>(), new List<GameObject>() };
		foreach (GameItem item in GameItemManager.Instance.allGameItemsArray)
		{
			GameItemEquipmentType type = item.itemEquipmentType;
			if (type == GameItemEquipmentType.kGameItemEquipmentTypeWings) AddOnce(s.equipment.allWings, Named(item.equipment3DModelFileName));
			if (item.equipmentAura3DFile.Length > 1) AddOnce(s.equipment.allAuras, Named(item.equipmentAura3DFile));
			if (type != GameItemEquipmentType.kGameItemEquipmentTypeWeapon) continue;
			GamePlayerClassType owner = item.uniqueToPlayerClassType;
			AddOnce(weapons[owner == GamePlayerClassType.kPlayerClassRogueAssassin ? 1 : owner == GamePlayerClassType.kPlayerClassMage ? 2 : 0], Named(item.equipment3DModelFileName));
		}
		s.equipment.swordsmanWeapons = weapons[0].ToArray();
		s.equipment.rogueAssassinWeapons = weapons[1].ToArray();
		s.equipment.flyingMageWeapons = weapons[2].ToArray();
		// Set auras that got no prefab give null from Named, and AddOnce drops them.
		foreach (EquipmentSet set in EquipmentSetDatabase.Instance.allEquipmentSetsArray) AddOnce(s.equipment.allAuras, Named(set.setAura3DPrefabFileName));

		s.camera = Root("MainCamera", "MainCamera");
		Add<Camera>(s.camera);
		CameraPresetObject preset = ScriptableObject.CreateInstance<CameraPresetObject>();
		preset.cameraPreset_Data = new PlayerCameraPreset { presetName = "Default", distanceFromTarget = 10f, cameraLerp = 0.1f, pitchAngle = 45f, pitchAngleLerp = 0.1f, shouldTrackTarget = true };
		s.playerCamera = Add<PlayerCameraScript>(s.camera);
		s.playerCamera.defaultCameraPreset = preset;
		Child<Camera>(s.camera, "RenderTextureCam");

		s.monsterHolder = Root("MonsterHolderNode");
		// Runs after every part is filled, so an action can rely on, or replace, anything set
		// above.
		foreach (Action<SharedParts> a in configure) a(s);
		return s;
	}

	static void AddOnce(List<GameObject> list, GameObject go)
	{
		// Skips null objects and keeps one entry per object.
		if (go != null && !list.Contains(go)) list.Add(go);
	}

	public static Sprite Sprite(string name)
	{
		Sprite sp = new Sprite();
		sp.name = name;
		return sp;
	}

	public static LogCapture CaptureLog() { return new LogCapture(); }

	public static GameItemIcon ItemIcon(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		Image rarity = Child<Image>(go, "RarityOutline"), art = Child<Image>(go, "ItemIcon");
		GameItemIcon icon = Add<GameItemIcon>(go);
		icon.itemRarityImage = rarity;
		icon.itemArtImage = art;
		return icon;
	}

	public static MessagePopupBoxNotification MessageBox(GameObject parent)
	{
		MessagePopupBoxNotification box = Add<MessagePopupBoxNotification>(Child(parent, "MessagePopupBox", false));
		box.headerTxt = Child<Text>(box.gameObject, "Header");
		box.bodyTxt = Child<Text>(box.gameObject, "Body");
		return box;
	}
}

/// <summary>The roots that stage and town scenes share; Wake() wakes them in the order the scene needs.</summary>
public class SharedParts
{
	public GameObject gameManagerObject, prefabRefs, camera, monsterHolder;
	public GameManager gameManager; // null when one was kept from an earlier scene
	public CharacterPrefabReferences characters;
	public PetCharacterPrefabReferences pets;
	public MonsterReferences monsters;
	public GeneralVFXReferences vfx;
	public GeneralSFXReferences sfx;
	public SpriteAssetReferences sprites;
	public Player3DEquipmentReferences equipment;
	public PlayerCameraScript playerCamera;

	/// <summary>
	/// Wakes the game manager first, then the prefab references, the camera and the monster holder.
	/// </summary>
	public void Wake() { Scenes.Wake(gameManagerObject, prefabRefs, camera, monsterHolder); }
}

/// <summary>Takes the console (where Debug.Log and the player loop's exceptions go) while alive.</summary>
public sealed class LogCapture : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so this holds the writer that was in
	/// place before the capture took over.
	/// </summary>
	readonly TextWriter previous = Console.Out;
	readonly StringWriter text = new StringWriter();

	public LogCapture() { Console.SetOut(text); }

	public string Text { get { return text.ToString(); } }

	public List<string> Exceptions
	{
		get
		{
			List<string> found = new List<string>();
			// Splitting on '\n' and trimming also drops any trailing '\r'. Only lines that begin
			// with "Exception: " count.
			foreach (string line in Text.Split('\n')) if (line.StartsWith("Exception: ")) found.Add(line.Trim());
			return found;
		}
	}

	/// <summary>
	/// Puts back the writer that was current when this capture was made.
	/// </summary>
	public void Dispose() { Console.SetOut(previous); }
}
