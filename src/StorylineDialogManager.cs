using UnityEngine;

/// <summary>
/// Tracks dialog state and stores per-character completion flags in PlayerPrefs.
/// </summary>
public static class StorylineDialogManager
{
	public static bool StoryDialogIsActive = false; //is a storyline dialog is currently is active?
	public static bool ForceDialogOnForTesting = false;
		
	/// <summary>
	/// Writes 1 or 0 under a key built from the ID, class code, character name and account name.
	/// </summary>
	public static void SetCompletedStoryDialogID(bool hasCompleted, string idStr)
	{
		string currentIDString = idStr; 
		int activeClassCode = (int)Global.activeGamePlayerClassType;
		string activeAccountName = GameAccountManager.GetAccountUsername();	
		string activeCharacterUsername = GameAccountManager.GetActiveCharacterInformation().characterUserName;		
		
		//the PlayerPref key string must be unique to every character created in the game!
		string prefKeyString = "StoryDialogID"+currentIDString+"ForPlayerClass"+activeClassCode+"Name"+activeCharacterUsername+"Account"+activeAccountName;
		
		//save
		int cachedBool = (hasCompleted) ? 1 : 0;
		PlayerPrefs.SetInt(prefKeyString, cachedBool);
	}
	
	/// <summary>
	/// Rebuilds the same key as SetCompletedStoryDialogID; both key formats must stay identical.
	/// </summary>
	public static bool HasCompletedDialogID(string idStr) {
		string currentIDString = idStr; 
		int activeClassCode = (int)Global.activeGamePlayerClassType;
		string activeAccountName = GameAccountManager.GetAccountUsername();	
		string activeCharacterUsername = GameAccountManager.GetActiveCharacterInformation().characterUserName;		
		
		//the PlayerPref key string must be unique to every character created in the game!
		string prefKeyString = "StoryDialogID"+currentIDString+"ForPlayerClass"+activeClassCode+"Name"+activeCharacterUsername+"Account"+activeAccountName;
		
		//load
		return (PlayerPrefs.GetInt(prefKeyString) == 1);
		
	}
}
