using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class CharacterInformation 
{
	/// <summary>
	/// Sprite file names for the avatar and cutout images, set per class when the character is
	/// created.
	/// </summary>
	public string playerAvatarSpriteFile;
	public string playerCutoutSpriteFile;
	public PlayerGenderType playerGender;
	public double previousSaveDate;



	/// <summary>
	/// Initializes a new instance of the <see cref="CharacterInformation"/> class.
	/// Create Character after the user creates an account and selects a character class.
	/// This character is one of the 4 basic classes to begin the game with.
	/// </summary>
	/// <param name="initCharacter">Init character.</param>
	public CharacterInformation(GamePlayerClassType initCharacter, string charUsernme)
	{
		// Class and user name are set first, because the default settings below rely on
		// playerClassType to decide which starting items can be added.
		playerClassType = initCharacter;
		characterUserName = charUsernme;
		
		if ( initCharacter == GamePlayerClassType.kPlayerClassBladeMaster)
		{
			createDefaultSettingsForNinjaCharacter();
		}
		
		if (initCharacter == GamePlayerClassType.kPlayerClassMage)
		{
			createDefaultSettingsForMageCharacter();
		}
		
		if (initCharacter == GamePlayerClassType.kPlayerClassNecromancer)
		{
			createDefaultSettingsForNecromancerCharacter();
		}
		
		if (initCharacter == GamePlayerClassType.kPlayerClassRogueAssassin)
		{
			createDefaultSettingsForRogueAssassinCharacter();
		}

	}
	
	public string characterUserName;
	
	public GamePlayerClassType playerClassType {get;set;}
	 
	public int coinBalance {get; private set;}

	public int crystalBalance {get; private set;}

	public int playerLevel {get; private set;}

	public int playerMaxLevel {get; private set;}

	public int playerXP {get; private set;}

	public int inventoryCapacity { get; private set; }

	public int battleEnergyBalanceLimit { get; private set; }

	public int battleEnergyBalance { get; private set; }

	public int stonesBalance { get; private set; }

	public int stonesBalanceLimit { get; private set; }

	public List<InventorySlotInformation> inventorySlotsArray = new List<InventorySlotInformation>();
	
	public Dictionary<string,GameItem> inventoryGameItemsDict = new Dictionary<string, GameItem>();
	
	public Dictionary<string,GameItem> inventoryGameItemMaterialsDict = new Dictionary<string, GameItem>();
	
	public List<PlayerAttribute> playerBaseAttributes = new List<PlayerAttribute>();
	
	public List<PlayerSkillInformation> playerActiveSkills = new List<PlayerSkillInformation>();
	
	public List<PlayerSkillInformation> playerSpecialSkills = new List<PlayerSkillInformation>();

	public List<PlayerSkillInformation> playerPassiveSkills = new List<PlayerSkillInformation>();

	public Dictionary<string,GameStageInfo> completedStoryGameStages = new Dictionary<string, GameStageInfo> ();

	public List<string> storyChestRewardsIndex = new List<string> ();

	public Dictionary<string,GameStageSurvivalLevelInfo> completedSurvivalLevels = new Dictionary<string, GameStageSurvivalLevelInfo> ();

	public List<string> allOwnedPetIDs = new List<string> ();

	public Dictionary<int,string> equippedPetIDs = new Dictionary<int, string> ();

	/// <summary>
	/// Saves the character information.
	/// This is the only place called for save data to device
	/// Provides a way to always save information that has changed on the avatar profile
	/// </summary>
	public void saveCharacterInformation()
	{
		// This is the only method here that writes the profile to the device. The other changes
		// stay in memory until this is called.
		GameAccountManager.SavePlayerProfileToDevice (this);
	}
	
	/// <summary>
	/// Creates the common settings for any character class with default initialization
	/// settings. Typically in the beginning when a new account is made.
	/// </summary>
	public void createCommonSettings()
	{
		previousSaveDate = Time.time;
		
		playerLevel = 1;
		
		// playerMaxLevel has to be set before any setPlayerBaseAttribute call, because the upgrade
		// rates are spread over it.
		playerMaxLevel = Global.playerMaxLevel;
		
		playerXP = 0;
		
		saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance,9898120);
		
		saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance,9898780);
		
		saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy,120);
		
		saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyBattleEnergyLimit,120);
		
		saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyInventoryCapacity,60);
		
		saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyStonesBalance,9898780);

		saveCharacterInformationForProperty(CharacterInformationProperty.kCharacterInformationPropertyStonesBalanceLimit,25);
		
		// Creates one equipment slot for each of the first eight GameItemEquipmentType values. The
		// slot number used elsewhere is this position counted from 1.
		for ( int i=0; i < 8; i++)
		{
			InventorySlotInformation inventorySlot = new InventorySlotInformation((GameItemEquipmentType) i);
			inventorySlotsArray.Add(inventorySlot);
		}
		
		playerPassiveSkills.Add(new PassiveSkill1Info());
		
		playerPassiveSkills.Add(new PassiveSkill2Info());
		
		playerPassiveSkills.Add(new PassiveSkill3Info());
		
		playerPassiveSkills.Add(new PassiveSkill4Info());
		
		playerPassiveSkills.Add(new PassiveSkill5Info());
		
		playerPassiveSkills.Add(new PassiveSkill6Info());
		
		playerPassiveSkills.Add(new PassiveSkill7Info());
		
		playerPassiveSkills.Add(new PassiveSkill8Info());
		
		playerPassiveSkills.Add(new PassiveSkill9Info());

		playerSpecialSkills.Add(new PlayerDashSkillInfo());
		
}
	
	/// <summary>
	/// Creates the default settings for ninja character.
	/// </summary>
	public void createDefaultSettingsForNinjaCharacter()
	{
		// Common settings go first so the level, the max level, the slots and the capacity exist
		// before the attributes are set and the starting weapon is equipped.
		createCommonSettings();
		
		playerGender = PlayerGenderType.kPlayerGenderMale;

		playerAvatarSpriteFile = "BlademasterAvatar";
		
		playerCutoutSpriteFile = "BlademasterCutout";


		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeHP, 100000.0f,1500.0f,500.0f);

		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeMP, 5000.0f,1500.0f,500.0f);

		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDamage, 3000.0f,1400.0f,400.0f);

		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDefence, 1000.0f,1500.0f,500.0f);

		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 100.5f,100.0f,100.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 100.2f,900.0f,200.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 200.5f,100.0f,200.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeMPRegen, 200.0f,100.0f,20.0f);


		GameItem gameItem = GameItemManager.Instance.generateNewItemFromItemName("Novice Sword");

		if (gameItem != null) 
		{
			Debug.Log ("startiung weapon is " + gameItem.itemType);
		}
		bool weaponWasAdded = addGameItemToInventoryWithSuccessResult(gameItem);
		Debug.Log("Added starting weapon to inventory: " + weaponWasAdded);
		// The weapon must already be in the bag, because equipping only searches there.
		equipItemInInventorySlotWithItemID(gameItem.itemID);

		
		playerActiveSkills.Add(new SwordsmanSkill1Info());

		playerActiveSkills.Add(new SwordsmanSkill2Info());

		playerActiveSkills.Add(new SwordsmanSkill3Info());

		playerActiveSkills.Add(new SwordsmanSkill4Info());
	
		
	}
	
	/// <summary>
	/// Creates the default settings for mage character.
	/// </summary>
	public void createDefaultSettingsForMageCharacter()
	{
		createCommonSettings();
		
		playerGender = PlayerGenderType.kPlayerGenderMale;
		
		playerAvatarSpriteFile = "FMageAvatar01";
		
		playerCutoutSpriteFile = "FMageCutout";

		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeHP, 80000.0f,1500.0f,500.0f);

		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeMP, 9000.0f,1500.0f,500.0f);

		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDamage, 2500.0f,1400.0f,400.0f);

		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDefence, 1000.0f,150.0f,500.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 100.0f,100.0f,100.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 100.0f,900.0f,200.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 200.0f,100.0f,200.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeMPRegen, 200.0f,100.0f,200.0f);

		GameItem gameItem = GameItemManager.Instance.generateNewItemFromItemName("Novice Staff");
		if (gameItem != null) 
		{
			Debug.Log ("starting weapon is " + gameItem.itemType);
		}
		bool weaponWasAdded = addGameItemToInventoryWithSuccessResult(gameItem);
		Debug.Log("Added starting weapon to inventory: " + weaponWasAdded);
		equipItemInInventorySlotWithItemID(gameItem.itemID);
		
		playerActiveSkills.Add(new FlyingMageSkill1Info());
		
		playerActiveSkills.Add(new FlyingMageSkill2Info());
		
		playerActiveSkills.Add(new FlyingMageSkill3Info());

		playerActiveSkills.Add(new FlyingMageSkill4Info());
		
	}
	
	/// <summary>
	/// Creates the default settings for necromancer character.
	/// </summary>
	public void createDefaultSettingsForNecromancerCharacter()
	{
		createCommonSettings();
		
		playerGender = PlayerGenderType.kPlayerGenderFemale;
		
	}
	
	/// <summary>
	/// Creates the default settings for rogue assassin character with start up default
	/// setttings and also gives a starting weapon
	/// </summary>
	public void createDefaultSettingsForRogueAssassinCharacter()
	{
		createCommonSettings();
		
		playerGender = PlayerGenderType.kPlayerGenderFemale;
		
		playerAvatarSpriteFile = "RogueAssassinAvatar";
		
		playerCutoutSpriteFile = "RogueAssassinCutout";


		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeHP, 100000.0f,1500.0f,500.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeMP, 5000.0f,1500.0f,500.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDamage, 2600.0f,1400.0f,400.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDefence, 1000.0f,1500.0f,500.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 100.0f,100.0f,100.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 100.0f,900.0f,200.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 200.0f,100.0f,200.0f);
		
		setPlayerBaseAttribute( PlayerAttributeType.kPlayerAttributeTypeMPRegen, 200.0f,100.0f,200.0f);
		
		GameItem gameItem = GameItemManager.Instance.generateNewItemFromItemName("Novice Daggers");
		
		addGameItemToInventoryWithSuccessResult(gameItem);
		equipItemInInventorySlotWithItemID(gameItem.itemID);
		
		playerActiveSkills.Add(new RogueAssassinSkill1Info());
		
		playerActiveSkills.Add(new RogueAssassinSkill2Info());
		
		playerActiveSkills.Add(new RogueAssassinSkill3Info());

		playerActiveSkills.Add(new RogueAssassinSkill4Info());
		
	}
	
	/// <summary>
	/// Saves the character information for property using the property enum type and integer value
	/// for the property type
	/// </summary>
	/// <param name="property">Property.</param>
	/// <param name="value">Value.</param>
	public void saveCharacterInformationForProperty(CharacterInformationProperty property , int value)
	{
		if (property == CharacterInformationProperty.kCharacterInformationPropertyCoinBalance)
		{
			coinBalance = value;
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance)
		{
			crystalBalance = value;
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy)
		{
			battleEnergyBalance = value;
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyBattleEnergyLimit)
		{
			battleEnergyBalanceLimit = value;
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyInventoryCapacity)
		{
			inventoryCapacity = value;
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyStonesBalance)
		{
			stonesBalance = value;
		}

		if (property == CharacterInformationProperty.kCharacterInformationPropertyStonesBalanceLimit)
		{
			stonesBalanceLimit = value;
		}

		
	}
	
	/// <summary>
	/// Adds to character information property using the property enum type and integer amount to add
	/// to the existing amount in the players overall character information.
	/// </summary>
	/// <param name="property">Property.</param>
	/// <param name="amount">Amount.</param>
	public void addToCharacterInformationProperty(CharacterInformationProperty property , int amount)
	{
		if (property == CharacterInformationProperty.kCharacterInformationPropertyCoinBalance)
		{
			saveCharacterInformationForProperty(property,coinBalance + amount);
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance)
		{
			saveCharacterInformationForProperty(property,crystalBalance + amount);
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy)
		{
			int addAmountValue = amount;
			
			// Battle energy added here is capped at the limit. Example: balance 110, limit 120 and
			// amount 30 gives 120. A balance already above the limit makes addAmountValue negative
			// and lowers it to the limit.
			if (battleEnergyBalance + amount > battleEnergyBalanceLimit)
			{
				addAmountValue = battleEnergyBalanceLimit - battleEnergyBalance;
			}
			
			saveCharacterInformationForProperty(property,battleEnergyBalance + addAmountValue);
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyBattleEnergyLimit)
		{
			saveCharacterInformationForProperty(property,battleEnergyBalanceLimit + amount);
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyInventoryCapacity)
		{
			saveCharacterInformationForProperty(property,inventoryCapacity + amount);
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyStonesBalance)
		{
			saveCharacterInformationForProperty(property,stonesBalance + amount);
		}

		if (property == CharacterInformationProperty.kCharacterInformationPropertyStonesBalanceLimit)
		{
			saveCharacterInformationForProperty(property,stonesBalanceLimit + amount);
		}
		
		
	}
	
	
	/// <summary>
	/// Subtracts from character information property with a bool result if the amount to subtract
	/// exceed what the player has.
	/// </summary>
	/// <returns><c>true</c>, if from character information property with result was subtracted, <c>false</c> otherwise.</returns>
	/// <param name="property">Property.</param>
	/// <param name="amount">Amount.</param>
	public bool subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty property , int amount)
	{
		bool subtractResult = false;
		
		// Each balance only changes when it covers the amount. The result stays false for too
		// little balance and for any property not listed here.
		if (property == CharacterInformationProperty.kCharacterInformationPropertyCoinBalance && amount <= coinBalance)
		{
			saveCharacterInformationForProperty(property,coinBalance - amount);
			subtractResult = true;
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance && amount <= crystalBalance)
		{
			saveCharacterInformationForProperty(property,crystalBalance - amount);
			subtractResult = true;
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy && amount <= battleEnergyBalance)
		{
			saveCharacterInformationForProperty(property,battleEnergyBalance - amount);
			subtractResult = true;
		}

		if (property == CharacterInformationProperty.kCharacterInformationPropertyStonesBalance && amount <= stonesBalance)
		{
			saveCharacterInformationForProperty(property,stonesBalance - amount);
			subtractResult = true;
		}
		
		
		// These kept for reference. Cant subtract from these values
		if (property == CharacterInformationProperty.kCharacterInformationPropertyBattleEnergyLimit)
		{
			Debug.Log("Cannot subtract from this property " + property);
		}
		
		if (property == CharacterInformationProperty.kCharacterInformationPropertyInventoryCapacity)
		{
			Debug.Log("Cannot subtract from this property " + property);
		}
		
		return subtractResult;
	}
	
	// Adds a player attribute to the character
	// Attributes are usefull for adding combat ratings, stats for battle, and levelling up
	// This method sets the upgrade percent rate by predefined % values, and will also set
	// the max level for the character used for the multiple of the upgrade percentage rates for each level
	public void setPlayerBaseAttribute(PlayerAttributeType attrType , float value , 
	                                   float startUpgIncreasePercent, float endUpgIncreasePercent)
	{
		// Attributes are matched by type. If one exists it is updated in place; otherwise a new
		// one is appended.
		bool hasAttributeInDict = false;
		foreach (PlayerAttribute attribute in playerBaseAttributes)
		{
			if (attribute.attributeType == attrType)
			{
				hasAttributeInDict = true;
				attribute.attributeValue = value;
				attribute.setUpgradeRateWithOptions(startUpgIncreasePercent,endUpgIncreasePercent,true,playerMaxLevel);
			}
		}
		
		
		if (!hasAttributeInDict)
		{
			PlayerAttribute newAttr = new PlayerAttribute(attrType , value);
			newAttr.setUpgradeRateWithOptions(startUpgIncreasePercent, endUpgIncreasePercent,true,playerMaxLevel);
			playerBaseAttributes.Add(newAttr);
		}
		
	}
	
	// Set the player bonus attribute that is in addition to the base attribute. This is usefull for
	// visually showing how much an attribute is increased by using both bonus and base added to get
	// total overall value
	public void setPlayerBonusAttribute(PlayerAttributeType attrType , float value)
	{
		bool hasAttributeInDict = false;
		foreach (PlayerAttribute attribute in playerBaseAttributes)
		{
			if (attribute.attributeType == attrType)
			{
				attribute.bonusAttributeValue = value;
				hasAttributeInDict = true;
			}
		}
		
		if (!hasAttributeInDict)
		{
			// A bonus for an attribute without a base value creates a zero-base entry, so totals
			// still include the bonus.
			PlayerAttribute newAttr = new PlayerAttribute(attrType , 0.0f);
			newAttr.bonusAttributeValue = value;
			playerBaseAttributes.Add(newAttr);
		}
		
		
	}
	
	// Gets the player base attribute value be using the type of attribute
	public float getPlayerBaseAttributeValue(PlayerAttributeType attrType)
	{
		foreach (PlayerAttribute attribute in playerBaseAttributes)
		{
			if (attribute.attributeType == attrType)
			{
				return attribute.attributeValue;
			}
		}
		
		// A missing attribute reads as zero instead of failing.
		return 0.0f;
	}
	
	// Gets the player bonus attribute value be using the type of attribute
	public float getPlayerBonusAttributeValue(PlayerAttributeType attrType)
	{
		foreach (PlayerAttribute attribute in playerBaseAttributes)
		{
			if (attribute.attributeType == attrType)
			{
				return attribute.bonusAttributeValue;
			}
		}
		
		return 0.0f;
	}
	
	// Gets the player total attribute value based off the value being base + bonus attributes added
	public float getPlayerTotalAttributeValue(PlayerAttributeType attrType)
	{
		foreach (PlayerAttribute attribute in playerBaseAttributes)
		{
			if (attribute.attributeType == attrType)
			{
				return attribute.totalAttributeValue;
			}
		}
		
		return 0.0f;
	}

	public int getPriceForPurchasingInventoryCapacityAmount(int amount)
	{
		// Simple formula to adjust the price for inventory capacity as it gets increased
		int result = 1;

		// Price per unit grows with current capacity once it reaches 24. Capacity 60 buying 5
		// costs (60-23)*5 = 185. Below 24 the price is always 1 no matter the amount.
		if (inventoryCapacity >= 24)
		{
			result = (inventoryCapacity - 23) * amount;
		}

		return result;
	}


	// adds attributes to the player using the gameItem
	public void addItemAttributesToPlayerForGameItem(GameItem gameItem)
	{
		foreach (PlayerAttribute attribute in gameItem.fusionAttributes)
		{
			float bonusAmount = getPlayerBonusAttributeValue(attribute.attributeType);


			// Bonus values add up across sources such as items, gems, set bonuses and skills. The
			// item's share is added to whatever is already there rather than replacing it.
			setPlayerBonusAttribute(attribute.attributeType, attribute.totalAttributeValue + bonusAmount);
		}


		foreach (GameItemGemEnchantmentSlot slot in gameItem.gemEnchantmentSlots)
		{
			if (slot.slotIsFilled)
			{
				float bonusAmount = getPlayerBonusAttributeValue(slot.gemAttrType);
				
				setPlayerBonusAttribute(slot.gemAttrType, slot.attrValue + bonusAmount);
			}
		}
		
	}


	// Removes attributes to the player using the game item
	public void removeItemAttributesFromPlayerForGameItem(GameItem gameItem)
	{
		foreach (PlayerAttribute attribute in gameItem.fusionAttributes)
		{
			float bonusAmount = getPlayerBonusAttributeValue(attribute.attributeType);
			
			
			// This mirrors addItemAttributesToPlayerForGameItem. It must see the same fusion
			// attributes and filled gem slots that were added, or the bonus totals drift.
			setPlayerBonusAttribute(attribute.attributeType, bonusAmount - attribute.totalAttributeValue);
		}
		
		
		foreach (GameItemGemEnchantmentSlot slot in gameItem.gemEnchantmentSlots)
		{
			if (slot.slotIsFilled)
			{
				float bonusAmount = getPlayerBonusAttributeValue(slot.gemAttrType);
				
				setPlayerBonusAttribute(slot.gemAttrType, bonusAmount - slot.attrValue);
			}
		}
		
	}


	// This adds all equipment set bonus attributes by looping the equipped items and
	// checking each of their set bonuses with gameItemHasCompletedEquipmentSet.
	// The attributes of every completed set bonus are added to the bonus attributes
	private void addAllEquipmentSetBonuses()
	{
		foreach (InventorySlotInformation slot in inventorySlotsArray)
		{
			if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull)
			{
				foreach (GameItemEquipmentSetBonus setBonus in slot.equippedItem.itemEquipmentSetBonuses)
				{
					bool setIsComplete = gameItemHasCompletedEquipmentSet(slot.equippedItem,setBonus);
					
					if (setIsComplete)
					{
						foreach (PlayerAttribute attr in setBonus.setBonusAttributes)
						{
							float bonusAmount = getPlayerBonusAttributeValue(attr.attributeType);
							setPlayerBonusAttribute(attr.attributeType, bonusAmount + attr.totalAttributeValue);
						}
					}
				}
			}
				
		}
	}


	// This removes all equipment set bonus attributes by looping the equipped items and
	// checking each of their set bonuses with gameItemHasCompletedEquipmentSet.
	// The attributes of every completed set bonus are removed from the bonus attributes
	private void removeAllEquipmentSetBonuses()
	{
		foreach (InventorySlotInformation slot in inventorySlotsArray)
		{
			if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull)
			{
				foreach (GameItemEquipmentSetBonus setBonus in slot.equippedItem.itemEquipmentSetBonuses)
				{
					bool setIsComplete = gameItemHasCompletedEquipmentSet(slot.equippedItem,setBonus);
					
					if (setIsComplete)
					{
						foreach (PlayerAttribute attr in setBonus.setBonusAttributes)
						{
							float bonusAmount = getPlayerBonusAttributeValue(attr.attributeType);
							setPlayerBonusAttribute(attr.attributeType, bonusAmount - attr.totalAttributeValue);
						}
					}
				}
			}
			
		}
	}


	// Equip an item in the players inventory from the inventory
	public int equipItemInInventorySlotWithItemID(string itemID)
	{
		int itemEquppedSlot = 0;
		
		// Only the bag is searched, so an item that is already equipped or is a material is not
		// found here.
		GameItem gameItem = searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems, itemID);
		
		int i=1;
		foreach (InventorySlotInformation slot in inventorySlotsArray)
		{
			// Every slot whose equipment type matches gets the item, and the value returned is the
			// 1-based number of the last matching slot, or 0 if no slot matched.
			if (slot.slotEquipmentType == gameItem.itemEquipmentType)
			{
				itemEquppedSlot = i;
				
				// Set bonuses depend on the whole set of equipped items, so they are all removed
				// before the slot changes and added again afterwards. Adding them back without
				// removing them first would count each completed set twice.
				removeAllEquipmentSetBonuses();
				
				// The new item leaves the bag before the old item returns to it, so a full bag
				// still has room for the item being swapped out.
				removeItemFromInventory(gameItem.itemID);
				
				if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull)
				{
				// Remove the slot item's attribute values
				removeItemAttributesFromPlayerForGameItem(slot.equippedItem);
				
				// Add the previously equipped item from the slot back into the inventory
				addGameItemToInventoryWithSuccessResult(slot.equippedItem);


				slot.removeItemFromSlot();
				}
				
				slot.fillSlotWithGameItem(gameItem);
				
				addItemAttributesToPlayerForGameItem(gameItem);
				
				addAllEquipmentSetBonuses();
			}
			
			i++;
		}
		
		return itemEquppedSlot;
		
	}
	
	// Remove an item from an inventory slot
	public void removeItemFromInventorySlotNumber(int slotNumber)
	{

		
		
		int i=1;
		
		foreach ( InventorySlotInformation slot in inventorySlotsArray)
		{
			if (slotNumber == i && slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull)
			{	
				removeItemAttributesFromPlayerForGameItem(slot.equippedItem);
				removeAllEquipmentSetBonuses();
				
				// The unequipped item goes back through the normal bag rules. If the bag is full
				// it is not stored, but the slot is still emptied.
				addGameItemToInventoryWithSuccessResult(slot.equippedItem);
				
				slot.removeItemFromSlot();
				
				addAllEquipmentSetBonuses();
			}
			
			i++;
		}		
	}
	
	// Remove an item from an inventory slot
	public void removeItemFromInventorySlotByItemID(string itemID)
	{
		int i=1;
		
		foreach ( InventorySlotInformation slot in inventorySlotsArray)
		{
			// The lookup goes through the slot number so that attribute and set-bonus bookkeeping
			// stays in one place.
			if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull && slot.equippedItem.itemID.Equals(itemID))
			{
				removeItemFromInventorySlotNumber(i);
				return;
			}
			
			i++;
		}		
	}
	
	// Check if a game item is equipped
	public bool isGameItemIDEquipped(string itemID)
	{
		bool equipped = false;
		foreach ( InventorySlotInformation slot in inventorySlotsArray)
		{
			if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull && slot.equippedItem.itemID.Equals(itemID))
			{
				equipped = true;
			}
		}
		
		return equipped;
	}
	
	// Check if a game item is equipped
	public bool isGameItemNameEquipped(string itemName)
	{
		bool equipped = false;
		foreach ( InventorySlotInformation slot in inventorySlotsArray)
		{
			if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull && slot.equippedItem.itemName.Equals(itemName))
			{
				equipped = true;
			}
		}
		
		return equipped;
	}
	
	// Add a game item to the player's inventory
	public bool addGameItemToInventoryWithSuccessResult(GameItem gameItem)
	{
		bool insertSuccess = false;
		
		// Check if an item is allowed to be added to the player
		// if not, exit easy
		if (!gameItem.isAllowedToBeUsedByGamePlayerClassType(playerClassType))
		{
			Debug.Log("Cannot add to inventory because this character is not allowed to own this item");
			return false;
		}
		
		if (gameItem.itemType == GameItemType.kGameItemTypeEquipment
		    || gameItem.itemType == GameItemType.kGameItemTypeEnchantmentGem)
		{
			// Only equipment and gems count against capacity. When the bag is full this returns
			// false without adding the item.
			if (inventoryGameItemsDict.Count < inventoryCapacity)
			{

				// Dictionary.Add throws if the item ID is already in the bag.
				inventoryGameItemsDict.Add(gameItem.itemID,gameItem);
				insertSuccess = true;
			}
		}
		else if (gameItem.itemType == GameItemType.kGameItemTypeMaterial)
		{
			addMaterialItemToInventory(gameItem);
			insertSuccess = true;
		}
		else if (gameItem.itemType == GameItemType.kGameItemTypeOther)
		{
			// Gold, Crystals and Combat Points become balances instead of items. Any other item of
			// this type reports success but is not stored.
			insertSuccess = true;
			if (gameItem.itemName.Equals("Gold"))
			{
				addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance,gameItem.identicalNumberOfItems);
				return insertSuccess;
			}
			
			if (gameItem.itemName.Equals("Crystals"))
			{
				addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance,gameItem.identicalNumberOfItems);
				return insertSuccess;
			}
			
			if (gameItem.itemName.Equals("Combat Points"))
			{
				addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy,gameItem.identicalNumberOfItems);
				return insertSuccess;
			}
		}
		
		return insertSuccess;
	}
	
	// Material items are weird and require special check
	// to add items to them.
	public void addMaterialItemToInventory(GameItem gameItem)
	{
		if (!inventoryGameItemMaterialsDict.ContainsKey(gameItem.itemID))
		{
			inventoryGameItemMaterialsDict.Add(gameItem.itemID,gameItem);
		}
		else
		{
			// Materials stack by item ID. A repeated ID adds to the stored count and does not use
			// a bag slot, so capacity never limits materials.
			inventoryGameItemMaterialsDict[gameItem.itemID].identicalNumberOfItems += gameItem.identicalNumberOfItems;
		}
	}
	
	// Removes a game item from the player's inventory
	public void removeItemFromInventory(string itemID)
	{
		// Bag items are removed outright. Materials lose one from the stack, and the entry goes
		// only when the last one is removed.
		bool remove = inventoryGameItemsDict.Remove(itemID);
		
		if (remove)
		{
			return;
		}
		
		if (inventoryGameItemMaterialsDict.ContainsKey(itemID))
		{
			GameItem gameItem = inventoryGameItemMaterialsDict[itemID];
			
			if (gameItem.identicalNumberOfItems > 1)
			{
				gameItem.identicalNumberOfItems--;
			}
			else
			{
				inventoryGameItemMaterialsDict.Remove(itemID);
			}
		}
	}
	
	//  Returns the amount of identifical item count for name added together based on the array types
	public int getIdenticalNumberOfItemsInInventoryArray(InventoryArrayType inventoryBitmask, string itemName)
	{
		int count = 0;
		
		// A bit mask, so several stores can be selected at once. A material stack counts by
		// how many it holds.
		if ((inventoryBitmask & InventoryArrayType.kInventoryArrayInventoryBagItems ) != 0 
		    || (inventoryBitmask & InventoryArrayType.kInventoryArrayAllArrays ) != 0)
		{
			foreach (KeyValuePair<string, GameItem> kvp in inventoryGameItemsDict)
			{
				GameItem gStoredItem = kvp.Value;
				
				if (gStoredItem.itemName.Equals(itemName))
				{
					count++;
				}
			}
		}
		
		if ((inventoryBitmask & InventoryArrayType.kInventoryArrayMaterialItems ) != 0 
		    || (inventoryBitmask & InventoryArrayType.kInventoryArrayAllArrays ) != 0)
		{
			foreach (KeyValuePair<string, GameItem> kvp in inventoryGameItemMaterialsDict)
			{
				GameItem gStoredItem = kvp.Value;
				
				if (gStoredItem.itemName.Equals(itemName))
				{
					count += gStoredItem.identicalNumberOfItems;
				}
			}
		}
		
		
		return count;
	}
	
	// Return the number of gem items in the inventory by checking name, and level
	public int numberOfGemItemsInInventoryWithNameAndLvl(string gemName,int gemLvl)
	{
		int count = 0;
		
		foreach (KeyValuePair<string, GameItem> kvp in inventoryGameItemsDict)
		{
			GameItem gStoredItem = kvp.Value;
			
			if (gStoredItem.itemName.Equals(gemName) && gStoredItem.itemFusionLevel == gemLvl)
			{
				count++;
			}
		}
		
		return count;
	}
	
	// Check if the players inventory is full
	public bool isInventoryFull()
	{
		return (inventoryGameItemsDict.Count >= inventoryCapacity);
	}
	
	// Check if an item ID is in the players inventory
	public bool isGameItemIDInPlayerInventory(InventoryArrayType inventoryBitmask, string itemID)
	{
		GameItem gameItem = searchInventoryArray(inventoryBitmask,itemID);
		
		if (gameItem != null)
		{
			return true;
		}
		
		return false;
	}

	// Add xp to the player, if the player levels up with XP then it will level up
	// with the overlap remainder value of the xp
	public bool addPlayerXPWithResult(int XPAmount)
	{
		int remainingXP = XPAmount;
		bool levelUpResult = false;

		int XPToNextLevel = getPlayerXPToNextLvl ();
		
		// Loop and level up at every XP amount added
		while (remainingXP >= XPToNextLevel)
		{
			remainingXP -= XPToNextLevel;
			levelUpPlayer();

			XPToNextLevel = getPlayerXPToNextLvl ();
			levelUpResult = true;
		}

		// Only the leftover below the next threshold is kept. A reward that exactly meets a
		// threshold levels up and leaves 0 XP.
		playerXP += remainingXP;

		return levelUpResult;
	}

	// Level Up Player and add to attributes base attributes
	private void levelUpPlayer()
	{
		playerLevel++;

		// XP is counted from zero within each level, which is why getPlayerXPToNextLvl subtracts
		// playerXP from the full per-level total.
		playerXP = 0;
		
		// Every base attribute grows by its own upgrade rate, set through
		// setUpgradeRateWithOptions when the attribute was created.
		foreach (PlayerAttribute attribute in playerBaseAttributes)
		{
			attribute.levelUpAttribute();
		}

		foreach (PlayerSkillInformation skillInfo in playerActiveSkills)
		{
			// Skills whose required level has now been reached unlock here. Special skills are not
			// checked in this loop.
			if (skillInfo.skillIsLocked && playerLevel >= skillInfo.levelRequiredToUnlockSkill)
			{
				unlockPlayerSkillWithSkillID(skillInfo.skillID);
			}


		}

		foreach (PlayerSkillInformation skillInfo in playerPassiveSkills)
		{
			if (skillInfo.skillIsLocked && playerLevel >= skillInfo.levelRequiredToUnlockSkill)
			{
				unlockPlayerSkillWithSkillID(skillInfo.skillID);
			}
			
			
		}
	}
	
	// Helper method to calculate the total number of XP required
	// for a level, the player will need to add this amount of subtract
	// value for the current XP to add the difference
	private int calculateTotalPlayerXPRequiredForLevel(int lvl)
	{
		// Cumulative XP needed to finish level lvl: 150*lvl + 9*lvl*(lvl-1). Level 1 needs 150,
		// level 2 needs 300 + 18 = 318, level 3 needs 450 + 54 = 504.
		int XPTotal = (150 * lvl) + 9 * lvl * (lvl -1);
		return XPTotal;
	}
	
	// Returns the value of XP needed to get to the next player level based off the
	// player's current level
	public int getPlayerXPToNextLvl()
	{
		// The total for the current level minus XP already earned in that level. At level 2 with
		// 100 XP this gives 318 - 100 = 218.
		int XPDifferenceToSubtract = calculateTotalPlayerXPRequiredForLevel(playerLevel) - playerXP;
		
		return XPDifferenceToSubtract;
	}

	// Supplement Equipment Item Fusion for Player
	public void addItemFusionXP(int XPAmount, string toItemID)
	{
		GameItem gameItem = searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems | InventoryArrayType.kInventoryArrayEquippedItems,toItemID);

		int remainingXP = XPAmount;
		
		int XPToNextLevel = gameItem.getItemFusionXPRemainingToNextLevel();

		// Loop and level up at every XP amount added
		while (remainingXP >= XPToNextLevel)
		{

			remainingXP -= XPToNextLevel;


			// Remove attributes based on the equipped item if equipped first
			if (isGameItemIDEquipped(gameItem.itemID))
			{
				removeItemAttributesFromPlayerForGameItem(gameItem);
				gameItem.levelUpItemFusion();
				addItemAttributesToPlayerForGameItem(gameItem);
			}
			else
			{
				gameItem.levelUpItemFusion();
			}
			XPToNextLevel = gameItem.getItemFusionXPRemainingToNextLevel();

		}
		
		gameItem.addItemFusionXP(remainingXP);

	}

	// Search for a game item by arrayType and itemID and return the result
	public GameItem searchInventoryArray(InventoryArrayType inventoryBitmask, string forItemID)
	{

		// Bag items are searched first, then materials, then equipped items. The first match by ID
		// is returned.
		if ((inventoryBitmask & InventoryArrayType.kInventoryArrayInventoryBagItems ) != 0 
		    || (inventoryBitmask & InventoryArrayType.kInventoryArrayAllArrays ) != 0)
		{
			if (inventoryGameItemsDict.ContainsKey(forItemID))
			{
				return inventoryGameItemsDict[forItemID];
			}
			
		}
		
		if ((inventoryBitmask & InventoryArrayType.kInventoryArrayMaterialItems ) != 0 
		    || (inventoryBitmask & InventoryArrayType.kInventoryArrayAllArrays ) != 0)
		{
			if (inventoryGameItemMaterialsDict.ContainsKey(forItemID))
			{
				return inventoryGameItemMaterialsDict[forItemID];
			}
		}
		
		if ((inventoryBitmask & InventoryArrayType.kInventoryArrayEquippedItems ) != 0 
		    || (inventoryBitmask & InventoryArrayType.kInventoryArrayAllArrays ) != 0)
		{
			foreach ( InventorySlotInformation slot in inventorySlotsArray)
			{
				if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull && slot.equippedItem.itemID.Equals(forItemID))
				{
					return slot.equippedItem;
				}
			}
		}
		
		return null;
	}


	// Search for a game item by arrayType and item name and return the result
	public GameItem searchInventoryArrayForItemName(InventoryArrayType inventoryBitmask, string itemName)
	{

		
		if ((inventoryBitmask & InventoryArrayType.kInventoryArrayInventoryBagItems ) != 0 
		    || (inventoryBitmask & InventoryArrayType.kInventoryArrayAllArrays ) != 0)
		{
			foreach (KeyValuePair<string, GameItem> kvp in inventoryGameItemsDict)
			{
				if (kvp.Value.itemName.Equals(itemName))
				{
					return kvp.Value;
				}
			}
		}
		
		if ((inventoryBitmask & InventoryArrayType.kInventoryArrayMaterialItems ) != 0 
		    || (inventoryBitmask & InventoryArrayType.kInventoryArrayAllArrays ) != 0)
		{
			foreach (KeyValuePair<string, GameItem> kvp in inventoryGameItemMaterialsDict)
			{
				if (kvp.Value.itemName.Equals(itemName))
				{
					return kvp.Value;
				}
			}
		}
		
		if ((inventoryBitmask & InventoryArrayType.kInventoryArrayEquippedItems ) != 0 
		    || (inventoryBitmask & InventoryArrayType.kInventoryArrayAllArrays ) != 0)
		{
			foreach ( InventorySlotInformation slot in inventorySlotsArray)
			{
				if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull && slot.equippedItem.itemName.Equals(itemName))
				{
					return slot.equippedItem;
				}
			}
		}
		
		return null;
	}

	// Inserts a gem into any game item in inventory or equipment
	public void insertGemIntoGameItemID(string itemID, GameItemGem gemItem)
	{
		// Object must be removed from attributes before inserting gem because item id stays the same
		// The player attributes will not update with the gem attribute bonus if attributes are
		// not removed first before adding back. The opposite is true with remove gems from equipment
		// method below where it adds back the attributes.
		if (isGameItemIDEquipped(itemID))
		{
			GameItem gameItem = searchInventoryArray(InventoryArrayType.kInventoryArrayEquippedItems,itemID);
			removeItemAttributesFromPlayerForGameItem(gameItem);
			gameItem.insertEnchantmentGemItem(gemItem);
			addItemAttributesToPlayerForGameItem(gameItem);
		}
		else
		{
			GameItem gameItem = searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems,itemID);
			gameItem.insertEnchantmentGemItem(gemItem);
		}
		
		// The gem is consumed from the bag after the insert. A material-dictionary entry with the
		// same ID would be decremented by one instead.
		removeItemFromInventory(gemItem.itemID);
	}

	// Removes a gem from any game item in inventory or equipment and returns it
	// to the player inventory bag that contains gems
	public void removeGemFromGameItemID(string itemID, GameItemGem gemItem)
	{
		if (isGameItemIDEquipped(itemID))
		{
			GameItem gameItem = searchInventoryArray(InventoryArrayType.kInventoryArrayEquippedItems,itemID);
			removeItemAttributesFromPlayerForGameItem(gameItem);
			gameItem.removeEnchantmentGemFromEquipment(gemItem);
			addItemAttributesToPlayerForGameItem(gameItem);
		}
		else
		{
			GameItem gameItem = searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems,itemID);
			gameItem.removeEnchantmentGemFromEquipment(gemItem);
		}

		// The gem goes back into the bag, where the class rules and the capacity limit apply. If
		// the bag is full the gem has already left the item and is only logged.
		bool wasAdded = addGameItemToInventoryWithSuccessResult(gemItem);

		if (!wasAdded)
		{
			Debug.Log ("Could not remove gem from " + itemID + " and add it back into inventory");
		}
	}


	// Check if a equipment set bonus is complete by the amount of items required and
	// if they are equipped
	public bool gameItemHasCompletedEquipmentSet(GameItem item,GameItemEquipmentSetBonus setBonus)
	{
		// A set bonus counts only when the item that carries it is itself equipped.
		if (!isGameItemIDEquipped(item.itemID))
		{
			return false;
		}
		
		if (setBonus.setBonusType == EquipmentSetBonusType.kEquipmentSetBonusTypeNameSet)
		{
			int setCount = 0;
			
			foreach (InventorySlotInformation slot in inventorySlotsArray)
			{
				if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull &&
				    item.equipmentSetName.Equals(slot.equippedItem.equipmentSetName))
				{
					setCount += 1;
				}
			}

			if (setCount < setBonus.numberOfSetItemsRequired)
			{
				return false;
			}
		}
		
		if (setBonus.setBonusType == EquipmentSetBonusType.kEquipmentSetBonusTypeItemColorSet)
		{
			int setCount = 0;


			foreach (InventorySlotInformation slot in inventorySlotsArray)
			{
				if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull &&
				    slot.equippedItem.getItemRarityFromStarRating() == setBonus.equipmentSetRarityColor)
				{
					setCount += 1;
				}
			}
			
			if (setCount < setBonus.numberOfSetItemsRequired)
			{
				return false;
			}
		}
		
		// Only the listed names are checked here. The count in numberOfSetItemsRequired is not
		// used for this set type.
		if (setBonus.setBonusType == EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet)
		{
			// Loop through and see if the items required are equipped
			// note that the required item number is not used here.
			// It is assuming if all the item names are equippped,
			// that the set bonus is complete because we are listing the specific
			// required items
			foreach (string itemName in setBonus.itemsRequired)
			{
				if (!isGameItemNameEquipped(itemName))
				{
					return false;
				}
			}
		}
		
		return true;
	}

	// This checks if a completed equipment set exist on the character information itself
	public EquipmentSet getCompletedEquipmentSetIfExist()
	{
		Dictionary<string,int> setCountDict = new Dictionary<string, int> ();
		
		foreach (InventorySlotInformation slot in inventorySlotsArray)
		{
			if (slot.inventorySlotState == InventorySlotState.kInventorySlotStateFull && slot.equippedItem != null)
			{
				string setName = slot.equippedItem.equipmentSetName;
				
				// Items with an empty set name are not counted toward any set.
				if (setName.Length > 0)
				{
					
					if (setCountDict.ContainsKey(setName))
					{
						setCountDict[setName] = setCountDict[setName] + 1;
					}
					else
					{
						setCountDict.Add(setName,1);
					}
				}
			}
		}
		
		foreach (KeyValuePair<string, int> kvp in setCountDict)
		{
			string setName = kvp.Key as string;
			int count = (int) kvp.Value;

			EquipmentSet eqSet = EquipmentSetDatabase.Instance.getEquipmentSetName(setName);

			// Returns the first complete set found in dictionary order. When more than one set is
			// complete, the one returned is not fixed.
			if (eqSet != null && count >= eqSet.itemsRequiredToCompleteSet)
			{
				return eqSet;
			}
		}

		return null;
	}

	// Search the player's inventory to get the skill information using the ID
	public PlayerSkillInformation getPlayerSkillInformationByID(string skillID)
	{
		
		foreach (PlayerSkillInformation skillInfo in playerActiveSkills)
		{
			if (skillID.Equals(skillInfo.skillID))
			{
				return skillInfo;
			}
		}

		foreach (PlayerSkillInformation skillInfo in playerSpecialSkills)
		{
			if (skillID.Equals(skillInfo.skillID))
			{
				return skillInfo;
			}
		}

		foreach (PlayerSkillInformation skillInfo in playerPassiveSkills)
		{
			if (skillID.Equals(skillInfo.skillID))
			{
				return skillInfo;
			}
		}
		
		
		return null;
	}

	public PlayerSkillInformation getPlayerActiveSkillNumber(int skillNum)
	{
		int i=1;
		foreach (PlayerSkillInformation skillInfo in playerActiveSkills)
		{
			if (skillNum == i)
			{
				return skillInfo;
			}

			i++;
		}
		
		return null;
	}

	public PlayerSkillInformation getPlayerSpecialSkillNumber(int skillNum)
	{
		int i=1;
		foreach (PlayerSkillInformation skillInfo in playerSpecialSkills)
		{
			if (skillNum == i)
			{
				return skillInfo;
			}
			
			i++;
		}
		
		return null;
	}

	// Levels up the skill and increases the player attribute for the skill
	public void levelUpPlayerSkillInfoWithID(string skillInfoID)
	{
		PlayerSkillInformation skillInfo = getPlayerSkillInformationByID(skillInfoID);

		// Perform temporary substract of bonus attribute
		if (skillInfo.skillName.Equals("Damage Bonus"))
		{
			PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
			setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeDamage,
			                        getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage) - attr.totalAttributeValue);
		}
		
		if (skillInfo.skillName.Equals("Longevity"))
		{
			PlayerAttribute hpAttr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
			PlayerAttribute mpAttr = skillInfo.skillSpecialEffects[1].specialEffectAttribute;
			setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeHPRegen
			                        ,getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHPRegen) - hpAttr.totalAttributeValue);
			setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeMPRegen
			                        ,getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMPRegen) - mpAttr.totalAttributeValue);
		}

		skillInfo.levelUpSkill();

		// Perform add again of bonus attribute to new leveled up value
		if (skillInfo.skillName.Equals("Damage Bonus"))
		{
			PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
			setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeDamage,
			                        getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage) + attr.totalAttributeValue);
		}
		else if (skillInfo.skillName.Equals("Longevity"))
		{
			PlayerAttribute hpAttr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
			PlayerAttribute mpAttr = skillInfo.skillSpecialEffects[1].specialEffectAttribute;
			setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeHPRegen
			                        ,getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHPRegen) + hpAttr.totalAttributeValue);
			setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeMPRegen
			                        ,getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMPRegen) + mpAttr.totalAttributeValue);
		}


		if (skillInfo.skillName.Equals("XP Bonus"))
		{
			// These skills write their value directly as a base attribute with zero upgrade rates,
			// so player level-ups do not scale them.
			setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeXPBonus,skillInfo.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue, 0.0f, 0.0f);
		}
		
		if (skillInfo.skillName.Equals("Gold Bonus"))
		{
			setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeGoldBonus,skillInfo.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue, 0.0f, 0.0f);
		}
		
		if (skillInfo.skillName.Equals("Critical Damage"))
		{
			setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate,skillInfo.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue, 0.0f, 0.0f);
		}
		
		if (skillInfo.skillName.Equals("Mana on Hit"))
		{
			setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit,skillInfo.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue, 0.0f, 0.0f);
		}
		
		if (skillInfo.skillName.Equals("Health on Hit"))
		{
			setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit,skillInfo.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue, 0.0f, 0.0f);
		}
		
		if (skillInfo.skillName.Equals("Revive"))
		{
			setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeReviveChance,skillInfo.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue, 0.0f, 0.0f);
		}
		
		if (skillInfo.skillName.Equals("Reflection"))
		{
			setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeDamageReflection,skillInfo.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue, 0.0f, 0.0f);
		}

	}

	public void unlockPlayerSkillWithSkillID(string skillID)
	{
		PlayerSkillInformation skillInfo = getPlayerSkillInformationByID(skillID);
		
		// Guarding on skillIsLocked keeps a second unlock from adding the Damage Bonus or
		// Longevity bonus twice.
		if (skillInfo.skillIsLocked)
		{
			skillInfo.skillIsLocked = false;

			if (skillInfo.skillName.Equals("XP Bonus"))
			{
				PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeXPBonus,attr.totalAttributeValue, 0.0f, 0.0f);
			}
			
			if (skillInfo.skillName.Equals("Gold Bonus"))
			{
				PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeGoldBonus,attr.totalAttributeValue, 0.0f, 0.0f);
			}
			
			if (skillInfo.skillName.Equals("Critical Damage"))
			{
				PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate,attr.totalAttributeValue, 0.0f, 0.0f);
			}
			
			if (skillInfo.skillName.Equals("Mana on Hit"))
			{
				PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit,attr.totalAttributeValue, 0.0f, 0.0f);
			}
			
			if (skillInfo.skillName.Equals("Health on Hit"))
			{
				PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit,attr.totalAttributeValue, 0.0f, 0.0f);
			}
			
			if (skillInfo.skillName.Equals("Revive"))
			{
				PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeReviveChance,attr.totalAttributeValue, 0.0f, 0.0f);
			}

			if (skillInfo.skillName.Equals("Damage Bonus"))
			{
				PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				// This is a bonus attribute because it is permanent bonus
				setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeDamage,
				                        getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage) + attr.totalAttributeValue);
			}
			
			if (skillInfo.skillName.Equals("Longevity"))
			{
				PlayerAttribute hpAttr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				PlayerAttribute mpAttr = skillInfo.skillSpecialEffects[1].specialEffectAttribute;
				setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeHPRegen
				                        ,getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHPRegen) + hpAttr.totalAttributeValue);
				setPlayerBonusAttribute(PlayerAttributeType.kPlayerAttributeTypeMPRegen
				                        ,getPlayerBonusAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMPRegen) + mpAttr.totalAttributeValue);
			}
			
			if (skillInfo.skillName.Equals("Reflection"))
			{
				PlayerAttribute attr = skillInfo.skillSpecialEffects[0].specialEffectAttribute;
				setPlayerBaseAttribute(PlayerAttributeType.kPlayerAttributeTypeDamageReflection,attr.totalAttributeValue, 0.0f, 0.0f);
			}
		}

	}

	// Add a new owned pet ID to the player 
	public void addNewPetOwned(PetCharacterProfile petProfile)
	{
		allOwnedPetIDs.Add (petProfile.petUniqueID);
		petProfile.petIsOwnedByPlayer = true;
		PetCharacterManager.Instance.savePetProfileAndSaveFile (petProfile);
	}

	// Set the equipped pet in a pet slot ID for the character number of slots
	public void equipPetInSlot(int slotNum,string petID)
	{

		// Assigning a pet to a slot replaces any earlier pet there. The same pet ID may be put in
		// several slots.
		if (equippedPetIDs.ContainsKey (slotNum))
		{
			// Overwrites the existing entry, so a slot never holds two pets at once.
			equippedPetIDs[slotNum] = petID;
		}
		else
		{
			equippedPetIDs.Add(slotNum,petID);

		}
	}
	
	// Unequips the pet from the specified pet slot number as integer
	public void unequipPetInSlot(int slotNum)
	{
		
		if (equippedPetIDs.ContainsKey (slotNum))
		{
			equippedPetIDs.Remove (slotNum);
		}
	}

	// Get the equipped pet id for the specific equipped pet slot id
	public PetCharacterProfile getEquippedPetFromSlot(int slotNum)
	{

		if (equippedPetIDs.ContainsKey(slotNum))
		{
			return PetCharacterManager.Instance.getSavedPetProfileForPetID(equippedPetIDs[slotNum]);
		}

		return null;
	}

	// Check if the pet with the ID is already equipped by the character
	public bool isPetEquipped(string petID)
	{
		bool containsPetIDValue = equippedPetIDs.ContainsValue (petID);

		return containsPetIDValue;
	}

	public void setGameStageCompleted(GameStageInfo gsi)
	{
		// This is important because if an item was rewarded previously and 
		// triggers a different drop sequence the second time around, the player
		// can unexpectedly not receive the correct following item that they're
		// supposed to for the next rewarded mission.

		foreach ( PossibleGameRewardItem item in gsi.possibleRewardItems.ToArray())
		{
			// One-time rewards for this difficulty are dropped from the stored stage info, so a
			// replay cannot hand them out again.
			if (item.isOneTimeOnlyItem && item.itemForGameDifficultyMode == gsi.stageDifficultyMode)
			{
				gsi.possibleRewardItems.Remove(item);
			}
		}

		// Keys join the stage ID with the difficulty name, so the same stage is tracked separately
		// for each difficulty. The other stage lookups below must build the key the same way.
		string key = gsi.stageID + gsi.stageDifficultyMode.ToString();

		if (completedStoryGameStages.ContainsKey(key))
		{
			// overwrite the previous information
			completedStoryGameStages[key] = gsi;
		}
		else
		{
			completedStoryGameStages.Add(key,gsi);
		}
	}

	public void setGameStageAutoBattlesUsed(string stageID, GameDifficultyMode stageDifficultyMode
	                                        ,int amountUsed)
	{
		string key = stageID + stageDifficultyMode.ToString();
		
		if (completedStoryGameStages.ContainsKey(key))
		{
			// Ignored for a stage not yet completed at this difficulty.
			completedStoryGameStages[key].autoBattlesUsed = amountUsed;
		}

	}

	public bool hasPlayerCompletedGameStage(string stageID, GameDifficultyMode stageDifficultyMode)
	{
		string key = stageID + stageDifficultyMode.ToString();

		bool containsKeyResult = completedStoryGameStages.ContainsKey(key);

		return containsKeyResult;
	}

	public GameStageInfo getCompletedGameStageWithID(string stageID, GameDifficultyMode stageDifficultyMode)
	{
		string key = stageID + stageDifficultyMode.ToString();

		// A copy: a replay runs on it, and only setGameStageCompleted changes the saved record.
		if (completedStoryGameStages.ContainsKey(key))
		{
			return completedStoryGameStages[key].SerializedClone();
		}

		return null;
	}

	public GameVictoryRating getGameStageClearRatingScore(string stageID, GameDifficultyMode stageDifficultyMode)
	{

		// Ratings are checked from slowest to fastest, so the fastest threshold met wins. An
		// uncompleted stage rates C.
		GameVictoryRating ratingResult = GameVictoryRating.kGameVictoryRating_C;
	
		GameStageInfo gsi = getCompletedGameStageWithID(stageID, stageDifficultyMode);

		if (gsi != null)
		{
			if (gsi.stageCompletionTime <= gsi.timeForScoreRatingB)
			{
				ratingResult = GameVictoryRating.kGameVictoryRating_B;
			}

			if (gsi.stageCompletionTime <= gsi.timeForScoreRatingA)
			{
				ratingResult = GameVictoryRating.kGameVictoryRating_A;
			}
			
			if (gsi.stageCompletionTime <= gsi.timeForScoreRatingS)
			{
				ratingResult = GameVictoryRating.kGameVictoryRating_S;
			}

		}
		
		return ratingResult;
	}

	// Gets the last game stage number by checking the completed story stages and the difficulty mode
	public int getLastCompletedGameStageNumber(GameDifficultyMode stageDifficultyMode)
	{
		// Zero means no stage is completed at this difficulty.
		int lastStageNumber = 0;

		foreach (KeyValuePair<string, GameStageInfo> kvp in completedStoryGameStages)
		{
			GameStageInfo gsi = kvp.Value;

			if (gsi.stageDifficultyMode == stageDifficultyMode)
			{
				if (gsi.stageNumber > lastStageNumber)
				{
					lastStageNumber = gsi.stageNumber;
				}
			}

		}

		return lastStageNumber;
	}



	#region Story Mode Backed Reward Chests

	// Check if a backed chest reward was claimed by the player using the chest number,
	// chapter number, and difficulty
	public bool hasClaimedStoryChestReward(int chestNum, int chpNum, GameDifficultyMode diffMode)
	{
		// Create a index string from checking
		string newKey = diffMode.ToString() + chpNum.ToString() + chestNum.ToString();

		bool hasClaimed = storyChestRewardsIndex.Contains(newKey);

		return hasClaimed;
	}

	// Set the chest reward as claimed by the player using the chest number,
	// chapter number, and difficulty
	public void claimStoryChestReward(int chestNum, int chpNum, GameDifficultyMode diffMode)
	{
		// Create a index string from checking
		string newKey = diffMode.ToString() + chpNum.ToString() + chestNum.ToString();

		// The claim is recorded only once, so repeated calls add no duplicate keys.
		if (!hasClaimedStoryChestReward(chestNum, chpNum, diffMode))
		{
			storyChestRewardsIndex.Add(newKey);
		}
	}

	#endregion
}
