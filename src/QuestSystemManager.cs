using System.Collections.Generic;
using UnityEngine;

using PixelCrushers.QuestMachine;


// allows you to manage quests, etc.
public sealed class QuestSystemManager
{
    /// <summary>
    /// Eagerly created singleton; every static method below reaches the save file through this one
    /// instance.
    /// </summary>
    static readonly QuestSystemManager instance = new QuestSystemManager();
    /// <summary>
    /// Resolved once when the singleton is built, so every load and save in this class uses the
    /// same file name.
    /// </summary>
    private string saveFileName = GameFileSaveManager.GetSaveFileName (GameSaveFileType.kGameSaveFileTypeQuestMetadataFile);

    static QuestSystemManager()
    {
        
    }

    // constructor
    public QuestSystemManager()
    {
    }

    // the instance of the manager that we reference in code
    public static QuestSystemManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Gets the quest data content of a quest
    /// </summary>
    /// <returns>The quest data content.</returns>
    /// <param name="quest">Quest.</param>
    public static QuestDataContent GetQuestDataFromQuest(Quest quest)
    {
        // If offerContentList holds several QuestDataContent entries, the loop keeps overwriting,
        // so the last one wins; null when there are none.
        QuestDataContent questData = null; //will always be the last added data in the contentList
        foreach (QuestContent e in quest.offerContentList)
        {
            if(e is QuestDataContent)
            {
                questData = (QuestDataContent)e;
            }
        }
        return questData;
    }
    /// <summary>
    /// Checks whether a specific quest is active or not
    /// </summary>
    /// <returns><c>true</c>, if quest activation was checked, <c>false</c> otherwise.</returns>
    /// <param name="quest">Quest.</param>
    public static bool CheckQuestActivation(string quest)
    {
        bool active = false;
        // Active only when Quest Machine has an instance for this ID and its state is exactly
        // Active; a missing instance counts as inactive.
        if (QuestMachine.GetQuestInstance(quest) != null && QuestMachine.GetQuestInstance(quest).GetState() == QuestState.Active)
        {
            active = true;
        }
        return active;
    }
    /// <summary>
    /// Gets the combined progress of all counters.
    /// </summary>
    /// <returns>The float value representing percentage (i.e. 0.12)</returns>
    /// <param name="quest">Quest.</param>
    public static float GetTotalProgressOfQuest(Quest quest)
    {
        // Counters are summed only when the quest's data content asks to display them; otherwise
        // both sums stay 0.
        QuestDataContent questData = GetQuestDataFromQuest(quest);
        int completedCounterValue = 0;
        int maxQuestValue = 0;
        if (questData != null && questData.displayCounters)
        {
            foreach (QuestCounter o in quest.counterList)
            {
                completedCounterValue += o.currentValue;
                maxQuestValue += o.maxValue;
            }
        }
        // Ratio of summed current values to summed maxima, e.g. counters 3/10 and 2/5 give 5/15 =
        // 0.333. With no counted data both sums are 0 and float division yields NaN rather than
        // throwing.
        float total = (float)completedCounterValue / (float)maxQuestValue;
        return total;
    }

    //player save stuff for quests
    /// <summary>
    /// Adds new quest metadata for a player, even if quest has not been completed yet
    /// </summary>
    /// <param name="quest">Quest.</param>
    public static void AddNewQuestMetadataToActivePlayer(Quest quest)
    {
        // Quest metadata is keyed by character class, so all characters of the same class share
        // one record.
        GamePlayerClassType pClass = ActiveCharacter.getActiveCharacterInformation().playerClassType;
        // Loading creates and saves an empty file when none exists, so this never starts from a
        // missing file.
        QuestMetadataSaveFile allPlayerQuestsFile = instance.getQuestMetadataSaveFile ();
        PlayerQuestsMetadata pQMetadata = allPlayerQuestsFile.getPlayerQuestsMetadata (pClass);
        if (pQMetadata != null)
        {
            // addNewQuestMetadata does nothing if the quest ID is already recorded, so repeated
            // calls leave one entry.
            pQMetadata.addNewQuestMetadata (quest.id.value);
        }
        else
        {
            Debug.Log ("Cannot add new quest to player's metadata as it is null");
        }
        // Written back even when nothing was added, keeping the file in step with what was loaded.
        GameFileSaveManager.SaveClassWithFileName(allPlayerQuestsFile, instance.saveFileName);
    }

