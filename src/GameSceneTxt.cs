/*
 * Floating combat text placed over a world position. Each activate method first hides every
 * variant through activateCommonSettings, then shows one Text or icon with the given string and
 * fires an Animator trigger. While followWorldLoc is set, Update projects the stored position
 * through the main camera every frame, so the text stays over its point as the camera moves. An
 * Animator is needed on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSceneTxt : MonoBehaviour {
	
	public bool followWorldLoc = true;	
	public Text defaultTxt;
	public Text damageTxt;
	public Text criticalDamageTxt;
	public Text damageToPlayerTxt;
	public Text bossRageModeTxt;
	public GameObject collectedCoinsIcon;
	public Image playerBuffAttrIcon;
	public Text playerBuffTxt;
	/// <summary>
	/// Last position passed to an activate method; Update keeps projecting it.
	/// </summary>
	private Vector3 worldLoc;
	/// <summary>
	/// Vertical offset in screen pixels, added to the projected y.
	/// </summary>
	private float yPadding;

	// Use this for initialization
	void Start () {
	
	}
	
	// Activation Function
	void activateCommonSettings(Vector3 loc) {
		// The position is set here as well as in Update, so the text is already in place on its
		// first frame.
		worldLoc = loc;
		Vector2 screenLoc = (Vector2)Camera.main.WorldToScreenPoint(loc);
		transform.position = new Vector2(screenLoc.x,screenLoc.y + yPadding);		
		//DEFAULT
		defaultTxt.gameObject.SetActive(false);
		//DAMAGE
		damageTxt.gameObject.SetActive(false);
		//CRITICAL DAMAGE
		criticalDamageTxt.gameObject.SetActive(false);
		//DAMAGE TO PLAYER
		damageToPlayerTxt.gameObject.SetActive(false);
		//COLLECTED COINS
		collectedCoinsIcon.SetActive(false);
		//PLAYER ATTRIBUTE BUFF
		playerBuffAttrIcon.gameObject.SetActive(false);
		playerBuffTxt.gameObject.SetActive(false);
		//BOSS RAGE MODE
		bossRageModeTxt.gameObject.SetActive(false);
	}
	
	public void activateDefaultTextAnimation(Vector3 loc, string str) {
		activateCommonSettings(loc);

		defaultTxt.gameObject.SetActive(true);
		defaultTxt.text = str;
		// "StandardRise" serves the default, boss rage, coins and buff texts. "DefaultDamage"
		// serves the three damage variants.
		GetComponent<Animator>().SetTrigger("StandardRise");
	}
	
	public void activateBossRageTextAnimation(Vector3 loc, string str) {
		activateCommonSettings(loc);

		bossRageModeTxt.gameObject.SetActive(true);
		bossRageModeTxt.text = str;
		GetComponent<Animator>().SetTrigger("StandardRise");
	}
	
	public void activateDamageTextAnimation(Vector3 loc, string str) {
		activateCommonSettings(loc);

		damageTxt.gameObject.SetActive(true);
		damageTxt.text = str;
		GetComponent<Animator>().SetTrigger("DefaultDamage");
	}
	
	public void activateCriticalDamageTextAnimation(Vector3 loc, string str) {
		activateCommonSettings(loc);

		criticalDamageTxt.gameObject.SetActive(true);
		// The prefix is added here, so callers pass only the damage string.
		criticalDamageTxt.text = "Critical: " + str;
		GetComponent<Animator>().SetTrigger("DefaultDamage");
	}

	public void activateDamageToPlayerTextAnimation(Vector3 loc, string str) {
		activateCommonSettings(loc);
		
		damageToPlayerTxt.gameObject.SetActive(true);
		damageToPlayerTxt.text = str;
		GetComponent<Animator>().SetTrigger("DefaultDamage");
	}
	
	public void activateCollectedCoinsTextAnimation(Vector3 loc, string str) {
		activateCommonSettings(loc);
		
		collectedCoinsIcon.SetActive(true);
		// Uses the first Text under the coins icon for the amount.
		Text txt = collectedCoinsIcon.GetComponentInChildren<Text>();
		txt.text = str;
		GetComponent<Animator>().SetTrigger("StandardRise");
	}
	
	public void activatePlayerAttributeBuffTextAnimation(string txtStr, Vector3 loc, PlayerAttribute attr, Sprite attrSpr) {
		activateCommonSettings(loc);
		
		playerBuffAttrIcon.gameObject.SetActive(true);
		playerBuffTxt.gameObject.SetActive(true);
		playerBuffAttrIcon.sprite = attrSpr;
		
		playerBuffTxt.text = txtStr;
		// Pale default colour, used when attr is null. A non-null attribute switches to green for
		// values of zero or more and to red for negative values.
		playerBuffTxt.color = new Color(1.0f,0.9f,0.8f,1.0f);
		
		if(attr != null) {
			if(attr.attributeValue >= 0) {
				playerBuffTxt.color = new Color(0.2f,1.0f,0.1f,1.0f);
			} else {
				playerBuffTxt.color = new Color(1.0f,0.2f,0.2f,1.0f);
			}
		} 
		
		GetComponent<Animator>().SetTrigger("StandardRise");
	}
	
	// Update is called once per frame
	void Update () {
		// With followWorldLoc off, the text stays at the screen spot set when it was activated.
		if(followWorldLoc) {
			Vector2 screenLoc = (Vector2)Camera.main.WorldToScreenPoint(worldLoc);
			transform.position = new Vector2(screenLoc.x,screenLoc.y + yPadding);
		}
	}
}
