/*
 * Shows one message using one of six styled Text objects, chosen by message type, and hides the
 * other five.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSceneGUITextBox : MonoBehaviour {
	public Text standardTxt;
	public Text goldCoinsTxt;
	public Text purpleGameItemTxt;
	public Text blueGameItemTxt;
	public Text greenGameItemTxt;
	public Text orangeGameItemTxt;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Each block shows its Text and sets the string only when the type matches; otherwise it hides
	/// that Text. After a call, at most one Text is visible. A type that matches none of the six
	/// leaves all of them hidden. Hidden Texts keep their old string. Example: the gold coins type
	/// shows goldCoinsTxt with strTxt and hides the standard, purple, blue, green and orange Texts.
	/// </summary>
	public void setGUITextBoxText (string strTxt, GameSceneTextBoxTextType type) {
		//DEFAULT
		if(type == GameSceneTextBoxTextType.kGameSceneTextBoxTypeDefault) {
			standardTxt.gameObject.SetActive(true);
			standardTxt.text = strTxt;
		} else {
			standardTxt.gameObject.SetActive(false);
		}

		//GOLD COINS
		if(type == GameSceneTextBoxTextType.kGameSceneTextBoxTypeGoldCoins) {
			goldCoinsTxt.gameObject.SetActive(true);
			goldCoinsTxt.text = strTxt;
		} else {
			goldCoinsTxt.gameObject.SetActive(false);
		}

		//PURPLE Game Item
		if(type == GameSceneTextBoxTextType.kGameSceneTextBoxTypePurpleGameItem) {
			purpleGameItemTxt.gameObject.SetActive(true);
			purpleGameItemTxt.text = strTxt;
		} else {
			purpleGameItemTxt.gameObject.SetActive(false);
		}

		//Blue Game Item
		if(type == GameSceneTextBoxTextType.kGameSceneTextBoxTypeBlueGameItem) {
			blueGameItemTxt.gameObject.SetActive(true);
			blueGameItemTxt.text = strTxt;
		} else {
			blueGameItemTxt.gameObject.SetActive(false);
		}

		//Green Game Item
		if(type == GameSceneTextBoxTextType.kGameSceneTextBoxTypeGreenGameItem) {
			greenGameItemTxt.gameObject.SetActive(true);
			greenGameItemTxt.text = strTxt;
		} else {
			greenGameItemTxt.gameObject.SetActive(false);
		}

		//Orange Game Item
		if(type == GameSceneTextBoxTextType.kGameSceneTextBoxTypeOrangeGameItem) {
			orangeGameItemTxt.gameObject.SetActive(true);
			orangeGameItemTxt.text = strTxt;
		} else {
			orangeGameItemTxt.gameObject.SetActive(false);
		}
	}
}