    public static void SetPlayerHasUnlockedQuest (Quest quest, bool unlocked)
    {
        QuestMetadataSaveFile allPlayerQuestsFile = instance.getQuestMetadataSaveFile ();
        // The change is made on the record inside allPlayerQuestsFile, which is what gets written.
        PlayerQuestsMetadata pQMetadata = allPlayerQuestsFile.getPlayerQuestsMetadata (ActiveCharacter.getActiveCharacterInformation().playerClassType);
        if (pQMetadata != null)
        {
            // Only changes an existing entry; a quest that was never added stays unlocked = false.
            pQMetadata.setQuestUnlocked (quest.id.value, unlocked);
        }
        GameFileSaveManager.SaveClassWithFileName (allPlayerQuestsFile, instance.saveFileName);
    }

    /// <summary>
    /// Checks whether the player has unlocked the quest
    /// This is different to completing the quest, as it merely displays the completion
    /// status of the quest only.
    /// </summary>
    /// <returns><c>true</c>, if player has unlocked quest was checked, <c>false</c> otherwise.</returns>
    /// <param name="quest">Quest.</param>
    public static bool CheckPlayerHasUnlockedQuest (Quest quest)
    {
        PlayerQuestsMetadata pQMetadata = instance.getActivePlayerQuestMetadataFile ();
        if (pQMetadata != null)
        {
            // A quest with no metadata entry reports false, the same as one explicitly locked.
            return pQMetadata.checkQuestHasUnlocked (quest.id.value);
        }
        return false;
    }

    /// <summary>
    /// Checks whether active player has accepted a quest or not
    /// If the player has previously accepted a quest, then the metadatafile will have data on it
    /// If not, the metadata will be null
    /// </summary>
    /// <returns><c>true</c>, if player accepted quest was checked, <c>false</c> otherwise.</returns>
    /// <param name="quest">Quest.</param>
    public static bool CheckPlayerHasAcceptedQuest(Quest quest)
    {
        GamePlayerClassType pClass = ActiveCharacter.getActiveCharacterInformation().playerClassType;
        QuestMetadataSaveFile allPlayerQuestsFile = instance.getQuestMetadataSaveFile ();
        PlayerQuestsMetadata pQMetadata = allPlayerQuestsFile.getPlayerQuestsMetadata (pClass);
        // An entry exists once AddNewQuestMetadataToActivePlayer ran for this quest, whatever its
        // completed or claimed flags say.
        return (pQMetadata.getQuestMetadata(quest.id.value) != null) ? true : false;
    }

    /// <summary>
    /// Sets the completed quest for active player.
    /// This also sets counted rewards for quest, so you can check if player has claimed this
    /// reward or not.
    /// </summary>
    /// <param name="quest">Quest.</param>
    /// <param name="hasCompleted">If set to <c>true</c> has completed.</param>
    /// <param name="hasClaimedRewards">If set to <c>true</c> has claimed rewards.</param>
    public static void SetQuestCompletedForActivePlayer(Quest quest, bool hasCompleted, bool hasClaimedRewards)
    {
        GamePlayerClassType pClass = ActiveCharacter.getActiveCharacterInformation ().playerClassType;
        QuestMetadataSaveFile allPlayerQuestsFile = instance.getQuestMetadataSaveFile ();
        PlayerQuestsMetadata pQMetadata = allPlayerQuestsFile.getPlayerQuestsMetadata (pClass);
        // Updates only an existing entry; if the quest was never added, nothing changes but the
        // file is still saved.
        pQMetadata.setQuestMetadata (quest.id.value,hasCompleted,hasClaimedRewards);
        GameFileSaveManager.SaveClassWithFileName (allPlayerQuestsFile, instance.saveFileName);
    }

    /// <summary>
    /// Checks whether the active player has completed a quest.
    /// There are 2 states you can check, whether player has completed a quest or not
    /// and whether the player has claimed his rewards for this quest. You can then choose to perform
    /// different actions based on these 2 states.
    /// </summary>
    /// <returns><c>true</c>, if player completed quest was checked, <c>false</c> otherwise.</returns>
    /// <param name="quest">Quest.</param>
    public static bool CheckHasActivePlayerCompletedQuest(Quest quest)
    {
        GamePlayerClassType pClass = ActiveCharacter.getActiveCharacterInformation().playerClassType;
        QuestMetadataSaveFile allPlayerQuestsFile = instance.getQuestMetadataSaveFile ();
        PlayerQuestsMetadata pQMetadata = allPlayerQuestsFile.getPlayerQuestsMetadata (pClass);
        // False both for quests not completed and for quests with no entry.
        return pQMetadata.getQuestCompleted (quest.id.value);
    }

