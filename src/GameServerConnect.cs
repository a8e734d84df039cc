using UnityEngine;
using System;
using UnityEngine.UI;

public enum GameServerConnectState
{
	kGameServerNone = 0,
	kGameServerSaving = 1,
	kGameServerSucceded = 2,
	kGameServerFailed = 3,
	kGameServerSearching = 4,
	kGameServerDownloading = 5,
}

public class GameServerConnect : MonoBehaviour 
{
	public int autoSaveAfterSeconds = 60;
	private float autoSaveTimer = 0;
	public LoadingSpinWheelGUI loadingGUI;
	public Text stateTxt;
	private float stateTxtDur = 30.0f;
	/// <summary>
	/// Index i of queueTimers and queueSwitch belongs to fileTypesArray[i], so all three arrays
	/// must keep the same length and order.
	/// </summary>
	private float[] queueTimers = new float[4]; // wait a 2 seconds before saving to server
	private bool[] queueSwitch = new bool[4];
	private Action<string> downloadFinishedCallback = null;
	private Action<bool> checkAccountCallback = null;
	// files to save by dependency: (most independent to least)
	private GameSaveFileType[] fileTypesArray = { GameSaveFileType.kGameSaveFileTypePlayerProfile, 
												  GameSaveFileType.kGameSaveFileTypePetsProfile,
												  GameSaveFileType.kGameSaveFileTypeGameTimeTrackerFile,
												  GameSaveFileType.kGameSaveFileTypeSurvivalModeFile
												};
	
	
	void Awake()
	{
		// attach game server to account manager so that static methods can acces it
		GameAccountManager.GameServerConnect = this;
	}
	
	void OnDestroy()
	{
		// dettach game server connect object from account manager 
		GameAccountManager.GameServerConnect = null;
	}
	
	
	public void setServerConnectionState(GameServerConnectState ss)
	{
		string txt = string.Empty;
		// Any state not listed below, such as kGameServerNone, keeps the empty text and a zero
		// duration, so the next Update clears the label.
		stateTxtDur = 0.0f;
		Color rgbColor = Color.white;
		if(ss == GameServerConnectState.kGameServerSaving)
		{
			txt = "Saving...";
			stateTxtDur = 30.0f;
		}
		if(ss == GameServerConnectState.kGameServerSucceded)
		{
			txt = "Success!";
			stateTxtDur = 2.0f;
		}
		if(ss == GameServerConnectState.kGameServerFailed)
		{
			txt = "Failed!";
			stateTxtDur = 2.0f;
			rgbColor = Color.red;
		}
		if(ss == GameServerConnectState.kGameServerSearching)
		{
			txt = "Searching Database...";
			stateTxtDur = 30.0f;
		}
		if(ss == GameServerConnectState.kGameServerDownloading)
		{
			txt = "Downloading...";
			stateTxtDur = 10.0f;
		}
		if(stateTxt != null)
		{
			stateTxt.text = txt;
			stateTxt.color = rgbColor;
		}
	}
	
	// SUBMITING /SAVING an ingame file to the global user database on the server
	public void savePlayerProfileToServer(CharacterInformation info)
	{
		// Guest sessions never send anything to the server. Every save path checks this, but
		// downloading does not.
		if(GameAccountManager.isPlayingAsGuest)
		{
			return;
		}
		GameAccountManager.SaveCharacterProfileOnWebServer(info);
	}
	
	public void savePlayerAccountToServer()
	{
		if(GameAccountManager.isPlayingAsGuest)
		{
			return;
		}

		PetCharacterProfilesSaveFile petsProfileFile = PetCharacterManager.Instance.getPetProfilesFile();
		GameTimeSaveFile gameTimeFile = GameTimeManager.GetGameTimeSaveFile();
		SurvivalModeSaveFile survivalFile = SurvivalLevelInfoManager.Instance.getSurvivalSaveFile();
		GameAccountManager.savePlayerAccountFilesToServer(petsProfileFile, gameTimeFile, survivalFile);
		
		
		// the profile must be saved last, as it contains information about the other files
		CharacterInformation profileInfo = GameAccountManager.GetActiveCharacterInformation();
		if(profileInfo != null)
		{
			GameAccountManager.SaveCharacterProfileOnWebServer(profileInfo);
		}
	}
	
