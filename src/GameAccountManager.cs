/*
 * Stores and moves player data on the device and the server. Each class's profile is a file whose
 * existence means the profile exists. Reads go through a one-entry cache of the last saved
 * profile, and a save is refused when it is stamped older than the newest known copy. Uploads
 * serialise objects to bytes, Base64-encode them into a fixed-size string array and send it
 * through LoginPro.Manager.ExecuteOnServer, with both callbacks updating the connection state on
 * the static GameServerConnect. Guest sessions use a fixed account name and skip every upload.
 */
using UnityEngine;
using System.IO;
using System;

/// <summary>
/// One inventory slot. Its equipment type is fixed at construction, and its state tracks whether an
/// item is held.
/// </summary>
[System.Serializable]
public class InventorySlotInformation{
    
    public GameItem equippedItem;
    public InventorySlotState inventorySlotState;
    public GameItemEquipmentType slotEquipmentType;
    
    
    public InventorySlotInformation(GameItemEquipmentType type){
        
        this.slotEquipmentType = type;
        
        this.inventorySlotState = InventorySlotState.kInventorySlotStateEmpty;
        this.equippedItem = null;
    }
    
    /// <summary>
    /// fillSlotWithGameItem and removeItemFromSlot set the item and the state together, so a slot
    /// changed through them never holds an item while marked empty.
    /// </summary>
    public void fillSlotWithGameItem(GameItem gameItem){
        
        this.equippedItem = gameItem;
        this.inventorySlotState = InventorySlotState.kInventorySlotStateFull;
    }
    
    public void removeItemFromSlot(){
        
        this.equippedItem = null;
        this.inventorySlotState = InventorySlotState.kInventorySlotStateEmpty;
    }

    
}



public static class GameAccountManager
{
    /// <summary>
    /// Every server call and callback below sets the connection state on this object.
    /// </summary>
    public static GameServerConnect GameServerConnect;
    public static string guestAccountName = "Guest";
    
    public static bool isPlayingAsGuest = false;
    
    /// <summary>
    /// Drops the cached profile and leaves guest mode. Callers that want guest mode set
    /// isPlayingAsGuest afterwards, as GameLoginGUI does.
    /// </summary>
    public static void InitStaticVariables(){
        
        prevProfileSave = null;
        GameAccountManager.isPlayingAsGuest = false;
    }
    
    /// <summary>
    /// Guest sessions use guestAccountName instead of the session username.
    /// </summary>
    public static string GetAccountUsername(){
        
        if(GameAccountManager.isPlayingAsGuest){
            return GameAccountManager.guestAccountName;
        }
        return LoginPro.Session.Username;
    }

    /// <summary>
    /// The four classes walked by profile checks and the guest transfer; a new array is built on
    /// each call.
    /// </summary>
    public static GamePlayerClassType[] AllPlayerClasses(){
        GamePlayerClassType[] array = new GamePlayerClassType[]{GamePlayerClassType.kPlayerClassBladeMaster,GamePlayerClassType.kPlayerClassMage,GamePlayerClassType.kPlayerClassNecromancer,GamePlayerClassType.kPlayerClassRogueAssassin};
        
        return array;
    }
    
    /// <summary>
    /// True as soon as any of the four classes has a profile file at the path
    /// GetFilePathForPlayerProfile returns.
    /// </summary>
    public static bool DoesAccountExistOnDevice(){
        
        if( GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(GamePlayerClassType.kPlayerClassBladeMaster)  ){
            return true;
        }
        if( GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(GamePlayerClassType.kPlayerClassMage)  ){
            return true;
        }
        if( GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(GamePlayerClassType.kPlayerClassNecromancer)  ){
            return true;
        }
        if( GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(GamePlayerClassType.kPlayerClassRogueAssassin)  ){
            return true;
        }
        return false;
    }