    /// <summary>
    /// Checks whether active player has claimed rewards for quest
    /// </summary>
    /// <returns><c>true</c>, if has claimed quest rewards was checked, <c>false</c> otherwise.</returns>
    /// <param name="quest">Quest.</param>
    public static bool CheckHasClaimedQuestRewards(Quest quest)
    {
        GamePlayerClassType pClass = ActiveCharacter.getActiveCharacterInformation().playerClassType;
        QuestMetadataSaveFile allPlayerQuestsFile = instance.getQuestMetadataSaveFile ();
        // getPlayerQuestsMetadata creates the class record when missing, so the chained call has a
        // target.
        return allPlayerQuestsFile.getPlayerQuestsMetadata (pClass).checkQuestHasClaimedRewards (quest.id.value);
    }

    // wrapper for Save
    public QuestMetadataSaveFile getQuestMetadataSaveFile()
    {
        // Loads from disk on every call; callers must save the object they modified, not a fresh
        // load.
        QuestMetadataSaveFile saveFile = (QuestMetadataSaveFile)GameFileSaveManager.LoadFileSaveWithFileName (saveFileName);
        if (saveFile == null)
        {
            GamePlayerClassType pClass = ActiveCharacter.getActiveCharacterInformation().playerClassType;
            Debug.Log ("Could not get Quest Metadata file as it doesn't exist. Creating a new one for " + pClass);
            saveFile = new QuestMetadataSaveFile ();
            // The new empty file is saved first and read back, so the caller gets the same kind of
            // object later loads return.
            GameFileSaveManager.SaveClassWithFileName (saveFile, saveFileName);

            QuestMetadataSaveFile freshSaveFile = (QuestMetadataSaveFile)GameFileSaveManager.LoadFileSaveWithFileName (saveFileName);
            return freshSaveFile;
        }
        return saveFile;
    }

    // accessors to player data
    public PlayerQuestsMetadata getActivePlayerQuestMetadataFile()
    {
        GamePlayerClassType pClass = ActiveCharacter.getActiveCharacterInformation().playerClassType;
        QuestMetadataSaveFile allPlayerQuestsFile = instance.getQuestMetadataSaveFile ();
        // May create an empty record for this class in the loaded object; that addition persists
        // only when a caller saves.
        PlayerQuestsMetadata pQMetadata = allPlayerQuestsFile.getPlayerQuestsMetadata (pClass);
        return pQMetadata;
    }

    public static void DeleteSaveFile()
    {
        // Resolves the name again instead of using saveFileName; both come from the same file
        // type.
        GameFileSaveManager.DeleteFileSaveWithFileName (GameFileSaveManager.GetSaveFileName(GameSaveFileType.kGameSaveFileTypeQuestMetadataFile));
    }
}

#region Quest Meta Data


/// <summary>
/// Quest Meta Data used to store information on active
/// quests. This records if player has completed a quest
/// and if they have claimed the rewards for that quest.
/// </summary>
[System.Serializable]
public class QuestMetadataSaveFile : GameSaveFileClass
{
    /// <summary>
    /// Keys are "QuestMetadataSave_" plus the class name, built identically in add and get.
    /// </summary>
    public Dictionary<string,PlayerQuestsMetadata> allQuestMetaFiles; //the key is the player type, value is all quests they have completed

    public QuestMetadataSaveFile()
    {
        allQuestMetaFiles = new Dictionary<string, PlayerQuestsMetadata> ();
    }

    public void addPlayerQuestsMetadata(GamePlayerClassType pClass)
    {
        // prefix plus the class names (wizard, paladin, etc.)
        string key = "QuestMetadataSave_" + pClass.ToString();
        if (!allQuestMetaFiles.ContainsKey (key))
        {
            PlayerQuestsMetadata newSave = new PlayerQuestsMetadata (pClass);
            allQuestMetaFiles.Add (key, newSave);
        }
        else
        {
            // A duplicate class is logged and ignored, never replaced, so existing progress is
            // kept.
            Debug.Log ("Cannot add new Player Quests Metadata becuase there already is one for " + pClass);
        }
    }

