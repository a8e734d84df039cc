/*
 * Builds per-account file paths under Application.persistentDataPath and reads or writes save
 * objects there with BinaryFormatter. The account folder comes from GameAccountManager: the guest
 * name when playing as guest, otherwise the LoginPro session username, wrapped as
 * "/User_<name>_Files/". Generic saves are GameSaveFileClass subclasses stored as <name>.gamefile,
 * while player profiles are CharacterInformation objects with one file per player class. Loads
 * return null when the file is absent, so callers create defaults, and
 * ChangeSavePathFromToAccountUsername moves an account folder's files when a username changes.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/*
 * This class handles the saving of all game info to disk
 * It handles all serialization (see CharacterInformation) / Deserialization
 */
public static class GameFileSaveManager
{
    /// <summary>
    /// GameAccountManager.isPlayingAsGuest must be set before any save or load, since it decides
    /// which folder every path below resolves to.
    /// </summary>
    public static string GetSaveFolderForActiveAccount(){
        if(GameAccountManager.isPlayingAsGuest){
            return GameFileSaveManager.GetFolderNameFromAccountName(GameAccountManager.guestAccountName);
        }
        return GameFileSaveManager.GetFolderNameFromAccountName(LoginPro.Session.Username);
    }
    
    
    /// <summary>
    /// The leading and trailing slashes let callers join persistentDataPath, folder and file name
    /// with no extra separators; account p1 gives "/User_p1_Files/".
    /// </summary>
    private static string GetFolderNameFromAccountName(string accName){
        return "/User_" + accName + "_Files/";
    }
    
    /// <summary>
    /// Moves each top-level file from the old account folder into the new one, creating the new
    /// folder first. A file whose name already exists in the new folder is deleted from the old
    /// folder instead of moved, so the new folder's copy wins. The old folder must exist, since
    /// Directory.GetFiles throws if it does not.
    /// </summary>
    public static void ChangeSavePathFromToAccountUsername(string oldUsrNme, string newUsrNme){
        
        string oldPath = Application.persistentDataPath + GameFileSaveManager.GetFolderNameFromAccountName(oldUsrNme);
        
        string newPath = Application.persistentDataPath + GameFileSaveManager.GetFolderNameFromAccountName(newUsrNme);
        
        // check if the no user folder exists
        var newPathInfoFldrInfo = new DirectoryInfo(newPath);
        if(!newPathInfoFldrInfo.Exists){
            Directory.CreateDirectory(newPath);
        }
        
        string[] filePaths = System.IO.Directory.GetFiles(oldPath);
        
        foreach(string file in filePaths){
            var oFileInfo = new FileInfo(file);
            
            var nFileInfo = new FileInfo(newPathInfoFldrInfo + "/" + oFileInfo.Name);
            if(!nFileInfo.Exists){
                oFileInfo.MoveTo(newPathInfoFldrInfo + "/" + oFileInfo.Name);    
            } else {
                oFileInfo.Delete();
            }
        }
        
        // Non-recursive delete: it succeeds only once the loop has emptied the folder and throws
        // if anything remains.
        System.IO.Directory.Delete(oldPath);
    }
    
    /// <summary>
    /// Tests the flag bits in a fixed order and returns the first match, so a value with several
    /// bits set maps to the earliest name listed, player profile before pets and so on. A value
    /// with none of these bits yields null.
    /// </summary>
    public static string GetSaveFileName(GameSaveFileType fType){
        if((fType & GameSaveFileType.kGameSaveFileTypePlayerProfile) != 0){
            return "PlayerProfile";
        }
        
        if((fType & GameSaveFileType.kGameSaveFileTypePetsProfile) != 0){
            return "PetProfiles";
        }
        
        if((fType & GameSaveFileType.kGameSaveFileTypeSurvivalModeFile) != 0){
            return "SurvivalModeSaveFile";
        }
        
        if((fType & GameSaveFileType.kGameSaveFileTypeGameTimeTrackerFile) != 0){
            return "GameTimeFile";
        }
        
        if((fType & GameSaveFileType.kGameSaveFileTypeQuestMetadataFile) != 0){
            return "QuestMetadata";
        }
        
        return null;
    }
    
    /// <summary>
    /// Creates the parent directory of a full file path if needed; a bare file name has an empty
    /// directory part and is skipped.
    /// </summary>
    public static void EnsureFolderPathExists(string path) {
		string directoryPath = Path.GetDirectoryName(path);
        if (directoryPath.Length > 0 && !Directory.Exists(directoryPath)) {
            Directory.CreateDirectory(directoryPath);
        }
    }
    
