/*
 * Scales UI Text font sizes by the global offset Global.textSizeModify. At Start the manager can
 * walk its descendants depth-first and collect each Text below it, though not one on its own
 * object. It attaches a per-text size component to any text that lacks one, then pushes the offset
 * to those components. Each per-text component remembers its text's starting size, so the offset
 * is applied to that base rather than stacked, and it reapplies the global offset whenever it is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class AdvancedFontSettings : MonoBehaviour {

	public int originalFontSize;
	public int modifyFontSizeByPoints;
	private Text textComponent;
	void Awake(){
	}

	// Use this for initialization
	void Start () {
	}

	void OnEnable(){
		updateFontSize(Global.textSizeModify); //all text should initialize to size setting
	}

	void OnDisable(){
	}

	public void updateFontSize (int points)
	{
		modifyFontSizeByPoints = points;
		// The Text is looked up lazily on the first call, which can come from OnEnable. On an
		// object with no Text the call only records the points.
		if (textComponent == null) {
			textComponent = this.GetComponent<Text> ();
		}
		if (textComponent != null) {
			// Zero means the base size has not been captured yet, so the first call stores the
			// text's current size. Later calls compute base plus points: base 14 with +2 gives 16,
			// then -1 gives 13 rather than 15.
			if(originalFontSize == 0){
				originalFontSize = textComponent.fontSize;
			}
			textComponent.fontSize = (originalFontSize+modifyFontSizeByPoints);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}

public class FontSettingsManager : MonoBehaviour {

	public List<Text> allTexts;
	public List<AdvancedFontSettings> allAdvancedFonts;
	
	public bool searchEntireHierarchy = true;
	public bool addAdvancedFontComponent = true;
	
	
	// Use this for initialization
	void Start () {
		
		allTexts = new List<Text> ();
		allAdvancedFonts = new List<AdvancedFontSettings> ();
		if (searchEntireHierarchy) {
			GetTextComponentsRecursive (this.gameObject);
		}
		addAdvancedFontComponentToAllTexts ();
		
		updateFontSizes ();
	}

	private void GetTextComponentsRecursive (GameObject obj)
	{
		if (null == obj) {
			return;
		}
		foreach (Transform child in obj.transform) {
			if (null == child) {
				continue;
			}
			// get text component
			Text txt = child.GetComponent<Text>();
			if(txt != null){
				allTexts.Add(txt);
			}
			GetTextComponentsRecursive (child.gameObject);
		}
	}
	
	/// <summary>
	/// Only components created by addAdvancedFontComponentToAllTexts are in the list. Destroyed
	/// entries compare equal to null and are removed, and i steps back so the shifted next entry is
	/// not skipped. With an empty list, the offset is added straight onto each collected text's
	/// current size.
	/// </summary>
	public void updateFontSizes(){
		if (allAdvancedFonts.Count > 0) {
			for(int i = 0; i < allAdvancedFonts.Count; i++){
				AdvancedFontSettings adFont = allAdvancedFonts[i];
				if(adFont != null){
					adFont.updateFontSize(Global.textSizeModify);
				}else{
					allAdvancedFonts.Remove(adFont);
					i--;
				}
			}
		} else {
			foreach (Text t in allTexts) {
				t.fontSize += Global.textSizeModify;
			}
		}
	}
	
	public void addAdvancedFontComponentToAllTexts(){
		foreach (Text t in allTexts) {
			if(t.GetComponent<AdvancedFontSettings>() == null){
				AdvancedFontSettings textComp = t.gameObject.AddComponent(typeof(AdvancedFontSettings)) as AdvancedFontSettings;
				allAdvancedFonts.Add(textComp);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
