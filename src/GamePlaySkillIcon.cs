using UnityEngine;
using UnityEngine.UI;

public class GamePlaySkillIcon : MonoBehaviour
{
	private SpriteAssetReferences spriteAssets;
	public Image skillArtImage;
	public GameObject skillLockImageObj;
	public Text skillUnlockLvlTxt;
	public Image skillIconOutline;	//an outline that is darkened when the skill is locked
	public GameObject highlighter;		//only used for first skill icon refactor purposes

	private Color originalOutlineCol;	//keep a copy of the original color because the icon colors get darkened when the skill is locked (we still want to be able to see what skill image is there even under lock image)
	
	public bool skillIconCoolingDown = false;
	public Image skillDisabledImg;
	public Image radialFillImg;	//fill type closed ring image showing remaining cooldown time
	public Text cooldownCounterTxt;

	public bool skillHasRapidMashFeature = false;
	
	// Use this for initialization
	void Awake () 
	{
		GameObject prefabRefs = GameObject.Find("PrefabReferences");
		
		if(prefabRefs)
			spriteAssets = prefabRefs.GetComponent<SpriteAssetReferences>();
		
		if(skillArtImage == null)
		{
			skillArtImage = this.transform.GetComponent<Image>();
		}

		// Captured once in Awake so that locking and unlocking can always restore the outline
		// colour.
		originalOutlineCol = skillIconOutline.color;
	}
	
	public string skillInfoID
	{
		get;
		set;
	}

	public int skillNumber;

	public void setDisplayedPlayerSkill(PlayerSkillInformation si, int skillNum)
	{
		skillInfoID = si.skillID;
		skillNumber = skillNum;

		skillLockImageObj.SetActive(si.skillIsLocked);

		if(si.skillIsLocked)
		{
			skillUnlockLvlTxt.text = "Lv." + si.levelRequiredToUnlockSkill;
			// Darkened to 70% of the saved colour with full alpha; the saved colour is reused on
			// unlock, so repeated calls never darken it further.
			skillIconOutline.color = new Color(originalOutlineCol.r*0.7f, originalOutlineCol.g*0.7f, originalOutlineCol.b*0.7f, 1);
		}
		else
		{
			skillIconOutline.color = originalOutlineCol;
		}

		Sprite s = spriteAssets.getPlayerSkillSpriteNamed(si.artworkFileName);
		skillArtImage.sprite = s;
	}

	//cool down related
	float timer = 0f;
	float cooldownDuration;
	public void activateCooldownWithDuration(float dur)
	{	skillIconCoolingDown = true;
		setSkillAvailable(false);

		//activate fill meter for remaining cooldown
		radialFillImg.gameObject.SetActive(true);
		// Only the whole seconds are shown here, so 3.7 shows "3"; Update then shows 3.7 - 0 + 1
		// truncated, "4", from the first frame.
		cooldownCounterTxt.text = "" + (int)dur;

		//set timer
		timer = 0;
		cooldownDuration = dur;
	}

	

	void finishCooldown()
	{
		skillIconCoolingDown = false;
		radialFillImg.gameObject.SetActive(false);
		setSkillAvailable(true);
		timer = 0f;

	}

	public void setSkillAvailable(bool available)
	{	skillDisabledImg.gameObject.SetActive(!available);
	}

	public void setIconSelected(bool selected)
	{
		if(highlighter != null)
		{
			if(selected)
			{
				highlighter.SetActive(true);
			}else
			{
				highlighter.SetActive(false);
			}	
		}
	}

	void Update()
	{	//Update during cooldown
		if(skillIconCoolingDown)
		{
			timer += Time.deltaTime;

			// The +1 makes the counter count down to 1 rather than 0, e.g. duration 5 with 4.2s
			// elapsed shows (int)0.8 + 1 = 1.
			int actualCooldownNum = (int) (cooldownDuration - timer)+1;
			cooldownCounterTxt.text = actualCooldownNum.ToString();
			// The ring fills from 0 toward 1 as time passes, so a zero duration divides by zero
			// here.
			radialFillImg.fillAmount = timer/cooldownDuration;

			// Strictly greater, so the last frame can show a full ring before the icon is freed.
			if(timer > cooldownDuration)
			{
				finishCooldown();
			}
		}
	}
}
