/*
 * Fills a pet detail popup from a PetCharacterProfile and runs the evolve action for that pet.
 * showWithPetProfile writes the pet's stats, stars, skill icons, special-effect lines and
 * level-bonus lines into pooled child objects, then calls updateEvolveCosts. updateEvolveCosts
 * caches the prices and owned amounts of gold, Pet Food, Pet Evolution Stone and Pet Spiritstone
 * in fields. evolvePetBtnWasPressed reads those cached fields, so showWithPetProfile must already
 * have run for the current pet; on success it evolves and saves the pet, deducts materials, saves
 * the character and calls showWithPetProfile again to refresh. Clicking a skill icon opens the
 * skill detail sub-popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PetViewPopupHUD : MonoBehaviour {

	public GameItemIcon petIcon;
	public Text petNameTxt;
	public GameObject starRatingGroup;
	public Text petHealthTxt;
	public Text petDamageTxt;
	public Text petLvlTxt;
	public GameObject lockedImgObj;

	public CustomScrollRect customScroller;
	public GameObject skillIconsHolderContent;
	public GameObject skillIconPrefab;
	public Transform specialFXContentTransform;
	public GameObject petSpecialEffectsTxt;
	public Transform lvlBonusContentTransform;
	public GameObject lvlBonusTxt;

	public GameObject evolvePetContentHolder;
	public GameObject synthPetContentHolder;
	public GameObject evolveGoldPriceGUIObj;
	public GameObject evolvePetFoodPriceGUIObj;
	public GameObject evolveEvolStonesPriceGUIObj;
	public Text evolveGoldPriceTxt;
	public Text evolvePetFoodPriceTxt;
	public Text evolveEvolStonePriceTxt;
	public Text synthPetPriceTxt;
	public Text evolveToLvlTxt;
	public GameObject evolveVFXObj;
	public GameObject evolveFailVFXObj;

	public PetMenuGUI petMenuGUI;
	public PetMenuHUD petMenuHUD;
	public PetViewSkillInfoHUD skillInfoViewHUD;

	/// <summary>
	/// Pet currently shown; set by showWithPetProfile and replaced with the freshly saved copy
	/// after an evolve.
	/// </summary>
	private PetCharacterProfile displayedPetProfile;

	//Evolve vars
	private int goldprice;
	/// <summary>
	/// Cached by updateEvolveCosts and read back by evolvePetBtnWasPressed, so they reflect the
	/// inventory at the last show, not the moment the button is pressed.
	/// </summary>
	private int petFoodPrice;
	private int evolutionStonePrice;
	private int goldOwned;
	private int petFoodOwned;
	private int evolutionStonesOwned;
	private int synthesizeStonesOwned;
	/// <summary>
	/// Inventory items found by name at the last cost update; null when the player holds none of
	/// that material.
	/// </summary>
	private GameItem playerPetFoodItem;
	private GameItem playerEvolStonesItem;
	private GameItem playerSynthStonesItem;
	/// <summary>
	/// True when the next level is a multiple of 5, in which case evolving costs evolution stones
	/// instead of pet food.
	/// </summary>
	private bool evolveReqEvolutionStones;

	//Cheats
	private bool allowPetLvlUpOverPlayer;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Shows the popup if it is hidden and rebuilds every section for pp; it can be called again on
	/// an open popup to refresh it, as evolvePetBtnWasPressed does.
	/// </summary>
	public void showWithPetProfile(PetCharacterProfile pp){
		if(gameObject.activeInHierarchy == false){
			gameObject.SetActive(true);
			// The scroll position is reset only when the popup is being opened, after a 0.1 s
			// delay, so refreshes while it is open keep the current scroll.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, delegate {
				customScroller.resetScrollerPosition();
			}));
		}
		// Any skill detail left open from a previous pet is closed.
		skillInfoViewHUD.gameObject.SetActive(false);
		displayedPetProfile = pp;
		GameItem petItem = pp.generateGameItemFromPetProfile();
		petIcon.setDisplayedGameItem(petItem);
		petNameTxt.text = pp.petName;
		petHealthTxt.text = pp.health.GetDecimalStyleStringFromInt();
		petDamageTxt.text = pp.attack.GetDecimalStyleStringFromInt();
		petLvlTxt.text = pp.petLevel.ToString();
		lockedImgObj.SetActive(!displayedPetProfile.petIsOwnedByPlayer);
		int starRating = petItem.getItemStarRating();
		
		// Children Star1..Star5 are shown up to the rating: a rating of 3 shows Star1–Star3 and
		// hides Star4 and Star5.
		for(int x = 1; x < 6; x++){
			Transform starGUIObj = starRatingGroup.transform.Find("Star"+x);
			starGUIObj.gameObject.SetActive(starRating >= x);
		}

		List<SkillMenuSkillIcon> allSkillicons = new List<SkillMenuSkillIcon>();

		// Existing icon children form a pool that is reused across calls.
		for(int y = 0; y < skillIconsHolderContent.transform.childCount; y++){
			allSkillicons.Add(skillIconsHolderContent.transform.GetChild(y).GetComponent<SkillMenuSkillIcon>());
		}

		List<PlayerSkillInformation> allPetSkills = new List<PlayerSkillInformation>();

		// Active skills are listed before passive ones, so the icon order follows that.
		foreach(KeyValuePair<int, PlayerSkillInformation> petSkill in displayedPetProfile.playerActiveSkills){
			allPetSkills.Add(petSkill.Value);
		}
		foreach(KeyValuePair<int, PlayerSkillInformation> petSkill in displayedPetProfile.playerPassiveSkills){
			allPetSkills.Add(petSkill.Value);
		}

		int numOfSkills = 0;
		foreach(PlayerSkillInformation skillInfo in allPetSkills){
			// The pool grows only when skills outnumber existing icons: with 3 icons and 5 skills,
			// the last 2 are instantiated; with 2 skills, icons from index 2 onward are hidden by
			// the loop below.
			if(allSkillicons.Count <= numOfSkills){
				//Instantiate skill icon
				GameObject skillIconObject = (GameObject)GameObject.Instantiate(skillIconPrefab);
				skillIconObject.transform.SetParent(skillIconsHolderContent.transform, false);
				SkillMenuSkillIcon iconScript = skillIconObject.GetComponent<SkillMenuSkillIcon>();
				allSkillicons.Add(iconScript);
				iconScript.setDisplayedPlayerSkill(skillInfo);
				IconButtonBehaviour iconBtn = skillIconObject.GetComponent<IconButtonBehaviour>();
				// iconScript is declared inside the loop body, so each callback captures its own
				// icon.
				iconBtn.callbackOnClick = delegate {
					skillBtnWasPressed(iconScript);
				};
			}
			else{
				//Setup old icons
				allSkillicons[numOfSkills].gameObject.SetActive(true);
				SkillMenuSkillIcon iconScript = allSkillicons[numOfSkills];
				iconScript.setDisplayedPlayerSkill(skillInfo);
				IconButtonBehaviour iconBtn = iconScript.gameObject.GetComponent<IconButtonBehaviour>();
				// The callback is reassigned on reuse, replacing the one set for the previous pet.
				iconBtn.callbackOnClick = delegate {
					skillBtnWasPressed(iconScript);
				};
			}
			numOfSkills += 1;
		}
		if(allSkillicons.Count > numOfSkills){
			for(int y = numOfSkills; y < allSkillicons.Count; y++){
				allSkillicons[y].gameObject.SetActive(false);
			}
		}

		//Skill effects
		List<GameObject> allSpecialFXObjects = new List<GameObject>();
		for(int x = 0; x < specialFXContentTransform.childCount; x++){
			allSpecialFXObjects.Add(specialFXContentTransform.GetChild(x).gameObject);
		}

		numOfSkills = 0;
		// Same pool-and-hide pattern as the skill icons, with one Text object per description
		// string.
		foreach(string fxStr in displayedPetProfile.specialEffectsDescStrings){
			if(allSpecialFXObjects.Count <= numOfSkills){
				GameObject newFXTxtObj = (GameObject)GameObject.Instantiate(petSpecialEffectsTxt);
				newFXTxtObj.transform.SetParent(specialFXContentTransform, false);
				allSpecialFXObjects.Add(newFXTxtObj);
			}
			GameObject usedGUIObj = allSpecialFXObjects[numOfSkills];
			usedGUIObj.SetActive(true);
			Text fxTxt = usedGUIObj.GetComponent<Text>();
			fxTxt.text = fxStr;
			numOfSkills += 1;
		}
		if(allSpecialFXObjects.Count > numOfSkills){
			for(int x = numOfSkills; x < allSpecialFXObjects.Count; x++){
				allSpecialFXObjects[x].SetActive(false);
			}
		}

		//Pet lvl bonuses
		List<GameObject> allLvlBonusTxtObjects = new List<GameObject>();
		for(int x = 0; x < lvlBonusContentTransform.childCount; x++){
			allLvlBonusTxtObjects.Add(lvlBonusContentTransform.GetChild(x).gameObject);
		}

		numOfSkills = 0;
		foreach(ItemUpgradeBonusAttribute petLvlBonus in displayedPetProfile.petLvlBonuses){
			if(allLvlBonusTxtObjects.Count <= numOfSkills){
				GameObject newFXTxtObj = (GameObject)GameObject.Instantiate(lvlBonusTxt);
				newFXTxtObj.transform.SetParent(lvlBonusContentTransform, false);
				allLvlBonusTxtObjects.Add(newFXTxtObj);
			}
			GameObject usedGUIObj = allLvlBonusTxtObjects[numOfSkills];
			usedGUIObj.SetActive(true);
			string bonusStr = petLvlBonus.getLvlBonusDescriptionString();
			Text fxTxt = usedGUIObj.GetComponent<Text>();
			fxTxt.text = bonusStr;
			// Bonuses at or below the current level are green; at level 10, a bonus needing level
			// 10 is active and one needing 11 is grey.
			bool bonusIsActive = displayedPetProfile.petLevel >= petLvlBonus.requiredUpgradeLvl;
			if(bonusIsActive){
				fxTxt.color = Color.green;
			}
			else{
				fxTxt.color = new Color(0.7f, 0.7f, 0.7f, 1);
			}

			numOfSkills += 1;
		}
		if(allLvlBonusTxtObjects.Count > numOfSkills){
			for(int x = numOfSkills; x < allLvlBonusTxtObjects.Count; x++){
				allLvlBonusTxtObjects[x].SetActive(false);
			}
		}

		//Update costs
		updateEvolveCosts();
		// Owned pets get the evolve panel; unowned pets get the synthesize panel, whose price uses
		// the Spiritstone count just cached by updateEvolveCosts.
		if(displayedPetProfile.petIsOwnedByPlayer){
			evolvePetContentHolder.SetActive(true);
			synthPetContentHolder.SetActive(false);
			// Rich text tags set the colour and size of the next level number.
			evolveToLvlTxt.text = "Next Level: <size=16><color=#00FF2BFF>"+Extensions.GetDecimalStyleStringFromInt(pp.petLevel+1)+"</color></size>";
		}
		else{
			evolvePetContentHolder.SetActive(false);
			synthPetContentHolder.SetActive(true);
			synthPetPriceTxt.text = synthesizeStonesOwned+"/"+displayedPetProfile.petSynthesizePrice;
			if(synthesizeStonesOwned >= displayedPetProfile.petSynthesizePrice){
				synthPetPriceTxt.color = Color.green;
			}
			else{
				synthPetPriceTxt.color = new Color(1, 0.1f, 0.1f, 1);
			}
		}
	}

	/// <summary>
	/// Looks up the skill by the icon's skillInfoID on the displayed profile and shows it in the
	/// detail sub-popup.
	/// </summary>
	public void skillBtnWasPressed(SkillMenuSkillIcon skillIcon){

		Debug.Log("Skill button was pressed "+skillIcon.skillInfoID);

		skillInfoViewHUD.showWithSkillInfo(displayedPetProfile.getSkillInfoWithSkillID(skillIcon.skillInfoID));
	}

	////////////////////////////////////////////////////////////////
	//////////  Evolve/synth  //////////////////////////////////////
	////////////////////////////////////////////////////////////////
	void updateEvolveCosts(){
		// Recomputes prices and owned amounts for the displayed pet, colours each price text by
		// affordability, and stores everything in fields for evolvePetBtnWasPressed.
		CharacterInformation activeCharInfo = ActiveCharacter.getActiveCharacterInformation();
		//Get evol stones req
		evolvePetFoodPriceGUIObj.SetActive(true);
		// The pet food cost row is the default; it is swapped out below for every fifth level.
		evolveEvolStonesPriceGUIObj.SetActive(false);
		evolveReqEvolutionStones = false;
		// Evolving into a multiple of 5 needs stones: going from level 4 to 5 does, while going
		// from 5 to 6 uses food.
		if((displayedPetProfile.petLevel+1) % 5 == 0){
			evolvePetFoodPriceGUIObj.SetActive(false);
			evolveEvolStonesPriceGUIObj.SetActive(true);

			evolutionStonePrice = displayedPetProfile.getEvolutionStonePrice();
			// The count stays 0 when the player holds no stones.
			evolutionStonesOwned = 0;
			playerEvolStonesItem = activeCharInfo.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, ("Pet Evolution Stone"));
			if(playerEvolStonesItem != null){
				evolutionStonesOwned = playerEvolStonesItem.identicalNumberOfItems;
			}
			evolveEvolStonePriceTxt.text = evolutionStonesOwned+"/"+evolutionStonePrice;
			if(evolutionStonesOwned >= evolutionStonePrice){
				evolveEvolStonePriceTxt.color = Color.green;
			}
			else{
				evolveEvolStonePriceTxt.color = new Color(1, 0.1f, 0.1f, 1);
			}
			evolveReqEvolutionStones = true;
		}

		//Gold
		goldprice = displayedPetProfile.getEvolveGoldPrice();
		goldOwned = activeCharInfo.coinBalance;
		evolveGoldPriceTxt.text = goldprice.GetDecimalStyleStringFromInt();
		if(goldOwned >= goldprice){
			// Affordable gold uses a pale tint rather than green.
			evolveGoldPriceTxt.color = new Color(1, 0.9f, 0.9f, 1);
		}
		else{
			evolveGoldPriceTxt.color = new Color(1, 0.1f, 0.1f, 1);
		}

		//Food
		petFoodOwned = 0;
		playerPetFoodItem = activeCharInfo.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, ("Pet Food"));
		if(playerPetFoodItem != null){
			petFoodOwned = playerPetFoodItem.identicalNumberOfItems;
		}
		petFoodPrice = displayedPetProfile.getEvolvePetFoodPrice();
		evolvePetFoodPriceTxt.text = petFoodOwned+"/"+petFoodPrice;
		if(petFoodOwned >= petFoodPrice){
			evolvePetFoodPriceTxt.color = Color.green;
		}
		else{
			evolvePetFoodPriceTxt.color = new Color(1, 0.1f, 0.1f, 1);
		}

		// Spiritstones are counted on every update because the synthesize panel reads them.
		synthesizeStonesOwned = 0;
		playerSynthStonesItem = activeCharInfo.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, ("Pet Spiritstone"));
		if(playerSynthStonesItem != null){
			synthesizeStonesOwned = playerSynthStonesItem.identicalNumberOfItems;
		}
	}

	/// <summary>
	/// Checks the cached costs, then the player-level and max-level caps, before changing anything;
	/// the cheat flag skips only the player-level cap.
	/// </summary>
	public void evolvePetBtnWasPressed(){
		CharacterInformation activeCharInfo = ActiveCharacter.getActiveCharacterInformation();
		bool goodToEvolve = true;
		if(goldOwned < goldprice){
			goodToEvolve = false;
		}
		// Only the material for this level counts: food is ignored on stone levels, and stones on
		// food levels.
		if(petFoodOwned < petFoodPrice && evolveReqEvolutionStones == false){
			goodToEvolve = false;
		}
		if(evolutionStonesOwned < evolutionStonePrice && evolveReqEvolutionStones == true){
			goodToEvolve = false;
		}
		if(goodToEvolve){
			// A pet may reach the player's level but not exceed it, unless the cheat is on.
			if(displayedPetProfile.petLevel >= activeCharInfo.playerLevel && allowPetLvlUpOverPlayer == false){
				petMenuGUI.notificationMsgBar.activateMessageBoxWithMsgAndDuration("Pet cannot be leveled up higher than player", 1.5f);
				AudioController.Play("Popup_Failed");
				return;
			}
			//level
			if(displayedPetProfile.petLevel >= displayedPetProfile.petMaxLevel){
				petMenuGUI.notificationMsgBar.activateMessageBoxWithMsgAndDuration("Pet has reached max level", 1.5f);
				AudioController.Play("Popup_Failed");
				return;
			}
			displayedPetProfile.evolvePet();
			PetCharacterManager.Instance.savePetProfileAndSaveFile(displayedPetProfile);
			// The saved profile is reloaded so the popup and the pet menu work with the stored
			// copy.
			displayedPetProfile = PetCharacterManager.Instance.getSavedPetProfileForPetID(displayedPetProfile.petUniqueID);
			//Subtract gold balance
			activeCharInfo.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, goldprice);
			// Costs are deducted after the pet is saved; the material item is fetched again from
			// the inventory by itemID and removed when its stack reaches zero.
			if(evolveReqEvolutionStones){
				GameItem itemToEdit = activeCharInfo.searchInventoryArray(InventoryArrayType.kInventoryArrayMaterialItems, playerEvolStonesItem.itemID);
				itemToEdit.identicalNumberOfItems -= evolutionStonePrice;
				if(playerEvolStonesItem.identicalNumberOfItems <= 0){
					activeCharInfo.removeItemFromInventory(itemToEdit.itemID);
				}
			}
			else{
				GameItem itemToEdit = activeCharInfo.searchInventoryArray(InventoryArrayType.kInventoryArrayMaterialItems, playerPetFoodItem.itemID);
				itemToEdit.identicalNumberOfItems -= petFoodPrice;
				if(playerPetFoodItem.identicalNumberOfItems <= 0){
					activeCharInfo.removeItemFromInventory(itemToEdit.itemID);
				}
			}
			// One save covers both the gold and the material changes.
			activeCharInfo.saveCharacterInformation();

			//update GUI
			showWithPetProfile(displayedPetProfile);
			// showWithPetProfile above also recalculates costs for the new level; the pet menu
			// views are then pointed at the same profile.
			petMenuHUD.displayedPetProfile = displayedPetProfile;
			petMenuHUD.refreshGUI();
			petMenuGUI.refreshGUI();
			evolveVFXObj.SetActive(true);
			// VFX objects are shown for 0.5 s and then hidden.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, delegate {
				evolveVFXObj.SetActive(false);
			}));
			petMenuGUI.notificationMsgBar.activateMessageBoxWithMsgAndDuration("Evolved "+displayedPetProfile.petName+" to level "+displayedPetProfile.petLevel, 1.75f);
			AudioController.Play("LevelUpGUI");
		}
		else{
			// Cap messages return earlier, so this branch covers only missing gold or materials.
			petMenuGUI.notificationMsgBar.activateMessageBoxWithMsg("Insufficient materials");
			evolveFailVFXObj.SetActive(true);
			StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, delegate {
				evolveFailVFXObj.SetActive(false);
			}));
			AudioController.Play("Popup_Failed");
		}
	}


	/////////////////////////////////////////////
	/////Cheats/////////////////////////////////
	/////////////////////////////////////////////

	public void allowPetLevelUpHigherThanPlayer(){
		// Lifts the cap checked in evolvePetBtnWasPressed; nothing in this class sets it back to
		// false.
		allowPetLvlUpOverPlayer = true;
	}
}
