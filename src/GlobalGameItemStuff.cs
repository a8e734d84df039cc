/*
 * Models game items and their upgrade ("fusion") progression. After construction an item is
 * configured by setItemPropertiesWithItemType or, for equipment, by
 * setItemEquipmentPropertiesWithEquipmentType, which also builds the level-bonus table and one gem
 * slot per star. Callers add fusion XP, and levelUpItemFusion advances the level, levels each
 * fusion attribute and applies any bonus due at the new level. Gems are items whose stat is the
 * fusion attribute added when they are built; inserting one into an equipment slot copies its
 * values, from which an equivalent gem can later be rebuilt. Set bonuses hold attributes plus a
 * set condition and render it as a sentence.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Game item.
/// </summary>

[System.Serializable]
public class GameItem
{
	public string itemID;
	public string itemName;
	public string itemDescription;
	public GameItemType itemType {get; private set;}

	public GameItemEquipmentType itemEquipmentType {get; private set;}

	public int itemStarRating {get; set;}
	public int itemEquipmentQuality {get; set;}
	public string artworkFileName;
	public string equipment3DModelFileName;
	public string equipmentAura3DFile = string.Empty;
	public string equipmentSetName;
	public List<GameItemGemEnchantmentSlot> gemEnchantmentSlots;
	public List<ItemUpgradeBonusAttribute> gameItemFusionLvlBonuses = new List<ItemUpgradeBonusAttribute>();
	public List<GameItemEquipmentSetBonus> itemEquipmentSetBonuses;
	public List<PlayerAttribute> fusionAttributes = new List<PlayerAttribute>();
	public GamePlayerClassType uniqueToPlayerClassType;
	public int identicalNumberOfItems = 1;
	public int requiredPlayerLevel;
	public int itemFusionLevel;
	public int itemFusionXP;
	public int fusionMaxLevel = 50;

	/// <summary>
	/// Leaves gemEnchantmentSlots and itemEquipmentSetBonuses null. GameItemGem implicitly runs
	/// this constructor, so gems have no slot list, which getGameItemTotalAttributeValue tolerates
	/// through its null fallback.
	/// </summary>
	public GameItem() //no arg constructor
	{
		itemFusionLevel = 1;
		itemFusionXP = 0;
		requiredPlayerLevel = 1;

	}

	/// <summary>
	/// Uses the name as both ID and display name, and one file name for both artwork and model.
	/// Only this constructor creates the slot and set-bonus lists that the equipment setup and
	/// set-bonus methods add to.
	/// </summary>
	public GameItem(string itmName, string fileName){
		itemID = itmName;
		itemName = itmName;
		artworkFileName = fileName;
		equipment3DModelFileName = fileName;
		gemEnchantmentSlots = new List<GameItemGemEnchantmentSlot> ();
		itemEquipmentSetBonuses = new List<GameItemEquipmentSetBonus> ();
		itemFusionLevel = 1;
		itemFusionXP = 0;
		requiredPlayerLevel = 1;

	}

	/// <summary>
	/// Type, star rating, equipment type and quality must all be assigned before
	/// createFusionLevelBonuses, which reads them. Each call appends five more level bonuses and
	/// starRating more gem slots, so it is meant to run once per item. Slot types come from casting
	/// the indices 0 to starRating-1, so 3 stars give the first three slot types, each once.
	/// </summary>
	public void setItemEquipmentPropertiesWithEquipmentType(GameItemEquipmentType equipmentType, int starRating, int itemEqpmtQuality){
		this.setItemPropertiesWithItemType (GameItemType.kGameItemTypeEquipment, starRating);
		itemEquipmentType = equipmentType;
		itemEquipmentQuality = itemEqpmtQuality;
		requiredPlayerLevel = 1;
		equipmentSetName = string.Empty;
		createFusionLevelBonuses();
		for (int i = 0; i < starRating; i++) { //gem slots = starRating
			GameItemGemEnchantmentSlot equipmentGemSlot = new GameItemGemEnchantmentSlot((GameItemGemSlotType)i);
			gemEnchantmentSlots.Add(equipmentGemSlot);
		}
	}

	/// <summary>
	/// Runs the base setup first, because it resets equipmentSetName to empty. It then stores the
	/// set name and registers this item's name under it in the set database.
	/// </summary>
	public void setItemEquipmentPropertiesWithEquipmentType(GameItemEquipmentType equipmentType, int starRating, int itemEqpmtQuality, string equipmentSetNme){
		this.setItemEquipmentPropertiesWithEquipmentType(equipmentType, starRating, itemEqpmtQuality);
		equipmentSetName = equipmentSetNme;
		EquipmentSetDatabase.Instance.addItemNameToEquipmentSet (itemName, equipmentSetName);
	}

	public void setItemPropertiesWithItemType(GameItemType itmType, int starRating){
		itemType = itmType;
		itemStarRating = starRating;
		requiredPlayerLevel = 1;
	}

	/// <summary>
	/// XP is reset to zero, not carried over. A bonus is applied only when its required level
	/// equals the new level exactly, and its attributes are added to the bonus value of fusion
	/// attributes of the same type. Only if none of the bonus's attributes matched does the second
	/// pass create a zero-valued fusion attribute for each one and add the bonus there.
	/// </summary>
	public virtual void levelUpItemFusion(){
		itemFusionXP = 0;
		itemFusionLevel++;
		foreach (PlayerAttribute playerAtt in fusionAttributes) {
			playerAtt.levelUpAttribute();
		}
		foreach (ItemUpgradeBonusAttribute gameItemUpgradeBonus in gameItemFusionLvlBonuses) {
			if (itemFusionLevel == gameItemUpgradeBonus.requiredUpgradeLvl) {
				bool bonusAddedToFusionAttr = false;
				foreach (PlayerAttribute playerAtt in fusionAttributes) {
					foreach (PlayerAttribute bonusAttribute in gameItemUpgradeBonus.bonusAttributes) {
						if(playerAtt.attributeType == bonusAttribute.attributeType){
							playerAtt.bonusAttributeValue += bonusAttribute.attributeValue;
							bonusAddedToFusionAttr = true;
						}
					}
				}
				if(bonusAddedToFusionAttr == false){
					foreach (PlayerAttribute bonusAttribute in gameItemUpgradeBonus.bonusAttributes) {
						this.addItemFusionAttributeWithAttributeType(bonusAttribute.attributeType, 0);
						foreach (PlayerAttribute playerAtt in fusionAttributes) {
							if(playerAtt.attributeType == bonusAttribute.attributeType){
								playerAtt.bonusAttributeValue += bonusAttribute.attributeValue;
								bonusAddedToFusionAttr = true;
							}
						}
					}
				}
				if(bonusAddedToFusionAttr){
					gameItemUpgradeBonus.bonusHasBeenUsedUp = true;
				}
			}
		}
		// Enchantment gems get a fresh ID, generated from the name by the item manager, after each
		// level-up.
		if (itemType == GameItemType.kGameItemTypeEnchantmentGem) {
			itemID = GameItemManager.Instance.generateUniqueItemIDFromName (itemName);
		}
	}

	public void addItemFusionXP(int XPAmount){
		itemFusionXP += XPAmount;
	}

	/// <summary>
	/// The per-level rate grows with both level and stars: level 2 at 3 stars gives 100*2 + 25*2*3
	/// = 350.
	/// </summary>
	public int calculateFusionLevelUpXPRateForLvl(int lvl){
		int xpRate = 100 * lvl + 25 * lvl * this.itemStarRating;
		return xpRate;
	}

	/// <summary>
	/// Cumulative XP for a level is the level times its rate: at 3 stars, level 2 needs 2 * 350 =
	/// 700, and level 0 gives 0.
	/// </summary>
	public int calculateTotalXPRequiredForLevel(int lvl){
		return (lvl * this.calculateFusionLevelUpXPRateForLvl (lvl));
	}

	/// <summary>
	/// Remaining XP = total(level) - (total(level-1) + current XP). At 3 stars, level 2 with 100
	/// XP: total(1) = 175 and total(2) = 700, so 700 - 275 = 425. The result goes negative if XP is
	/// added past the threshold without a level-up.
	/// </summary>
	public int getItemFusionXPRemainingToNextLevel(){
		int xpForCurrentLvl = this.calculateTotalXPRequiredForLevel (itemFusionLevel - 1);
		int xpForNextLvl = this.calculateTotalXPRequiredForLevel (itemFusionLevel);
		int xpForCurLvlAndXp = xpForCurrentLvl + itemFusionXP;
		int xpRemainingToNextLvl = xpForNextLvl - xpForCurLvlAndXp;
		return xpRemainingToNextLvl;
	}

	/// <summary>
	/// Depends only on stars: 3 stars give 300.
	/// </summary>
	public int getFusionXPWorth(){
		return 100 * itemStarRating;
	}

	/// <summary>
	/// Quality 10, 3 stars and fusion level 2 give (25+10)*3*2 = 210.
	/// </summary>
	public int calculateItemSellPrice(){
		return (25 + itemEquipmentQuality) * itemStarRating * itemFusionLevel;
	}

	/// <summary>
	/// Growth rates come from getFusionAttributeValueIncreaseRateForAttributeType, so itemType and
	/// itemStarRating must already be set when this is called. The new attribute receives
	/// fusionMaxLevel along with the rates.
	/// </summary>
	public void addItemFusionAttributeWithAttributeType(PlayerAttributeType attrType, float attrValue){
		PlayerAttribute playerAtt = new PlayerAttribute (attrType, attrValue);
		float[] itemFusionAttributeIncreaseRates = getFusionAttributeValueIncreaseRateForAttributeType (attrType);
		float itemFusionAttributeIncreaseRate = itemFusionAttributeIncreaseRates [0];
		float itemFusionAttributeIncreaseRateDrop = itemFusionAttributeIncreaseRates [1];
		playerAtt.setUpgradeRateWithOptions (itemFusionAttributeIncreaseRate, itemFusionAttributeIncreaseRateDrop, true, this.fusionMaxLevel);
		fusionAttributes.Add (playerAtt);
	}

	/// <summary>
	/// Compounds the attribute's own per-level multipliers from its current level up to forLvl: at
	/// level 1, asking for level 3 gives value * rate(2) * rate(3). A target at or below the
	/// current level returns attributeValue unchanged.
	/// </summary>
	public float getItemFusionAttributeValueForLevel(PlayerAttribute attribute, int forLvl){
		float itemFusionAttributeValue = attribute.attributeValue;
		if (attribute.attributeLevel < forLvl) { //increase
			for (int i = attribute.attributeLevel; i < forLvl; i++) {
				itemFusionAttributeValue *= attribute.getAttributeIncreaseRateForLevel(i + 1);
			}
		}
		return itemFusionAttributeValue;
	}

	/// <summary>
	/// Returns {rate, drop}, and types not listed keep 0 and 0. Gems get both values doubled and no
	/// star bonus, while other items add 1.5 per star above one to the rate only. HP at 3 stars
	/// gives 13 + 1.5*2 = 16 with drop 4; an HP gem gives 26 and 8.
	/// </summary>
	public float[] getFusionAttributeValueIncreaseRateForAttributeType(PlayerAttributeType attribute){
		float itemFusionAttributeIncreaseRate = 0;
		float itemFusionAttributeIncreaseRateDrop = 0;
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeHP) {
			itemFusionAttributeIncreaseRate = 13;
			itemFusionAttributeIncreaseRateDrop = 4;
		}
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeMP) {
			itemFusionAttributeIncreaseRate = 11;
			itemFusionAttributeIncreaseRateDrop = 5;
		}
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeDamage) {
			itemFusionAttributeIncreaseRate = 12;
			itemFusionAttributeIncreaseRateDrop = 3;
		}
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeDefence) {
			itemFusionAttributeIncreaseRate = 16;
			itemFusionAttributeIncreaseRateDrop = 1;
		}
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeCriticalChance) {
			itemFusionAttributeIncreaseRate = 4.5f;
			itemFusionAttributeIncreaseRateDrop = 1;
		}
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeDodgeChance) {
			itemFusionAttributeIncreaseRate = 4;
			itemFusionAttributeIncreaseRateDrop = 1;
		}
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeAgility) {
			itemFusionAttributeIncreaseRate = 10;
			itemFusionAttributeIncreaseRateDrop = 2;
		}
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeHPRegen) {
			itemFusionAttributeIncreaseRate = 7.5f;
			itemFusionAttributeIncreaseRateDrop = 2;
		}
		if (attribute == PlayerAttributeType.kPlayerAttributeTypeMPRegen) {
			itemFusionAttributeIncreaseRate = 7.5f;
			itemFusionAttributeIncreaseRateDrop = 2;
		}
		if (itemType == GameItemType.kGameItemTypeEnchantmentGem) { //increase more
			return new float[] {itemFusionAttributeIncreaseRate*2, itemFusionAttributeIncreaseRateDrop*2};
		}
		float modBonusIncrease = 1.5f * (itemStarRating-1);
		itemFusionAttributeIncreaseRate += modBonusIncrease;
		float[] fusionAttributeIncreaseRates = new float[]{ itemFusionAttributeIncreaseRate, itemFusionAttributeIncreaseRateDrop };
		return fusionAttributeIncreaseRates;
	}

	/// <summary>
	/// Sums totalAttributeValue of every fusion attribute of the type, plus the stored value of
	/// every filled gem slot with that gem type.
	/// </summary>
	public float getGameItemTotalAttributeValue(PlayerAttributeType attrType){
		float totalAttrValue = 0;
		foreach (PlayerAttribute attr in fusionAttributes) {
			if(attr.attributeType == attrType){
				totalAttrValue += attr.totalAttributeValue;
			}
		}
		foreach (GameItemGemEnchantmentSlot gemSlot in gemEnchantmentSlots ?? new List<GameItemGemEnchantmentSlot>()) {
			if(gemSlot.slotIsFilled && gemSlot.gemAttrType == attrType){
				totalAttrValue += gemSlot.attrValue;
			}
		}
		return totalAttrValue;
	}

	/// <summary>
	/// Only equipment gets bonuses. The base stat is HP 10 unless the type is weapon, ring or
	/// necklace, or armour. It is scaled by sqrt(quality*stars)/4 and raised by 2 per star; each of
	/// the five bonus levels then gets the truncated value times (level/2)*(index+1), using integer
	/// division. For a weapon of quality 16 and 4 stars: 7*8/4 = 14, plus 8 = 22, giving 44, 220,
	/// 660, 1496 and 2750 at levels 5, 10, 20, 35 and 50.
	/// </summary>
	public void createFusionLevelBonuses(){
		if (itemType == GameItemType.kGameItemTypeEquipment) { //not gems, and not other items
			PlayerAttributeType attrType = PlayerAttributeType.kPlayerAttributeTypeHP;
			float attrValue = 10;
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWeapon) {
				attrType = PlayerAttributeType.kPlayerAttributeTypeDamage;
				attrValue = 7;
			}
			if(itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRing || itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeNecklace){
				attrType = PlayerAttributeType.kPlayerAttributeTypeMP;
				attrValue = 8;
			}
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeArmour) {
				attrType = PlayerAttributeType.kPlayerAttributeTypeDefence;
				attrValue = 3;
			}
			attrValue *= Mathf.Sqrt(itemEquipmentQuality * itemStarRating) / 4;
			attrValue += (itemStarRating * 2);
			int[] lvlArr = new int[] { 5, 10, 20, 35, 50};
			for (int i = 0; i < 5; i++) {
				int lvlBonus = lvlArr[i];
			 	int upgradeBonusValue = (int)attrValue * ((lvlBonus/2)*(i+1));
				ItemUpgradeBonusAttribute itemUpgradeBonus = new ItemUpgradeBonusAttribute(lvlBonus, attrType, upgradeBonusValue);
				gameItemFusionLvlBonuses.Add(itemUpgradeBonus);
			}
		}

	}

	/// <summary>
	/// Fills every empty slot whose type equals the gem's slot type; slots built by the equipment
	/// setup have distinct types, so that is at most one. The slot copies the gem's values rather
	/// than holding the gem.
	/// </summary>
	public void insertEnchantmentGemItem(GameItemGem gemItem){
		foreach (GameItemGemEnchantmentSlot slot in gemEnchantmentSlots) {
			if(slot.gemSlotType == gemItem.gemSlotType && slot.slotIsFilled == false){
				slot.insertGemItemIntoSlot(gemItem);
			}
		}
	}

	/// <summary>
	/// Matches by slot type only, not by which gem is inside, and just clears the filled flag; the
	/// copied gem data stays in the slot.
	/// </summary>
	public void removeEnchantmentGemFromEquipment(GameItemGem gemItem){
		foreach (GameItemGemEnchantmentSlot slot in gemEnchantmentSlots) {
			if(slot.gemSlotType == gemItem.gemSlotType && slot.slotIsFilled){
				slot.removeGemItemFromSlot();
			}
		}
	}

	/// <summary>
	/// Each set-bonus helper builds a bonus with one attribute, sets its condition (a named set
	/// with piece count, a rarity colour with piece count, or a list of item names) and appends it.
	/// They need the list created by the two-argument constructor.
	/// </summary>
	public void addItemSetBonusWithSetName(string setName, int equipmentPiecesRequired, PlayerAttributeType attrType, float attrValue){
		GameItemEquipmentSetBonus equipmentSetBonus = new GameItemEquipmentSetBonus(attrType, attrValue, EquipmentSetBonusType.kEquipmentSetBonusTypeItemNameSet);
		equipmentSetBonus.setItemsRequiredForNameSet (setName, equipmentPiecesRequired);
		itemEquipmentSetBonuses.Add (equipmentSetBonus);
	}

	public void addItemSetBonusWithSetRarityColor(GameItemRarity rarityColor, int equipmentPiecesRequired, PlayerAttributeType attrType, float attrValue){
		GameItemEquipmentSetBonus equipmentSetBonus = new GameItemEquipmentSetBonus(attrType, attrValue, EquipmentSetBonusType.kEquipmentSetBonusTypeItemColorSet);
		equipmentSetBonus.setColorRequiredForSet (rarityColor, equipmentPiecesRequired);
		itemEquipmentSetBonuses.Add (equipmentSetBonus);
	}

	public void addItemSetBonusWithSetSpecificItems(string[] itemNamesArr, PlayerAttributeType attrType, float attrValue){
		GameItemEquipmentSetBonus equipmentSetBonus = new GameItemEquipmentSetBonus (attrType, attrValue, EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet);
		equipmentSetBonus.setSpecificItemsRequiredForSet (itemNamesArr);
		itemEquipmentSetBonuses.Add (equipmentSetBonus);
	}

	public void addEquipmentItemSetBonus(GameItemEquipmentSetBonus setBonus){
		itemEquipmentSetBonuses.Add (setBonus);
	}

	/// <summary>
	/// kPlayerClassNone means any class may use the item.
	/// </summary>
	public bool isAllowedToBeUsedByGamePlayerClassType(GamePlayerClassType gc){
		return (gc == uniqueToPlayerClassType || uniqueToPlayerClassType == GamePlayerClassType.kPlayerClassNone);
	}

	/// <summary>
	/// Later checks overwrite earlier ones. Equipment types not listed and unknown item types stay
	/// "Other".
	/// </summary>
	public string getItemEquipmentTypeString(){
		string itemEqptTypeStr = "Other";
		if (itemType == GameItemType.kGameItemTypeEquipment) {
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWeapon) {
				itemEqptTypeStr = "Weapon";
			}
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeArmour) {
				itemEqptTypeStr = "Armour";
			}
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeHead) {
				itemEqptTypeStr = "Head";
			}
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeArms) {
				itemEqptTypeStr = "Bracers";
			}
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeLegs) {
				itemEqptTypeStr = "Boots";
			}
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeNecklace) {
				itemEqptTypeStr = "Necklace";
			}
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRing) {
				itemEqptTypeStr = "Ring";
			}
			if (itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings) {
				itemEqptTypeStr = "Wings";
			}
		}
		if (itemType == GameItemType.kGameItemTypeEnchantmentGem) {itemEqptTypeStr = "Gem";}
		if (itemType == GameItemType.kGameItemTypeMaterial) {itemEqptTypeStr = "Material";}
		if (itemType == GameItemType.kGameItemTypeOther) {itemEqptTypeStr = "Other";}
		return itemEqptTypeStr;
	}

	/// <summary>
	/// Star ratings other than 3, 4, 5 and 10, including 1 and 2, map to green.
	/// </summary>
	public GameItemRarity getItemRarityFromStarRating(){
		GameItemRarity itemRarity = GameItemRarity.kGameItemRarityGreen;
		if (itemStarRating == 3) {
			itemRarity = GameItemRarity.kGameItemRarityBlue;
		}
		if (itemStarRating == 4) {
			itemRarity = GameItemRarity.kGameItemRarityPurple;
		}
		if (itemStarRating == 5) {
			itemRarity = GameItemRarity.kGameItemRarityOrange;
		}
		if (itemStarRating == 10) { //not a rarity, but for gem border
			itemRarity = GameItemRarity.kGameItemRarityGem;
		}
		return itemRarity;
	}

	public int getItemStarRating(){
		return itemStarRating;
	}
}

/// <summary>
/// Game item equipment set bonus.
/// </summary>
/// <remarks>If player has a set of items e.g. numberOfSetItemsRequired/equipmentSetName or EquipmentSetColor</remarks>
[System.Serializable]
public class GameItemEquipmentSetBonus {
	public EquipmentSetBonusType setBonusType;
	public string equipmentSetName;
	public GameItemRarity equipmentSetRarityColor;
	public int numberOfSetItemsRequired;
	public List<string> itemsRequired;
	public List<PlayerAttribute> setBonusAttributes;
	public bool setBonusIsPercentageValue;

	/// <summary>
	/// Every bonus starts with one attribute and the placeholder set name "N/A" until a
	/// set-condition method replaces it.
	/// </summary>
	public GameItemEquipmentSetBonus(PlayerAttributeType attrType, float value, EquipmentSetBonusType setType){
		this.setBonusType = setType;
		this.equipmentSetName = "N/A";
		itemsRequired = new List<string> ();
		setBonusAttributes = new List<PlayerAttribute>();
		addAttributeToSetBonus (attrType, value);
	}

	public void setItemsRequiredForNameSet(string setName, int amountRequired){
		this.equipmentSetName = setName;
		this.numberOfSetItemsRequired = amountRequired;
	}

	public void setColorRequiredForSet(GameItemRarity itmRarity, int amountRequired){
		this.equipmentSetRarityColor = itmRarity;
		this.numberOfSetItemsRequired = amountRequired;
	}

	public void setSpecificItemsRequiredForSet(string[] itemNames){
		foreach (string itm in itemNames) {
			itemsRequired.Add(itm);
		}
	}

	public void addAttributeToSetBonus(PlayerAttributeType attrType, float value){
		PlayerAttribute playerAtt = new PlayerAttribute (attrType, value);
		setBonusAttributes.Add (playerAtt);
	}

	/// <summary>
	/// Joins attribute texts as a list: one gives "A", two give "A and B", three give "A, B and C".
	/// The specific-item branch joins item names the same way. An unrecognised bonus type returns
	/// "n/a".
	/// </summary>
	public string getSetBonusDescriptionString(){
		string setBonusDescription = string.Empty;
		int attri = 0;
		foreach (PlayerAttribute attr in setBonusAttributes) {
			if (attri == 0) {
				setBonusDescription = setBonusDescription + attr.getAttributeValueString() + " " + getAttributeNameString(attr.attributeType);
			} else {
				if(attri < setBonusAttributes.Count-1){
					setBonusDescription = setBonusDescription + ", " + attr.getAttributeValueString() + " " + getAttributeNameString(attr.attributeType);
				}else{
					setBonusDescription = setBonusDescription + " and " + attr.getAttributeValueString() + " " + getAttributeNameString(attr.attributeType);
				}
			}
			attri++;
		}
		if (setBonusType == EquipmentSetBonusType.kEquipmentSetBonusTypeItemNameSet) {
			return "Equip " + numberOfSetItemsRequired + " pieces of " + equipmentSetName + " equipment and get +" + setBonusDescription + ".";
		} else if (setBonusType == EquipmentSetBonusType.kEquipmentSetBonusTypeItemColorSet) {
			string colorName = getColorNameStringFromItemRarity(equipmentSetRarityColor);
			return "Equip " + numberOfSetItemsRequired + " pieces of " + colorName + " equipment and get +" + setBonusDescription + ".";
		} else if (setBonusType == EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet) {
			string specificItems = string.Empty;
			attri = 0;
			foreach (string itmName in itemsRequired) {
				if (attri == 0) {
					specificItems = itmName;
				} else {
					if(attri < itemsRequired.Count-1){
						specificItems = specificItems + ", " + itmName;
					}else{
						specificItems = specificItems + " and " + itmName;
					}
				}
				attri++;
			}
			return "+" + setBonusDescription + " if you have " + specificItems + " equipped.";
		}
		return "n/a";
	}

	/// <summary>
	/// Types not listed give an empty string.
	/// </summary>
	public string getAttributeNameString(PlayerAttributeType attributeType){
		string attrString = string.Empty;
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeHP) {attrString = "HP";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeMP) {attrString = "MP";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeDamage) {attrString = "Damage";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeDefence) {attrString = "Defence";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeCriticalChance) {attrString = "Critical Chance";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeDodgeChance) {attrString = "Dodge Chance";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeAgility) {attrString = "Agility";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeHPRegen) {attrString = "HP Regeneration";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeMPRegen) {attrString = "MP Regeneration";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeXPBonus) {attrString = "XP Bonus";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeGoldBonus) {attrString = "Gold Bonus";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate) {attrString = "Critical Damage";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit) {attrString = "Mana on Hit";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit) {attrString = "Health on Hit";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeReviveChance) {attrString = "Revive Chance";}
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeDamageReflection) {attrString = "Damage Reflection";}
		return attrString;
	}

	/// <summary>
	/// Only the four colours are named; any other rarity, such as the gem border rarity, gives an
	/// empty string.
	/// </summary>
	public string getColorNameStringFromItemRarity(GameItemRarity itmRarity){
		string colorName	= string.Empty;
		if (itmRarity == GameItemRarity.kGameItemRarityBlue) {
			colorName = "Blue";
		}
		if (itmRarity == GameItemRarity.kGameItemRarityGreen) {
			colorName = "Green";
		}
		if (itmRarity == GameItemRarity.kGameItemRarityPurple) {
			colorName = "Purple";
		}
		if (itmRarity == GameItemRarity.kGameItemRarityOrange) {
			colorName = "Orange";
		}
		return colorName;
	}
}

/// <summary>
/// Game item gem.
/// </summary>
/// <remarks>Inherits from game item</remarks>

[System.Serializable]
public class GameItemGem : GameItem {
	
	public GameItemGemSlotType gemSlotType;
	
	/// <summary>
	/// The base no-argument constructor runs first. The item type must be set before the fusion
	/// attribute is added, since growth rates are doubled only for gems.
	/// </summary>
	public GameItemGem(string itmName, string fileName, GameItemGemSlotType gemType, PlayerAttributeType gemAttrType, float attrValue, int starRating){
		itemID = itmName;
		itemName = itmName;
		artworkFileName = fileName;
		equipment3DModelFileName = fileName;
		gemSlotType = gemType;
		this.setItemPropertiesWithItemType (GameItemType.kGameItemTypeEnchantmentGem, starRating);
		this.addItemFusionAttributeWithAttributeType (gemAttrType, attrValue);
	}
}

[System.Serializable]
public class GameItemGemEnchantmentSlot {
	public bool slotIsFilled;
	public string gemItemName;
	private string gemArtFileName;
	public string gemItemID;
	public int gemItemLvl;
	public PlayerAttributeType gemAttrType;
	public float attrValue;
	private int gemStarRating;
	public GameItemGemSlotType gemSlotType;

	public GameItemGemEnchantmentSlot(GameItemGemSlotType slotType){
		gemSlotType = slotType;
		slotIsFilled = false;
	}

	/// <summary>
	/// Reads the gem's first fusion attribute, so the gem must have at least one. The stored value
	/// is that attribute's base attributeValue, not its total with bonuses.
	/// </summary>
	public void insertGemItemIntoSlot(GameItemGem gemItem){
		slotIsFilled = true;
		gemItemName = gemItem.itemName;
		gemArtFileName = gemItem.artworkFileName;
		gemItemID = gemItem.itemID;
		gemItemLvl = gemItem.itemFusionLevel;
		gemAttrType = gemItem.fusionAttributes[0].attributeType;
		attrValue = gemItem.fusionAttributes[0].attributeValue;
		gemStarRating = gemItem.itemStarRating;
	}

	/// <summary>
	/// Leaves the copied gem fields in place.
	/// </summary>
	public void removeGemItemFromSlot(){
		slotIsFilled = false;
	}

	/// <summary>
	/// Rebuilds a gem from the stored copy and restores its ID and fusion level. Fusion XP starts
	/// at zero, and the attribute is built fresh from the stored base value.
	/// </summary>
	public GameItemGem generateGemItemFromInsertedGem(){
		GameItemGem gemItem = new GameItemGem (gemItemName, gemArtFileName, gemSlotType, gemAttrType, attrValue, gemStarRating);
		gemItem.itemID = gemItemID;
		gemItem.itemFusionLevel = gemItemLvl;
		return gemItem;
	}
}
