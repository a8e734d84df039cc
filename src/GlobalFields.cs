/*
 * Holds game-wide static state: collision layer masks, caps, and cached settings mirrored in
 * PlayerPrefs. Setters write PlayerPrefs, save, and update the cached static, while
 * refreshGlobalVariables reloads the cache, so it must run before activeGamePlayerClassType or
 * tutorialIsOn are read after startup. Tutorial completion is stored per tutorial, class,
 * character and account. MobileDiffuseShaderPresets groups four shader parameters.
 */
using UnityEngine;
using System;

public struct MobileDiffuseShaderPresets{
	public Color tintColor;
	public float brightness;
	public float saturation;
	public float contrast;
	
	public MobileDiffuseShaderPresets(Color col, float brght, float sat, float cont){
		
		this.tintColor = col;
		this.brightness = brght;
		this.saturation = sat;
		this.contrast = cont;
		
	}
}



public static class Global {

    public static bool debug = true;

    public static GamePlayerClassType activeGamePlayerClassType;
	/// <summary>
	/// Each mask is a single bit: 512 is 1 &lt;&lt; 9, selecting layer 9, up to 16384 for layer 14;
	/// 1 &lt;&lt; 31 is the sign bit, so COL_BARRIER_GATE_MASK is negative.
	/// </summary>
	public static int COL_NOTHING_LAYER_MASK = 512;
	public static int COL_MONSTERS_LAYER_MASK = 1024;
	public static int COL_MAINPLAYER_LAYER_MASK = 2048;
	public static int COL_WALL_LAYER_MASK = 4096;
	public static int COL_BARRIER_GATE_MASK = 1 << 31;
	public static int COL_GROUND_LAYER_MASK = 8192;
	public static int COL_PETS_LAYER_MASK = 16384;
    public static int playerMaxLevel = 50;
    
    // Everything related to tutorial
    public static bool tutorialIsOn = true;
    
    public static void setActiveGamePlayerClassType(GamePlayerClassType gc) {
        PlayerPrefs.SetInt("ActiveGamePlayerClassType", (int)gc);
        PlayerPrefs.Save();
        Global.activeGamePlayerClassType = gc;
        
    }

    /// <summary>
    /// Returns kPlayerClassNone when no class was ever stored.
    /// </summary>
    static GamePlayerClassType getActiveGamePlayerClassType() {
        var result = GamePlayerClassType.kPlayerClassNone;
        if(PlayerPrefs.HasKey("ActiveGamePlayerClassType")){
            result = (GamePlayerClassType)PlayerPrefs.GetInt("ActiveGamePlayerClassType");
        }
        return result;
    }
    
    /// <summary>
    /// tutorialIsOn starts true, but GetTutorialIsOn returns false when the key is absent, so a
    /// refresh with no stored key turns the tutorial flag off.
    /// </summary>
    public static void refreshGlobalVariables() {
        Global.activeGamePlayerClassType = Global.getActiveGamePlayerClassType();
        // Tutorial Properties
        Global.tutorialIsOn = GetTutorialIsOn();
    }
    
    
    
	public static string premiumUserTitle = "Dragon Amulet";
	public static bool userHasPremiumTitle;
    
    
    public static string activeTutorialName;
    
    // tutorial stuff
    public static void SetTutorialIsOn(bool isOn){
        string tag = "TutorialOn";

        int val = (isOn) ? 1 : 0;
        PlayerPrefs.SetInt(tag, val);
        PlayerPrefs.Save();
        Global.tutorialIsOn = isOn;
    }
    
    public static bool GetTutorialIsOn(){
        string tag = "TutorialOn";
        
        bool isOn = false;
        if(PlayerPrefs.HasKey(tag)){
            isOn = PlayerPrefs.GetInt(tag) > 0;
        }
        
        return isOn;
    }
    
    /// <summary>
    /// Returns true without reading the HasCompletedAllTutorial key.
    /// </summary>
    public static bool AllowedToSkipTutorial(){
		return true;
    }

    public static void SetAllowSkipTutorial(bool allow){
        string tag = "HasCompletedAllTutorial";
        
        int val = (allow) ? 1 : 0;
        PlayerPrefs.SetInt(tag, val);
        PlayerPrefs.Save();
        
    }
    /// <summary>
    /// Key example: tutorial X, class value 2, character Hero, account acc1 gives
    /// "CompletedTutorialXForPlayerClass2NameHeroAccountacc1". Completing HomeIntroTutorial also
    /// stores HasCompletedAllTutorial as 1. activeGamePlayerClassType must already hold the current
    /// class.
    /// </summary>
    public static void SetCompletedTutorial(bool hasCompleted, string tutName){

        int playerClassNum = (int)Global.activeGamePlayerClassType;
        var accUsername = GameAccountManager.GetAccountUsername();
        string characterUsername = GameAccountManager.GetActiveCharacterInformation().characterUserName;
        string tutTag = "CompletedTutorial" + tutName + "ForPlayerClass" + playerClassNum + "Name" + characterUsername + "Account" + accUsername;
        
        int val = (hasCompleted) ? 1 : 0;
        PlayerPrefs.SetInt(tutTag, val);
        
        string homeTutName = "HomeIntroTutorial";
        if(hasCompleted && tutName.Equals(homeTutName)){
            Global.SetAllowSkipTutorial(true);
        }
        PlayerPrefs.Save();
        
    }
    
    /// <summary>
    /// Must build exactly the same key as SetCompletedTutorial; if any part differs, the tutorial
    /// reads as not completed.
    /// </summary>
    public static bool HasCompletedTutorial(string tutName){

        int playerClassNum = (int)Global.activeGamePlayerClassType;
        var accUsername = GameAccountManager.GetAccountUsername();
        string characterUsername = GameAccountManager.GetActiveCharacterInformation().characterUserName;
        string tutTag = "CompletedTutorial" + tutName + "ForPlayerClass" + playerClassNum + "Name" + characterUsername + "Account" + accUsername;
        
        bool isOn = false; // default off
        if(PlayerPrefs.HasKey(tutTag)){
            isOn = PlayerPrefs.GetInt(tutTag) > 0;
        }
        
        return isOn;
    }
    
    public static int textSizeModify;
	public static bool playInTestMode;
}
