/*
 * Builds the town's skills menu by hand, field by field, under a saved Blade Master profile, then
 * drives it the way button presses would. Each test checks the profile read back from the account
 * manager, the texts the menu shows, the notification bar and, where it matters, the copy saved on
 * the device or sent to the server. OpenSkillsMenu fixes the order: save the profile with the
 * wanted level and gold, build the town, add the menu, run one frame, then open the menu. The
 * upgrade and unlock tests go through the info box and the upgrade popup. Both read the active
 * character's skill records.
 */
using System;
using System.Collections.Generic;
using LoginPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The skills menu, skill upgrades with gold and unlocks with crystals.</summary>
public class SkillsTests : GameTest
{
	const GamePlayerClassType Blade = GamePlayerClassType.kPlayerClassBladeMaster;
	const CharacterInformationProperty Coins = CharacterInformationProperty.kCharacterInformationPropertyCoinBalance;
	const CharacterInformationProperty Crystals = CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance;

	/// <summary>
	/// Reads the active character on each access, so it sees changes the menu makes.
	/// </summary>
	static CharacterInformation Profile { get { return GameAccountManager.GetActiveCharacterInformation(); } }

	static T C<T>(GameObject parent, string name) where T : Component { return Scenes.Child<T>(parent, name); }

	// A skill icon as SkillMenuSkillIcon.Awake and setDisplayedPlayerSkill read it.
	static SkillMenuSkillIcon Icon(GameObject parent, string name)
	{
		// Every part is a child of the icon. Highlighter starts inactive so a test can see when
		// selection turns it on.
		SkillMenuSkillIcon icon = C<SkillMenuSkillIcon>(parent, name);
		GameObject g = icon.gameObject;
		icon.skillArtImage = C<Image>(g, "SkillIconImage");
		icon.skillIconOutline = C<Image>(g, "Outline");
		icon.skillNameTxt = C<Text>(g, "Name");
		icon.skillLvlObj = Scenes.Child(g, "Lvl");
		icon.skillLvlTxt = C<Text>(icon.skillLvlObj, "LvlTxt");
		icon.skillLockImageObj = Scenes.Child(g, "Lock");
		icon.highlighter = Scenes.Child(g, "Highlighter", false);
		return icon;
	}

	static SkillMenuSkillIcon[] Icons(GameObject parent, string name, int count)
	{
		SkillMenuSkillIcon[] icons = new SkillMenuSkillIcon[count];
		// Names are the prefix plus the index, e.g. "Active0" to "Active3".
		for (int i = 0; i < count; i++) icons[i] = Icon(parent, name + i);
		return icons;
	}

	// The four attribute pieces (damage, mana, cooldown, effects), each with its ValueTxt.
	static GameObject[] Pieces(GameObject parent, string name)
	{
		GameObject[] pieces = new GameObject[4];
		// Each piece gets a "ValueTxt" child, which Value later finds by that name.
		for (int i = 0; i < 4; i++) C<Text>(pieces[i] = Scenes.Child(parent, name + i), "ValueTxt");
		return pieces;
	}

	/// <summary>
	/// Reads the text of the piece's "ValueTxt" child.
	/// </summary>
	static string Value(GameObject piece) { return piece.transform.Find("ValueTxt").GetComponent<Text>().text; }