	/// <summary>
	/// Pets, game time and survival files go in one call first, and the player profile goes after
	/// them, because the profile holds information about the other files.
	/// </summary>
	private void saveGameFileToServer(GameSaveFileType fileType)
	{
		if(GameAccountManager.isPlayingAsGuest)
		{
			return;
		}

		PetCharacterProfilesSaveFile petsProfileFile = null;
		GameTimeSaveFile gameTimeFile = null;
		SurvivalModeSaveFile survivalFile = null;

		if((fileType & GameSaveFileType.kGameSaveFileTypePetsProfile) != GameSaveFileType.kGameSaveFileTypeNone)
		{
			petsProfileFile = PetCharacterManager.Instance.getPetProfilesFile();
		}
		if((fileType & GameSaveFileType.kGameSaveFileTypeSurvivalModeFile) != GameSaveFileType.kGameSaveFileTypeNone)
		{
			survivalFile = SurvivalLevelInfoManager.Instance.getSurvivalSaveFile();
		}

		if((fileType & GameSaveFileType.kGameSaveFileTypeGameTimeTrackerFile) != GameSaveFileType.kGameSaveFileTypeNone)
		{
			gameTimeFile = GameTimeManager.GetGameTimeSaveFile();
		}

		if(petsProfileFile != null || gameTimeFile != null || survivalFile != null)
		{
			GameAccountManager.savePlayerAccountFilesToServer(petsProfileFile, gameTimeFile, survivalFile);
		}

		if((fileType & GameSaveFileType.kGameSaveFileTypePlayerProfile) != GameSaveFileType.kGameSaveFileTypeNone)
		{
			savePlayerProfileToServer(GameAccountManager.GetActiveCharacterInformation());
		}
	}

	// queues file saving to test if there is more then 1 flag is sent into the function
	public void queueGameFileForSavingToServer(GameSaveFileType fileTypeBitmask)
	{
		if(GameAccountManager.isPlayingAsGuest)
		{
			return;
		}
		// Calling this again for a file that is still waiting resets its timer to the full delay,
		// so a burst of calls within 2 seconds ends in a single save 2 seconds after the last
		// call.
		float timeDelay = 2.0f;	// holds time before file is saved to server ( this is the trick that allows other files to be updated if this method is called while other files are either waiting to save for the first time or are in the middle of saving )
		for( int i = 0; i < fileTypesArray.Length; i++) // sorted so in order of independence from other files
		{
			GameSaveFileType key = fileTypesArray[i];
			if((fileTypeBitmask & key) != GameSaveFileType.kGameSaveFileTypeNone)
			{
				queueTimers[i] = timeDelay;	
				queueSwitch[i] = true;
			}
		}
	}

	public void downloadPlayerAccountFromServer()
	{
		GameAccountManager.GetPlayerAccountFilesFromWebServer(Download_Success,Download_Error);
		if(loadingGUI != null)
		{
			loadingGUI.activateSpinWheel();
		}
		setServerConnectionState(GameServerConnectState.kGameServerDownloading);
	}
	
	public void downloadPlayerAccountFromServerWithFinishCallback(Action<string> callBk)
	{
		downloadFinishedCallback = callBk;
		downloadPlayerAccountFromServer();
	}

	private bool keyIsInKeySet(string key, string[] keySet)
	{
		for(int index = 0; index < keySet.Length; index++)
		{
			// The match is exact and case-sensitive.
			if(key.Equals(keySet[index]))
			{
				return true;
			}
		}
		return false;
	}
	
	public void Download_Success(string[] datas)
	{
		if(loadingGUI != null)
		{
			loadingGUI.deactivateSpinWheel();
		}

		string[] charProfileKeys = { "SwordsmanProfile" , "MageProfile", "NecromancerProfile", "RogueAssassinProfile" };
		string petSaveKey = "PetProfiles";
		string gameTimeKey = "GameTimeInfo";
		string survivalModeKey = "SurvivalModeProfile";

		// The data comes in key/value pairs: even indexes hold keys and odd indexes hold base64
		// values, so the loop steps by 2.
		for(int i = 0; i < datas.Length; i+=2)
		{
			string dataKey = datas[i];
			string dataBase64 = (string)datas[i+1];
			// In base64, '+' can arrive as a space after URL or form decoding, so spaces are
			// turned back into '+' before FromBase64String.
			dataBase64 = dataBase64.Replace(" ", "+");
			// Values of one character or less, and the literal "Empty", mean the server has
			// nothing stored under that key, so they are logged and skipped.
			if(dataKey != null && dataBase64 != null && dataKey.Length > 1 && dataBase64.Length > 1 && !dataBase64.Equals("Empty"))
			{
				// check if the key contains key is in character key set
				if(keyIsInKeySet(dataKey,charProfileKeys))
				{
					Debug.Log("Key " + datas[i]+ " matches key in character keys set");// there is data from the server about this player, download it to the device
					byte[] bytesData = System.Convert.FromBase64String(dataBase64);
					CharacterInformation charInfo = (CharacterInformation)GameUtilities.ByteArrayToObject(bytesData);
					if(charInfo != null)
					{
						// download the file to the device
						Debug.Log("Found player profile " + charInfo.characterUserName + " in database");
						GameAccountManager.SavePlayerProfileToDevice(charInfo);
					}
				}
				if (dataKey.Equals (petSaveKey)) 
				{
					Debug.Log ("Downloaded pet profiles ");
					byte[] bytesData = System.Convert.FromBase64String(dataBase64);
					PetCharacterProfilesSaveFile petSaveFile = (PetCharacterProfilesSaveFile)GameUtilities.ByteArrayToObject(bytesData);
					GameAccountManager.SavePetProfilesToDevice(petSaveFile);
				}
				if (dataKey.Equals(gameTimeKey))
				{
					Debug.Log ("Downloaded game time info ");
					byte[] bytesData = System.Convert.FromBase64String(dataBase64);
					GameTimeSaveFile saveFile = (GameTimeSaveFile)GameUtilities.ByteArrayToObject(bytesData);
					GameAccountManager.SaveGameTimeInfoFileToDevice(saveFile);
				}
				if (dataKey.Equals(survivalModeKey))
				{
					Debug.Log ("Downloaded SurvivalMode info ");
					byte[] bytesData = System.Convert.FromBase64String(dataBase64);
					SurvivalModeSaveFile saveFile = (SurvivalModeSaveFile)GameUtilities.ByteArrayToObject(bytesData);
					GameAccountManager.SaveSurvivalModeInfoToDevice(saveFile);
				}
			}
			else
			{
				Debug.Log("Data " + datas[i] + " is empty at index " + i);
			}
		}

		if(downloadFinishedCallback != null)
		{
			// The callback is told about success after all recognised files are written to the
			// device.
			downloadFinishedCallback("Successfully Loaded Account!");
		}

		Debug.Log("Success! Downloaded player account files from the server");

		setServerConnectionState(GameServerConnectState.kGameServerSucceded);
	}