    public PlayerQuestsMetadata getPlayerQuestsMetadata(GamePlayerClassType pClass)
    {
        string key = "QuestMetadataSave_" + pClass.ToString();
        if (allQuestMetaFiles.ContainsKey (key))
        {
            return allQuestMetaFiles[key];
        }
        else
        {
            // still doesnt exist to add new file and recall this func
            addPlayerQuestsMetadata (pClass);
            // addPlayerQuestsMetadata has just inserted the key, so this recursive call returns on
            // the first branch.
            return getPlayerQuestsMetadata (pClass);
        }
    }
}

[System.Serializable]
public class PlayerQuestsMetadata
{
    public GamePlayerClassType playerClassType;
    /// <summary>
    /// Linear list keyed by questID; addNewQuestMetadata keeps at most one entry per ID.
    /// </summary>
    public List<QuestMetadata> allQuest_Data;

    public PlayerQuestsMetadata(GamePlayerClassType pClass)
    {
        playerClassType = pClass;
        allQuest_Data = new List<QuestMetadata> ();
    }

    public QuestMetadata getQuestMetadata(string questID)
    {
        for (int i = 0; i < allQuest_Data.Count; i++)
        {
            // Ordinal string match; IDs differing only in case count as different quests.
            if (allQuest_Data[i].questID.Equals(questID))
            {
                return allQuest_Data [i];
            }
        }
        return null;
    }

    public void addNewQuestMetadata (string questID)
    {
        // Guard against duplicates; the setters below update every matching entry but rely on
        // there being one.
        if (getQuestMetadata (questID) == null)
        {
            QuestMetadata newMeta = new QuestMetadata (questID);
            allQuest_Data.Add (newMeta);
        }
    }

    public void setQuestMetadata(string questID, bool hasCompleted, bool hasClaimedRewards)
    {
        for (int i = 0; i < allQuest_Data.Count; i++)
        {
            QuestMetadata metadata = allQuest_Data [i];
            if (metadata.questID.Equals (questID))
            {
                metadata.hasCompleted = hasCompleted;
                metadata.hasClaimedRewards = hasClaimedRewards;
            }
        }
    }

    public void setCompletedQuest(string questID)
    {
        for (int i = 0; i < allQuest_Data.Count; i++)
        {
            QuestMetadata metadata = allQuest_Data [i];
            if (metadata.questID.Equals (questID))
            {
                metadata.hasCompleted = true;
            }
        }
    }

    public bool getQuestCompleted(string questID)
    {
        for (int i = 0; i < allQuest_Data.Count; i++)
        {
            QuestMetadata metadata = allQuest_Data [i];
            if (metadata.questID.Equals (questID))
            {
                return metadata.hasCompleted;
            }
        }
        return false;
    }

    public bool checkQuestHasClaimedRewards(string questID)
    {
        for (int i = 0; i < allQuest_Data.Count; i++)
        {
            QuestMetadata metadata = allQuest_Data [i];
            if (metadata.questID.Equals (questID))
            {
                return metadata.hasClaimedRewards;
            }
        }
        return false;
    }

    public void setQuestUnlocked(string questID, bool unlocked)
    {
        for (int i = 0; i < allQuest_Data.Count; i++)
        {
            QuestMetadata metadata = allQuest_Data [i];
            if (metadata.questID.Equals (questID))
            {
                metadata.isUnlocked = unlocked; 
            }
        }
    }

    public bool checkQuestHasUnlocked(string questID)
    {
        for (int i = 0; i < allQuest_Data.Count; i++)
        {
            QuestMetadata metadata = allQuest_Data [i];
            if (metadata.questID.Equals (questID))
            {
                return metadata.isUnlocked;
            }
        }
        return false;
    }
}

[System.Serializable]
public class QuestMetadata
{
    public string questID;
    public bool isUnlocked;
    public bool hasCompleted;
    public bool hasClaimedRewards;

    public QuestMetadata (string qID)
    {
        questID = qID;
        hasCompleted = false;
        // hasClaimedRewards is not set here and takes the bool default of false.
        isUnlocked = false;
    }
}

#endregion