	// The skills menu: 4 active, 1 special and 9 passive icons, the info box with its crystal popup, and the upgrade popup.
	static SkillsMenuGUI AddSkillsMenu(HomeTownScene town)
	{
		SkillsMenuGUI s = town.AddMenu<SkillsMenuGUI>("SkillsMenu");
		GameObject g = s.gameObject;
		s.msgNotificationBar = town.notification;
		s.activeSkillIcons = Icons(g, "Active", 4);
		s.specialSkillIcons = Icons(g, "Special", 1);
		s.passiveSkillIcons = Icons(g, "Passive", 9);
		SkillMenuInfoBox box = s.skillInfoBox = C<SkillMenuInfoBox>(g, "InfoBox");
		GameObject b = box.gameObject;
		box.skillMenuGUI = s;
		box.skillNameTxt = C<Text>(b, "Name");
		box.skillDescTxt = C<Text>(b, "Desc");
		box.skillIcon = Icon(b, "Icon");
		box.attributeContentTxtPieces = Pieces(b, "Attr");
		box.passiveSkillAttrTxt = C<Text>(b, "PassiveAttr");
		box.upgradeBtn = C<Button>(b, "UpgradeBtn");
		// The buttons are wired to the same methods the menu calls, so onClick.Invoke acts as a
		// press.
		box.upgradeBtn.onClick.AddListener(box.activateSkillUpgrade);
		box.unlockBtn = C<Button>(b, "UnlockBtn");
		box.unlockBtn.onClick.AddListener(box.skillUnlockBtnPressed);
		box.coinIconObj = Scenes.Child(b, "Coin");
		box.crystalIconObj = Scenes.Child(b, "Crystal");
		box.skillPriceTxt = C<Text>(b, "Price");
		box.upgradeSuccessFX = Scenes.Child(b, "SuccessFX", false);
		box.upgradeFailFX = Scenes.Child(b, "FailFX", false);
		box.transactionPopupGUI = HomeTownScene.TransactionPopup(g);
		// The upgrade popup starts inactive. showSkillUpgradePopup is what shows it.
		SkillUpgradePopupGUI up = s.skillUpgradePopup = Scenes.Add<SkillUpgradePopupGUI>(Scenes.Child(g, "UpgradePopup", false));
		GameObject u = up.gameObject;
		up.skillNameTxt = C<Text>(u, "Name");
		up.skillDescTxt = C<Text>(u, "Desc");
		up.skillIcon = Icon(u, "Icon");
		up.upgradeBtnPriceTxt = C<Text>(u, "Price");
		up.currentLvlTxt = C<Text>(u, "Lvl");
		up.nextLvlTxt = C<Text>(u, "NextLvl");
		up.attributeContentTxtPieces = Pieces(u, "Attr");
		up.passiveSkillAttrTxt = C<Text>(u, "PassiveAttr");
		up.nextLvlAttributeContentTxtPieces = Pieces(u, "NextAttr");
		up.nextLvlPassiveSkillAttrTxt = C<Text>(u, "NextPassiveAttr");
		return s;
	}

	// A saved Blade Master of the given level and gold, in town with the skills menu open.
	static SkillsMenuGUI OpenSkillsMenu(int level, int gold, out HomeTownScene town)
	{
		// Each pass adds exactly the XP still missing for the next level, until the target level
		// is reached.
		CharacterInformation hero = Scenes.SaveProfile(Blade);
		while (hero.playerLevel < level) hero.addPlayerXPWithResult(hero.getPlayerXPToNextLvl());
		// Sets the gold and then saves the whole profile, so the town loads with both the level
		// and the gold.
		hero.saveCharacterInformationForProperty(Coins, gold);
		hero.saveCharacterInformation();
		town = HomeTownScene.Build();
		SkillsMenuGUI skills = AddSkillsMenu(town);
		// One 1/30 s frame passes before the menu is opened.
		StandInPlayer.Frame(1f / 30f);
		town.menu.showMenu(skills.gameObject);
		return skills;
	}

	[Fact]
	public void UpgradingBladeDash_TakesItsPrice_RaisesLevelAndPrice_AndClosingSendsTheProfileToTheServer()
	{
		using LogCapture log = Scenes.CaptureLog();
		// Signed in, so closing the menu has a server account to send the profile to.
		Session.SignIn("alice");
		SkillsMenuGUI skills = OpenSkillsMenu(3, 10000, out HomeTownScene town);
		SkillMenuInfoBox box = skills.skillInfoBox;
		Assert.Equal("Blade Dash (Lv. 1)", box.skillNameTxt.text); // the first skill is selected on opening
		Assert.Equal("750", box.skillPriceTxt.text);

		box.upgradeBtn.onClick.Invoke();

		PlayerSkillInformation dash = Profile.getPlayerSkillInformationByID("Blade Dash_ID");
		// 10000 − 750 = 9250.
		Assert.Equal(9250, Profile.coinBalance);
		Assert.Equal(2, dash.skillLevel);
		Assert.Equal(847, dash.skillUpgradePrice); // 750 x 1.13
		Assert.Equal("Upgraded Skill: <color=#FFC852FF>Blade Dash (Lv.2)</color>", town.notification.msgTxt.text);
		Assert.Equal("Blade Dash (Lv. 2)", box.skillNameTxt.text);
		Assert.Equal("847", box.skillPriceTxt.text);
		Assert.Equal("2", skills.activeSkillIcons[0].skillLvlTxt.text);
		Assert.True(skills.activeSkillIcons[0].highlighter.activeSelf);
		CharacterInformation onDevice = GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade);
		Assert.Equal(2, onDevice.getPlayerSkillInformationByID("Blade Dash_ID").skillLevel);

