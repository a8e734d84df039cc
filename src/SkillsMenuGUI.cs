/*
 * Skills menu screen holding three fixed icon arrays for active, special and passive skills, with
 * one icon kept selected. refreshGUI reloads the active character's profile and pushes each skill
 * into its icon along with an upgrade hint. It then restores the selection by id, or selects the
 * first icon when nothing is selected or the player class has changed. Selecting an icon
 * highlights it and fills the info box, and the upgrade popup opens for the selected icon. Closing
 * the menu queues the player profile for saving to the server.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SkillsMenuGUI : BaseMenuGUI
{
	public SkillMenuSkillIcon[] activeSkillIcons;
	public SkillMenuSkillIcon[] specialSkillIcons;
	public SkillMenuSkillIcon[] passiveSkillIcons;
	private SkillMenuSkillIcon currentSelectedSkillIcon;

	public SkillMenuInfoBox skillInfoBox;

	public NotificationMsgBar msgNotificationBar;

	public SkillUpgradePopupGUI skillUpgradePopup;

	/// <summary>
	/// Set in refreshGUI; SkillMenuInfoBox reads it for every purchase, so refreshGUI must have run
	/// first.
	/// </summary>
	public CharacterInformation activePlayerProfile { get; set; }

	/// <summary>
	/// Records which class the current selection belongs to, so that switching class resets the
	/// selection.
	/// </summary>
	private GamePlayerClassType skillsOwnerCharacter;

	protected void OnEnable()
	{
		audioObj = AudioController.Play ("Button_Click_Skills_Open");
	}

	protected void OnDisable()
	{
		AudioController.Play ("Button_Click_Skills_Close");
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public override void refreshGUI()
	{
		activePlayerProfile = GameAccountManager.GetActiveCharacterInformation();		
	
		int i = 0;

		// Active skills loop over the icons and index the profile list, while special and passive
		// skills loop over the profile lists and index the icons. Each pairing needs the indexed
		// side to be at least as long as the looped one.
		foreach (var icn in activeSkillIcons) 
		{
			var si = activePlayerProfile.playerActiveSkills [i];
			icn.setDisplayedPlayerSkill (si);

			// The upgrade hint is true for an unlocked skill below player level, such as a level 4
			// skill for a level 6 player.
			if (!si.skillIsLocked && si.skillLevel < activePlayerProfile.playerLevel) 
			{
				icn.setSkillAvailableForUpgrade (true);
			} 
			else 
			{
				icn.setSkillAvailableForUpgrade (false);
			}

			i++;
		}

		i = 0;
		foreach (var p in activePlayerProfile.playerSpecialSkills) 
		{
			var icn = specialSkillIcons [i];
			icn.setDisplayedPlayerSkill (p);

			if (!p.skillIsLocked && p.skillLevel < activePlayerProfile.playerLevel) 
			{
				icn.setSkillAvailableForUpgrade (true);
			} 
			else 
			{
				icn.setSkillAvailableForUpgrade (false);
			}

			i++;
		}

		i = 0;
		foreach (var si in activePlayerProfile.playerPassiveSkills) 
		{
			var icn = passiveSkillIcons[i];

			icn.setDisplayedPlayerSkill (si);

			if (!si.skillIsLocked && si.skillLevel < activePlayerProfile.playerLevel) 
			{
				icn.setSkillAvailableForUpgrade (true);
			} 
			else 
			{
				icn.setSkillAvailableForUpgrade (false);
			}


			i++;
		}

		if (currentSelectedSkillIcon == null || skillsOwnerCharacter != Global.activeGamePlayerClassType) 
		{
			skillsOwnerCharacter = Global.activeGamePlayerClassType;

			// Numbering starts at 1 and runs through the active, then special, then passive icons,
			// so 1 is the first active icon.
			selectSkillNumber(1);
		} 
		else 
		{
			// The same icon object is reselected by the id it was just given, which refreshes the
			// info box for any changed level.
			selectSkillByID (currentSelectedSkillIcon.skillInfoID);
		}

		base.refreshGUI();

	}

	public override void closeMenu ()
	{
		GameAccountManager.GameServerConnect.queueGameFileForSavingToServer (GameSaveFileType.kGameSaveFileTypePlayerProfile);

		base.closeMenu ();
	}

	private void selectSkillIcon(SkillMenuSkillIcon skillIcon)
	{
		// The old highlight is cleared first, so only one icon stays highlighted.
		if (currentSelectedSkillIcon != null) 
		{
			currentSelectedSkillIcon.setIconSelected (false);
		}

		this.currentSelectedSkillIcon = skillIcon;

		currentSelectedSkillIcon.setIconSelected (true);
		// The skill is looked up again through GameAccountManager rather than through
		// activePlayerProfile.
		var charInfo = GameAccountManager.GetActiveCharacterInformation ();
		PlayerSkillInformation skillInfo = charInfo.getPlayerSkillInformationByID (currentSelectedSkillIcon.skillInfoID);

		skillInfoBox.updateSkillInfoFor (skillInfo);

	}

	/// <summary>
	/// With 3 active and 2 special icons, 4 selects the first special icon; a number outside the
	/// total range selects nothing.
	/// </summary>
	public void selectSkillNumber(int skillNum)
	{
		int i = 1;

		foreach (var icn in activeSkillIcons) 
		{
			if (skillNum == i) 
			{
				selectSkillIcon(icn);
				return;
			}
			i++;
		}

		foreach (var icn in specialSkillIcons) 
		{
			if (skillNum == i) 
			{
				selectSkillIcon(icn);
				return;
			}
			i++;
		}

		foreach (var icn in passiveSkillIcons) 
		{
			if (skillNum == i) {
				selectSkillIcon(icn);
				return;
			}
			i++;
		}
	}

	/// <summary>
	/// The first match wins, searched in the order active, special, passive; an id that is not
	/// found changes nothing.
	/// </summary>
	public void selectSkillByID(string skillID)
	{
		foreach (var icn in activeSkillIcons) 
		{
			if (icn.skillInfoID.Equals(skillID)) 
			{
				selectSkillIcon(icn);
				return;
			}
		}

		foreach (var icn in specialSkillIcons) 
		{
			if (icn.skillInfoID.Equals(skillID)) 
			{
				selectSkillIcon(icn);
				return;
			}
		}

		foreach (var icn in passiveSkillIcons) 
		{
			if (icn.skillInfoID.Equals(skillID)) 
			{
				selectSkillIcon(icn);
				return;
			}
		}
	}

	public void skillIconWasPressed(SkillMenuSkillIcon skillIcon)
	{
		Debug.Log ("Skill icon was pressed with skillID " + skillIcon.skillInfoID);
		selectSkillByID (skillIcon.skillInfoID);
	}

	/// <summary>
	/// Opens the popup for the icon selected last.
	/// </summary>
	public void showSkillUpgradePopup()
	{
		skillUpgradePopup.showSkillUpgradePopupForSkillID (currentSelectedSkillIcon.skillInfoID);
	}


}
