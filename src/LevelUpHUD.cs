/*
 * Level-up banner that activateLevelUpHUD shows with the new level and stat gains, and that hides
 * itself once deactivationTimerDuration seconds of Update have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpHUD : MonoBehaviour
{
	public Text levelReachedTxt;
	public Text hpTxt;
	public Text mpTxt;
	public Text atkTxt;
	public Text defTxt;

	private float timer;
	public  float deactivationTimerDuration = 2.5f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(timer > 0)
		{
			timer -= Time.deltaTime;
		}else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void activateLevelUpHUD(int lvl, float hp, float mp, float atk, float def)
	{	
		this.gameObject.SetActive(true);
		timer = deactivationTimerDuration;
		levelReachedTxt.text = "Reached Lv. " + lvl;
		// Gains are truncated to whole numbers, so 12.9 shows as "+12".
		hpTxt.text = "+" + ((int)hp).GetDecimalStyleStringFromInt();
		mpTxt.text = "+" + ((int)mp).GetDecimalStyleStringFromInt();
		atkTxt.text = "+" + ((int)atk).GetDecimalStyleStringFromInt();
		defTxt.text = "+" + ((int)def).GetDecimalStyleStringFromInt();
	}
}
