/*
 * Holds one pet's data: names and artwork, type, level, star rating, HP and attack attributes,
 * active and passive skills keyed by skill number, and a table of level bonuses. Setup goes
 * through the constructor and then setDefaultHPATKAttributes, which adds the two attributes and
 * builds the bonus table from petStarRating, so the rating set in the constructor shapes every
 * bonus. evolvePet raises the level by one and, in the same call, levels attributes, unlocks
 * skills that have reached their level and applies any bonus tied to the new level. The price
 * methods derive evolve costs from level and star rating, and the profile can be turned into a pet
 * GameItem.
 */
using System.Collections.Generic;

[System.Serializable]
public class PetCharacterProfile {
    public string petUniqueID;
    public string petName;
    public string petArtworkFileName;
    public string petDialogAvatarFilename;
    public List<string> specialEffectsDescStrings;

    public PetCharacterType petType;
    public int petLevel;
    public int petMaxLevel = 50;
    public int petStarRating;
    public int petSynthesizePrice;
    public bool petIsOwnedByPlayer;

    public Dictionary<int, PlayerSkillInformation> playerActiveSkills = new Dictionary<int, PlayerSkillInformation>();
    public Dictionary<int, PlayerSkillInformation> playerPassiveSkills = new Dictionary<int, PlayerSkillInformation>();

    public List<PlayerAttribute> petAttributes = new List<PlayerAttribute>();
    public List<ItemUpgradeBonusAttribute> petLvlBonuses = new List<ItemUpgradeBonusAttribute>();

    public PetCharacterProfile(string petNme, string artFilename, PetCharacterType pType, int petSRating, int petSynthPrice) {
        this.petName = petNme;
        this.petArtworkFileName = artFilename;
        // The ID is built from the name alone, so two profiles with the same name get the same ID.
        this.petUniqueID = this.petName + "_ID";
        this.petType = pType;

        // Level starts at 0, so the first evolvePet call reaches level 1 without levelling
        // attributes.
        this.petLevel = 0;
        this.petStarRating = petSRating;
        this.petSynthesizePrice = petSynthPrice;
        this.petIsOwnedByPlayer = false;
        this.specialEffectsDescStrings = new List<string>();
    }

    #region skill info methods
    /// <summary>
    /// Attributes are appended, not replaced. The bonus list is cleared first so it is rebuilt from
    /// the current star rating rather than added to.
    /// </summary>
    public void setDefaultHPATKAttributes(PlayerAttribute hpAttr, PlayerAttribute atkAttr) {
        this.petAttributes.Add( hpAttr );
        this.petAttributes.Add( atkAttr );
        this.petLvlBonuses.Clear();
        this.createLevelBonuses();
    }

    public void addSpecialEffectDescString(string str) {
        this.specialEffectsDescStrings.Add(str);
    }

    /// <summary>
    /// Returns the first HP attribute's totalAttributeValue, truncated to int, or 0 before any
    /// attributes are set; attack below works the same for the damage type.
    /// </summary>
    public int health {
        get {
            foreach ( PlayerAttribute attr in this.petAttributes ) {
                if ( attr.attributeType == PlayerAttributeType.kPlayerAttributeTypeHP ) {
                    return (int)attr.totalAttributeValue;
                }
            }
            return 0;
        }
    }

    public int attack {
        get {
            foreach ( PlayerAttribute attr in this.petAttributes ) {
                if ( attr.attributeType == PlayerAttributeType.kPlayerAttributeTypeDamage ) {
                    return (int)attr.totalAttributeValue;
                }
            }
            return 0;
        }
    }
    #endregion

    #region skills related methods
    /// <summary>
    /// Dictionary.Add throws ArgumentException when the skill number is already present.
    /// </summary>
    public void addActiveSkillToPetWithSkillNumber(int skillNum, PlayerSkillInformation si) {
        this.playerActiveSkills.Add(skillNum, si);
    }

    public PlayerSkillInformation getActiveSkillInfoWithSkillNumber(int skillNum) {
        if ( this.playerActiveSkills.ContainsKey(skillNum) ) {
            return this.playerActiveSkills[skillNum];
        }
        return null;
    }

    /// <summary>
    /// Active skills are searched before passive ones; the first skillID match wins, and null is
    /// returned when none matches.
    /// </summary>
    public PlayerSkillInformation getSkillInfoWithSkillID(string skillID) {
        foreach( KeyValuePair<int, PlayerSkillInformation> aKVPair in this.playerActiveSkills ) {
            PlayerSkillInformation skill = aKVPair.Value;
            if ( skill.skillID.Equals(skillID) ) {
                return skill;
            }
        }

        foreach (KeyValuePair<int, PlayerSkillInformation> aKVPair in this.playerPassiveSkills) {
            PlayerSkillInformation skill = aKVPair.Value;
            if (skill.skillID.Equals(skillID)) {
                return skill;
            }
        }
        return null;
    }

