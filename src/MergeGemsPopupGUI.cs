/*
 * Asks the player to confirm merging a gem into a higher level, shows the coin price, and reports
 * through a callback whether that price could be deducted.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MergeGemsPopupGUI : MonoBehaviour {

	public Text bodyTxt;
	public Text priceTxt;

	private int goldPrice;
	private Action<bool> callbackWithResult;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Example: level 2 and slot type value 3 give 525 * 2 = 1050, plus 36 is 1086, times (int)3.0
	/// is 3258. At level 1 the multiplier truncates to 1, and at level 0 the price is 0.
	/// </summary>
	private int calculateGemMergePrice(GameItemGem gemItm) {
		int calcPrice = 525 * gemItm.itemFusionLevel; // AKA item.level * 525
		calcPrice += (int)gemItm.gemSlotType * 12;
		calcPrice *= (int)(gemItm.itemFusionLevel * 1.5f); // AKA item.level * 1.5f
		return calcPrice;
	}

	public void showPopupForItem (GameItemGem gemItm, Action<bool> cb) {
		gameObject.SetActive(true);
		
		this.callbackWithResult = cb;
		this.goldPrice = calculateGemMergePrice(gemItm);

		this.bodyTxt.text = "Are you sure you want to merge <b><color=#FFC300FF>"+gemItm.itemName+"</color></b> into a higher level gem?";

		this.priceTxt.text = this.goldPrice.GetDecimalStyleStringFromInt();
	}

	/// <summary>
	/// The callback gets false when coins run short; the popup stays open either way until
	/// closePopup is called.
	/// </summary>
	public void mergeBtnWasPressed() {
		bool subtractionWasSuccessful = ActiveCharacter.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, this.goldPrice);

		if (subtractionWasSuccessful) {
			if (null != callbackWithResult) {
				this.callbackWithResult(true);
			}
			
			AudioController.Play("Button_Click_Gem_Merge");
		} else {
			if (null != callbackWithResult) {
				this.callbackWithResult(false);
			}
		}
	}

	public void closePopup() {
		gameObject.SetActive(false);
	}
}
