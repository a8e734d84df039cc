/// <summary>
/// Builds a fixed catalogue of class-specific weapons by filling the inherited allCreatedGameItems
/// list from the constructor, so creating an instance is all it takes to populate it. Every item
/// follows the same recipe: create a GameItem from a name and an atlas sprite key, set its 3D model
/// name, and set its equipment properties with the shared weapon type. It then adds fusion
/// attributes and set bonuses, and finally assigns a player class. Items are appended in blocks for
/// BladeMaster, RogueAssassin and Mage, followed by one extra BladeMaster blade, so the order of
/// the Add calls fixes the order of the list. The only locals shared between items are the weapon
/// type and a counter for RogueAssassin model names.
/// </summary>
public class GameItemsInitialWeapons : GameItemsDatabase {

	/// <summary>
	/// The constructor is the class's only member and does all the work. C# runs the
	/// GameItemsDatabase constructor before this body, so allCreatedGameItems must already exist by
	/// then: this body only calls Add on it and never creates it. Each new instance builds its own
	/// new GameItem objects.
	/// </summary>
	public GameItemsInitialWeapons () {

		// This local is created once and passed to all 34
		// setItemEquipmentPropertiesWithEquipmentType calls in this constructor, so every item
		// built here gets the same weapon equipment type. Changing this one local changes the type
		// of all of them at once.
		GameItemEquipmentType weaponEquipmentType = GameItemEquipmentType.kGameItemEquipmentTypeWeapon;

		// Each item starts from a name and an atlas sprite key. The SwordsmanWeaponsAtlas suffixes
		// do not follow the order of the items: Novice Sword uses _0, Katana Blade _12, Great
		// Sword _1 and Frozen Blade _11. The key for a new item therefore has to be chosen by
		// hand, not derived from its position.
		GameItem newBladeMasterItem = new GameItem( "Novice Sword", "SwordsmanWeaponsAtlas_0");
		// BladeMaster model names are written out in full for each item, with no counter. They are
		// not in item order either: Dragon Scale takes Swordsman_Weapon_12, then Bone Breaker
		// takes _10 and Champion's Blade _11. Each name is tied to its item only by this
		// assignment.
		newBladeMasterItem.equipment3DModelFileName = "Swordsman_Weapon_01";
		// The fifth argument is optional: Novice Sword passes "Novice", while Katana Blade calls
		// the same method with only three arguments. On items that also get a set-name bonus, the
		// string given to addItemSetBonusWithSetName matches the one passed here, as "Great" does
		// on Great Sword. Novice Sword passes a name here but adds no set-name bonus.
		newBladeMasterItem.setItemEquipmentPropertiesWithEquipmentType (weaponEquipmentType, 2 , 6, "Novice");
		// Fusion attributes are added as one attribute and value per call. Items in this file get
		// two to four of them; Dragon Scale, Bone Breaker and Tree Branches are the ones with
		// four.
		newBladeMasterItem.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 25f );
		newBladeMasterItem.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 50f );
		// The rarity is read back from this same item through getItemRarityFromStarRating. On
		// every item in this file, that read happens after the item's
		// setItemEquipmentPropertiesWithEquipmentType call. New items should keep that order.
		newBladeMasterItem.addItemSetBonusWithSetRarityColor( newBladeMasterItem.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 30f );
		// Specific-item bonuses list the required items as name strings, in the same form as the
		// names given to the GameItem constructor in this file. "Novice Rags" also appears on
		// Novice Daggers and Novice Staff, which give HP 50 and 70 for it, against 70 here.
		newBladeMasterItem.addItemSetBonusWithSetSpecificItems (new string[]{ "Novice Rags" }, PlayerAttributeType.kPlayerAttributeTypeHP, 70f );
		// Every item in this file gets its class from this assignment, made after its bonuses are
		// added. An item copied from a block without this line would keep whatever value
		// GameItem's constructor leaves in uniqueToPlayerClassType.
		newBladeMasterItem.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;
		
		// Katana Blade passes no set name and adds no set-name bonus. Its set bonuses come from
		// one rarity-colour call and one specific-item call.
		GameItem newBladeMasterItemKatanaBlade = new GameItem( "Katana Blade", "SwordsmanWeaponsAtlas_12");
		newBladeMasterItemKatanaBlade.equipment3DModelFileName = "Swordsman_Weapon_02";
		newBladeMasterItemKatanaBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 2 , 7);
		newBladeMasterItemKatanaBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 22f );
		// Chance-type attributes take small fractional values such as 0.7, while Damage and HP use
		// whole numbers in the tens or hundreds. The f suffix makes every value here a float
		// literal.
		newBladeMasterItemKatanaBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 0.7f );
		newBladeMasterItemKatanaBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemKatanaBlade.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 15f );
		// "Vultures Wings" is written without an apostrophe, and Skeletal Daggers uses the
		// identical string with DodgeChance 2.5 instead of 1. "Vulture King's Wings", used on
		// Scimitar and Blood Cleavers, is a separate name.
		newBladeMasterItemKatanaBlade.addItemSetBonusWithSetSpecificItems (new string[]{ "Vultures Wings" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1f );
		newBladeMasterItemKatanaBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemGreatSword = new GameItem( "Great Sword", "SwordsmanWeaponsAtlas_1");
		newBladeMasterItemGreatSword.equipment3DModelFileName = "Swordsman_Weapon_03";
		// Great Sword passes "Great" here, and the set-name bonus below uses the same string.
		newBladeMasterItemGreatSword.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 3 , 11, "Great");
		newBladeMasterItemGreatSword.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 55f );
		newBladeMasterItemGreatSword.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 100f );
		// Great Sword carries all three shorthand bonus kinds at once: a set-name bonus of Damage
		// 55 at count 5, a rarity-colour bonus of HP 120 at count 3, and a specific-item bonus of
		// MP 12 for "Great Helmet". Great Daggers repeats the first two exactly.
		newBladeMasterItemGreatSword.addItemSetBonusWithSetName ("Great", 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 55f );
		newBladeMasterItemGreatSword.addItemSetBonusWithSetRarityColor( newBladeMasterItemGreatSword.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 120f );
		newBladeMasterItemGreatSword.addItemSetBonusWithSetSpecificItems( new string[]{ "Great Helmet" }, PlayerAttributeType.kPlayerAttributeTypeMP, 12f );
		newBladeMasterItemGreatSword.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemFrozenBlade = new GameItem( "Frozen Blade", "SwordsmanWeaponsAtlas_11");
		newBladeMasterItemFrozenBlade.equipment3DModelFileName = "Swordsman_Weapon_04";
		// Frozen Blade passes no set name, and none of its bonuses is a set-name bonus.
		newBladeMasterItemFrozenBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 3 , 15);
		newBladeMasterItemFrozenBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 65f );
		newBladeMasterItemFrozenBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 120f );
		newBladeMasterItemFrozenBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeMPRegen, 1f );
		// Frozen Blade has two rarity-colour bonuses with counts 3 and 5 and different attributes,
		// HPRegen 3 and MPRegen 2. This shows that an item in this file can hold more than one
		// bonus of the same kind.
		newBladeMasterItemFrozenBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemFrozenBlade.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 3f );
		newBladeMasterItemFrozenBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemFrozenBlade.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 2f );
		newBladeMasterItemFrozenBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemMechaBlade = new GameItem( "Mecha Blade", "SwordsmanWeaponsAtlas_7");
		newBladeMasterItemMechaBlade.equipment3DModelFileName = "Swordsman_Weapon_05";
		newBladeMasterItemMechaBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 3 , 13);
		newBladeMasterItemMechaBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 65f );
		newBladeMasterItemMechaBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 140f );
		newBladeMasterItemMechaBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1f );
		newBladeMasterItemMechaBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemMechaBlade.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 50f );
		// Mecha Blade names "Void Wings", the same string Great Daggers uses, but gives
		// DodgeChance 1.5 for it, where Great Daggers gives MP 120.
		newBladeMasterItemMechaBlade.addItemSetBonusWithSetSpecificItems( new string[]{ "Void Wings" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.5f );
		newBladeMasterItemMechaBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemEpicBlade = new GameItem( "Epic Blade", "SwordsmanWeaponsAtlas_3");
		newBladeMasterItemEpicBlade.equipment3DModelFileName = "Swordsman_Weapon_06";
		// The Epic weapons of all three classes share fusion HP 318 and DodgeChance 0.85 and
		// differ only in fusion Damage: 160 here, 156 on Epic Daggers and 80 on Epic Staff.
		newBladeMasterItemEpicBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 14, "Epic");
		newBladeMasterItemEpicBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 160f );
		newBladeMasterItemEpicBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 318f );
		newBladeMasterItemEpicBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 0.85f );
		// All three Epic weapons use count 6 for their "Epic" set-name bonus. Damage is 500 here
		// and on Epic Daggers, and 200 on Epic Staff.
		newBladeMasterItemEpicBlade.addItemSetBonusWithSetName ("Epic", 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 500f );
		newBladeMasterItemEpicBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemEpicBlade.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeHP, 350f );
		// These two calls make two separate bonuses: one names "Epic Armour" with HPRegen 3, and
		// the other names "Epic Ring" with DodgeChance 1.2. Putting both names in one array would
		// instead make a single bonus that lists both items and carries one attribute.
		newBladeMasterItemEpicBlade.addItemSetBonusWithSetSpecificItems( new string[]{ "Epic Armour" }, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 3f );
		newBladeMasterItemEpicBlade.addItemSetBonusWithSetSpecificItems( new string[]{ "Epic Ring" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.2f );
		newBladeMasterItemEpicBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemChaosBlade = new GameItem( "Chaos Blade", "SwordsmanWeaponsAtlas_5");
		newBladeMasterItemChaosBlade.equipment3DModelFileName = "Swordsman_Weapon_07";
		// Chaos Blade passes "Chaos", matched by its set-name bonus below.
		newBladeMasterItemChaosBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 16, "Chaos");
		newBladeMasterItemChaosBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 150f );
		newBladeMasterItemChaosBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 305f );
		newBladeMasterItemChaosBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1f );
		// The "Chaos" set-name bonus differs by class: count 6 and Damage 480 here, count 4 and
		// Damage 300 on Chaos Blades, and count 6 and Damage 190 on Chaos Staff. Chaos Staff
		// repeats this item's other bonuses, including both the Chaos Necklace and the Chaos Ring
		// values.
		newBladeMasterItemChaosBlade.addItemSetBonusWithSetName ("Chaos", 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 480f );
		newBladeMasterItemChaosBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemChaosBlade.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeMP, 250f );
		newBladeMasterItemChaosBlade.addItemSetBonusWithSetSpecificItems( new string[]{ "Chaos Necklace" }, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 2.5f );
		newBladeMasterItemChaosBlade.addItemSetBonusWithSetSpecificItems( new string[]{ "Chaos Ring" }, PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 4f );
		newBladeMasterItemChaosBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemScimitar = new GameItem( "Scimitar", "SwordsmanWeaponsAtlas_9");
		newBladeMasterItemScimitar.equipment3DModelFileName = "Swordsman_Weapon_08";
		// Scimitar passes no set name and has no HP fusion attribute. Damage is paired with two
		// on-hit recovery attributes instead.
		newBladeMasterItemScimitar.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 18);
		newBladeMasterItemScimitar.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 155f );
		newBladeMasterItemScimitar.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit, 10f );
		newBladeMasterItemScimitar.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 8f );
		// Both set bonuses use the same on-hit attributes that the fusion attributes add:
		// HPRecoverOnHit 8 for the rarity colour at count 3, and MPRecoverOnHit 15 for "Vulture
		// King's Wings".
		newBladeMasterItemScimitar.addItemSetBonusWithSetRarityColor( newBladeMasterItemScimitar.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit, 8f );
		newBladeMasterItemScimitar.addItemSetBonusWithSetSpecificItems( new string[]{ "Vulture King's Wings" }, PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 15f );
		newBladeMasterItemScimitar.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemPartyBlade = new GameItem( "Party Blade", "SwordsmanWeaponsAtlas_8");
		newBladeMasterItemPartyBlade.equipment3DModelFileName = "Swordsman_Weapon_09";
		newBladeMasterItemPartyBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 19);
		newBladeMasterItemPartyBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 125f );
		newBladeMasterItemPartyBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 9f );
		newBladeMasterItemPartyBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2f );
		// Party Daggers repeats both of these rarity-colour bonuses exactly, Damage 100 at count 3
		// and MPRegen 5 at count 7. Only the Arcane Fairy Wings value differs: 20 here against 12
		// there.
		newBladeMasterItemPartyBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemPartyBlade.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 100f );
		newBladeMasterItemPartyBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemPartyBlade.getItemRarityFromStarRating(), 7, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 5f );
		newBladeMasterItemPartyBlade.addItemSetBonusWithSetSpecificItems( new string[]{ "Arcane Fairy Wings" }, PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 20f );
		newBladeMasterItemPartyBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;
		// equipmentAura3DFile is assigned on only two items in this file, Party Blade and Party
		// Daggers, both to "AuraMusic". Every other item keeps whatever value GameItem's
		// constructor leaves.
		newBladeMasterItemPartyBlade.equipmentAura3DFile = "AuraMusic";

		GameItem newBladeMasterItemDragonScale = new GameItem( "Dragon Scale", "SwordsmanWeaponsAtlas_2");
		newBladeMasterItemDragonScale.equipment3DModelFileName = "Swordsman_Weapon_12";
		// Dragon Scale passes no set name; its model name, Swordsman_Weapon_12, is out of sequence
		// with the two items after it.
		newBladeMasterItemDragonScale.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 21);
		newBladeMasterItemDragonScale.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 250f );
		newBladeMasterItemDragonScale.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 800f );
		newBladeMasterItemDragonScale.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit, 8f );
		newBladeMasterItemDragonScale.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 8f );
		// Dragon Scale has a single set bonus, HPRegen 6 by rarity colour at count 5, and no
		// specific-item or set-name bonus.
		newBladeMasterItemDragonScale.addItemSetBonusWithSetRarityColor( newBladeMasterItemDragonScale.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 6f );
		newBladeMasterItemDragonScale.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemBoneBreaker = new GameItem( "Bone Breaker", "SwordsmanWeaponsAtlas_6");
		newBladeMasterItemBoneBreaker.equipment3DModelFileName = "Swordsman_Weapon_10";
		newBladeMasterItemBoneBreaker.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 22);
		newBladeMasterItemBoneBreaker.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 250f );
		newBladeMasterItemBoneBreaker.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 725f );
		newBladeMasterItemBoneBreaker.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 2f );
		newBladeMasterItemBoneBreaker.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 6f );
		// Bone Breaker's two rarity-colour bonuses use counts 4 and 6, giving Damage 600 at the
		// lower count and CriticalChance 3.5 at the higher one.
		newBladeMasterItemBoneBreaker.addItemSetBonusWithSetRarityColor( newBladeMasterItemBoneBreaker.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 600f );
		newBladeMasterItemBoneBreaker.addItemSetBonusWithSetRarityColor( newBladeMasterItemBoneBreaker.getItemRarityFromStarRating(), 6, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 3.5f );
		newBladeMasterItemBoneBreaker.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemChampionBlade = new GameItem( "Champion's Blade", "SwordsmanWeaponsAtlas_4");
		newBladeMasterItemChampionBlade.equipment3DModelFileName = "Swordsman_Weapon_11";
		// Champion's Blade passes "Champion", which its set-name bonus below uses as well.
		newBladeMasterItemChampionBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 23, "Champion");
		newBladeMasterItemChampionBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 250f );
		newBladeMasterItemChampionBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 750f );
		newBladeMasterItemChampionBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 2.2f );
		// The three Champion weapons differ in their set-name bonus: count 5 and Damage 500 here,
		// count 6 and Damage 1000 on Champion's Blades, and count 5 and Damage 250 on Champion's
		// Staff.
		newBladeMasterItemChampionBlade.addItemSetBonusWithSetName ("Champion", 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 500f );
		newBladeMasterItemChampionBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemChampionBlade.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 650f );
		// The object form is used where one bonus needs several attributes or several required
		// items. This one is created with HP 500 and the specific-item-set type, gets three
		// required item names, and then gains HPRegen 6 and Defence 50. That gives one bonus
		// holding three attribute and value pairs.
		GameItemEquipmentSetBonus newBladeMasterItemChampionBladeSetBonusObject = new GameItemEquipmentSetBonus( PlayerAttributeType.kPlayerAttributeTypeHP, 500f, EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet );
		// One array of three names builds a single bonus that lists all three pieces. The Epic
		// weapons, by contrast, use separate one-name calls.
		newBladeMasterItemChampionBladeSetBonusObject.setSpecificItemsRequiredForSet( new string[]{ "Champion's Helmet", "Champion's Armour", "Champion's Boots" } );
		newBladeMasterItemChampionBladeSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 6f );
		newBladeMasterItemChampionBladeSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeDefence, 50f );
		// The bonus is attached only after its required items and extra attributes are set. All
		// six object-form bonuses in this file follow that order.
		newBladeMasterItemChampionBlade.addEquipmentItemSetBonus( newBladeMasterItemChampionBladeSetBonusObject );
		newBladeMasterItemChampionBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		GameItem newBladeMasterItemInfernalBlade = new GameItem( "Infernal Blade", "SwordsmanWeaponsAtlas_10");
		newBladeMasterItemInfernalBlade.equipment3DModelFileName = "Swordsman_Weapon_13";
		// Infernal Blade passes "Infernal", which is the string its set-name bonus uses below.
		newBladeMasterItemInfernalBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 25, "Infernal");
		newBladeMasterItemInfernalBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 270f );
		newBladeMasterItemInfernalBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 710f );
		newBladeMasterItemInfernalBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2.5f );
		// All three Infernal weapons use count 4 for the "Infernal" set-name bonus. Damage is 600
		// here and on Infernal Daggers, and 300 on Infernal Staff.
		newBladeMasterItemInfernalBlade.addItemSetBonusWithSetName ("Infernal", 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 600f );
		newBladeMasterItemInfernalBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemInfernalBlade.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 8f );
		newBladeMasterItemInfernalBlade.addItemSetBonusWithSetSpecificItems( new string[]{ "Infernal Necklace" }, PlayerAttributeType.kPlayerAttributeTypeDamageReflection, 4f );
		// This second bonus in object form needs just one item, "Vampire Hunter Wings", but
		// carries two attributes, Damage 500 and ReviveChance 2. The shorthand calls in this file
		// each carry only one attribute.
		GameItemEquipmentSetBonus newBladeMasterItemInfernalBladeSetBonusObject = new GameItemEquipmentSetBonus( PlayerAttributeType.kPlayerAttributeTypeDamage, 500f, EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet );
		newBladeMasterItemInfernalBladeSetBonusObject.setSpecificItemsRequiredForSet( new string[]{ "Vampire Hunter Wings" } );
		newBladeMasterItemInfernalBladeSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2f );
		newBladeMasterItemInfernalBlade.addEquipmentItemSetBonus( newBladeMasterItemInfernalBladeSetBonusObject );
		newBladeMasterItemInfernalBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;

		// BladeMaster weapons

		allCreatedGameItems.Add( newBladeMasterItem );
		// Items enter allCreatedGameItems in the order of these Add calls, which here follows the
		// order of construction. The thirteen BladeMaster weapons come first, so they sit ahead of
		// every RogueAssassin and Mage item.
		allCreatedGameItems.Add( newBladeMasterItemKatanaBlade );
		allCreatedGameItems.Add( newBladeMasterItemGreatSword );
		allCreatedGameItems.Add( newBladeMasterItemFrozenBlade );
		allCreatedGameItems.Add( newBladeMasterItemMechaBlade );
		allCreatedGameItems.Add( newBladeMasterItemEpicBlade );
		allCreatedGameItems.Add( newBladeMasterItemChaosBlade );
		allCreatedGameItems.Add( newBladeMasterItemScimitar );
		allCreatedGameItems.Add( newBladeMasterItemPartyBlade );
		allCreatedGameItems.Add( newBladeMasterItemDragonScale );
		allCreatedGameItems.Add( newBladeMasterItemBoneBreaker );
		allCreatedGameItems.Add( newBladeMasterItemChampionBlade );
		allCreatedGameItems.Add( newBladeMasterItemInfernalBlade );

		// iter counts RogueAssassin model names only. It starts at 1 and is read with
		// post-increment, so each item takes the current value and leaves the next value for the
		// following item. The fourteen RogueAssassin items use 1 through 14 and leave iter at 15,
		// which nothing reads afterwards.
		int iter = 1;

		GameItem newRogueAssassinItem = new GameItem( "Novice Daggers", "RAWeaponsAtlas_0");
		// With iter at 1 this gives "RA_Weapon_01" and moves iter to 2. The literal "0" in the
		// prefix pads single digits, so this form only works while iter is below 10.
		newRogueAssassinItem.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		// Unlike Novice Sword and Novice Staff, Novice Daggers follows the name passed here with a
		// "Novice" set-name bonus, Damage 10 at count 3.
		newRogueAssassinItem.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 2 , 3, "Novice");
		newRogueAssassinItem.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 25f );
		newRogueAssassinItem.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 50f );
		newRogueAssassinItem.addItemSetBonusWithSetName ("Novice", 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 10f );
		newRogueAssassinItem.addItemSetBonusWithSetSpecificItems( new string[]{ "Novice Rags" }, PlayerAttributeType.kPlayerAttributeTypeHP, 50f );
		newRogueAssassinItem.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemDualCleavers = new GameItem( "Dual Cleavers", "RAWeaponsAtlas_1");
		newRogueAssassinItemDualCleavers.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		newRogueAssassinItemDualCleavers.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 2 , 5);
		newRogueAssassinItemDualCleavers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 29f );
		newRogueAssassinItemDualCleavers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 0.8f );
		newRogueAssassinItemDualCleavers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemDualCleavers.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 25f );
		// Dual Cleavers pairs Damage 25 at count 4 with CriticalChance 1 at count 6, both by
		// rarity colour, and adds no specific-item bonus.
		newRogueAssassinItemDualCleavers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemDualCleavers.getItemRarityFromStarRating(), 6, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1f );
		newRogueAssassinItemDualCleavers.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemSakuraBlades = new GameItem( "Sakura Blades", "RAWeaponsAtlas_2");
		newRogueAssassinItemSakuraBlades.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		newRogueAssassinItemSakuraBlades.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 2 , 6);
		newRogueAssassinItemSakuraBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 25f );
		newRogueAssassinItemSakuraBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 1f );
		// The count of 2 here, also used on Aqua Daggers, is the smallest count passed anywhere in
		// this file.
		newRogueAssassinItemSakuraBlades.addItemSetBonusWithSetRarityColor( newRogueAssassinItemSakuraBlades.getItemRarityFromStarRating(), 2, PlayerAttributeType.kPlayerAttributeTypeHP, 25f );
		newRogueAssassinItemSakuraBlades.addItemSetBonusWithSetSpecificItems( new string[]{ "Flame Wings" }, PlayerAttributeType.kPlayerAttributeTypeDamage, 50f );
		newRogueAssassinItemSakuraBlades.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinGreatDaggers = new GameItem( "Great Daggers", "RAWeaponsAtlas_3");
		newRogueAssassinGreatDaggers.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		newRogueAssassinGreatDaggers.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 3 , 9, "Great");
		newRogueAssassinGreatDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 55f );
		newRogueAssassinGreatDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 100f );
		newRogueAssassinGreatDaggers.addItemSetBonusWithSetName ("Great", 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 55f );
		newRogueAssassinGreatDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinGreatDaggers.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 120f );
		// Great Daggers repeats Great Sword's set-name and rarity-colour bonuses exactly. Its
		// specific-item bonus differs: "Void Wings" with MP 120, where Great Sword has "Great
		// Helmet" with MP 12.
		newRogueAssassinGreatDaggers.addItemSetBonusWithSetSpecificItems( new string[]{ "Void Wings" }, PlayerAttributeType.kPlayerAttributeTypeMP, 120f );
		newRogueAssassinGreatDaggers.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemAquaDaggers = new GameItem( "Aqua Daggers", "RAWeaponsAtlas_4");
		newRogueAssassinItemAquaDaggers.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		newRogueAssassinItemAquaDaggers.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 3 , 11);
		newRogueAssassinItemAquaDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 38f );
		newRogueAssassinItemAquaDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 118f );
		newRogueAssassinItemAquaDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeMPRegen, 1.1f );
		newRogueAssassinItemAquaDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemAquaDaggers.getItemRarityFromStarRating(), 2, PlayerAttributeType.kPlayerAttributeTypeHP, 50f );
		newRogueAssassinItemAquaDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemAquaDaggers.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeMP, 100f );
		// Aqua Daggers ties its MPRegen fusion attribute of 1.1 to a further MPRegen 2 for
		// "Ethereal Wings".
		newRogueAssassinItemAquaDaggers.addItemSetBonusWithSetSpecificItems( new string[]{ "Ethereal Wings" }, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 2f );
		newRogueAssassinItemAquaDaggers.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemSkeletalDaggers = new GameItem( "Skeletal Daggers", "RAWeaponsAtlas_5");
		newRogueAssassinItemSkeletalDaggers.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		newRogueAssassinItemSkeletalDaggers.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 3 , 14);
		newRogueAssassinItemSkeletalDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 60f );
		newRogueAssassinItemSkeletalDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 105f );
		newRogueAssassinItemSkeletalDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 0.9f );
		newRogueAssassinItemSkeletalDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemSkeletalDaggers.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 120f );
		newRogueAssassinItemSkeletalDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemSkeletalDaggers.getItemRarityFromStarRating(), 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 80f );
		// Skeletal Daggers gives DodgeChance 2.5 for the same "Vultures Wings" string for which
		// Katana Blade gives 1.
		newRogueAssassinItemSkeletalDaggers.addItemSetBonusWithSetSpecificItems( new string[]{ "Vultures Wings" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 2.5f );
		newRogueAssassinItemSkeletalDaggers.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemEpicDaggers = new GameItem( "Epic Daggers", "RAWeaponsAtlas_6");
		newRogueAssassinItemEpicDaggers.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		newRogueAssassinItemEpicDaggers.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 14, "Epic");
		newRogueAssassinItemEpicDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 156f );
		newRogueAssassinItemEpicDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 318f );
		newRogueAssassinItemEpicDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 0.85f );
		newRogueAssassinItemEpicDaggers.addItemSetBonusWithSetName ("Epic", 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 500f );
		// Epic Daggers' rarity-colour bonus is Damage 250 at count 5, where Epic Blade and Epic
		// Staff use HP 350 at the same count.
		newRogueAssassinItemEpicDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemEpicDaggers.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 250f );
		// Its two one-name bonuses give Defence 20 for "Epic Armour" and CriticalChance 1.6 for
		// "Epic Ring", unlike the HPRegen and DodgeChance values on the other Epic weapons.
		newRogueAssassinItemEpicDaggers.addItemSetBonusWithSetSpecificItems( new string[]{ "Epic Armour" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 20f );
		newRogueAssassinItemEpicDaggers.addItemSetBonusWithSetSpecificItems( new string[]{ "Epic Ring" }, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.6f );
		newRogueAssassinItemEpicDaggers.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemChaosBlades = new GameItem( "Chaos Blades", "RAWeaponsAtlas_7");
		newRogueAssassinItemChaosBlades.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		newRogueAssassinItemChaosBlades.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 17, "Chaos");
		newRogueAssassinItemChaosBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 148f );
		newRogueAssassinItemChaosBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 305f );
		newRogueAssassinItemChaosBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1f );
		// Chaos Blades uses count 4 for its "Chaos" set-name bonus, lower than the count of 6 on
		// Chaos Blade and Chaos Staff. It has one specific-item bonus, where they have two.
		newRogueAssassinItemChaosBlades.addItemSetBonusWithSetName ("Chaos", 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 300f );
		newRogueAssassinItemChaosBlades.addItemSetBonusWithSetRarityColor( newRogueAssassinItemChaosBlades.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 150f );
		newRogueAssassinItemChaosBlades.addItemSetBonusWithSetSpecificItems( new string[]{ "Chaos Necklace" }, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 2f );
		newRogueAssassinItemChaosBlades.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemPartyDaggers = new GameItem( "Party Daggers", "RAWeaponsAtlas_8");
		// iter is 9 here, so this is the last name with the padded prefix, "RA_Weapon_09". iter
		// then moves to 10.
		newRogueAssassinItemPartyDaggers.equipment3DModelFileName = "RA_Weapon_0" + iter++;
		newRogueAssassinItemPartyDaggers.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 19);
		newRogueAssassinItemPartyDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 125f );
		newRogueAssassinItemPartyDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 9f );
		newRogueAssassinItemPartyDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2f );
		newRogueAssassinItemPartyDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemPartyDaggers.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 100f );
		newRogueAssassinItemPartyDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemPartyDaggers.getItemRarityFromStarRating(), 7, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 5f );
		newRogueAssassinItemPartyDaggers.addItemSetBonusWithSetSpecificItems( new string[]{ "Arcane Fairy Wings" }, PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 12f );
		newRogueAssassinItemPartyDaggers.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;
		// This is the second and last aura assignment in this file, the same "AuraMusic" value
		// that Party Blade gets.
		newRogueAssassinItemPartyDaggers.equipmentAura3DFile = "AuraMusic";

		GameItem newRogueAssassinItemBloodCleavers = new GameItem( "Blood Cleavers", "RAWeaponsAtlas_9");
		// From here iter has two digits, so the prefix drops the zero and 10 gives "RA_Weapon_10".
		// This switch depends on how many items come before it: adding or removing one earlier in
		// this block shifts every later number. The first item to reach 10 must be the first to
		// use the short prefix, or its name would come out as "RA_Weapon_010".
		newRogueAssassinItemBloodCleavers.equipment3DModelFileName = "RA_Weapon_" + iter++;
		newRogueAssassinItemBloodCleavers.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 20);
		newRogueAssassinItemBloodCleavers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 150f );
		newRogueAssassinItemBloodCleavers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 380f );
		newRogueAssassinItemBloodCleavers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDefence, 32f );
		newRogueAssassinItemBloodCleavers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemBloodCleavers.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 40f );
		newRogueAssassinItemBloodCleavers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemBloodCleavers.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeHP, 500f );
		// Here "Vulture King's Wings" gives Damage 500, while on Scimitar it gives MPRecoverOnHit
		// 15. Each weapon defines its own bonus for the same named item.
		newRogueAssassinItemBloodCleavers.addItemSetBonusWithSetSpecificItems( new string[]{ "Vulture King's Wings" }, PlayerAttributeType.kPlayerAttributeTypeDamage, 500f );
		newRogueAssassinItemBloodCleavers.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemInfernalDaggers = new GameItem( "Infernal Daggers", "RAWeaponsAtlas_10");
		// iter is 11 here, giving "RA_Weapon_11".
		newRogueAssassinItemInfernalDaggers.equipment3DModelFileName = "RA_Weapon_" + iter++;
		newRogueAssassinItemInfernalDaggers.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 25, "Infernal");
		newRogueAssassinItemInfernalDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 270f );
		newRogueAssassinItemInfernalDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 710f );
		newRogueAssassinItemInfernalDaggers.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2.5f );
		newRogueAssassinItemInfernalDaggers.addItemSetBonusWithSetName ("Infernal", 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 600f );
		// Infernal Daggers matches Infernal Blade in every fusion attribute and bonus except this
		// rarity-colour one, which is Damage 400 instead of MPRegen 8.
		newRogueAssassinItemInfernalDaggers.addItemSetBonusWithSetRarityColor( newRogueAssassinItemInfernalDaggers.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 400f );
		newRogueAssassinItemInfernalDaggers.addItemSetBonusWithSetSpecificItems( new string[]{ "Infernal Necklace" }, PlayerAttributeType.kPlayerAttributeTypeDamageReflection, 4f );
		// This bonus object is identical to Infernal Blade's and Infernal Staff's: Damage 500 and
		// ReviveChance 2 for "Vampire Hunter Wings". It is attached after both of its setup calls.
		GameItemEquipmentSetBonus newRogueAssassinItemInfernalDaggersSetBonusObject = new GameItemEquipmentSetBonus( PlayerAttributeType.kPlayerAttributeTypeDamage, 500f, EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet );
		newRogueAssassinItemInfernalDaggersSetBonusObject.setSpecificItemsRequiredForSet( new string[]{ "Vampire Hunter Wings" } );
		newRogueAssassinItemInfernalDaggersSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2f );
		newRogueAssassinItemInfernalDaggers.addEquipmentItemSetBonus( newRogueAssassinItemInfernalDaggersSetBonusObject );
		newRogueAssassinItemInfernalDaggers.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemTreeBranches = new GameItem( "Tree Branches", "RAWeaponsAtlas_11");
		newRogueAssassinItemTreeBranches.equipment3DModelFileName = "RA_Weapon_" + iter++;
		newRogueAssassinItemTreeBranches.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 23);
		newRogueAssassinItemTreeBranches.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 180f );
		newRogueAssassinItemTreeBranches.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 780f );
		newRogueAssassinItemTreeBranches.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 2f );
		newRogueAssassinItemTreeBranches.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit, 20f );
		// Tree Branches' two rarity-colour bonuses use counts 5 and 8. The 8 on the HPRegen bonus
		// is the largest count passed anywhere in this file.
		newRogueAssassinItemTreeBranches.addItemSetBonusWithSetRarityColor( newRogueAssassinItemTreeBranches.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeHP, 1000f );
		newRogueAssassinItemTreeBranches.addItemSetBonusWithSetRarityColor( newRogueAssassinItemTreeBranches.getItemRarityFromStarRating(), 8, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 10f );
		// The "Life Wings" bonus is HPRecoverOnHit 2, small beside the fusion HPRecoverOnHit of 20
		// on the same item.
		newRogueAssassinItemTreeBranches.addItemSetBonusWithSetSpecificItems( new string[]{ "Life Wings" }, PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit, 2f );
		newRogueAssassinItemTreeBranches.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItem100kVoltBlades = new GameItem( "100k Volt Blades", "RAWeaponsAtlas_12");
		newRogueAssassinItem100kVoltBlades.equipment3DModelFileName = "RA_Weapon_" + iter++;
		newRogueAssassinItem100kVoltBlades.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 21);
		newRogueAssassinItem100kVoltBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 250f );
		newRogueAssassinItem100kVoltBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 2f );
		newRogueAssassinItem100kVoltBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 15f );
		// Damage 1000 at count 4 and CriticalChance 3 at count 7 are this item's rarity-colour
		// bonuses. "Force Mecha Wings" adds CriticalDamageRate 10 on top of the fusion value of
		// 15.
		newRogueAssassinItem100kVoltBlades.addItemSetBonusWithSetRarityColor( newRogueAssassinItem100kVoltBlades.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 1000f );
		newRogueAssassinItem100kVoltBlades.addItemSetBonusWithSetRarityColor( newRogueAssassinItem100kVoltBlades.getItemRarityFromStarRating(), 7, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 3f );
		newRogueAssassinItem100kVoltBlades.addItemSetBonusWithSetSpecificItems( new string[]{ "Force Mecha Wings" }, PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 10f );
		newRogueAssassinItem100kVoltBlades.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		GameItem newRogueAssassinItemChampionBlades = new GameItem( "Champion's Blades", "RAWeaponsAtlas_13");
		// This is the last use of iter: 14 gives "RA_Weapon_14" and leaves iter at 15.
		newRogueAssassinItemChampionBlades.equipment3DModelFileName = "RA_Weapon_" + iter++;
		newRogueAssassinItemChampionBlades.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 25, "Champion");
		newRogueAssassinItemChampionBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 240f );
		newRogueAssassinItemChampionBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 750f );
		newRogueAssassinItemChampionBlades.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 2.2f );
		newRogueAssassinItemChampionBlades.addItemSetBonusWithSetName ("Champion", 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 1000f );
		newRogueAssassinItemChampionBlades.addItemSetBonusWithSetRarityColor( newRogueAssassinItemChampionBlades.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeHP, 600f );
		// This bonus uses the same three required Champion pieces and the same starting HP 500 as
		// the BladeMaster and Mage Champion weapons. Its extra attributes, however, are MP 150 and
		// CriticalChance 2.5 instead of HPRegen 6 and Defence 50.
		GameItemEquipmentSetBonus newRogueAssassinItemChampionBladesSetBonusObject = new GameItemEquipmentSetBonus( PlayerAttributeType.kPlayerAttributeTypeHP, 500f, EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet );
		newRogueAssassinItemChampionBladesSetBonusObject.setSpecificItemsRequiredForSet( new string[]{ "Champion's Helmet", "Champion's Armour", "Champion's Boots" } );
		newRogueAssassinItemChampionBladesSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeMP, 150f );
		newRogueAssassinItemChampionBladesSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 2.5f );
		newRogueAssassinItemChampionBlades.addEquipmentItemSetBonus( newRogueAssassinItemChampionBladesSetBonusObject );
		newRogueAssassinItemChampionBlades.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassRogueAssassin;

		// RogueAssassin Weapons

		allCreatedGameItems.Add( newRogueAssassinItem );
		// The fourteen RogueAssassin items follow the BladeMaster block in allCreatedGameItems, in
		// the same order in which they were built.
		allCreatedGameItems.Add( newRogueAssassinItemDualCleavers );
		allCreatedGameItems.Add( newRogueAssassinItemSakuraBlades );
		allCreatedGameItems.Add( newRogueAssassinGreatDaggers );
		allCreatedGameItems.Add( newRogueAssassinItemAquaDaggers );
		allCreatedGameItems.Add( newRogueAssassinItemSkeletalDaggers );
		allCreatedGameItems.Add( newRogueAssassinItemEpicDaggers );
		allCreatedGameItems.Add( newRogueAssassinItemChaosBlades );
		allCreatedGameItems.Add( newRogueAssassinItemPartyDaggers );
		allCreatedGameItems.Add( newRogueAssassinItemBloodCleavers );
		allCreatedGameItems.Add( newRogueAssassinItemInfernalDaggers );
		allCreatedGameItems.Add( newRogueAssassinItemTreeBranches );
		allCreatedGameItems.Add( newRogueAssassinItem100kVoltBlades );
		allCreatedGameItems.Add( newRogueAssassinItemChampionBlades );

		// Mage items use their own atlas keys, FM_Weapons_, whose suffixes are out of item order:
		// Epic Staff _3, Chaos Staff _2, Infernal Staff _7. Their model names, FM_Weapon_01 to
		// _06, are written out rather than counted with iter.
		GameItem newFusionMageItem = new GameItem( "Novice Staff", "FM_Weapons_0");
		newFusionMageItem.equipment3DModelFileName = "FM_Weapon_01";
		newFusionMageItem.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 2 , 6, "Novice");
		// Novice Staff has fusion Damage 16 against 25 on the other two Novice weapons. Mage
		// Damage values are lower throughout, for example 120 on Champion's Staff against 250 on
		// Champion's Blade.
		newFusionMageItem.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 16f );
		newFusionMageItem.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 50f );
		newFusionMageItem.addItemSetBonusWithSetRarityColor( newFusionMageItem.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 5f );
		newFusionMageItem.addItemSetBonusWithSetSpecificItems( new string[]{ "Novice Rags" }, PlayerAttributeType.kPlayerAttributeTypeHP, 70f );
		// Mage items use the kPlayerClassMage value for their class.
		newFusionMageItem.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassMage;

		GameItem newFusionMageItemGreatStaff = new GameItem( "Great Staff", "FM_Weapons_1");
		newFusionMageItemGreatStaff.equipment3DModelFileName = "FM_Weapon_02";
		newFusionMageItemGreatStaff.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 3 , 11, "Great");
		newFusionMageItemGreatStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 35f );
		newFusionMageItemGreatStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 100f );
		// Great Staff repeats Great Sword except for Damage: fusion 35 and set-name 25, against 55
		// and 55 there.
		newFusionMageItemGreatStaff.addItemSetBonusWithSetName ("Great", 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 25f );
		newFusionMageItemGreatStaff.addItemSetBonusWithSetRarityColor( newFusionMageItemGreatStaff.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 120f );
		newFusionMageItemGreatStaff.addItemSetBonusWithSetSpecificItems( new string[]{ "Great Helmet" }, PlayerAttributeType.kPlayerAttributeTypeMP, 12f );
		newFusionMageItemGreatStaff.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassMage;

		GameItem newFusionMageItemEpicStaff = new GameItem( "Epic Staff", "FM_Weapons_3");
		newFusionMageItemEpicStaff.equipment3DModelFileName = "FM_Weapon_03";
		newFusionMageItemEpicStaff.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 14, "Epic");
		newFusionMageItemEpicStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 80f );
		newFusionMageItemEpicStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 318f );
		newFusionMageItemEpicStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 0.85f );
		// Epic Staff matches Epic Blade in every bonus except this set-name Damage, which is 200
		// instead of 500; its fusion Damage is 80 instead of 160.
		newFusionMageItemEpicStaff.addItemSetBonusWithSetName ("Epic", 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 200f );
		newFusionMageItemEpicStaff.addItemSetBonusWithSetRarityColor( newFusionMageItemEpicStaff.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeHP, 350f );
		newFusionMageItemEpicStaff.addItemSetBonusWithSetSpecificItems( new string[]{ "Epic Armour" }, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 3f );
		newFusionMageItemEpicStaff.addItemSetBonusWithSetSpecificItems( new string[]{ "Epic Ring" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.2f );
		newFusionMageItemEpicStaff.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassMage;

		GameItem newFusionMageItemChaosStaff = new GameItem( "Chaos Staff", "FM_Weapons_2");
		newFusionMageItemChaosStaff.equipment3DModelFileName = "FM_Weapon_04";
		newFusionMageItemChaosStaff.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 16, "Chaos");
		newFusionMageItemChaosStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 75f );
		newFusionMageItemChaosStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 305f );
		newFusionMageItemChaosStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1f );
		// Chaos Staff's set-name bonus is Damage 190 at count 6. Its rarity-colour and both
		// specific-item bonuses are the same as Chaos Blade's.
		newFusionMageItemChaosStaff.addItemSetBonusWithSetName ("Chaos", 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 190f );
		newFusionMageItemChaosStaff.addItemSetBonusWithSetRarityColor( newFusionMageItemChaosStaff.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeMP, 250f );
		newFusionMageItemChaosStaff.addItemSetBonusWithSetSpecificItems( new string[]{ "Chaos Necklace" }, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 2.5f );
		newFusionMageItemChaosStaff.addItemSetBonusWithSetSpecificItems( new string[]{ "Chaos Ring" }, PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 4f );
		newFusionMageItemChaosStaff.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassMage;

		GameItem newFusionMageItemChampionStaff = new GameItem( "Champion's Staff", "FM_Weapons_4");
		newFusionMageItemChampionStaff.equipment3DModelFileName = "FM_Weapon_05";
		// Champion's Staff repeats Champion's Blade except for Damage: fusion 120 against 250, and
		// set-name 250 against 500. Its object-form bonus is identical.
		newFusionMageItemChampionStaff.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 23, "Champion");
		newFusionMageItemChampionStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 120f );
		newFusionMageItemChampionStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 750f );
		newFusionMageItemChampionStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 2.2f );
		newFusionMageItemChampionStaff.addItemSetBonusWithSetName ("Champion", 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 250f );
		newFusionMageItemChampionStaff.addItemSetBonusWithSetRarityColor( newFusionMageItemChampionStaff.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 650f );
		// This object-form bonus is built exactly like Champion's Blade's: HP 500, three required
		// Champion pieces, then HPRegen 6 and Defence 50.
		GameItemEquipmentSetBonus newFusionMageItemChampionStaffSetBonusObject = new GameItemEquipmentSetBonus( PlayerAttributeType.kPlayerAttributeTypeHP, 500f, EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet );
		newFusionMageItemChampionStaffSetBonusObject.setSpecificItemsRequiredForSet( new string[]{ "Champion's Helmet", "Champion's Armour", "Champion's Boots" } );
		newFusionMageItemChampionStaffSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeHPRegen, 6f );
		newFusionMageItemChampionStaffSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeDefence, 50f );
		newFusionMageItemChampionStaff.addEquipmentItemSetBonus( newFusionMageItemChampionStaffSetBonusObject );
		newFusionMageItemChampionStaff.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassMage;

		GameItem newFusionMageItemInfernalStaff = new GameItem( "Infernal Staff", "FM_Weapons_7");
		newFusionMageItemInfernalStaff.equipment3DModelFileName = "FM_Weapon_06";
		// Infernal Staff repeats Infernal Blade except for Damage: fusion 130 against 270, and
		// set-name 300 against 600.
		newFusionMageItemInfernalStaff.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 5 , 25, "Infernal");
		newFusionMageItemInfernalStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 130f );
		newFusionMageItemInfernalStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 710f );
		newFusionMageItemInfernalStaff.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2.5f );
		newFusionMageItemInfernalStaff.addItemSetBonusWithSetName ("Infernal", 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 300f );
		newFusionMageItemInfernalStaff.addItemSetBonusWithSetRarityColor( newFusionMageItemInfernalStaff.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 8f );
		newFusionMageItemInfernalStaff.addItemSetBonusWithSetSpecificItems( new string[]{ "Infernal Necklace" }, PlayerAttributeType.kPlayerAttributeTypeDamageReflection, 4f );
		// Infernal Staff uses the same Vampire Hunter Wings object-form bonus as the other two
		// Infernal weapons, Damage 500 plus ReviveChance 2.
		GameItemEquipmentSetBonus newFusionMageItemInfernalStaffSetBonusObject = new GameItemEquipmentSetBonus( PlayerAttributeType.kPlayerAttributeTypeDamage, 500f, EquipmentSetBonusType.kEquipmentSetBonusTypeSpecificItemSet );
		newFusionMageItemInfernalStaffSetBonusObject.setSpecificItemsRequiredForSet( new string[]{ "Vampire Hunter Wings" } );
		newFusionMageItemInfernalStaffSetBonusObject.addAttributeToSetBonus( PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2f );
		newFusionMageItemInfernalStaff.addEquipmentItemSetBonus( newFusionMageItemInfernalStaffSetBonusObject );
		newFusionMageItemInfernalStaff.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassMage;

		// The six Mage items come after both other class blocks in allCreatedGameItems, in the
		// order they were built.
		allCreatedGameItems.Add( newFusionMageItem );
		allCreatedGameItems.Add( newFusionMageItemGreatStaff );
		allCreatedGameItems.Add( newFusionMageItemEpicStaff );
		allCreatedGameItems.Add( newFusionMageItemChaosStaff );
		allCreatedGameItems.Add( newFusionMageItemChampionStaff );
		allCreatedGameItems.Add( newFusionMageItemInfernalStaff );

		// The blade the first chapter's Expert chest 4 gives (WorldMapChestRewards); added last so the
		// positions of the items above stay as they were.
		GameItem newBladeMasterItemDemonBlade = new GameItem( "Demon Blade", "SwordsmanWeaponsAtlas_13");
		// Demon Blade's keys continue the BladeMaster numbering: sprite SwordsmanWeaponsAtlas_13
		// and model Swordsman_Weapon_14, each one past the highest used above.
		newBladeMasterItemDemonBlade.equipment3DModelFileName = "Swordsman_Weapon_14";
		// Demon Blade passes no set name, so it has no set-name bonus either.
		newBladeMasterItemDemonBlade.setItemEquipmentPropertiesWithEquipmentType( weaponEquipmentType, 4 , 15);
		newBladeMasterItemDemonBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeDamage, 155f );
		newBladeMasterItemDemonBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeHP, 310f );
		newBladeMasterItemDemonBlade.addItemFusionAttributeWithAttributeType( PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1f );
		// This rarity-colour bonus, Damage 150 at count 5, is Demon Blade's only set bonus; it
		// adds no specific-item or set-name bonus.
		newBladeMasterItemDemonBlade.addItemSetBonusWithSetRarityColor( newBladeMasterItemDemonBlade.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 150f );
		newBladeMasterItemDemonBlade.uniqueToPlayerClassType = GamePlayerClassType.kPlayerClassBladeMaster;
		// This is the 34th and final item this constructor adds. Moving this call into the
		// BladeMaster Add calls would shift every RogueAssassin and Mage item one place later.
		allCreatedGameItems.Add( newBladeMasterItemDemonBlade );
	}

}
