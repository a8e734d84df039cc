/*
 * Tests that drive the character-select scene and the account, save and server managers, then
 * check what lands in each account's folder under dataPath and in the server's files. Time only
 * advances through StandInPlayer.Run, Frame or RunUntil, so delays, spinners and uploads are
 * checked against exact elapsed seconds. GameAccountManager keeps static state, and
 * GameAccountManager.InitStaticVariables stands for a restart of the game. After a restart, every
 * value must come back from the files. Server sessions are switched with LoginPro.Session.SignIn
 * and SignOut, and uploaded data is read back through LoginPro.Manager.FilesOf.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Guest play, login with server restore, device and server saves, achievements.</summary>
public class AccountTests : GameTest
{
	/// <summary>
	/// Short aliases for the two classes the tests use most.
	/// </summary>
	const GamePlayerClassType Mage = GamePlayerClassType.kPlayerClassMage;
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;

	/// <summary>
	/// The on-disk layout is hard-coded here rather than asked of the game, so the tests pin the
	/// folder name "User_&lt;account&gt;_Files" and the file name, which carries the class enum's
	/// integer value.
	/// </summary>
	string ProfileFile(string account, GamePlayerClassType playerClass)
	{
		return Path.Combine(dataPath, "User_" + account + "_Files", "PlayerPofile" + (int)playerClass + ".gamefile");
	}

	/// <summary>
	/// Reads a profile from a named account's folder, whichever account is active, so one test can
	/// check two accounts side by side.
	/// </summary>
	static CharacterInformation LoadProfile(string account, GamePlayerClassType playerClass)
	{
		return GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClassAndPath(playerClass, GameFileSaveManager.GetFilePathForPlayerProfileWithAccountName(playerClass, account));
	}

	[Fact]
	public void GuestPlay_AsksFirst_ThenShowsCharacterScreen_AndAsksNoMoreOnceSaved()
	{
		using LogCapture log = Scenes.CaptureLog();
		GameLoginGUI login = CharacterSelectScene.Load();
		Assert.True(login.loginWindow.gameObject.activeSelf);
		Assert.False(login.characterGUI.gameObject.activeSelf);

		// The first guest start has no guest save on the device, so a confirmation popup must come
		// before anything else.
		login.playAsGuestWasPressed();
		Assert.Equal("Play as guest", login.messagePopup.headerTxt.text);
		login.messagePopup.confirmWasPressed();
		Assert.True(GameAccountManager.isPlayingAsGuest);
		Assert.Equal("Guest", GameAccountManager.GetAccountUsername());
		Assert.True(Directory.Exists(Path.Combine(dataPath, "User_Guest_Files")));
		Assert.True(login.loadingSpinWheelGUI.gameObject.activeSelf);
		// The spinner shows first; the character screen is still hidden at 0.45 s and visible by
		// 0.55 s.
		StandInPlayer.Run(0.45f);
		Assert.False(login.characterGUI.gameObject.activeSelf);
		StandInPlayer.Run(0.1f);
		Assert.True(login.characterGUI.gameObject.activeSelf);
		Assert.False(login.loadingSpinWheelGUI.gameObject.activeSelf);
		Assert.False(login.loginWindow.gameObject.activeSelf);

		login.characterGUI.nameInputField.text = "Guest01";
		login.characterGUI.createCharacter();
		// Creating a character with no class chosen is expected to write a Blade Master profile
		// into the guest folder.
		Assert.True(File.Exists(ProfileFile("Guest", GamePlayerClassType.kPlayerClassBladeMaster)));

		// The next start of the game: the guest save is on the device, so no question.
		StandInPlayer.Reset();
		// Clears the static account state as a fresh start would, so the second load sees only
		// what is on disk.
		GameAccountManager.InitStaticVariables();
		login = CharacterSelectScene.Load();
		login.playAsGuestWasPressed();
		// The guest save now exists, so pressing guest play goes straight on without the popup.
		Assert.False(login.messagePopup.gameObject.activeSelf);
		StandInPlayer.Run(0.6f);
		Assert.True(login.characterGUI.gameObject.activeSelf);
		// The info box shows because a saved character is found rather than the create panel.
		Assert.True(login.characterGUI.playerInfoBox.activeSelf);
		Assert.Empty(log.Exceptions);
	}

	[Fact]
	public void DeviceSave_LoadsBackAfterRestart_RefusesOlderCopy_AndKeepsAccountsApart()
	{
		GameAccountManager.isPlayingAsGuest = true;
		// The account's save folder must exist before any save is written into it.
		GameFileSaveManager.EnsureFolderPathExists(Application.persistentDataPath + GameFileSaveManager.GetSaveFolderForActiveAccount());
		Global.setActiveGamePlayerClassType(Mage);
		CharacterInformation mage = GameAccountManager.CreateCharacterProfileWithUserNameForCharacter(Mage, "Merlin01");
		// The reload check expects 200 XP to yield level 2 with 50 XP left over.
		mage.addPlayerXPWithResult(200);
		GameAccountManager.SavePlayerProfileToDevice(mage);
		PetCharacterProfile pet = PetCharacterManager.Instance.generateNewPetFrofileFromPetType(PetCharacterType.kPetCharacterTurtleMan);
		PetCharacterManager.Instance.savePetProfileAndSaveFile(pet);
		// Kept so that one of its treasure-chest times can be compared after the reload.
		GameTimeInfo time = GameTimeManager.GetGameTimeInfoForActivePlayer();
		SurvivalLevelInfoManager.Instance.saveSurvivelLevelInfo(mage, SurvivalLevelInfoManager.Instance.allGameStageSurvivalLevels[1]);
		string questFile = GameFileSaveManager.GetSaveFileName(GameSaveFileType.kGameSaveFileTypeQuestMetadataFile);
		QuestMetadataSaveFile quests = new QuestMetadataSaveFile();
		quests.getPlayerQuestsMetadata(Mage).addNewQuestMetadata("FirstQuest");
		GameFileSaveManager.SaveClassWithFileName(quests, questFile);

		// Restart: the in-memory copies are gone, everything comes from the files.
		GameAccountManager.InitStaticVariables();
		GameAccountManager.isPlayingAsGuest = true;
		CharacterInformation loaded = GameAccountManager.GetActiveCharacterInformation();
		// A different instance proves the profile was rebuilt from the file, not returned from
		// memory.
		Assert.NotSame(mage, loaded);
		Assert.Equal("Merlin01", loaded.characterUserName);
		Assert.Equal(2, loaded.playerLevel);
		Assert.Equal(50, loaded.playerXP);
		Assert.Equal(mage.coinBalance, loaded.coinBalance);
		Assert.True(loaded.isGameItemNameEquipped("Novice Staff"));
		Assert.Equal(pet.petName, PetCharacterManager.Instance.getSavedPetProfileForPetID(pet.petUniqueID).petName);
		Assert.Equal(time.treasureChestPrevFreeOpenTime[2], GameTimeManager.GetGameTimeSaveFile().getGameTimeInfo(loaded).treasureChestPrevFreeOpenTime[2]);
		Assert.NotNull(SurvivalLevelInfoManager.Instance.getSurvivalSaveFile().getSurvivalLevel(loaded, 2));
		QuestMetadataSaveFile loadedQuests = (QuestMetadataSaveFile)GameFileSaveManager.LoadFileSaveWithFileName(questFile);
		Assert.NotNull(loadedQuests.getPlayerQuestsMetadata(Mage).getQuestMetadata("FirstQuest"));

		// A copy read before a newer save is refused.
		CharacterInformation older = GameAccountManager.GetActiveCharacterInformation();
		// One second passes so the save of the loaded copy is clearly newer than the point where
		// the older copy was read.
		StandInPlayer.Run(1f);
		loaded.addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, 5);
		GameAccountManager.SavePlayerProfileToDevice(loaded);
		older.addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, 100);
		GameAccountManager.SavePlayerProfileToDevice(older);
		// Only the +5 from the newer save survives; the +100 on the older copy is refused, so the
		// file holds the original balance plus 5, not plus 105.
		Assert.Equal(mage.coinBalance + 5, LoadProfile("Guest", Mage).coinBalance);

		// Signed in as alice: her folder has no Mage, and her save leaves the guest's alone.
		GameAccountManager.InitStaticVariables();
		// Signing in switches the active account folder from the guest to alice.
		LoginPro.Session.SignIn("alice");
		GameFileSaveManager.EnsureFolderPathExists(Application.persistentDataPath + GameFileSaveManager.GetSaveFolderForActiveAccount());
		Assert.False(GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(Mage));
		GameAccountManager.SavePlayerProfileToDevice(new CharacterInformation(Mage, "AliceMage"));
		Assert.Equal("AliceMage", LoadProfile("alice", Mage).characterUserName);
		Assert.Equal("Merlin01", LoadProfile("Guest", Mage).characterUserName);
		// alice's folder has no time file, so nothing is found for her.
		Assert.Null(GameTimeManager.GetGameTimeSaveFile());
	}

	[Fact]
	public void Login_OnDeviceWithoutSave_OffersServerSave_AndRestoresIt()
	{
		using LogCapture log = Scenes.CaptureLog();
		GameLoginGUI login = CharacterSelectScene.Load();
		// The server is seeded directly, as if another device had uploaded alice's characters.
		LoginPro.Session.SignIn("alice"); // alice's Blade Master and Rogue were saved to the server from another device
		GameAccountManager.SaveCharacterProfileOnWebServer(new CharacterInformation(Blade, "Blade01"));
		GameAccountManager.SaveCharacterProfileOnWebServer(new CharacterInformation(GamePlayerClassType.kPlayerClassRogueAssassin, "Rogue01"));
		StandInPlayer.Frame(1f / 30f);

		login.successfullyLoggedIn();
		Assert.True(RunUntil(() => login.messagePopup.gameObject.activeSelf, 1f));
		Assert.Equal("Load Game Save", login.messagePopup.headerTxt.text);
		// Nothing is written locally until the player confirms the restore.
		Assert.False(File.Exists(ProfileFile("alice", Blade)));
		StandInPlayer.Run(0.5f); // the player reads the question
		login.messagePopup.confirmWasPressed();
		Assert.True(RunUntil(() => login.msgBar.gameObject.activeSelf, 1f));
		Assert.Equal("Successfully Loaded Account!", login.msgBar.msgTxt.text);
		Assert.Equal("Success!", login.serverConnect.stateTxt.text);
		Assert.Equal("Blade01", LoadProfile("alice", Blade).characterUserName);
		Assert.Equal("Blade01 (Lv. 1)", login.characterGUI.playerUsernameTxt.text);
		StandInPlayer.Run(0.5f);
		Assert.Empty(log.Exceptions);
		// The restored profile must be found by the character screen without logging a missing
		// file.
		Assert.DoesNotContain("Player file is null", log.Text);
	}

	[Fact]
	public void ServerRestore_BuildsNothingButTheGameSaveTypes()
	{
		GameServerConnect server = CharacterSelectScene.Load().serverConnect;
		// Version is a framework type outside the game's save types, so the binder must refuse it.
		string notAProfile = Convert.ToBase64String(GameUtilities.ObjectToByteArray(new Version(1, 0)));
		// Server data arrives as alternating name and Base64 value entries; a profile name paired
		// with a foreign type must throw.
		Assert.Throws<System.Runtime.Serialization.SerializationException>(() => server.Download_Success(new[] { "SwordsmanProfile", notAProfile }));
		// The failed restore leaves no profile written.
		Assert.False(File.Exists(ProfileFile("Guest", Blade)));
	}

	[Fact]
	public void Login_WithNothingOnServer_OffersToMoveGuestSave_AndMovesIt()
	{
		Scenes.SaveProfile(Blade, "Blade01");
		string timeFile = GameFileSaveManager.GetSaveFileName(GameSaveFileType.kGameSaveFileTypeGameTimeTrackerFile) + ".gamefile";
		// Fetching the time info is what writes the guest's time file that the copy below needs.
		GameTimeManager.GetGameTimeInfoForActivePlayer();
		Directory.CreateDirectory(Path.Combine(dataPath, "User_alice_Files"));   // alice's folder already holds a time file too
		// alice's folder already holding the same file checks that moving the guest save copes
		// with a name clash.
		File.Copy(Path.Combine(dataPath, "User_Guest_Files", timeFile), Path.Combine(dataPath, "User_alice_Files", timeFile));
		GameAccountManager.InitStaticVariables();
		GameLoginGUI login = CharacterSelectScene.Load();

		LoginPro.Session.SignIn("alice");
		login.successfullyLoggedIn();
		Assert.True(RunUntil(() => login.messagePopup.gameObject.activeSelf, 1f));
		Assert.Equal("Guest Account", login.messagePopup.headerTxt.text);
		StandInPlayer.Run(0.5f);
		login.messagePopup.confirmWasPressed();
		// Confirming the move leaves no guest folder behind.
		Assert.False(Directory.Exists(Path.Combine(dataPath, "User_Guest_Files")));
		Assert.Equal("Blade01", LoadProfile("alice", Blade).characterUserName);
		Assert.Equal("Blade01 (Lv. 1)", login.characterGUI.playerUsernameTxt.text);
	}

	[Fact]
	public void ServerSave_UploadsQueuedProfileAfterItsDelay_AndFailsWhenSignedOut()
	{
		LoginPro.Session.SignIn("alice");
		Scenes.SaveProfile(Mage, "Merlin01");
		GameServerConnect server = CharacterSelectScene.Load().serverConnect;

		server.queueGameFileForSavingToServer(GameSaveFileType.kGameSaveFileTypePlayerProfile);
		// After 1.9 s the queued upload has not started; "Saving..." must appear by 2.1 s and
		// "Success!" within 0.1 s after that.
		StandInPlayer.Run(1.9f);
		Assert.Equal("", server.stateTxt.text);
		Assert.True(RunUntil(() => server.stateTxt.text == "Saving...", 0.2f));
		Assert.True(RunUntil(() => server.stateTxt.text == "Success!", 0.1f));

		string[] account = null;
		GameAccountManager.GetPlayerAccountFilesFromWebServer(datas => account = datas, error => { });
		Assert.True(RunUntil(() => account != null, 0.1f));
		// The server list alternates names and values, so the Base64 profile sits right after
		// "MageProfile".
		byte[] mageBytes = Convert.FromBase64String(account[Array.IndexOf(account, "MageProfile") + 1]);
		// Decoding goes through the same type-checked path the restore uses.
		CharacterInformation uploaded = (CharacterInformation)GameUtilities.ByteArrayToObject(mageBytes);
		Assert.Equal("Merlin01", uploaded.characterUserName);

		// With no session, the upload still starts and shows "Saving...", then turns to a red
		// "Failed!".
		LoginPro.Session.SignOut(); // the server now refuses the session
		server.savePlayerProfileToServer(uploaded);
		Assert.Equal("Saving...", server.stateTxt.text);
		Assert.True(RunUntil(() => server.stateTxt.text == "Failed!", 0.1f));
		Assert.Equal(Color.red, server.stateTxt.color);
	}

	[Fact]
	public void AutoSave_OnTheCreatePanelOfANewAccount_UploadsTheFilesButNoProfile()
	{
		using LogCapture log = Scenes.CaptureLog();
		GameLoginGUI login = CharacterSelectScene.Load();
		LoginPro.Session.SignIn("alice");
		login.successfullyLoggedIn();
		StandInPlayer.Run(1f);
		// alice has no characters yet, so the create panel is shown.
		Assert.True(login.characterGUI.createCharSetup.activeSelf);

		// A minute passes to trigger the automatic upload while no character exists.
		StandInPlayer.Run(60f);
		Assert.True(RunUntil(() => login.serverConnect.stateTxt.text == "Success!", 1f)); // the account files
		// The account files upload, but no profile entry is created for a character that was never
		// made.
		Assert.False(LoginPro.Manager.FilesOf("alice").ContainsKey("SwordsmanProfile"));
		Assert.Empty(log.Exceptions);
	}

	[Fact]
	public void ServerSave_AsGuest_SendsNothing()
	{
		GameServerConnect server = CharacterSelectScene.LoadAsGuest().serverConnect;
		server.queueGameFileForSavingToServer(GameSaveFileType.kGameSaveFileTypePlayerProfile);
		server.savePlayerProfileToServer(new CharacterInformation(Mage, "Merlin01"));
		StandInPlayer.Run(3f);
		// The state text stays empty because, for a guest, neither the queued save nor the direct
		// save starts an upload.
		Assert.Equal("", server.stateTxt.text); // any upload, even a failing one, shows "Saving..."
	}

	[Fact]
	public void Achievement_UnlocksAtTypedPercent_NonNumberGivesZero()
	{
		LoginPro.Session.SignIn("alice");
		LoginPro_AchievementUnlocker unlocker = new GameObject("AchievementUnlocker").AddComponent<LoginPro_AchievementUnlocker>();
		unlocker.Achievement = new GameObject("FirstVictory").AddComponent<LoginPro_Achievement>();
		unlocker.Percent = new GameObject("Percent").AddComponent<InputField>();

		unlocker.Percent.text = "50";
		unlocker.Unlock();
		// The typed percent is stored as text under "Achievement_" plus the achievement object's
		// name.
		Assert.Equal("50", LoginPro.Manager.FilesOf("alice")["Achievement_FirstVictory"]);
		unlocker.Percent.text = "fifty";
		unlocker.Unlock();
		// Text that is not a number is stored as "0".
		Assert.Equal("0", LoginPro.Manager.FilesOf("alice")["Achievement_FirstVictory"]);
		unlocker.Lock();
		// Locking removes the achievement entry entirely rather than storing zero.
		Assert.False(LoginPro.Manager.FilesOf("alice").ContainsKey("Achievement_FirstVictory"));
	}
}
