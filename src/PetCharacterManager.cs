/*
 * A singleton catalogue of five pet types, with their stats, skills and descriptions, plus helpers
 * that read and write pet profiles in one save file. The constructor builds the template profiles.
 * generateNewPetFrofileFromPetType finds the template for a type and stamps a random unique ID on
 * it. The save methods load the file, update its dictionary keyed by that ID and write the whole
 * file back. PetCharacterProfilesSaveFile holds that dictionary and finds profiles by ID or by
 * name.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;


public sealed class PetCharacterManager {
	
	/// <summary>
	/// Resolved once, when the singleton is created; every load and save below uses this same file
	/// name.
	/// </summary>
	string saveFileName = GameFileSaveManager.GetSaveFileName (GameSaveFileType.kGameSaveFileTypePetsProfile);

    /// <summary>
    /// The empty static constructor makes the type initialize on first use, so the catalogue is
    /// built when Instance is first read.
    /// </summary>
    static readonly PetCharacterManager instance = new PetCharacterManager();

    public List<PetCharacterProfile> allGamePetProfilesArray;
	
	/// <summary>
	/// Passed to every attribute's upgrade setup as the level cap.
	/// </summary>
	int petMaxLevel = 50;

	public static PetCharacterManager Instance {
        get { return instance; }
    }
	
	
    static PetCharacterManager() {
    }
    

    /// <summary>
    /// Each pet is built the same way: a profile with name, avatar sprite, type and two numbers,
    /// then description lines, HP and damage attributes with upgrade settings, skills 1 to 3, and a
    /// dialog avatar.
    /// </summary>
    public PetCharacterManager() {

        allGamePetProfilesArray = new List<PetCharacterProfile>();

        //Turtleman
        PetCharacterProfile tmanPet = new PetCharacterProfile("Turtleman", "PetAvatarsAtlas_0", PetCharacterType.kPetCharacterTurtleMan, 2, 15);

		tmanPet.addSpecialEffectDescString ("Player has 30% chance to recover some Mana on hit as long as this pet is in game.");
		tmanPet.addSpecialEffectDescString ("Player's Mana will be fully replenished when pet dies.");

		// Each attribute starts from a base value and then gets two rates, a flag and the shared
		// level cap through setUpgradeRateWithOptions.
		PlayerAttribute tmanPetHP = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeHP, 900.0f);
		tmanPetHP.setUpgradeRateWithOptions (15.0f, 5.0f, true, petMaxLevel);

		PlayerAttribute tmanPetDMG = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeDamage, 20.0f);
		tmanPetDMG.setUpgradeRateWithOptions (22.0f, 1.0f, true, petMaxLevel);

		tmanPet.setDefaultHPATKAttributes (tmanPetHP, tmanPetDMG);

		tmanPet.addActiveSkillToPetWithSkillNumber (1, new TurtlemanPetSkill1Info ());
		tmanPet.addActiveSkillToPetWithSkillNumber (2, new TurtlemanPetSkill2Info ());
		tmanPet.addActiveSkillToPetWithSkillNumber (3, new TurtlemanPetSkill3Info ());

		tmanPet.petDialogAvatarFilename = "PetFullAvatarsAtlas_1_Dialog";

        //Dark Knight:
		PetCharacterProfile dkPet = new PetCharacterProfile("Dark Knight", "PetAvatarsAtlas_1", PetCharacterType.kPetCharacterDarkKnight, 3, 18);

		dkPet.addSpecialEffectDescString ("Player will start the game with 5% Damage bonus and 5% Defence bonus.");
		dkPet.addSpecialEffectDescString ("When pet dies, your player will gain 2x Defence bonus for 10 seconds.");

		PlayerAttribute dkPetHP = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeHP, 750.0f);
		dkPetHP.setUpgradeRateWithOptions (14.0f, 4.0f, true, petMaxLevel);

		PlayerAttribute dkPetDMG = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeDamage, 35.0f);
		dkPetDMG.setUpgradeRateWithOptions (21.0f, 2.0f, true, petMaxLevel);

		dkPet.setDefaultHPATKAttributes (dkPetHP, dkPetDMG);

		dkPet.addActiveSkillToPetWithSkillNumber (1, new DarkKnightPetSkill1Info ());
		dkPet.addActiveSkillToPetWithSkillNumber (2, new DarkKnightPetSkill2Info ());
		dkPet.addActiveSkillToPetWithSkillNumber (3, new DarkKnightPetSkill3Info ());

		dkPet.petDialogAvatarFilename = "PetFullAvatarsAtlas_2_Dialog";


        //Wolf Rider
        PetCharacterProfile wolfPet = new PetCharacterProfile("Wolf", "PetAvatarsAtlas_2", PetCharacterType.kPetCharacterWolf, 3, 20);

		wolfPet.addSpecialEffectDescString ("Converts 5% of damage suffered by the pet into HP for player.");

		PlayerAttribute wolfPetHP = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeHP, 800.0f);
		wolfPetHP.setUpgradeRateWithOptions (14.0f, 4.5f, true, petMaxLevel);

		PlayerAttribute wolfPetDMG = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeDamage, 40.0f);
		wolfPetDMG.setUpgradeRateWithOptions (19.0f, 4.0f, true, petMaxLevel);

		wolfPet.setDefaultHPATKAttributes (wolfPetHP, wolfPetDMG);

		wolfPet.addActiveSkillToPetWithSkillNumber (1, new WolfPetSkill1Info ());
		wolfPet.addActiveSkillToPetWithSkillNumber (2, new WolfPetSkill2Info ());
		wolfPet.addActiveSkillToPetWithSkillNumber (3, new WolfPetSkill3Info ());

		wolfPet.petDialogAvatarFilename = "PetFullAvatarsAtlas_0_Dialog";

        //Hydra
        PetCharacterProfile hydraPet = new PetCharacterProfile("Hydra", "PetAvatarsAtlas_5", PetCharacterType.kPetCharacterHydra, 4, 50);

		hydraPet.addSpecialEffectDescString ("Pet has 50% chance to come back to life with 25% Health and 2x damage.");

		PlayerAttribute hydraPetHP = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeHP, 1250.0f);
		hydraPetHP.setUpgradeRateWithOptions (15.0f, 4.5f, true, petMaxLevel);

		PlayerAttribute hydraPetDMG = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeDamage, 22.0f);
		hydraPetDMG.setUpgradeRateWithOptions (20.0f, 3.0f, true, petMaxLevel);

		hydraPet.setDefaultHPATKAttributes (hydraPetHP, hydraPetDMG);

		hydraPet.addActiveSkillToPetWithSkillNumber (1, new HydraPetSkill1Info ());
		hydraPet.addActiveSkillToPetWithSkillNumber (2, new HydraPetSkill2Info ());
		hydraPet.addActiveSkillToPetWithSkillNumber (3, new HydraPetSkill3Info ());

		hydraPet.petDialogAvatarFilename = "PetFullAvatarsAtlas_3_Dialog";

        //Lava Leaper
        PetCharacterProfile lvPet = new PetCharacterProfile("Lava Leaper", "PetAvatarsAtlas_6", PetCharacterType.kPetCharacterLavaLeaper, 5, 120);

		lvPet.addSpecialEffectDescString ("Gives player 15% chance to deal 2x damage on attacks as long as this pet is alive in the game.");
		lvPet.addSpecialEffectDescString ("This pet will explode upon death dealing 1000% damage to all enemies in range.");

		PlayerAttribute lvPetHP = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeHP, 700.0f);
		lvPetHP.setUpgradeRateWithOptions (14.0f, 4.5f, true, petMaxLevel);

		PlayerAttribute lvPetDMG = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeDamage, 65.0f);
		lvPetDMG.setUpgradeRateWithOptions (25.0f, 3.0f, true, petMaxLevel);

		lvPet.setDefaultHPATKAttributes (lvPetHP, lvPetDMG);

		lvPet.addActiveSkillToPetWithSkillNumber (1, new LavaLeaperPetSkill1Info ());
		lvPet.addActiveSkillToPetWithSkillNumber (2, new LavaLeaperPetSkill2Info ());
		lvPet.addActiveSkillToPetWithSkillNumber (3, new LavaLeaperPetSkill3Info ());

		lvPet.petDialogAvatarFilename = "PetFullAvatarsAtlas_5_Dialog";


		// Catalogue order follows these Add calls. With each type added once, a lookup by type
		// finds exactly one template.
		allGamePetProfilesArray.Add (tmanPet);
		allGamePetProfilesArray.Add (dkPet);
		allGamePetProfilesArray.Add (wolfPet);
		allGamePetProfilesArray.Add (hydraPet);
		allGamePetProfilesArray.Add (lvPet);

    }

	public string generateUniquePetIDFromName(string petName) {
		
		// For example, "Wolf" becomes "Wolf_" followed by a random string, so uniqueness rests
		// entirely on that random part.
		string finalUniqueID = petName + "_" + Extensions.RandomString();
		
		return finalUniqueID;
	}


	public PetCharacterProfile generateNewPetFrofileFromPetType(PetCharacterType petType) {

		PetCharacterProfile petProf = null;

		// The loop does not stop at a match, so the last matching entry wins, and an unknown type
		// returns null. The result is the catalogue entry itself, so its petUniqueID is
		// overwritten on every call for that type.
		foreach (PetCharacterProfile grPetClass in allGamePetProfilesArray) {
			if(grPetClass.petType == petType){
				petProf = grPetClass;
				petProf.petUniqueID = generateUniquePetIDFromName(grPetClass.petName);
			}
		}
		
		return petProf;
	}


	public void savePetProfileAndSaveFile(PetCharacterProfile petProfile) {

		// The cast assumes the stored object is this save class. A missing file starts as a new
		// empty one, so the first save creates it.
		PetCharacterProfilesSaveFile profileSaveFile = (PetCharacterProfilesSaveFile) GameFileSaveManager.LoadFileSaveWithFileName (saveFileName);

		if(profileSaveFile == null){
			profileSaveFile = new PetCharacterProfilesSaveFile();
		}

		profileSaveFile.setPetProfile (petProfile);

		GameFileSaveManager.SaveClassWithFileName (profileSaveFile, saveFileName);
		
	}

	/// <summary>
	/// Returns null both when no save file exists and when the ID is not in it.
	/// </summary>
	public PetCharacterProfile getSavedPetProfileForPetID(string petID) {
		
		PetCharacterProfilesSaveFile profileSaveFile = (PetCharacterProfilesSaveFile) GameFileSaveManager.LoadFileSaveWithFileName (saveFileName);

		if (profileSaveFile == null) {
			return null;
		}

		PetCharacterProfile petProfile = profileSaveFile.getPetProfileWithPetID (petID);

		return petProfile;
	}


	/// <summary>
	/// Replaces the whole file with the given object. A null argument is only logged, and nothing
	/// is written.
	/// </summary>
	public void savePetProfilesToDevice(PetCharacterProfilesSaveFile petProfilesSave) {

		if (petProfilesSave != null) {
			GameFileSaveManager.SaveClassWithFileName (petProfilesSave, saveFileName);
		} else {
			Debug.Log("Cannot save null pet profiles file");
		}
	}


    /// <summary>
    /// The missing file is logged but null is still returned, so callers must handle null.
    /// </summary>
    public PetCharacterProfilesSaveFile getPetProfilesFile() {
		
		PetCharacterProfilesSaveFile profilesSaveFile = (PetCharacterProfilesSaveFile) GameFileSaveManager.LoadFileSaveWithFileName (saveFileName);
		
		if (profilesSaveFile == null) {
			Debug.Log("Could not get pet profile file as it doen't exists");
		}
		
		return profilesSaveFile;
	}


}



/// <summary>
/// Marked Serializable so that GameFileSaveManager can store it. Profiles are keyed by petUniqueID.
/// </summary>
[Serializable]
public class PetCharacterProfilesSaveFile : GameSaveFileClass {

	public Dictionary<string, PetCharacterProfile> petProfilesDict;

    public PetCharacterProfilesSaveFile() {
        petProfilesDict = new Dictionary<string, PetCharacterProfile>();
    }

	public void setPetProfile(PetCharacterProfile petProfile) {

		string petID = petProfile.petUniqueID;

		// An existing ID is replaced and a new one is added, so saving the same pet twice keeps a
		// single entry.
		if (petProfilesDict.ContainsKey (petID)) {
			petProfilesDict[petID] = petProfile;
		} else {
			petProfilesDict.Add (petID, petProfile);
		}
	}

	public PetCharacterProfile getPetProfileWithPetID(string petID) {
		
		if (petProfilesDict.ContainsKey (petID) ) {
			return petProfilesDict[petID];
		}
		return null;
	}

	/// <summary>
	/// A linear scan over the stored profiles. If several share a name, the first one met in
	/// dictionary enumeration order is returned.
	/// </summary>
	public PetCharacterProfile getPetProfileWithPetName(string petName) {

		foreach (KeyValuePair<string, PetCharacterProfile> kvp in petProfilesDict) {
			PetCharacterProfile grPSC = kvp.Value;
			if(grPSC.petName.Equals( petName)){
				return grPSC;
			}
		}
		
		return null;
	}

}
