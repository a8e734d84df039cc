/*
 * Keeps one CharacterInformation per base class (Novice, Archer, Mage, Assassin) in static fields,
 * and a class counts as having a profile when its field is non-null. Profiles are either created
 * in memory with starting gear or reloaded from their file save. The same class-to-field switch is
 * used for reading, writing and existence checks. playerProfilesSet is false while the active
 * class is being refreshed and true afterwards. Whether an account exists is decided by whether
 * its profile folder exists.
 */
using UnityEngine;

public class GameAccountManager {
	
	public static bool playerProfilesSet = false;

	public static CharacterInformation novice_character;
	public static CharacterInformation archer_character;
	public static CharacterInformation mage_character;
	public static CharacterInformation assassin_character;

	public static bool isPlayingAsGuest;
	public static string guestAccountName = "test013";

	/// <summary>
	/// Clears all four cached profiles, so every class reports no profile until it is created or
	/// reloaded.
	/// </summary>
	public static void InitStaticVariables() {
		GameAccountManager.playerProfilesSet = false;

		GameAccountManager.novice_character = null;
		GameAccountManager.archer_character = null;
		GameAccountManager.mage_character = null;
		GameAccountManager.assassin_character = null;
	}

	/// <summary>
	/// Starts a guest session from a clean cache, creates or reloads the active class's profile,
	/// and makes sure the active account's save folder exists.
	/// </summary>
	public static void createNewGuestAccount() {
		InitStaticVariables();
		GameAccountManager.isPlayingAsGuest = true;
		GameAccountManager.refreshActiveCharacterInformation();

		GameFileSaveManager.EnsureFolderPathExists(Application.persistentDataPath+GameFileSaveManager.GetSaveFolderForActiveAccount());
	}

	/// <summary>
	/// A class with no cached profile gets a new one with starting items. Otherwise the cached
	/// profile is replaced by the copy read from its profile file.
	/// </summary>
	public static void refreshActiveCharacterInformation() {
		GameAccountManager.playerProfilesSet = false;

		if (!GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(Global.activeGamePlayerClassType)) {
			GameAccountManager.CreateCharacterProfileForCharacter(Global.activeGamePlayerClassType);
		} else {
			
			CharacterInformation activeCharInfo = GameAccountManager.GetCharacterInformationForCharacter(Global.activeGamePlayerClassType);
			CharacterInformation refreshedChar = GameAccountManager.RefreshCharacterDataFromFileSave(activeCharInfo);
			GameAccountManager.SetCharacterInformationForCharacter(refreshedChar);

		}
		GameAccountManager.playerProfilesSet = true;
	}

	/// <summary>
	/// Classes outside the four base classes return null.
	/// </summary>
	public static CharacterInformation GetCharacterInformationForCharacter(GamePlayerClassType pClass) {
		switch (pClass) {
		case GamePlayerClassType.kBaseClassNovice:
			return GameAccountManager.novice_character;
		case GamePlayerClassType.kBaseClassArcher:
			return GameAccountManager.archer_character;
		case GamePlayerClassType.kBaseClassMage:
			return GameAccountManager.mage_character;
		case GamePlayerClassType.kBaseClassAssassin:
			return GameAccountManager.assassin_character;
		default :
			return null;
		}
	}

	/// <summary>
	/// Routes by the profile's own class. For any other class nothing is stored and an error is
	/// logged.
	/// </summary>
	public static void SetCharacterInformationForCharacter(CharacterInformation charInfo) {
		switch (charInfo.playerClassType) {
		case GamePlayerClassType.kBaseClassNovice:
			GameAccountManager.novice_character = charInfo;
			break;
		case GamePlayerClassType.kBaseClassArcher:
			GameAccountManager.archer_character = charInfo;
			break;
		case GamePlayerClassType.kBaseClassMage:
			GameAccountManager.mage_character = charInfo;
			break;
		case GamePlayerClassType.kBaseClassAssassin:
			GameAccountManager.assassin_character = charInfo;
			break;
		default :
			Debug.Log("ERROR. Could not save character profile to static variables!");
			break;
		}
	}