		town.menu.closeMenu(skills.gameObject);
		// Waits up to 2.5 s for the upload to reach the server's files for this user.
		Assert.True(RunUntil(() => Manager.FilesOf("alice").ContainsKey("SwordsmanProfile"), 2.5f));
		// The server holds the profile as Base64 text of the serialized object.
		CharacterInformation onServer = (CharacterInformation)GameUtilities.ByteArrayToObject(Convert.FromBase64String(Manager.FilesOf("alice")["SwordsmanProfile"]));
		Assert.Equal(2, onServer.getPlayerSkillInformationByID("Blade Dash_ID").skillLevel);
		Assert.Equal(9250, onServer.coinBalance);
		// On failure, the whole captured console is the assertion message.
		Assert.True(log.Exceptions.Count == 0, log.Text);
	}

	[Fact]
	public void Upgrades_StopAtPlayerLevel_AndAtTooLittleGold_AndThePopupUpgradesTheSelectedSkill()
	{
		SkillsMenuGUI skills = OpenSkillsMenu(2, 2000, out HomeTownScene town);
		SkillMenuInfoBox box = skills.skillInfoBox;
		box.activateSkillUpgrade(); // Blade Dash 1 -> 2 for 750
		// At player level 2, Blade Dash is already level 2, so this second try is refused.
		box.activateSkillUpgrade();
		Assert.Equal("Cannot upgrade skill above player level", town.notification.msgTxt.text);
		Assert.Equal(2, Profile.getPlayerSkillInformationByID("Blade Dash_ID").skillLevel);
		// Only the first upgrade was charged: 2000 − 750 = 1250.
		Assert.Equal(1250, Profile.coinBalance);
		Assert.True(box.upgradeFailFX.activeSelf);

		skills.skillIconWasPressed(skills.activeSkillIcons[1]); // Spinning Blade, unlocked at level 2, price 900
		Assert.Equal("Spinning Blade_ID", box.selectedSkillID);
		// One coin short of the 900 price.
		Profile.saveCharacterInformationForProperty(Coins, 899);
		box.activateSkillUpgrade();
		Assert.Equal("Insufficient Funds", town.notification.msgTxt.text);
		Assert.Equal(1, Profile.getPlayerSkillInformationByID("Spinning Blade_ID").skillLevel);
		Assert.Equal(899, Profile.coinBalance);

		// Exactly the price, so the popup's upgrade leaves 0.
		Profile.saveCharacterInformationForProperty(Coins, 900);
		skills.showSkillUpgradePopup();
		SkillUpgradePopupGUI popup = skills.skillUpgradePopup;
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("Spinning Blade (Lv. 1)", popup.skillNameTxt.text);
		Assert.Equal("900", popup.upgradeBtnPriceTxt.text);
		Assert.Equal("Lv. 1", popup.currentLvlTxt.text);
		Assert.Equal("Lv. 2", popup.nextLvlTxt.text);
		PlayerSkillInformation spin = Profile.getPlayerSkillInformationByID("Spinning Blade_ID");
		Assert.Equal(spin.getDamageDescriptionString(), Value(popup.attributeContentTxtPieces[0]));
		string nextDamage = Value(popup.nextLvlAttributeContentTxtPieces[0]);
		Assert.NotEqual(nextDamage, Value(popup.attributeContentTxtPieces[0]));
		Assert.Equal(1, spin.skillLevel); // the next level is shown from a copy
		popup.activateSkillUpgrade();
		Assert.Equal(2, Profile.getPlayerSkillInformationByID("Spinning Blade_ID").skillLevel);
		Assert.Equal("Spinning Blade (Lv. 2)", popup.skillNameTxt.text);
		Assert.Equal(nextDamage, Value(popup.attributeContentTxtPieces[0]));
		// Blade Dash is unchanged, so the popup upgraded only the selected skill.
		Assert.Equal(2, Profile.getPlayerSkillInformationByID("Blade Dash_ID").skillLevel);
		Assert.Equal(0, Profile.coinBalance);
		skills.skillUpgradePopup.closeSkillUpgradePopupGUI();
		Assert.False(skills.skillUpgradePopup.gameObject.activeSelf);
	}

	[Fact]
	public void LockedSkills_UnlockWithCrystalsThroughThePopup_AndPassivesRaiseTheBonusesTheyName()
	{
		SkillsMenuGUI skills = OpenSkillsMenu(3, 1000000, out HomeTownScene town);
		SkillMenuInfoBox box = skills.skillInfoBox;
		skills.skillIconWasPressed(skills.passiveSkillIcons[6]); // Damage Bonus: needs level 15, unlock price 1750 / 20
		Assert.True(box.unlockBtn.gameObject.activeSelf);
		// 1750 / 20 = 87.5, which the box shows as "87".
		Assert.Equal("87", box.skillPriceTxt.text);
		// One crystal short of 87.
		Profile.saveCharacterInformationForProperty(Crystals, 86);
		box.unlockBtn.onClick.Invoke();
		// The unlock button only opens the transaction popup. This press confirms it.
		box.transactionPopupGUI.transactionBtnWasPressed();
		Assert.Equal("Insufficient Funds", town.notification.msgTxt.text);
		Assert.True(Profile.getPlayerSkillInformationByID("Damage Bonus_ID").skillIsLocked);
		Assert.Equal(86, Profile.crystalBalance);
		Profile.saveCharacterInformationForProperty(Crystals, 1000);

		Dictionary<string, PlayerAttributeType[]> named = new Dictionary<string, PlayerAttributeType[]>
		{
			{ "XP Bonus", new[] { PlayerAttributeType.kPlayerAttributeTypeXPBonus } },
			{ "Gold Bonus", new[] { PlayerAttributeType.kPlayerAttributeTypeGoldBonus } },
			{ "Critical Damage", new[] { PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate } },
			{ "Mana on Hit", new[] { PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit } },
			{ "Health on Hit", new[] { PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit } },
			{ "Revive", new[] { PlayerAttributeType.kPlayerAttributeTypeReviveChance } },
			{ "Damage Bonus", new[] { PlayerAttributeType.kPlayerAttributeTypeDamage } },
			{ "Longevity", new[] { PlayerAttributeType.kPlayerAttributeTypeHPRegen, PlayerAttributeType.kPlayerAttributeTypeMPRegen } },
			{ "Reflection", new[] { PlayerAttributeType.kPlayerAttributeTypeDamageReflection } },
		};
		// The expected crystal balance, reduced by each unlock price below.
		int crystals = Profile.crystalBalance;
		foreach (SkillMenuSkillIcon icon in skills.passiveSkillIcons)
		{
			skills.skillIconWasPressed(icon);
			PlayerSkillInformation skill = Profile.getPlayerSkillInformationByID(box.selectedSkillID);
			PlayerAttributeType[] types = named[skill.skillName];
			float[] without = new float[types.Length]; // the attribute without this skill's share
			for (int i = 0; i < types.Length; i++)
				without[i] = Profile.getPlayerTotalAttributeValue(types[i]) - (skill.skillIsLocked ? 0f : skill.skillSpecialEffects[i].specialEffectAttribute.totalAttributeValue);
			if (skill.skillIsLocked) // all but XP and Gold Bonus, which level 2 and 3 unlocked
			{
				crystals -= skill.skillUnlockPrice;
				box.unlockBtn.onClick.Invoke();
				box.transactionPopupGUI.transactionBtnWasPressed();
				Assert.False(skill.skillIsLocked);
				Assert.Equal("Unlocked Skill: <color=#FFD859FF>" + skill.skillName + "</color>", town.notification.msgTxt.text);
			}
			float levelOne = skill.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue;
			box.upgradeBtn.onClick.Invoke();
			Assert.Equal(2, skill.skillLevel);
			Assert.True(skill.skillSpecialEffects[0].specialEffectAttribute.totalAttributeValue > levelOne, skill.skillName);
			for (int i = 0; i < types.Length; i++)
				Assert.Equal(without[i] + skill.skillSpecialEffects[i].specialEffectAttribute.totalAttributeValue, Profile.getPlayerTotalAttributeValue(types[i]), 3);
		}
		Assert.Equal(crystals, Profile.crystalBalance);
		skills.showSkillUpgradePopup(); // the last passive: its effects text, no attribute pieces
		Assert.True(skills.skillUpgradePopup.nextLvlPassiveSkillAttrTxt.gameObject.activeSelf);
		Assert.False(skills.skillUpgradePopup.attributeContentTxtPieces[1].activeSelf);
		// The unlock also reached the save file on the device.
		Assert.False(GameFileSaveManager.LoadPlayerProfileSaveFileForPlayerClass(Blade).getPlayerSkillInformationByID("Reflection_ID").skillIsLocked);
	}
}
