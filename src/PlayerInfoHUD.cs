/*
 * Drives the player status HUD. Awake looks up the sprite reference component, and Start binds to
 * the object tagged Player and fills in the level and avatar from the saved character info. Update
 * then redraws the health and mana bars and text every frame. XP and buff icons are pushed in from
 * outside through the public methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoHUD : MonoBehaviour
{
   	MainPlayerCharacter targetPlayer;

	public Image avatarImg;
	public Text playerLvlTxt;
	public Text HPTxt;
	public Text MPTxt;
	public Image hpBar;
	public Image mpBar;
	public Image xpBar;

	public Transform playerBuffsHolder;
	public GameObject buffIconPrefab;

	SpriteAssetReferences spriteAssetsPrefabRefs;

	void Awake ()
	{
		GameObject assetRefObj = GameObject.Find ("PrefabReferences");

		if (assetRefObj) {
			spriteAssetsPrefabRefs = assetRefObj.GetComponent<SpriteAssetReferences> ();
		}

	}

	void Start ()
	{
		GameObject targetPlayerObj = GameObject.FindGameObjectWithTag ("Player");
		// targetPlayer stays null until this runs, so Update draws nothing before Start.
		targetPlayer = targetPlayerObj.GetComponent <MainPlayerCharacter> ();

		CharacterInformation savedCharInfo = ActiveCharacter.getActiveCharacterInformation ();
		playerLvlTxt.text = savedCharInfo.playerLevel.ToString ();

		if (savedCharInfo.playerAvatarSpriteFile != null) {
			// This relies on Awake having found the PrefabReferences object; if it did not,
			// spriteAssetsPrefabRefs is null here.
			avatarImg.sprite = spriteAssetsPrefabRefs.getPlayerAvatarSpriteNamed (savedCharInfo.playerAvatarSpriteFile);
		}
	}

	public void setPlayerXP (int currentXP, int totalXP, int playerLvl)
	{
		// Casting to float avoids integer division; for example, 30 of 120 XP gives a fill of 0.25
		// rather than 0.
		xpBar.fillAmount = (float)currentXP / (float)totalXP;
		playerLvlTxt.text = playerLvl.ToString ();
	}

	public void addPlayerAttributeBuffIconWithDuration (PlayerAttribute attrBuff, float dur)
	{
		GameObject buffObj = Instantiate (buffIconPrefab) as GameObject;
		buffObj.transform.SetParent (playerBuffsHolder, false);

		PlayerBuffIcon buffIconComp = buffObj.GetComponent<PlayerBuffIcon> ();

		buffIconComp.setBuffIconWithAttribute (attrBuff);

		// The icon is destroyed after dur seconds, which removes it from the holder when the buff
		// expires.
		Destroy (buffObj, dur);

	}
	
	void Update ()
	{
		if (targetPlayer != null) {

			int hp_val = targetPlayer.health;
			// A dead player shows an empty bar, but the text below still uses the raw health
			// value.
			if (targetPlayer.gamePlayerIsDead)
				hp_val = 0;

			hpBar.fillAmount = (float)hp_val / (float)targetPlayer.maxHealth;
			HPTxt.text = targetPlayer.health + "/" + targetPlayer.maxHealth;
			
			mpBar.fillAmount = (float)targetPlayer.mana / (float)targetPlayer.maxMana;
			MPTxt.text = targetPlayer.mana + "/" + targetPlayer.maxMana;

		}
	}

}
