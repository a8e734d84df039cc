/*
 * Builds HomeTown's pets menu and a battle stage in code, then drives them through their handlers
 * to check equipping, synthesis, evolution and a Wolf fighting beside the hero. Helpers save a
 * hero profile, add owned pets and materials, open the menu and press scroller items by pet name.
 * Fill uses reflection to give unset public GameObject, Transform and UI fields a named child.
 * Each test captures the log and ends by asserting that no exception was logged.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The pets menu (equip, synthesis, evolution) in town and pets in battle.</summary>
public class PetTests : GameTest
{
	/// <summary>
	/// Class used for every hero profile these tests save.
	/// </summary>
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	/// <summary>
	/// Each test gets its own capture; its Exceptions and Text back the last assertion of every
	/// test.
	/// </summary>
	LogCapture log = Scenes.CaptureLog();

	public PetTests()
	{
		// The ground ring prefab is put into the shared configuration before any test builds its
		// scene.
		GameObject ring = Scenes.Prefab("PetGroundRingVFX");
		Scenes.Configure(shared => shared.vfx.petGroundRingVFX = ring);
	}

	public override void Dispose()
	{
		// The log capture is released before the base class tears the test down.
		log.Dispose();
		base.Dispose();
	}

	// ---- scene parts (the pets menu of HomeTown, the Wolf prefab's skills, the stage's pet HUD) ----

	static readonly Type[] UiTypes = { typeof(Text), typeof(Image), typeof(Camera), typeof(RectTransform), typeof(CustomScrollRect), typeof(GameItemIcon), typeof(SkillMenuSkillIcon) };

	// Gives each empty GameObject, Transform and UI field of c a child named after the field (icons filled in turn).
	static T Fill<T>(T c) where T : Component
	{
		// GetFields returns public fields only, so private and protected fields are never filled.
		foreach (FieldInfo f in c.GetType().GetFields())
		{
			object v = f.GetValue(c);
			// A field is skipped when it already holds a value; Unity objects go through Unity's
			// != so a destroyed reference counts as empty, and a plain null fails both branches
			// and is filled.
			if (v is Object o ? o != null : v != null) continue;
			Type t = f.FieldType;
			// A GameObject field gets a new child named after the field, and a Transform field
			// gets that child's transform.
			if (t == typeof(GameObject)) f.SetValue(c, Scenes.Child(c.gameObject, f.Name));
			else if (t == typeof(Transform)) f.SetValue(c, Scenes.Child(c.gameObject, f.Name).transform);
			else if (Array.IndexOf(UiTypes, t) >= 0)
			{
				Component part = Scenes.Add(Scenes.Child(c.gameObject, f.Name), t);
				// Types from the game's assembly, such as GameItemIcon, are filled in turn so
				// their own fields get children, while Unity types like Text are left as added.
				f.SetValue(c, t.Assembly == typeof(PetMenuGUI).Assembly ? Fill(part) : part);
			}
		}
		return c;
	}

	static T Part<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		// The child is created inactive when active is false, as the popups and overlays below
		// start hidden.
		return Scenes.Add<T>(Scenes.Child(parent, name, active));
	}

	// PetMenuGUI as HomeTown holds it: preview camera and model holder, scroller with its item prefab, the HUD with two
	// team slots, the view popup (stars, skill icons, skill info) and the synthesis result screen.
	static PetMenuGUI AddPetMenu(HomeTownScene town)
	{
		PetMenuGUI menu = town.AddMenu<PetMenuGUI>("PetMenu");
		GameObject g = menu.gameObject;
		menu.pet3DPreviewCamera = Scenes.Child(g, "PetCamera");
		Camera camera = Scenes.Add<Camera>(menu.pet3DPreviewCamera);
		GamePlayerGUIPreview preview = menu.pet3DGUIPreview = Part<GamePlayerGUIPreview>(g, "Preview");
		preview.prefabReferencesObj = town.shared.prefabRefs;
		preview.model3DHolder = Scenes.Child(menu.pet3DPreviewCamera, "3DModelHolder");

		PetMenuPetScroller scroller = Part<PetMenuPetScroller>(g, "Scroller");
		Scenes.Add<CustomScrollRect>(scroller.gameObject);
		scroller.scrollerContent = Scenes.Child(scroller.gameObject, "Content");
		// The scroller item prefab gets its icon set explicitly before Fill, because Fill leaves
		// set fields alone.
		PetScrollerItem item = Scenes.Add<PetScrollerItem>(Scenes.Prefab("PetScrollerItem"));
		item.gameItemIcon = Fill(Part<GameItemIcon>(item.gameObject, "Icon")).gameObject;
		scroller.scrollerItemPrefab = Fill(item).gameObject;

		PetMenuHUD hud = menu.petHUD = Part<PetMenuHUD>(g, "HUD");
		hud.petMenuGUI = menu;
		hud.petNameTxt = Part<Text>(Scenes.Child(hud.gameObject, "NamePanel"), "Name");
		// Slot numbers passed to petTeamSlotBtnWasPressed start at 1, so slot 1 is petSlots[0], as
		// the equip test asserts.
		hud.petSlots = new[] { Fill(Part<PetEquipSlot>(hud.gameObject, "Slot1")), Fill(Part<PetEquipSlot>(hud.gameObject, "Slot2")) };
		hud.pickEquipSlotScreenOverlay = Scenes.Child(hud.gameObject, "PickSlotOverlay", false);

		PetViewPopupHUD popup = hud.viewPetPopup = Part<PetViewPopupHUD>(g, "ViewPopup", false);
		popup.petMenuGUI = menu;
		popup.petMenuHUD = hud;
		popup.starRatingGroup = Scenes.Child(popup.gameObject, "Stars");
		// Star1 to Star5 are the names the evolution test looks up to count active stars.
		for (int i = 1; i <= 5; i++) Scenes.Child(popup.starRatingGroup, "Star" + i);
		GameObject icon = Scenes.Prefab("PetSkillIcon");
		// The icon prefab carries IconButtonBehaviour too, which the evolution test clicks to open
		// the skill details.
		Fill(Scenes.Add<SkillMenuSkillIcon>(icon));
		Scenes.Add<IconButtonBehaviour>(icon);
		popup.skillIconPrefab = icon;
		popup.petSpecialEffectsTxt = Scenes.Add<Text>(Scenes.Prefab("PetEffectTxt")).gameObject;
		popup.lvlBonusTxt = Scenes.Add<Text>(Scenes.Prefab("PetLvlBonusTxt")).gameObject;
		PetViewSkillInfoHUD info = popup.skillInfoViewHUD = Part<PetViewSkillInfoHUD>(popup.gameObject, "SkillInfo", false);
		GameObject numbers = Scenes.Child(info.gameObject, "Numbers");
		info.skillDamageTxt = Part<Text>(numbers, "Damage");
		info.skillCooldownTxt = Part<Text>(numbers, "Cooldown");
		// Explicit parts are assigned first and Fill runs last on each component, so Fill only
		// supplies the fields still empty.
		Fill(info);
		Fill(popup);

		PetSynthesizedGUI synth = hud.petSynthesizedGUI = Part<PetSynthesizedGUI>(g, "SynthesizedGUI", false);
		// The result screen shares the menu's preview camera and preview, whose enabled flag the
		// synthesis test watches.
		synth.petCamera = camera;
		synth.guiPreview = preview;
		Fill(synth);
		Fill(hud);
		menu.notificationMsgBar = town.notification;
		Fill(menu);
		return menu;
	}

	// The Wolf prefab's three skills, its hit VFX and the skills' VFX prefabs, as the prefab carries them.
	static void GiveWolfItsSkills()
	{
		GameObject wolfPrefab = Scenes.PetPrefab("Wolf");
		PetWolf wolf = wolfPrefab.GetComponent<PetWolf>();
		wolf.hitVFX = Scenes.Prefab("WolfHitVFX");
		PetPlayerSkill[] skills = { Scenes.Add<WolfPetSkill1>(wolfPrefab), Scenes.Add<WolfPetSkill2>(wolfPrefab), Scenes.Add<WolfPetSkill3>(wolfPrefab) };
		for (int i = 0; i < skills.Length; i++)
		{
			skills[i].skillNumber = i + 1;
			// DeclaredOnly limits this to fields each Wolf skill class declares itself, and each
			// GameObject field gets the prefab named after it.
			foreach (FieldInfo f in skills[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (f.FieldType == typeof(GameObject)) f.SetValue(skills[i], Scenes.Prefab(f.Name));
			}
		}
		Scenes.Add<DestroyWithTimer>(((WolfPetSkill3)skills[2]).skillVFXPrefab);
		// Skills stay in skillNumber order, so playerActiveSkills[0] is skill 1, whose cooldown
		// the battle test reads.
		wolf.playerActiveSkills = skills;
	}

	// A pet owned as synthesis makes it, evolved to the level.
	static PetCharacterProfile OwnPet(CharacterInformation hero, PetCharacterType type, int level)
	{
		PetCharacterProfile pet = PetCharacterManager.Instance.generateNewPetFrofileFromPetType(type);
		// evolvePet runs level times; OwnPet with level 4 yields a pet the evolution test reads as
		// level 4.
		for (int i = 0; i < level; i++) pet.evolvePet();
		hero.addNewPetOwned(pet);
		hero.saveCharacterInformation();
		return pet;
	}

	static void AddMaterial(CharacterInformation hero, string name, int count)
	{
		GameItem item = GameItemManager.Instance.generateNewItemFromItemName(name);
		// The stack size is set before the item goes into the inventory, so one call adds count
		// units.
		item.identicalNumberOfItems = count;
		hero.addGameItemToInventoryWithSuccessResult(item);
		hero.saveCharacterInformation();
	}

	static int Count(CharacterInformation hero, string name)
	{
		GameItem item = hero.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, name);
		// A material that is missing counts as zero, as after all 20 spiritstones are spent.
		return item == null ? 0 : item.identicalNumberOfItems;
	}

	// A new hero (a new profile starts with 9,898,120 gold) of the level.
	static CharacterInformation Hero(int level = 1)
	{
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		while (hero.playerLevel < level) hero.addPlayerXPWithResult(hero.getPlayerXPToNextLvl());
		hero.saveCharacterInformation();
		return hero;
	}

	// The town with its pets menu opened by the pets button, after the town's first second.
	static PetMenuGUI OpenPetMenu(out HomeTownScene town)
	{
		town = HomeTownScene.Build();
		// The menu is added before the town runs its first second, and opened only afterwards
		// through the town's menu.
		PetMenuGUI menu = AddPetMenu(town);
		StandInPlayer.Run(1f);
		town.menu.showMenu(menu.gameObject);
		return menu;
	}

	static PetScrollerItem Press(PetMenuGUI menu, string petName)
	{
		// Items are matched on the displayed profile's name and the first match is pressed; an
		// unknown name throws so a wrong name fails the test.
		foreach (PetScrollerItem item in menu.petItemsScroller.scrollerContent.GetComponentsInChildren<PetScrollerItem>())
		{
			if (item.displayedPetProfile.petName == petName)
			{
				item.petScrollerItemWasPressed();
				return item;
			}
		}
		throw new InvalidOperationException("no scroller item for " + petName);
	}

	/// <summary>
	/// Horizontal distance ignoring height, e.g. (3, 7, 4) gives 5.
	/// </summary>
	static float Flat(Vector3 v) { v.y = 0f; return v.magnitude; }

	/// <summary>
	/// Reads the active character again on each access, so assertions see state after handlers
	/// changed it.
	/// </summary>
	static CharacterInformation Active { get { return ActiveCharacter.getActiveCharacterInformation(); } }

	// ---- equipping ----

	[Fact]
	public void EquipWolfInSlot1_ClosingSpawnsItBesideThePlayer_UnequipRemovesIt()
	{
		LoginPro.Session.SignIn("alice");
		OwnPet(Hero(), PetCharacterType.kPetCharacterWolf, 1);
		HomeTownScene town;
		PetMenuGUI menu = OpenPetMenu(out town);
		PetMenuHUD hud = menu.petHUD;

		Assert.Equal(5, menu.petItemsScroller.scrollerContent.transform.childCount);
		Press(menu, "Wolf");
		Transform models = menu.pet3DGUIPreview.model3DHolder.transform;
		// The pressed pet's preview model is the holder's last child.
		Assert.True(models.GetChild(models.childCount - 1).GetComponent<PetWolf>().isInPreviewMode);
		Assert.Equal("Wolf (Lv. 1)", hud.petNameTxt.text);
		Assert.True(hud.equipPetBtn.activeSelf);
		Assert.False(hud.unequipPetBtn.activeSelf);
		hud.petTeamSlotBtnWasPressed(1);          // an empty slot tapped without Equip does nothing
		Assert.True(hud.petSlots[0].slotIsEmpty);

		hud.equipPetBtnPressed();
		Assert.True(hud.pickEquipSlotScreenOverlay.activeSelf);
		// With the overlay shown by Equip, tapping slot 1 puts the pet there and hides the
		// overlay.
		hud.petTeamSlotBtnWasPressed(1);
		Assert.False(hud.pickEquipSlotScreenOverlay.activeSelf);
		Assert.False(hud.petSlots[0].slotIsEmpty);
		Assert.Equal("Wolf", hud.petSlots[0].equippedPetProfile.petName);
		Assert.Equal("Lv.1", hud.petSlots[0].petLvlTxt.text);
		Assert.True(hud.petSlots[1].slotIsEmpty);
		Assert.False(hud.equipPetBtn.activeSelf);
		Assert.True(hud.unequipPetBtn.activeSelf);

		town.menu.closeMenu(menu.gameObject);
		PetWolf wolf = Object.FindObjectOfType<PetWolf>();
		Assert.NotNull(wolf);
		Assert.Contains(wolf, town.scene.playerTeam);
		// Closing the menu spawns the equipped Wolf between 1 and 2 units from the player,
		// measured on the ground plane.
		Assert.InRange(Flat(wolf.transform.position - town.player.transform.position), 1f, 2f);
		Assert.True(RunUntil(() => wolf.petPlayerState == PetPlayerState.kPetPlayerStateIdle, 1.5f));
		StandInPlayer.Run(2.2f);                   // the menu queued the pet profiles for the server
		string[] account = null;
		// The callback fills account; the frame after lets it run, and the value read is the entry
		// right after the PetProfiles key.
		LoginPro.Manager.ExecuteOnServer("GetPlayerAccount", a => account = a, e => { }, null);
		StandInPlayer.Frame(1f / 30f);
		Assert.NotEqual("Empty", account[Array.IndexOf(account, "PetProfiles") + 1]);

		town.menu.showMenu(menu.gameObject);
		Press(menu, "Wolf");
		hud.unequipPetBtnPressed();
		Assert.True(hud.petSlots[0].slotIsEmpty);
		Assert.True(hud.equipPetBtn.activeSelf);
		Assert.Empty(Active.equippedPetIDs);
		town.menu.closeMenu(menu.gameObject);
		// Destruction takes effect after a frame; Unity's == then treats the Wolf as null and only
		// the player is left in the team.
		StandInPlayer.Frame(1f / 30f);
		Assert.True(wolf == null);
		Assert.Single(town.scene.playerTeam);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	// ---- synthesis ----

	[Fact]
	public void SynthesizingTheWolf_Takes20Spiritstones_With19ItIsInsufficientFunds()
	{
		// 19 spiritstones is one short of the Wolf's price of 20.
		AddMaterial(Hero(), "Pet Spiritstone", 19);
		HomeTownScene town;
		PetMenuGUI menu = OpenPetMenu(out town);
		PetMenuHUD hud = menu.petHUD;
		PetScrollerItem item = Press(menu, "Wolf");
		Assert.Equal("19/20", item.petSpiritstoneValueTxt.text);
		Assert.True(hud.lockedImgOverlay.activeSelf);
		Assert.True(hud.synthesizePetBtn.activeSelf);
		Assert.False(hud.equipPetBtn.activeSelf);
		hud.synthesizePetBtnPressed();
		Assert.Equal("Insufficient Funds", town.notification.msgTxt.text);
		Assert.Equal(19, Count(Active, "Pet Spiritstone"));
		Assert.Empty(Active.allOwnedPetIDs);

		// One more brings the stack to 20, enough for synthesis.
		AddMaterial(Active, "Pet Spiritstone", 1);
		Press(menu, "Wolf");
		hud.viewPetBtnPressed();
		Assert.Equal("20/20", hud.viewPetPopup.synthPetPriceTxt.text);
		hud.closeViewPetPopup();
		hud.synthesizePetBtnPressed();
		Assert.Equal(0, Count(Active, "Pet Spiritstone"));
		PetCharacterProfile wolf = PetCharacterManager.Instance.getSavedPetProfileForPetID(Assert.Single(Active.allOwnedPetIDs));
		Assert.Equal("Wolf", wolf.petName);
		Assert.Equal(1, wolf.petLevel);
		Assert.True(wolf.petIsOwnedByPlayer);
		PetSynthesizedGUI result = hud.petSynthesizedGUI;
		Assert.True(result.gameObject.activeSelf);
		Assert.False(hud.gameObject.activeSelf);
		Assert.Equal("Wolf (Lv. 1)", result.petNameTxt.text);
		Assert.False(result.petCamera.enabled);
		// The camera stays off at first and is enabled within 0.6 seconds.
		StandInPlayer.Run(0.6f);
		Assert.True(result.petCamera.enabled);

		Button close = Part<Button>(result.gameObject, "CloseBtn");
		// The close button is made here and calls the result screen's close and then the HUD's
		// handler, in that order.
		close.onClick.AddListener(result.closeGUI);
		close.onClick.AddListener(hud.petSynthesizedGUIWasClosed);
		close.onClick.Invoke();
		Assert.False(result.gameObject.activeSelf);
		Assert.True(hud.gameObject.activeSelf);
		Assert.True(hud.equipPetBtn.activeSelf);
		Assert.False(item.lockedImgObj.activeSelf);
		Assert.Equal("1", item.petLvlTxt.text);

		// The stack is gone: the next pet is not free.
		Press(menu, "Turtleman");
		hud.synthesizePetBtnPressed();
		Assert.Equal("Insufficient Funds", town.notification.msgTxt.text);
		Assert.Single(Active.allOwnedPetIDs);
		hud.viewPetBtnPressed();
		// The Turtleman costs 15, and the spent stack now shows 0 owned.
		Assert.Equal("0/15", hud.viewPetPopup.synthPetPriceTxt.text);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	// ---- evolution ----

	[Fact]
	public void EvolvingALevel1Wolf_TakesGoldAndPetFoodByItsFormula()
	{
		CharacterInformation hero = Hero(5);
		AddMaterial(hero, "Pet Food", 10);
		OwnPet(hero, PetCharacterType.kPetCharacterWolf, 1);
		HomeTownScene town;
		PetMenuGUI menu = OpenPetMenu(out town);
		Press(menu, "Wolf");
		menu.petHUD.viewPetBtnPressed();
		PetViewPopupHUD popup = menu.petHUD.viewPetPopup;
		Assert.True(popup.gameObject.activeSelf);
		Assert.False(menu.petItemsScroller.gameObject.activeSelf);
		Assert.Equal(new[] { true, true, true, false, false }, Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, n => popup.starRatingGroup.transform.Find("Star" + n).gameObject.activeSelf));
		// Owned food over needed food; evolving uses 5 of the 10, leaving 5.
		Assert.Equal("10/5", popup.evolvePetFoodPriceTxt.text);

		int gold = Active.coinBalance;
		popup.evolvePetBtnWasPressed();
		Assert.Equal(gold - 5100, Active.coinBalance);   // (1 x 2500 + 3 x 300) x 3/2
		Assert.Equal(5, Count(Active, "Pet Food"));        // 1 % 2 + (3 + 1) + 0
		PetCharacterProfile wolf = PetCharacterManager.Instance.getSavedPetProfileForPetID(Active.allOwnedPetIDs[0]);
		Assert.Equal(2, wolf.petLevel);
		Assert.Equal("Evolved Wolf to level 2", town.notification.msgTxt.text);
		Assert.Equal("2", popup.petLvlTxt.text);
		Assert.Equal("Wolf (Lv. 2)", menu.petHUD.petNameTxt.text);

		// The popup's first skill icon opens the skill's details.
		popup.skillIconsHolderContent.transform.GetChild(0).GetComponent<IconButtonBehaviour>().OnPointerClick(new PointerEventData(null));
		Assert.Equal(new WolfPetSkill1Info().skillDescription, popup.skillInfoViewHUD.skillDescTxt.text);
		Assert.Equal("Cooldown: 7 seconds", popup.skillInfoViewHUD.skillCooldownTxt.text);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void Evolution_NeedsTheMaterials_StopsAtThePlayersLevel_AndLevel5TakesEvolutionStonesNotFood()
	{
		CharacterInformation hero = Hero(4);
		int gold = hero.coinBalance;
		AddMaterial(hero, "Pet Food", 20);
		OwnPet(hero, PetCharacterType.kPetCharacterWolf, 4);
		HomeTownScene town;
		PetMenuGUI menu = OpenPetMenu(out town);
		Press(menu, "Wolf");
		PetViewPopupHUD popup = menu.petHUD.viewPetPopup;
		menu.petHUD.viewPetBtnPressed();
		// At pet level 4 the evolution price is shown in evolution stones and the food price is
		// hidden.
		Assert.False(popup.evolvePetFoodPriceGUIObj.activeSelf);
		Assert.True(popup.evolveEvolStonesPriceGUIObj.activeSelf);
		Assert.Equal("0/8", popup.evolveEvolStonePriceTxt.text);  // 2 x 3 stars + 4 / 2

		popup.evolvePetBtnWasPressed();
		Assert.Equal("Insufficient materials", town.notification.msgTxt.text);

		AddMaterial(Active, "Pet Evolution Stone", 8);
		menu.petHUD.viewPetBtnPressed();
		popup.evolvePetBtnWasPressed();
		// With enough stones, a pet at the hero's level 4 is refused; its level and gold stay
		// unchanged.
		Assert.Equal("Pet cannot be leveled up higher than player", town.notification.msgTxt.text);
		Assert.Equal(4, PetCharacterManager.Instance.getSavedPetProfileForPetID(Active.allOwnedPetIDs[0]).petLevel);
		Assert.Equal(gold, Active.coinBalance);

		// One level up puts the hero at 5, so the next evolution to 5 goes through.
		Active.addPlayerXPWithResult(Active.getPlayerXPToNextLvl());
		menu.petHUD.viewPetBtnPressed();
		popup.evolvePetBtnWasPressed();
		Assert.Equal("Evolved Wolf to level 5", town.notification.msgTxt.text);
		Assert.Equal(0, Count(Active, "Pet Evolution Stone"));
		Assert.Equal(20, Count(Active, "Pet Food"));
		// That is 10900 x 3/2 = 16350, while the 20 Pet Food stays untouched.
		Assert.Equal(gold - 16350, Active.coinBalance);   // (4 x 2500 + 900) x 3/2
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	// ---- pets in battle ----

	// The stage with the pet HUD holder and prefab InGameGUIScript shows pets in; the hero owns the Wolf of the
	// level in team slot 1.
	static StageScene StageWithWolf(int level, out PetCharacterProfile wolf)
	{
		GiveWolfItsSkills();
		CharacterInformation hero = Hero(level);
		wolf = OwnPet(hero, PetCharacterType.kPetCharacterWolf, level);
		// The Wolf goes into team slot 1 and the profile is saved before the stage loads.
		hero.equipPetInSlot(1, wolf.petUniqueID);
		hero.saveCharacterInformation();
		StageScene stage = StageScene.Load();
		// The pet HUD holder and prefab are set after Load and before the first Run.
		stage.gui.petPlayerHUDHolder = Scenes.Child(stage.guiRoot, "PetHUDs").transform;
		stage.gui.petPlayerInfoHUDRef = Fill(Scenes.Add<PetPlayerInfoHUD>(Scenes.Prefab("PetPlayerInfoHUD"))).gameObject;
		return stage;
	}

	// The Wolf's animator playing the clip a trigger starts: the attack's hit event and end, the bite's five hits and end.
	static int Animate(PetWolf wolf)
	{
		Animator a = wolf.GetComponent<Animator>();
		// Normalized time 1 makes each behaviour see its state as finished.
		AnimatorStateInfo end = new AnimatorStateInfo { normalizedTime = 1f };
		// When the default attack trigger is set, this clears it, enters the attack state, sends
		// the hit check for attack 1 and then updates the state at its end.
		if (a.GetBool("TriggerDefaultAttack"))
		{
			a.SetBool("TriggerDefaultAttack", false);
			GamePlayerAnimationBehaviour attack = ScriptableObject.CreateInstance<GamePlayerAnimationBehaviour>();
			attack.attackNumber = 1;
			attack.OnStateEnter(a, end, 0);
			wolf.gameObject.SendMessage("checkIfHitTargetWithAttackNumber", 1);
			attack.OnStateUpdate(a, end, 0);
		}
		if (!a.GetBool("TriggerSkill1")) return 0;
		a.SetBool("TriggerSkill1", false);
		// Five hit checks for the bite, then its state exit; returning 1 lets the caller count
		// bites.
		for (int i = 0; i < 5; i++) wolf.gameObject.SendMessage("Skill1_CheckIfHitEnemy", null);
		GamePlayerSkillAnimationBehaviour bite = ScriptableObject.CreateInstance<GamePlayerSkillAnimationBehaviour>();
		bite.skillNumber = 1;
		bite.OnStateExit(a, end, 0);
		return 1;
	}

	[Theory]
	[InlineData(5, true)]
	[InlineData(4, false)]   // Savage Bite unlocks at pet level 5
	public void AnEquippedWolfFollowsThePlayerAfterADialog_AttacksEnemies_AndUsesTheSkillsItsLevelUnlocks(int level, bool bites)
	{
		PetCharacterProfile profile;
		StageScene stage = StageWithWolf(level, out profile);
		// 1.5 seconds lets the stage spawn the Wolf and its HUD.
		StandInPlayer.Run(1.5f);
		PetWolf wolf = Object.FindObjectOfType<PetWolf>();
		Assert.Contains(wolf, stage.scene.playerTeam);
		Assert.Equal(profile.health, wolf.maxHealth);
		Assert.Equal(profile.attack, wolf.attackDamage);
		PetPlayerInfoHUD hud = stage.gui.petPlayerHUDHolder.GetComponentInChildren<PetPlayerInfoHUD>();
		Assert.Same(wolf, hud.targetPetPlayer);
		Assert.Equal(level.ToString(), hud.playerLvlTxt.text);

		// A story dialog pauses play and gives it back.
		StorylineDialogPiece dialog = Scenes.Add<StorylineDialogPiece>(Scenes.Child(stage.guiRoot, "StoryDialog", false));
		foreach (string part in new[] { "LeftDialog", "RightDialog", "TapTxt" }) Scenes.Child(dialog.gameObject, part);
		dialog.deactivateGamePlay = true;
		dialog.showDialog();
		Assert.False(dialog.gameObject.activeSelf);

		stage.player.physicsCharacterController.Move(new Vector3(0f, 0f, 20f));
		Assert.True(RunUntil(() => wolf.petPlayerState == PetPlayerState.kPetPlayerStateRunning, 1f), wolf.petPlayerState.ToString());
		// The Wolf first switches to running after the player moves 20 units, then must close to
		// within 2.5 units on the ground within 8 seconds.
		Assert.True(RunUntil(() => Flat(wolf.transform.position - stage.player.transform.position) < 2.5f, 8f));

		stage.Enter(1);
		int bitten = 0;
		bool hurt = false;
		// Steps at 30 frames a second for up to 12 seconds; level 4 stops at the first hurt enemy,
		// while level 5 also needs a bite.
		for (float t = 0f; t < 12f && !(hurt && (bitten > 0 || !bites)); t += 1f / 30f)
		{
			StandInPlayer.Frame(1f / 30f);
			bitten += Animate(wolf);
			// An enemy below its max health marks the hit.
			foreach (Monster m in stage.scene.enemyTeam) hurt |= m.health < m.maxHealth;
		}
		Assert.True(hurt);   // the hero does not fight: only the Wolf hits
		Assert.Equal(bites, bitten > 0);
		// Skill 1 is cooling down only when the bite was played.
		Assert.Equal(bites, wolf.playerActiveSkills[0].isCoolingDown);
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}
}
