/*
 * Builds the "CharacterSelect" scene in code and loads it for tests. Load installs Builder as
 * StandInPlayer.SceneBuilder, so SceneManager.LoadScene hands the scene name to Builder. Builder
 * creates the GameLoginGUI and CharacterSelectGUI hierarchies, assigns every field they read, and
 * wakes the roots last. LoadAsGuest then takes the login GUI through guest play, so a test starts
 * on the character screen. The preview list is filled in the order Blade Master, Mage, Rogue
 * Assassin, and tests use those indices (Mage is index 1).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The "CharacterSelect" scene as Unity loads it: GameLoginGUI with its login and account windows,
/// spin wheel, CharacterSelectGUI (a preview model a playable class, name field, XP bar, icons made
/// from the icon prefab, loading screen), notification bar, yes/no popup and GameServerConnect;
/// with the shared GameManager and "PrefabReferences" (Scenes.cs).
/// </summary>
public static class CharacterSelectScene
{
	/// <summary>Loads "CharacterSelect" by name and runs its first frame.</summary>
	public static GameLoginGUI Load()
	{
		// The builder is set before LoadScene, because loading asks it for the scene's contents.
		StandInPlayer.SceneBuilder = Builder;
		SceneManager.LoadScene("CharacterSelect");
		// Runs two frames of 1/30 s each before the lookup; the result is whatever GameLoginGUI
		// FindObjectOfType finds in the loaded scene.
		StandInPlayer.Frame(1f / 30f);
		StandInPlayer.Frame(1f / 30f);
		return Object.FindObjectOfType<GameLoginGUI>();
	}

	/// <summary>Loads the scene and plays as guest ("Play as guest", confirmed if asked); the character screen is up.</summary>
	public static GameLoginGUI LoadAsGuest()
	{
		GameLoginGUI login = Load();
		login.playAsGuestWasPressed();
		// Confirm is pressed only when the popup is active, so the same path works whether or not
		// guest play asks first.
		if (login.messagePopup.gameObject.activeSelf) login.messagePopup.confirmWasPressed();
		// Runs 0.7 s of play time so the character screen is up before the caller continues.
		StandInPlayer.Run(0.7f);
		return login;
	}

	/// <summary>The host's builder: builds "CharacterSelect"; other scenes load empty.</summary>
	public static void Builder(string sceneName)
	{
		// Any other scene name returns at once, so that scene loads with nothing built.
		if (sceneName != "CharacterSelect") return;
		SharedParts shared = Scenes.Shared();
		GameObject holder = Scenes.Root("CharacterHolder");
		GameObject canvas = Scenes.Root("Canvas");

		GameLoginGUI login = Scenes.Child<GameLoginGUI>(canvas, "GameLoginGUI");
		login.characterHolderObj = holder;
		login.accountMenuBtn = Scenes.Child(login.gameObject, "AccountMenuBtn");
		login.accountUsernmeTxt = Scenes.Child<Text>(login.gameObject, "AccountUsername");
		login.loginWindow = Hidden<LoginWindow>(canvas, "LoginWindow");
		login.accountWindow = Hidden<AccountMenuWindow>(canvas, "AccountMenuWindow");
		login.loadingSpinWheelGUI = Hidden<LoadingSpinWheelGUI>(canvas, "LoadingSpinWheel");
		login.msgBar = Hidden<NotificationMsgBar>(canvas, "NotificationMsgBar");
		login.msgBar.msgTxt = Scenes.Child<Text>(login.msgBar.gameObject, "Msg");
		login.messagePopup = Scenes.MessageBox(canvas);
		login.serverConnect = Scenes.Child<GameServerConnect>(canvas, "GameServerConnect");
		// The connector shares the login GUI's spin wheel, and the character GUI below reuses the
		// same message bar and connector, so messages and connection state appear in one place for
		// both.
		login.serverConnect.loadingGUI = login.loadingSpinWheelGUI;
		login.serverConnect.stateTxt = Scenes.Child<Text>(login.serverConnect.gameObject, "State");

		CharacterSelectGUI gui = Scenes.Child<CharacterSelectGUI>(canvas, "CharacterSelectGUI");
		login.characterGUI = gui;
		gui.msgBar = login.msgBar;
		gui.serverConnect = login.serverConnect;
		gui.characterNameTxt = Scenes.Child<Text>(gui.gameObject, "CharacterName");
		gui.characterDescTxt = Scenes.Child<Text>(gui.gameObject, "CharacterDesc");
		gui.playerInfoBox = Scenes.Child(gui.gameObject, "PlayerInfoBox");
		gui.playerUsernameTxt = Scenes.Child<Text>(gui.playerInfoBox, "Username");
		gui.lvlTxt = Scenes.Child<Text>(gui.playerInfoBox, "Lvl");
		gui.goldBalanceTxt = Scenes.Child<Text>(gui.playerInfoBox, "Gold");
		gui.crystalBalanceTxt = Scenes.Child<Text>(gui.playerInfoBox, "Crystals");
		gui.playerXPBar = Scenes.Child<XPBarScript>(gui.playerInfoBox, "XPBar");
		gui.playerXPBar.barImg = Scenes.Child<Image>(gui.playerXPBar.gameObject, "Fill");
		gui.playerXPBar.fillValueTxt = Scenes.Child<Text>(gui.playerXPBar.gameObject, "Value");
		gui.playerDescBox = Scenes.Child(gui.gameObject, "PlayerDescBox");
		gui.selectCharBtn = Scenes.Child(gui.gameObject, "SelectCharBtn");
		gui.createCharSetup = Scenes.Child(gui.gameObject, "CreateCharSetup");
		gui.nameInputField = Scenes.Child<InputField>(gui.createCharSetup, "NameInputField");
		Scenes.Child(gui.gameObject, "TutOn");
		Scenes.Child(gui.gameObject, "TutOff");
		gui.playerIconsHolderObj = Scenes.Child(gui.gameObject, "PlayerIcons").transform;
		gui.playerIconPrefab = IconPrefab();
		gui.loadingScreenObj = Scenes.Child(gui.gameObject, "LoadingScreen", false);
		Scenes.Add<LoadingScreenGUI>(gui.loadingScreenObj).loadingBarImg = Scenes.Child<Image>(gui.loadingScreenObj, "Bar");
		// List order fixes the indices: 0 Blade Master, 1 Mage, 2 Rogue Assassin.
		// displayNextCharacter, displayPrevCharacter and the tests' index checks all follow this
		// order.
		gui.charactersList.Add(Character(holder, GamePlayerClassType.kPlayerClassBladeMaster, "Blade Master"));
		gui.charactersList.Add(Character(holder, GamePlayerClassType.kPlayerClassMage, "Mage"));
		gui.charactersList.Add(Character(holder, GamePlayerClassType.kPlayerClassRogueAssassin, "Rogue Assassin"));

		// Wake is called last, once every field above has been assigned.
		Scenes.Wake(shared.gameManagerObject, shared.prefabRefs, holder, canvas);
	}

	/// <summary>
	/// Creates the child through Scenes.Child with false as its third argument, then adds T to that
	/// new object.
	/// </summary>
	static T Hidden<T>(GameObject parent, string name) where T : Component
	{
		return Scenes.Add<T>(Scenes.Child(parent, name, false));
	}

	/// <summary>
	/// Builds the prefab that CharacterSelectGUI copies into playerIconsList. Each icon gets the
	/// button behaviour whose OnPointerClick selects its class, a scale animator, a level text and
	/// two highlighter objects.
	/// </summary>
	static GameObject IconPrefab()
	{
		GameObject go = Scenes.Prefab("CharSelectPlayerIcon");
		CharSelectPlayerIcon icon = Scenes.Add<CharSelectPlayerIcon>(go);
		Scenes.Add<IconButtonBehaviour>(go);
		icon.animScript = Scenes.Add<GameObjectScaleAnimator>(go);
		icon.playerLvlTxt = Scenes.Child<Text>(go, "Lvl");
		icon.highlighter = Scenes.Child(go, "Highlighter");
		icon.highlighter2 = Scenes.Child(go, "Highlighter2");
		return go;
	}

	// The class's preview model placed in the scene.
	static CharacterSelectStruct Character(GameObject holder, GamePlayerClassType playerClass, string name)
	{
		// The description is the name plus " description", for example "Mage description". The
		// preview model is instantiated under holder, so it sits in the scene.
		CharacterSelectStruct css = new CharacterSelectStruct();
		css.playerClass = playerClass;
		css.characterName = name;
		css.characterDesc = name + " description";
		css.character3dModel = Object.Instantiate(Scenes.PlayerPreviewPrefab(playerClass), holder.transform);
		return css;
	}
}
