/*
 * Gathers sprites from inspector arrays and Resources atlases into three searchable lists (game
 * items, GUI and player skills) and offers lookups over them by name and by enum. Awake creates
 * the two property-backed lists and Start fills them, so lookups that read those lists return null
 * until Start has run. Every lookup is a linear scan that returns the first sprite whose name
 * matches exactly, or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SpriteAssetReferences : MonoBehaviour {
	
	public Sprite[] attributeIcons;
	public Sprite[] gameItemRaritySprites;
	public Sprite[] playerBuffIconSprites;
	public Sprite[] wingItemSprites;
	public Sprite[] petAvatarSprites;
	public Sprite[] playerAvatarSprites;
	public Sprite[] monsterAvatarSprites;
	public Sprite[] minimapSprites;
	public List<Sprite> allPlayerSkillSprites = new List<Sprite>();
	/// <summary>
	/// Created in Awake, before Start appends to it; reading it before Awake gives null.
	/// </summary>
	public List<Sprite> allGameItemSprites { get; set; }
	public List<Sprite> allGUISprites { get; set; }
	
	void Awake() {
		allGameItemSprites = new List<Sprite>();
		allGUISprites = new List<Sprite>();
	}
	
	void Start () {
		
		Debug.Log("Sprite references awake");

		// Resources.LoadAll returns an empty array when nothing exists at the path, so a missing
		// atlas simply adds no sprites.
		Sprite[] gameitemsprites = Resources.LoadAll<Sprite>("GameItemsAtlas-01");
		
		foreach (Sprite s in gameitemsprites) {
			allGameItemSprites.Add(s);
		}
		
		Sprite[] gameitemsprites02 = Resources.LoadAll<Sprite>("GameItemsAtlas-02");
		foreach (Sprite s in gameitemsprites02) {
			allGameItemSprites.Add(s);
		}
		
		Sprite[] matSprites = Resources.LoadAll<Sprite>("GameItemMaterialsAtlas");
		
		foreach (Sprite s in matSprites) {
			allGameItemSprites.Add(s);
		}
		
		Sprite[] weapons_swordsmanSprites = Resources.LoadAll<Sprite>("Weapons/SwordsmanWeaponsAtlas");
		
		foreach (Sprite s in weapons_swordsmanSprites) {
			allGameItemSprites.Add(s);
		}
		
		Sprite[] weapons_raSprites = Resources.LoadAll<Sprite>("Weapons/RAWeaponsAtlas");
		
		foreach (Sprite s in weapons_raSprites) {
			allGameItemSprites.Add(s);
		}
		
		Sprite[] weapons_fmSprites = Resources.LoadAll<Sprite>("Weapons/FM_Weapons");
		
		foreach (Sprite s in weapons_fmSprites) {
			allGameItemSprites.Add(s);
		}
		
		// The inspector's wing and pet avatar sprites are added to the game-item list as well, so
		// getGameItemSpriteNamed finds them alongside the atlas sprites.
		foreach (Sprite s in wingItemSprites) {
			allGameItemSprites.Add(s);
		}
		
		Sprite[] gemSprites = Resources.LoadAll<Sprite>("Gems/GemAtlas");
		
		foreach (Sprite s in gemSprites) {
			allGameItemSprites.Add(s);
		}
		
		Sprite[] gemGreySprites = Resources.LoadAll<Sprite>("Gems/GemAtlasGrey");
		
		foreach (Sprite s in gemGreySprites) {
			allGameItemSprites.Add(s);
		}
		
		foreach (Sprite s in petAvatarSprites) {
			allGameItemSprites.Add(s);
		}
		
		foreach (Sprite attrSprite in attributeIcons) {
			allGUISprites.Add(attrSprite);
		}
		
		foreach (Sprite raritySprite in gameItemRaritySprites) {
			allGUISprites.Add(raritySprite);
		}
		
		foreach (Sprite buffSprite in playerBuffIconSprites) {
			allGUISprites.Add(buffSprite);
		}
		
		// Skill icons go to their own list, which getPlayerSkillSpriteNamed and the attribute-icon
		// fallback search.
		Sprite[] skillSprites = Resources.LoadAll<Sprite>("SkillIconAtlas");
		
		foreach (Sprite s in skillSprites) {
			allPlayerSkillSprites.Add(s);
		}
		
		foreach (Sprite minimapSprite in minimapSprites) {
			allGUISprites.Add(minimapSprite);
		}
	}
	
	/// <summary>
	/// Searches game-item sprites before GUI sprites, so a name present in both returns the
	/// game-item sprite.
	/// </summary>
	public Sprite getSpriteByName(string nme) {
		
		foreach (Sprite s in allGameItemSprites) {
			if (s.name.Equals(nme)) {
				return s;
			}
		}
		
		foreach (Sprite s in allGUISprites) {
			if (s.name.Equals(nme)) {
				return s;
			}
		}
		
		return null;
	}
	
	public Sprite getGameItemSpriteNamed(string filename) {
		
		foreach (Sprite s in allGameItemSprites) {
			if (s.name.Equals(filename)) {
				return s;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Checks the player, then pet, then monster avatar arrays; unlike the other lookups it reads
	/// the inspector arrays directly, so it works before Start.
	/// </summary>
	public Sprite getPlayerAvatarSpriteNamed(string sprName) {
		
		foreach (Sprite avatarSpr in playerAvatarSprites) {
			if (avatarSpr.name.Equals(sprName)) {
				return avatarSpr;
			}
		}
		
		foreach (Sprite petSpr in petAvatarSprites) {
			if (petSpr.name.Equals(sprName)) {
				return petSpr;
			}
		}
		
		foreach (Sprite monsterSpr in monsterAvatarSprites) {
			if (monsterSpr.name.Equals(sprName)) {
				return monsterSpr;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Builds the sprite name from the item's rarity, and any rarity other than blue, green or
	/// orange falls back to purple; gem, pet, material and other item types get a Gem prefix. For
	/// example, an orange material item looks up GemOrangeRarity in the GUI list.
	/// </summary>
	public Sprite getGameItemRaritySpriteForGameItem(GameItem gItem) {
		
		GameItemRarity gItemRarity = gItem.getItemRarityFromStarRating();
		
		string rarityName = "PurpleRarity";
		if (gItemRarity == GameItemRarity.kGameItemRarityBlue) {
			rarityName = "BlueRarity";
		}
		if (gItemRarity == GameItemRarity.kGameItemRarityGreen) {
			rarityName = "GreenRarity";
		}
		if (gItemRarity == GameItemRarity.kGameItemRarityOrange) {
			rarityName = "OrangeRarity";
		}
		
		if (gItem.itemType == GameItemType.kGameItemTypeEnchantmentGem || gItem.itemType == GameItemType.kGameItemTypePet || gItem.itemType == GameItemType.kGameItemTypeMaterial || gItem.itemType == GameItemType.kGameItemTypeOther) {
			
			string newRarityName = "Gem" + rarityName;
			rarityName = newRarityName;
		}
		
		foreach (Sprite s in allGUISprites) {
			if (s.name.Equals(rarityName)) {
				return s;
			}
		}
		
		return null;
	}
	
	public Sprite getPlayerSkillSpriteNamed(string filename) {
		
		foreach (Sprite s in allPlayerSkillSprites) {
			if (filename.Equals(s.name)) {
				return s;
			}
		}
		
		return null;
	}
	
	public Sprite getAttributeIconForAttributeType(PlayerAttributeType attrType) {
		return findAttributeIconForAttrType(attrType, false);
	}
	
	public Sprite getAttributeGreyIconForAttributeType(PlayerAttributeType attrType) {
		return findAttributeIconForAttrType(attrType, true);
	}
	
	/// <summary>
	/// Indexes the name table by the enum's integer value, so the table's order must line up with
	/// PlayerAttributeType's values; for example, a value of 2 gives AttackIcon, and values of 16
	/// or more are out of the array's range. The grey variant appends _Grey, as in AttackIcon_Grey,
	/// and attribute icons are searched before skill sprites.
	/// </summary>
	Sprite findAttributeIconForAttrType(PlayerAttributeType attrType, bool greyIcon) {
		
		string[] names = new string[] { "HPIcon", "MPIcon", "AttackIcon", "DefenceIcon",
			"CriticalChanceIcon", "DodgeIcon", "AgilityIcon", "HPRegenIcon", "MPRegenIcon", "XPBonusIcon", "GoldBonusIcon", "CriticalRateIcon",
				"MPRecoverIcon", "HPRecoverIcon","ReviveIcon", "DamageReflectIcon"};
		
		string iconName = names[(int)attrType];
		
		
		string extraChar = string.Empty;
		
		if (greyIcon) {
			extraChar = "_Grey"; 
		}
		
		foreach (Sprite s in attributeIcons) {
			if (s.name.Equals(iconName + extraChar)) { 
				return s;
			}
		}
		
		foreach (Sprite s in allPlayerSkillSprites) {
			if (s.name.Equals(iconName + extraChar)) { 
				return s;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Maps five buff attributes to positions 0 to 4 in playerBuffIconSprites, so Damage, for
	/// example, returns the third sprite. Any other attribute keeps 99, which gives null unless the
	/// array holds at least 100 sprites.
	/// </summary>
	public Sprite getBuffIconSpriteForBuff(PlayerAttributeType attributeType) {
		
		int iconType = 99;
		
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeHPRegen) {
			iconType = 0; 
		}
		
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeMPRegen) {
			iconType = 1;
		}
		
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeDamage) {
			iconType = 2;
		}
		
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeDefence) {
			iconType = 3;
		}
		
		if (attributeType == PlayerAttributeType.kPlayerAttributeTypeCriticalChance) {
			iconType = 4;
		}
		
		// Walks the array counting positions rather than indexing it, so a position past the
		// array's end returns null instead of throwing.
		int counter = 0;
		foreach (Sprite s in playerBuffIconSprites) {
			if (counter == iconType) {
				return s;
			}
			counter++;
		}
		
		return null;
	}
	
}
