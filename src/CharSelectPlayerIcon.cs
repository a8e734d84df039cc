/*
 * A character-select icon that shows a level label and a highlight state. When its child icon
 * button is clicked, it reports its class type through onClickCallBack. setPlayerProfile fills the
 * label and the class, and setIconSelected switches the highlights and the scale animation on or
 * off.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CharSelectPlayerIcon:MonoBehaviour {
    public Action<GamePlayerClassType> onClickCallBack { get; set; }
	public GamePlayerClassType playerClassType;
	public Text playerLvlTxt;
	public GameObject highlighter;
	public GameObject highlighter2;
	public GameObjectScaleAnimator animScript;
	
	void Awake() {
		playerLvlTxt.text = string.Empty;
		
		IconButtonBehaviour iconBehaviour = GetComponentInChildren<IconButtonBehaviour>();
		if(iconBehaviour) {
			// Reads playerClassType when the click happens, so a class set later by
			// setPlayerProfile is the one reported.
			iconBehaviour.callbackOnClick = () => {
                if (onClickCallBack != null) {
                    onClickCallBack(playerClassType);
                }
			};
		}
	}
	
	void OnDisable() {
		playerLvlTxt.text = string.Empty;
	}
	
	public void setPlayerProfile(CharacterInformation ci) {
		if(ci != null) {
			playerLvlTxt.text = "Lv. " + ci.playerLevel;
			playerClassType = ci.playerClassType;
		} else {
			playerLvlTxt.text = string.Empty;
		}
	}
	
	public void setIconSelected(bool selected) {
		highlighter.SetActive(selected);
		highlighter2.SetActive(selected);
		if(selected) {
			animScript.enabled = true;
		} else {
			animScript.enabled = false;
			// Resets the scale, because disabling the animation leaves the icon at whatever scale
			// it had reached.
			gameObject.transform.localScale = Vector3.one;
		}
	}
}