    /// <summary>
    /// The same check against the guest account's folder, regardless of who is logged in.
    /// </summary>
    public static bool DoesGuestAccountExistOnDevice(){

        if( GameAccountManager.CharacterProfileHasBeenCreatedForAccountAndCharacter(GameAccountManager.guestAccountName, GamePlayerClassType.kPlayerClassBladeMaster) ){
            return true;
        }
        if( GameAccountManager.CharacterProfileHasBeenCreatedForAccountAndCharacter(GameAccountManager.guestAccountName, GamePlayerClassType.kPlayerClassMage) ){
            return true;
        }
        if( GameAccountManager.CharacterProfileHasBeenCreatedForAccountAndCharacter(GameAccountManager.guestAccountName, GamePlayerClassType.kPlayerClassNecromancer) ){
            return true;
        }
        if( GameAccountManager.CharacterProfileHasBeenCreatedForAccountAndCharacter(GameAccountManager.guestAccountName, GamePlayerClassType.kPlayerClassRogueAssassin) ){
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// A profile exists exactly when its file exists; the cache is not consulted.
    /// </summary>
    public static bool CharacterProfileHasBeenCreatedForCharacter(GamePlayerClassType gc){
        
        string fileNameWithPath = GameFileSaveManager.GetFilePathForPlayerProfile(gc);
        
        return File.Exists(fileNameWithPath);
    }
    
    public static bool CharacterProfileHasBeenCreatedForAccountAndCharacter(string accUsername, GamePlayerClassType gc){
        
        string fileNameWithPath = GameFileSaveManager.GetFilePathForPlayerProfileWithAccountName(gc,accUsername);
        return File.Exists(fileNameWithPath);
    }
    
    /// <summary>
    /// Only constructs the profile; nothing is cached or written until SavePlayerProfileToDevice is
    /// called.
    /// </summary>
    public static CharacterInformation CreateCharacterProfileWithUserNameForCharacter(GamePlayerClassType gc, string playerName){
        
        var charInfo = new CharacterInformation(gc, playerName);
        
        return charInfo;
        
    }
    
    /// <summary>
    /// Copies guest data into the current account. Each class with a guest profile file is loaded
    /// and passed to SavePlayerProfile, which takes no account argument. The pet, survival and
    /// game-time files are then read from the guest folder and saved under the same file names.
    /// </summary>
    public static void TransferFilesFromGuestAccountToLoggedInAccount(){

        // player charakter profiles
        foreach(GamePlayerClassType gc in GameAccountManager.AllPlayerClasses()){
            Debug.Log("Iterating player class " + gc);
            if( GameAccountManager.CharacterProfileHasBeenCreatedForAccountAndCharacter(GameAccountManager.guestAccountName,gc) ){
                
                string guestFilePath = GameFileSaveManager.GetFilePathForPlayerProfileWithAccountName(gc,GameAccountManager.guestAccountName);
                CharacterInformation charInfo = GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClassAndPath(gc,guestFilePath);
                if(charInfo != null){
                    GameFileSaveManager.SavePlayerProfile(charInfo);
                }
            }
        }
        // get the guest account path
        string filePath = "/User_" + GameAccountManager.guestAccountName + "_Files/";
        
        // pet profiles
        string fileNme = GameFileSaveManager.GetSaveFileName(GameSaveFileType.kGameSaveFileTypePetsProfile);
        // A missing file yields null, which passes the cast and is skipped; a file holding another
        // type would make the cast throw.
        var petProfilesFile = (PetCharacterProfilesSaveFile)GameFileSaveManager.LoadFileSaveForAccountPathWithFileName(filePath,fileNme);
        if(petProfilesFile != null){
            GameFileSaveManager.SaveClassWithFileName(petProfilesFile, fileNme);
        }
        // survival mode file
        string fileSrvvlNme  = GameFileSaveManager.GetSaveFileName(GameSaveFileType.kGameSaveFileTypeSurvivalModeFile);
        var survivalFile = (SurvivalModeSaveFile)GameFileSaveManager.LoadFileSaveForAccountPathWithFileName(filePath,fileSrvvlNme);
        if(survivalFile != null){
            GameFileSaveManager.SaveClassWithFileName(survivalFile, fileSrvvlNme);
        }
        // game time file
        string filegtimeNme  = GameFileSaveManager.GetSaveFileName(GameSaveFileType.kGameSaveFileTypeGameTimeTrackerFile);
        var gtimeFile = (GameTimeSaveFile)GameFileSaveManager.LoadFileSaveForAccountPathWithFileName(filePath,filegtimeNme );
        if(gtimeFile != null){
            GameFileSaveManager.SaveClassWithFileName(gtimeFile, filegtimeNme);
        }
    }

    /// <summary>
    /// The last profile handed to SavePlayerProfileToDevice. Reads for the same class return this
    /// object instead of loading the file.
    /// </summary>
    static CharacterInformation prevProfileSave;
    
    /// <summary>
    /// Prevents overwriting with an older copy. The comparison uses the cached profile if it has
    /// the same class, otherwise the result of GetCharacterInformationForCharacter.
    /// </summary>
    public static void SavePlayerProfileToDevice(CharacterInformation info){
        
        CharacterInformation tempCharInfo = null;
        if(GameAccountManager.prevProfileSave != null && GameAccountManager.prevProfileSave.playerClassType == info.playerClassType){
            tempCharInfo = GameAccountManager.prevProfileSave;
        }
        
        if(tempCharInfo == null){
            tempCharInfo = GameAccountManager.GetCharacterInformationForCharacter(info.playerClassType);
        }
        if(tempCharInfo != null){
            // The test is strictly greater, so re-saving the same object passes: if the cache
            // holds it stamped 42.0, 42.0 is compared with 42.0 and it saves again. A separate
            // copy stamped 30.0 is refused when the newest known copy is stamped 42.0.
            if(tempCharInfo.previousSaveDate > info.previousSaveDate){
                Debug.Log("Error. Trying to save an older CharacterInformation over the most recent save");
                return;
            }
        }else{
            Debug.Log("There is no previous save for this character information");
        }
        // Stamped with seconds since startup and cached before writing, so the next save of this
        // class is compared against it.
        info.previousSaveDate = Time.time;
        GameAccountManager.prevProfileSave = info;
        
        GameFileSaveManager.SavePlayerProfile(info);
    }
    
    public static void SavePetProfilesToDevice(PetCharacterProfilesSaveFile petProfilesFile){
        
        PetCharacterManager.Instance.savePetProfilesToDevice(petProfilesFile);
    }

    public static void SaveGameTimeInfoFileToDevice(GameTimeSaveFile gtsf){

        GameTimeManager.SaveGameTimeFileToDevice(gtsf);
    }
    
    public static void SaveSurvivalModeInfoToDevice(SurvivalModeSaveFile survivalFile){
        
        SurvivalLevelInfoManager.Instance.saveSurvivalFileToDevice(survivalFile);
    }
    
    /// <summary>
    /// Guest sessions return without uploading.
    /// </summary>
    public static void savePlayerAccountFilesToServer(PetCharacterProfilesSaveFile petProfiles, GameTimeSaveFile gtsf, SurvivalModeSaveFile survivalFile){

        if(GameAccountManager.isPlayingAsGuest){
            return;
        }

        // Fixed slots: 0 pets, 1 game time, 2 survival. A null file leaves its slot null.
        string[] datasToTransfil = new string[3];
        
        if(petProfiles != null){
            // pet profile to serv
            var petProfileBin = GameUtilities.ObjectToByteArray(petProfiles);
            datasToTransfil[0] = Convert.ToBase64String(petProfileBin);
            Debug.Log("Uploading pet profiles to server");
        }
        
        if(gtsf != null){
            // game time file
            var gtsfBin = GameUtilities.ObjectToByteArray(gtsf);
            datasToTransfil[1] = Convert.ToBase64String(gtsfBin);
            Debug.Log("Uploading GameTimeTracker to server");
        }
        
        if(survivalFile != null){
            // survival mode file to server
            var survFileBin = GameUtilities.ObjectToByteArray(survivalFile);
            datasToTransfil[2] = Convert.ToBase64String(survFileBin);
            Debug.Log("Uploading SurvivalModeFile to server");
        }
        
        // The state is set to saving after the request is issued. SendToServer_Success or
        // SendToServer_Error later moves it to succeeded or failed.
        LoginPro.Manager.ExecuteOnServer("SavePlayerAccountFiles", SendToServer_Success, SendToServer_Error, datasToTransfil);
        
        GameAccountManager.GameServerConnect.setServerConnectionState(GameServerConnectState.kGameServerSaving);
        
    }

    
    
    /// <summary>
    /// Uploads one class's profile in a four-slot array where only that class's slot is filled.
    /// </summary>
    public static void SaveCharacterProfileOnWebServer(CharacterInformation info){
        
        if(GameAccountManager.isPlayingAsGuest){
            return;
        }
        
        // BladeMaster 0, Mage 1, Necromancer 2, RogueAssassin 3. Any other class keeps 0 and lands
        // in the BladeMaster slot.
        int storeValAt = 0;
        
        if(info.playerClassType == GamePlayerClassType.kPlayerClassBladeMaster){
            storeValAt = 0;
        }
        if(info.playerClassType == GamePlayerClassType.kPlayerClassMage){
            storeValAt = 1;
        }
        if(info.playerClassType == GamePlayerClassType.kPlayerClassNecromancer){
            storeValAt = 2;
        }
        if(info.playerClassType == GamePlayerClassType.kPlayerClassRogueAssassin){
            storeValAt = 3;
        }
        
        // Serialize our character information
        var charInfoBin = GameUtilities.ObjectToByteArray(info);
        
        // And convert our binary to a string for sending above the wire
        var send = Convert.ToBase64String(charInfoBin);
        
        // The slot order matches AllPlayerClasses.
        var datasToTransfil = new string[4];
        
        datasToTransfil[storeValAt] = send;
        

        
        // And now our action
        LoginPro.Manager.ExecuteOnServer("SavePlayerProfile", SendToServer_Success, SendToServer_Error, datasToTransfil);
        
        GameAccountManager.GameServerConnect.setServerConnectionState(GameServerConnectState.kGameServerSaving);
    }
    
    
    
    /// <summary>
    /// Logs the first string of the reply and marks the save as succeeded.
    /// </summary>
    public static void SendToServer_Success(string[] datas){
        
        Debug.Log("Success! The server answered " + datas[0]);
        GameAccountManager.GameServerConnect.setServerConnectionState(GameServerConnectState.kGameServerSucceded);
    }

    public static void SendToServer_Error(string errorMessage){
        
        Debug.LogError(errorMessage);
        GameAccountManager.GameServerConnect.setServerConnectionState(GameServerConnectState.kGameServerFailed);
    }

    
    /// <summary>
    /// A cache hit returns the in-memory object itself, so changes made to it after saving are
    /// visible to later readers. Otherwise the profile is loaded from its file.
    /// </summary>
    public static CharacterInformation GetCharacterInformationForCharacter(GamePlayerClassType character){
        
        // check to see if the one in the tempory store is the right one
        if(GameAccountManager.prevProfileSave != null && GameAccountManager.prevProfileSave.playerClassType == character){
            return GameAccountManager.prevProfileSave;
        }
        
        var cInfo = GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(character);
        return cInfo;
    }
    
    public static CharacterInformation GetActiveCharacterInformation(){
        return GameAccountManager.GetCharacterInformationForCharacter(Global.activeGamePlayerClassType);
    }
    
    /// <summary>
    /// No data is sent; the reply is handled entirely by the caller's callbacks.
    /// </summary>
    public static void CheckIfCharacterProfileOnWebServer(Action<string[]> methodForSuccess, Action<string> methodForError ){
        LoginPro.Manager.ExecuteOnServer("CheckIfAccountIsOnServer", methodForSuccess, methodForError, null);
    }
    
    public static void GetPlayerAccountFilesFromWebServer( Action<string[]> methodForSuccess, Action<string> methodForError ){
        LoginPro.Manager.ExecuteOnServer("GetPlayerAccount", methodForSuccess, methodForError, null);
    }
    
    public static void EnsureCharacterIsReadyForPlay(GamePlayerClassType gc){
    }

    public static void migratePreviousGameVersionToNextVersion(){
    }
    
}