	public void Download_Error(string errorMessage)
	{
		Debug.LogError(errorMessage);
		if(loadingGUI != null)
		{
			loadingGUI.deactivateSpinWheel();
		}
		if(downloadFinishedCallback != null)
		{
			downloadFinishedCallback("Failed: " + errorMessage);
		}
		setServerConnectionState(GameServerConnectState.kGameServerFailed);
	}
	
	//// 1. Check if username exists on the server
	
	// should be called from outside of this object, asks the server if this user is on the server or not
	public void checkAccountIsOnServer(Action<bool> callBk)
	{
		checkAccountCallback = callBk;
		GameAccountManager.CheckIfCharacterProfileOnWebServer(GetFromServer_CheckAccountSuccess,GetFromServer_CheckAccountError);
		setServerConnectionState(GameServerConnectState.kGameServerSearching);
	}
	
	// internal function, gets data which GameServer class wraps in a more convienient callback
	public void GetFromServer_CheckAccountSuccess(string[] datas)
	{
		// element 0 of the datas array is always the message
		Debug.Log("CheckAccountOnServer success with msg: " + (string)datas[0]);
		setServerConnectionState(GameServerConnectState.kGameServerNone);
		if(checkAccountCallback != null)
		{
			checkAccountCallback(true);
		}
	}
	
	// internal function, gets data which GameServer class wraps in a more convienient callback
	public void GetFromServer_CheckAccountError(string errorMessage)
	{
		Debug.Log("CheckAccountOnServer failure with msg: " + errorMessage);
		setServerConnectionState(GameServerConnectState.kGameServerNone);
		if(checkAccountCallback != null)
		{
			checkAccountCallback(false);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		autoSaveTimer+=Time.deltaTime;
		// The cast drops the fraction, so 59.9 seconds still counts as 59 and the save waits for
		// the full 60. A setting of 0 or less saves every frame.
		if((int)autoSaveTimer >= autoSaveAfterSeconds)
		{
			// auto save
			autoSaveTimer = 0.0f;
			savePlayerAccountToServer();
		}
		GameSaveFileType saveFileType = GameSaveFileType.kGameSaveFileTypeNone;
		for(int i = 0; i < queueSwitch.Length; i++) // please make sure the switch array is the same size as the queuetimers, that why one is references as a loop
		{
			bool keySwitch = queueSwitch[i];
			if(keySwitch)
			{
				queueTimers[i]-=Time.deltaTime;	// decrement timer if it is greater then 0
				if(queueTimers[i] <= 0.0f)
				{
					// delay timer is done, save file to server
					queueSwitch[i] = false;
					// Files whose timers run out in the same frame are merged into one bitmask, so
					// they go to the server in one save call.
					saveFileType |= fileTypesArray[i];
				}
			}
		}
		if((saveFileType & GameSaveFileType.kGameSaveFileTypePlayerProfile) != GameSaveFileType.kGameSaveFileTypeNone || 
			(saveFileType & GameSaveFileType.kGameSaveFileTypePetsProfile) != GameSaveFileType.kGameSaveFileTypeNone ||
			(saveFileType & GameSaveFileType.kGameSaveFileTypeGameTimeTrackerFile) != GameSaveFileType.kGameSaveFileTypeNone ||
			(saveFileType & GameSaveFileType.kGameSaveFileTypeSurvivalModeFile) != GameSaveFileType.kGameSaveFileTypeNone)
		{
			saveGameFileToServer(saveFileType);
		}

		// if stateTxt is not null, count down its clear timer var
		if(stateTxt != null)
		{
			stateTxtDur -= Time.deltaTime;
			if(stateTxtDur <= 0.0f)
			{
				// After the text is cleared, the timer restarts at 1 second, so the text box is
				// blanked again every second until a new state is set.
				stateTxtDur = 1.0f;
				stateTxt.text = string.Empty;
			}
		}
		
	}
}