    /// <summary>
    /// The file name embeds the class's integer value, so each player class has its own profile
    /// file in the active account folder.
    /// </summary>
    public static string GetFilePathForPlayerProfile(GamePlayerClassType gc){
        
        string path = Application.persistentDataPath + GameFileSaveManager.GetSaveFolderForActiveAccount() + "PlayerPofile" + (int)gc + ".gamefile";
        return path;
    }
    
    /// <summary>
    /// Same layout as GetFilePathForPlayerProfile but for a named account, so profiles of an
    /// account other than the active one can be located.
    /// </summary>
    public static string GetFilePathForPlayerProfileWithAccountName(GamePlayerClassType gc, string accUserName){
        
        string path = Application.persistentDataPath + "/User_" + accUserName + "_Files/" + "PlayerPofile" + (int)gc + ".gamefile";
        return path;
    }
    
    /// <summary>
    /// File.Create overwrites any existing file of that name, so each save replaces the whole
    /// previous object.
    /// </summary>
    public static void SaveClassWithFileName(GameSaveFileClass fsClass, string fileNme){
        string path = Application.persistentDataPath + GameFileSaveManager.GetSaveFolderForActiveAccount() + fileNme + ".gamefile";
        
        BinaryFormatter formatter = new BinaryFormatter();
        using (FileStream stream = File.Create(path)) {
            formatter.Serialize(stream, fsClass);
            stream.Close();
        }
    }
    
    public static void SavePlayerProfile(CharacterInformation plyrProfile){
        
        string fileNme = GameFileSaveManager.GetFilePathForPlayerProfile(plyrProfile.playerClassType);
        GameFileSaveManager.SavePlayerProfileToFilePath(fileNme, plyrProfile);
    }
    
    public static void SavePlayerProfileToFilePath(string fileName, CharacterInformation plyrProfile){
        BinaryFormatter formatter = new BinaryFormatter();
        using (FileStream stream = File.Create(fileName)) {
            formatter.Serialize(stream, plyrProfile);
            stream.Close();
        }
    }
    
    public static void DeleteFileSaveWithFileName(string fileNme){
        string path = Application.persistentDataPath  + GameFileSaveManager.GetSaveFolderForActiveAccount() + fileNme + ".gamefile";
        File.Delete(path);
    }
    
    /// <summary>
    /// Returns null when the file does not exist; a file holding an object that is not a
    /// GameSaveFileClass makes the cast throw.
    /// </summary>
    public static GameSaveFileClass LoadFileSaveWithFileName(string fileNme){
        string path = Application.persistentDataPath  + GameFileSaveManager.GetSaveFolderForActiveAccount() + fileNme + ".gamefile";
        GameSaveFileClass gSaveFileClass = null;
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();          
            using (FileStream stream = File.Open(path, FileMode.Open)) {
                gSaveFileClass = (GameSaveFileClass)formatter.Deserialize(stream);
                stream.Close();
            }
        }
        return gSaveFileClass;
    }
    
    
    /// <summary>
    /// accPath must be a folder fragment in the "/User_&lt;name&gt;_Files/" form, because it is
    /// joined directly between persistentDataPath and the file name.
    /// </summary>
    public static GameSaveFileClass LoadFileSaveForAccountPathWithFileName(string accPath, string fileNme){
        string path = Application.persistentDataPath  + accPath + fileNme + ".gamefile";
        GameSaveFileClass gSaveFileClass = null;
        if (File.Exists(path)) {
            BinaryFormatter formatter = new BinaryFormatter();          
            using (FileStream stream = File.Open(path, FileMode.Open)) {
                gSaveFileClass = (GameSaveFileClass)formatter.Deserialize(stream);
                stream.Close();
            }
        }
        return gSaveFileClass;
    }
    
    
    public static CharacterInformation LoadPlayerProfileSaveFileForPlayerClass( GamePlayerClassType pClass){
        string fileNme = GameFileSaveManager.GetFilePathForPlayerProfile(pClass);
        return GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClassAndPath(pClass,fileNme);
        
    }
    
    /// <summary>
    /// Returns null when no file exists at filePath.
    /// </summary>
    public static CharacterInformation LoadPlayerProfileSaveFileForPlayerClassAndPath(GamePlayerClassType pClass, string filePath){
        #region load profile
        CharacterInformation playerInfo = null;
        if (File.Exists(filePath)) {
            BinaryFormatter formatter = new BinaryFormatter();          
            using (FileStream stream = File.Open(filePath, FileMode.Open)) {
                playerInfo = (CharacterInformation)formatter.Deserialize(stream);

                stream.Close();
            }
        }
        #endregion
        return playerInfo;
    }
    

}