	public static bool CharacterProfileHasBeenCreatedForCharacter(GamePlayerClassType pClass) {
		switch (pClass) {
		case GamePlayerClassType.kBaseClassNovice:
			return GameAccountManager.novice_character != null;
		case GamePlayerClassType.kBaseClassArcher:
			return GameAccountManager.archer_character != null;
		case GamePlayerClassType.kBaseClassMage:
			return GameAccountManager.mage_character != null;
		case GamePlayerClassType.kBaseClassAssassin:
			return GameAccountManager.assassin_character != null;
		default :
			return false;
		}
	}

	/// <summary>
	/// Builds a profile with starting gear, sets the name, and stores it again once the name is
	/// set.
	/// </summary>
	public static CharacterInformation CreateCharacterProfileWithUserNameForCharacter(GamePlayerClassType pClass, string uName) {

		CharacterInformation newCharInfo = GameAccountManager.CreateCharacterProfileForCharacter(pClass);
		newCharInfo.characterUserName = uName;

		GameAccountManager.SetCharacterInformationForCharacter(newCharInfo);
		return newCharInfo;
	}

	public static CharacterInformation CreateCharacterProfileForCharacter(GamePlayerClassType pClass) {

		CharacterInformation tempCharacterInfo = GameAccountManager.CreateCharacterInformationForClass(pClass);

		GameAccountManager.PopulateCharacterStartingItems(tempCharacterInfo);

		GameAccountManager.SetCharacterInformationForCharacter(tempCharacterInfo);
		return tempCharacterInfo;
	}

	public static CharacterInformation RefreshCharacterDataFromFileSave(CharacterInformation charInfo) {
		CharacterInformation newCharInfo = GameFileSaveManager.LoadCharacterFromFileWithPath(GameFileSaveManager.GetFilePathForPlayerProfile(charInfo.playerClassType));
		GameAccountManager.SetCharacterInformationForCharacter(newCharInfo);
		return newCharInfo;
	}

	/// <summary>
	/// Returns the class-specific subclass, or null for any other class.
	/// </summary>
	private static CharacterInformation CreateCharacterInformationForClass(GamePlayerClassType pClass) {
		switch (pClass) {
		case GamePlayerClassType.kBaseClassNovice:
			return new NoviceCharacter();
		case GamePlayerClassType.kBaseClassArcher:
			return new ArcherCharacter();
		case GamePlayerClassType.kBaseClassMage:
			return new MageCharacter();
		case GamePlayerClassType.kBaseClassAssassin:
			return new AssassinCharacter();
		default :
			return null;
		}
	}

	/// <summary>
	/// Every class receives and equips the claymore item, and archers also receive and equip a bow.
	/// Each item is added to the inventory before it is equipped by its ID.
	/// </summary>
	private static void PopulateCharacterStartingItems(CharacterInformation charInfo) {

		var dyada = GameItemManager.Instance.generateNewItemFromItemName("dyada_claymore_basic_weapon");
		charInfo.addGameItemToInventoryWithSuccessResult(dyada);
		charInfo.equipItemInInventorySlotWithItemID(dyada.itemID);

		if (charInfo.playerClassType == GamePlayerClassType.kBaseClassArcher) {
			var recurveBow = GameItemManager.Instance.generateNewItemFromItemName("recurve_bow_wood_basic_weapon");
			charInfo.addGameItemToInventoryWithSuccessResult(recurveBow);
			charInfo.equipItemInInventorySlotWithItemID(recurveBow.itemID);
		}
	}

	public static CharacterInformation GetActiveCharacterInformation() {
		return GameAccountManager.GetCharacterInformationForCharacter(Global.activeGamePlayerClassType);
	}

	/// <summary>
	/// Null profiles are ignored.
	/// </summary>
	public static void SavePlayerProfileToDevice(CharacterInformation charInfo) {
		if (charInfo == null) {return;}
		GameFileSaveManager.SaveCharacterInfoToDevice(charInfo);
	}

	public static bool DoesGuestAccountExistOnDevice() {
		string accountName = GameAccountManager.guestAccountName;
		return DoesAccountExistWithName(accountName);
	}

	public static bool DoesAccountExistOnDevice() {
		string accountName = LoginPro.Session.Username;
		return DoesAccountExistWithName(accountName);
	}

	/// <summary>
	/// Only the folder's existence is checked, not its contents, so an empty folder still counts as
	/// an account.
	/// </summary>
	public static bool DoesAccountExistWithName(string accountName) {
		string path = GameFileSaveManager.GetPlayerProfileFolder(accountName);
		return System.IO.Directory.Exists(path);
	}
}