    /// <summary>
    /// Stops at petMaxLevel. Attributes level up only from level 2 onward, so going from 0 to 1
    /// only unlocks skills. Any locked skill whose levelRequiredToUnlockSkill is at or below the
    /// new level unlocks at skill level 1.
    /// </summary>
    public void evolvePet() {
        if ( this.petLevel == this.petMaxLevel ) {
            return;
        }

        this.petLevel += 1;

        if ( this.petLevel > 1 ) {
            foreach ( PlayerAttribute attr in this.petAttributes ) {
                attr.levelUpAttribute(); 
            }
        }

        foreach ( KeyValuePair<int, PlayerSkillInformation> aKVPair in this.playerActiveSkills ) {
            PlayerSkillInformation skill = aKVPair.Value;
            if ( skill.skillIsLocked && this.petLevel >= skill.levelRequiredToUnlockSkill ) {
                skill.skillIsLocked = false;
                skill.skillLevel = 1;
            }
        }

        foreach (KeyValuePair<int, PlayerSkillInformation> aKVPair in this.playerPassiveSkills) {
            PlayerSkillInformation skill = aKVPair.Value;
            if (skill.skillIsLocked && this.petLevel >= skill.levelRequiredToUnlockSkill) {
                skill.skillIsLocked = false;
                skill.skillLevel = 1;
            }
        }

        //apply lvl bonuses
        foreach( ItemUpgradeBonusAttribute lvlBonus in this.petLvlBonuses) {
            // A bonus applies only when the level equals requiredUpgradeLvl exactly, and the level
            // rises one step per call, so each bonus applies once. Its values go into
            // bonusAttributeValue of each attribute of the same type.
            if (this.petLevel == lvlBonus.requiredUpgradeLvl) {
                foreach(PlayerAttribute pAttr in this.petAttributes) {
                    foreach (PlayerAttribute bAttr in lvlBonus.bonusAttributes) {
                        if ( pAttr.attributeType == bAttr.attributeType ) {
                            pAttr.bonusAttributeValue += bAttr.attributeValue;
                        }
                    }
                }
                lvlBonus.bonusHasBeenUsedUp = true;
            }
        }
    }
    #endregion

    #region pet evolve related methods

    public int getEvolveGoldPrice() {
        // Level 4, star rating 3: (4*2500 + 3*300) * 1.5 = 10900 * 1.5 = 16350.
        float evolvePriceOfPet =  ( petLevel * 2500 + petStarRating * 300 ) * ( petStarRating / 2f);
        return (int)evolvePriceOfPet;
    }

    public int getEvolvePetFoodPrice() {
        // Integer arithmetic is evaluated left to right, so the last term is
        // ((petLevel/2)*petStarRating)/2. For level 5 and star rating 3: 1 + 8 + ((2*3)/2 = 3) =
        // 12.
        return ( petLevel % 2 + ( petStarRating + petLevel ) + ( petLevel/2 * petStarRating/2 ) );
    }

    public int getEvolutionStonePrice() {
        // Level 5, star rating 3: 6 + 5/2 = 6 + 2 = 8.
        return (petStarRating*2 + petLevel/2 );
    }
    #endregion

    #region game item conversion methods
    public GameItem generateGameItemFromPetProfile() {
        // The item takes the pet's name and artwork, the star rating as its item property and
        // petUniqueID as its ID.
        GameItem gItem = new GameItem(petName, petArtworkFileName);
        gItem.setItemPropertiesWithItemType(GameItemType.kGameItemTypePet, petStarRating);
        gItem.itemID = petUniqueID;
        return gItem;
    }
    #endregion

    /// <summary>
    /// Builds 10 bonuses, for levels 5, 10, up to 50, matching the default petMaxLevel. For star
    /// rating 2 at level 5: hp = (45 + 20) * 1 * 1 = 65 and atk = (15 + 10) * 1 * 1 = 25. At level
    /// 10 the last factor becomes 2, giving hp = 110 * 2 = 220. Values are truncated to int.
    /// </summary>
    public void createLevelBonuses () {
        int evolveLevelCounter = 5;
        for (int i = 0; i < 10; i++) {

            float hpBonus = ( evolveLevelCounter * 9 + petStarRating * 10 ) * (petStarRating/2f) * ( evolveLevelCounter/5f );
            float atkBonus = ( evolveLevelCounter*3 + petStarRating*5 ) * ( petStarRating/2f) * ( evolveLevelCounter/5f );

            ItemUpgradeBonusAttribute lvlBonus = new ItemUpgradeBonusAttribute(evolveLevelCounter, PlayerAttributeType.kPlayerAttributeTypeHP, (int)(hpBonus));
            lvlBonus.addLvlBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeDamage, (int)(atkBonus));

            this.petLvlBonuses.Add(lvlBonus);

            evolveLevelCounter += 5;
        }
    }

}
