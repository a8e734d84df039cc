/*
 * Shows the active character's name, avatar, level, XP and CP bars and currency balances,
 * refreshed in Start and then about once a second from Update. Each refreshGUI also collects the
 * battle energy GameTimeManager has accrued over time, adds it to the character and saves both the
 * time info and the character when any was collected. With no active character nothing is updated.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeTownPlayerInfoHUD : MonoBehaviour
{
	public Image avatarImg;
	public Text playerUsernameTxt;
	public Text CPTxt;
	public Text CPCountdownTxt;
	public Text playerLvlTxt;
	public Image cpBar;
	public Image xpBar;

	//currencies
	public Text goldCurrencyTxt;	//aka COINS
	public Text crystalCurrencyTxt;
	public Text stonesCurrencyTxt;

	private SpriteAssetReferences spriteAssetsPrefabRefs;
	/// <summary>
	/// Seconds left until the next periodic refresh.
	/// </summary>
	private float oneSecondTimer = 1f;
	// Use this for initialization
	void Start () 
	{
		GameObject prefabRefs = GameObject.Find("PrefabReferences");
		
		if(prefabRefs)
			spriteAssetsPrefabRefs = prefabRefs.GetComponent<SpriteAssetReferences>();
		
		refreshGUI();
	}
	
	public void refreshGUI()
	{
		CharacterInformation m_charInfo = ActiveCharacter.getActiveCharacterInformation();
		
		if(m_charInfo == null)
		{
			return;
		}
		
		playerUsernameTxt.text = m_charInfo.characterUserName;
		
		if(m_charInfo.playerAvatarSpriteFile != null)
		{
			avatarImg.sprite = spriteAssetsPrefabRefs.getPlayerAvatarSpriteNamed(m_charInfo.playerAvatarSpriteFile);
		}

		int curXPAmt = m_charInfo.playerXP;
		// The bar shows progress toward the next level: 300 XP with 100 still needed gives
		// 300/400, a fill of 0.75.
		int maxXPAmt = m_charInfo.playerXP + m_charInfo.getPlayerXPToNextLvl();
		xpBar.fillAmount = (float) curXPAmt/(float) maxXPAmt;
		
		playerLvlTxt.text = m_charInfo.playerLevel.ToString();

		goldCurrencyTxt.text = m_charInfo.coinBalance.GetDecimalStyleStringFromInt();
		crystalCurrencyTxt.text = m_charInfo.crystalBalance.GetDecimalStyleStringFromInt();
		stonesCurrencyTxt.text = m_charInfo.stonesBalance.GetDecimalStyleStringFromInt();

		int curBattleEnergyAmt = m_charInfo.battleEnergyBalance;
		int maxBattleEnergyAmt = m_charInfo.battleEnergyBalanceLimit;
		CPTxt.text = "CP " + curBattleEnergyAmt + "/" + maxBattleEnergyAmt;
		cpBar.fillAmount = (float) curBattleEnergyAmt/(float) maxBattleEnergyAmt;

		GameTimeInfo gameTimeInfo = GameTimeManager.GetGameTimeInfoForCharacter(m_charInfo);
		// At full CP the countdown text is blank.
		if(curBattleEnergyAmt == maxBattleEnergyAmt)
		{	//player doesn't need to see battle energy countdown timer
			CPCountdownTxt.text = string.Empty;
		}else
		{
			int nextBattleEnergyTimeInSeconds = gameTimeInfo.getTimeRemainingUntilNextBattleEnergy();
			
			CPCountdownTxt.text = "More in: " + Extensions.GetTimeStringFormattedFromSeconds(nextBattleEnergyTimeInSeconds); 
		}

		// Collected after the values above were drawn, so the added energy appears on the next
		// refresh about a second later.
		int accumilatedBattleEnergyOverTime = gameTimeInfo.collectAndEmptyBattleEnergyAccumilatedOverTime();
		
		if(accumilatedBattleEnergyOverTime > 0)
		{
			m_charInfo.addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy, accumilatedBattleEnergyOverTime);
			
			GameTimeManager.SaveGameTimeInfo(gameTimeInfo, m_charInfo);
			m_charInfo.saveCharacterInformation(); //save CP data
		}
	}
	
	private void oneSecondUpdater()
	{
		refreshGUI();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each frame subtracts its delta time; once the timer reaches zero or below it resets to 1
		// and refreshes, so refreshes come roughly every second plus one frame.
		if(oneSecondTimer > 0)
		{
			oneSecondTimer -= Time.deltaTime;
		}else
		{
			oneSecondTimer = 1f;
			
			oneSecondUpdater();
		}
		
	}
}
