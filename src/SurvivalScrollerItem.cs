/*
 * Represents one survival level entry in a scrolling list. setSurvivalLevelInfo fills in the name,
 * kill count and lock state by comparing the level info with the player level. setItemSelected
 * toggles the highlight, and a press passes the item itself to onClickCallBack. Callers can then
 * read isItemLocked and displayedSurvivalLvlInfo.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SurvivalScrollerItem : MonoBehaviour
{
    public int levelNumber;

    public Text levelNameTxt;
    public GameObject killCountHolder;
    public Text killCountTxt;

    public GameObject lockedImgObj;
    public Text unlockLvlTxt;
    public GameObject itemSelectedObj;

    public Image levelPreviewImg;

    public Action<SurvivalScrollerItem> onClickCallBack { set; get;}
    
    public GameStageSurvivalLevelInfo displayedSurvivalLvlInfo;
    public bool isItemLocked = false;

    void Awake ()
    {
    }
    
    
    public void setSurvivalLevelInfo (GameStageSurvivalLevelInfo lvlInfo, int playerLvl)
    {
        displayedSurvivalLvlInfo = lvlInfo;
            
        levelNameTxt.text = lvlInfo.levelName;
        
        // The kill count is hidden first so a reused item does not keep a stale count; it is shown
        // again only for unlocked levels with at least one kill.
        killCountHolder.SetActive (false);

        // A level counts as unlocked when the player level meets the requirement exactly; for
        // example, player level 5 with requirement 5 is unlocked.
        if (playerLvl >= lvlInfo.minimumPlayerLevelRequired) {
            lockedImgObj.SetActive (false);
            isItemLocked = false;
            if (lvlInfo.levelKills > 0) {
                killCountHolder.SetActive (true);
                killCountTxt.text = lvlInfo.levelKills.ToString ();
            }
        } else {
            lockedImgObj.SetActive (true);
            unlockLvlTxt.text = "Unlock at Lv. " + lvlInfo.minimumPlayerLevelRequired;
            isItemLocked = true;
        }
    }

	public void setItemSelected (bool selected)
	{
		itemSelectedObj.SetActive(selected);
	}

    
	public void scrollerItemWasPressed ()
	{
		// A press with no callback assigned does nothing.
		if (onClickCallBack != null) {
			onClickCallBack.Invoke (this);
		}
	}
}
