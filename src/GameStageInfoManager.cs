/*
 * Builds a fixed catalogue of twenty main-story stages when the type is first used, then answers
 * lookups over it. The private constructor runs once from the static constructor. It creates each
 * GameStageInfo with a description shared by its theme group, a running stage number and a stage
 * type. It then sets three score times, registers fixed and chance rewards for each difficulty
 * mode, and appends all stages to allGameStages in number order. Callers reach the catalogue
 * through Instance, whose methods map IDs to cloned stages, numbers to IDs and themes, and IDs to
 * scene names. PossibleGameRewardItem holds one chance reward and derives a doubled chance, capped
 * at 100, through getPercentChanceForUncompletedStage.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Sealed, and its only constructor is private, so the catalogue behind Instance is the only
/// instance that can exist and no subclass can create another.
/// </summary>
public sealed class GameStageInfoManager
{
	
	#region GameStageInfoManagerInstance
	/// <summary>
	/// Assigned once inside the static constructor and never again; a static readonly field can
	/// only be written during type initialization.
	/// </summary>
	private static readonly GameStageInfoManager instance;
	
	/// <summary>
	/// C# runs static field initializers in textual order before this body, so the stage ID strings
	/// declared further down are already set when the private constructor reads them. Turning
	/// instance into a field initializer placed above those ID fields would run the constructor
	/// while they are still null. The runtime runs this body once, before the first access to any
	/// static member of the type.
	/// </summary>
	static GameStageInfoManager(){
		instance = new GameStageInfoManager();
	}
	
	/// <summary>
	/// Builds and fully configures every stage before appending any of them. As a result,
	/// allGameStages holds stages in play order, with index i holding stage number i + 1 (index 0
	/// is stage 1, index 19 is stage 20).
	/// </summary>
	private GameStageInfoManager(){
		//add all game stage infos
		this.allGameStages = new List<GameStageInfo>();
		                       
		// Passed as the last constructor argument. Every main-story stage gets 5. The boss stages
		// get a multiple: 15 (numLoops * 3) for stages 4, 6, 13 and 20, and 10 (numLoops * 2) for
		// stages 10 and 17.
		int numLoops = 5; 
     
        //-------------------- start forest mountains stage 1-6-------------            
        string generalLevelDescString1 = "The forest creatures have banded together and blocked your path. You must destroy all who stand in your way!";
		// Pre-incremented at each construction, so the first stage gets number 1 and the twentieth
		// gets 20. Numbers follow creation order, so inserting or moving a stage block renumbers
		// every stage after it. That shifts the results of getGameStageIDForStageNumber and
		// getGameStageThemeNameForStageNumber, and the scene names paired with IDs in
		// gameSceneNameForStageID would no longer line up with the numbers.
		int stageNumberTrack = 0;		
	    // Every stage block follows the same sequence: construct with its ID field and the next
	    // number, set three score times, then add fixed rewards followed by a paired list of
	    // chance rewards for Normal, Hard and Expert.
	    GameStageInfo gsInfoStage1 = new GameStageInfo("Huntsman's Covert", GameStageInfoManager.gameStageOneID, generalLevelDescString1, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 1, 50, 1200, numLoops);	
	    // All twenty stages in this constructor give the three times in ascending order, for
	    // example 58, 85, 140 here; keep new stages in that order.
	    gsInfoStage1.setTimeRequiredForScoreRatings(58, 85, 140);
	    // Fixed rewards are registered one call per item and per difficulty mode, so one mode can
	    // hold several fixed items, as the boss stages do with Pet Spiritstone, Crystals, Gold and
	    // Pet Food.
	    gsInfoStage1.addInitialRewardItem("Gold", 2000, GameDifficultyMode.kGameDifficultyModeNormal);
        // Names and chances are paired by index, so both arrays must keep the same length and
        // order; here Novice Rags gets 50 and Gem of Life gets 26. The four chances total 176, so
        // the values in one list are not required to sum to 100.
        gsInfoStage1.addPossibleRewardItems(new string[] { "Novice Rags", "Novice Helmet", "Novice Arm Bandages", "Gem of Life" }, new float[] { 50, 50, 50, 26 }, GameDifficultyMode.kGameDifficultyModeNormal);

        gsInfoStage1.addInitialRewardItem("Gold", 5000, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage1.addPossibleRewardItems(new string[] { "Great Boots", "Great Sword","Gem of Strength", "Pet Evolution Stone"}, new float[] { 10, 30, 23, 5 },  GameDifficultyMode.kGameDifficultyModeHard);
        // No Expert block in this constructor adds Gold; Expert fixed rewards are Pet Spiritstone,
        // plus Pet Food from stage 6 on and Crystals on the boss stages 6, 10 and 13.
        gsInfoStage1.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage1.addPossibleRewardItems(new string[] { "Epic Helmet", "Great Armour", "Pet Food", "Gem of Energy", "Great Ring"}, new float[] { 16, 40, 70, 20, 47 }, GameDifficultyMode.kGameDifficultyModeExpert);
        
	    // Later stages repeat stage 1's call sequence. The ID field passed here, not the variable
	    // name, ties each stage to its scene in gameSceneNameForStageID.
	    GameStageInfo gsInfoStage2 = new GameStageInfo("Transcending Glades", GameStageInfoManager.gameStageTwoID , generalLevelDescString1, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 2, 75, 1250, numLoops);	
        gsInfoStage2.setTimeRequiredForScoreRatings(60, 90, 150);
	    gsInfoStage2.addInitialRewardItem("Gold", 2200, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage2.addPossibleRewardItems(new string[] { "Novice Boots", "Novice Necklace", "Novice Ring", "Gem of Energy" }, new float[] { 50, 50, 50, 32 }, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage2.addInitialRewardItem("Gold", 5500, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage2.addPossibleRewardItems(new string[] { "Great Bracers", "Great Sword", "Gem of Strength", "Pet Evolution Stone"}, new float[] { 30, 28, 40, 7},GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage2.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage2.addPossibleRewardItems(new string[] { "Chaos Blade", "Great Necklace", "Pet Food", "Gem of Defence", "Pet Evolution Stone"}, new float[] { 16, 43, 80, 35, 12 },GameDifficultyMode.kGameDifficultyModeExpert);
      
        
	    //whispering willow
        GameStageInfo gsInfoStage3 = new GameStageInfo("Whispering Willows", GameStageInfoManager.gameStageThreeID, generalLevelDescString1, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 3, 150, 1500, numLoops);
        gsInfoStage3.setTimeRequiredForScoreRatings(85, 105, 170);
        gsInfoStage3.addInitialRewardItem("Gold", 2800, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage3.addPossibleRewardItems(new string[] { "Novice Necklace", "Novice Ring", "Gem of Life", "Pet Food" }, new float[] { 50, 40, 39, 30 }, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage3.addInitialRewardItem("Gold", 6000, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage3.addPossibleRewardItems(new string[] { "Great Ring", "Great Boots", "Gem of Defence", "Pet Evolution Stone"}, new float[] { 30, 28, 40, 12},GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage3.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage3.addPossibleRewardItems(new string[] { "Epic Helmet", "Great Bracers", "Pet Food", "Gem of Evasion", "Pet Evolution Stone"}, new float[] { 19, 40, 80, 25, 18 }, GameDifficultyMode.kGameDifficultyModeExpert);

	    // Stage 4 is the first boss stage; like stages 6, 10, 13, 17 and 20 it is created with
	    // kGameStageTypeMainStoryBoss, so a number lookup must name that type to find it.
	    GameStageInfo gsInfoStage4 = new GameStageInfo("The Passing", GameStageInfoManager.gameStageFourID, generalLevelDescString1, (++stageNumberTrack), GameStageType.kGameStageTypeMainStoryBoss, 4, 250, 2000, numLoops * 3);
        gsInfoStage4.setTimeRequiredForScoreRatings(60, 80, 140);
        gsInfoStage4.addInitialRewardItem("Pet Spiritstone", 2, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage4.addInitialRewardItem("Gold", 3000, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage4.addPossibleRewardItems(new string[] { "Novice Ring", "Novice Arm Bandages", "Pet Food", "Pet Evolution Stone"}, new float[] { 50, 50, 36, 12 },GameDifficultyMode.kGameDifficultyModeNormal);
        
        gsInfoStage4.addInitialRewardItem("Pet Spiritstone", 2, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage4.addInitialRewardItem("Gold", 6500, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage4.addPossibleRewardItems(new string[] { "Chaos Blade", "Great Boots", "Gem of Recovery", "Pet Evolution Stone"}, new float[] { 12, 33, 38, 15 },GameDifficultyMode.kGameDifficultyModeHard);
       
        gsInfoStage4.addInitialRewardItem("Pet Spiritstone", 2, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage4.addPossibleRewardItems(new string[] { "Epic Bracers", "Great Sword", "Gem of Strength", "Pet Food", "Pet Evolution Stone"}, new float[] { 27, 40, 45, 75, 24 }, GameDifficultyMode.kGameDifficultyModeExpert);

        GameStageInfo gsInfoStage5 = new GameStageInfo("Bloodaxe Terrority", GameStageInfoManager.gameStageFiveID, generalLevelDescString1, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 5, 380, 2750, numLoops);
        gsInfoStage5.setTimeRequiredForScoreRatings(100, 150, 210);
        gsInfoStage5.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage5.addInitialRewardItem("Gold", 3500, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage5.addPossibleRewardItems(new string[] { "Novice Necklace","Gem of Regeneration",  "Novice Rags", "Pet Evolution Stone"}, new float[] { 41, 43, 24, 15}, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage5.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage5.addInitialRewardItem("Gold", 7000, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage5.addPossibleRewardItems(new string[] { "Epic Helmet", "Great Ring", "Gem of Strength", "Pet Evolution Stone"}, new float[] { 15, 37, 28, 18 }, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage5.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage5.addPossibleRewardItems(new string[] { "Epic Armour", "Epic Necklace", "Gem of Fortune","Pet Food", "Pet Evolution Stone"}, new float[] { 27, 28, 60, 75, 25}, GameDifficultyMode.kGameDifficultyModeExpert);

        GameStageInfo gsInfoStage6 = new GameStageInfo("Arboretum", GameStageInfoManager.gameStageSixID, generalLevelDescString1, (++stageNumberTrack), GameStageType.kGameStageTypeMainStoryBoss, 8, 450, 3500, numLoops * 3);
        gsInfoStage6.setTimeRequiredForScoreRatings(95, 130, 170);
        // In the forest and lava themes, boss stages list up to four fixed items per mode, with
        // the Crystals, Gold and Pet Food counts rising from Normal to Hard.
        gsInfoStage6.addInitialRewardItem("Pet Spiritstone", 5, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage6.addInitialRewardItem("Crystals", 5, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage6.addInitialRewardItem("Gold", 7500, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage6.addInitialRewardItem("Pet Food", 10, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage6.addPossibleRewardItems(new string[] { "Great Armour", "Gem of Life", "Pet Food", "Pet Evolution Stone"}, new float[] { 21, 45, 60, 18 }, GameDifficultyMode.kGameDifficultyModeNormal);

        gsInfoStage6.addInitialRewardItem("Pet Spiritstone", 5, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage6.addInitialRewardItem("Crystals", 7, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage6.addInitialRewardItem("Gold", 15000, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage6.addInitialRewardItem("Pet Food", 15, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage6.addPossibleRewardItems(new string[] { "Epic Ring", "Great Bracers", "Gem of Strength", "Pet Evolution Stone"}, new float[] { 16, 39, 28, 20 }, GameDifficultyMode.kGameDifficultyModeHard);
       
        gsInfoStage6.addInitialRewardItem("Crystals", 10, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage6.addInitialRewardItem("Pet Spiritstone", 5, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage6.addInitialRewardItem("Pet Food", 25, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage6.addPossibleRewardItems(new string[] { "Chaos Blade", "Epic Helmet", "Gem of Strength", "Pet Food", "Pet Evolution Stone"}, new float[] { 29, 28, 80, 75, 27}, GameDifficultyMode.kGameDifficultyModeExpert);

	    //--------------------start lava stage 7 - 13
        string generalLevelDescString2 = "You have reached the fiery caves of the underworld. Fight your way through and you shall be rewarded!";
        //lava world 1
		GameStageInfo gsInfoStage7 = new GameStageInfo("Obsidian Plains", GameStageInfoManager.gameStageSevenID, generalLevelDescString2, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 8, 500, 4000, numLoops);
        // The lava group begins at stage number 7, which getGameStageThemeNameForStageNumber maps
        // to Lava Caves because 7 > 6.
        gsInfoStage7.setTimeRequiredForScoreRatings(85, 130, 200);
        gsInfoStage7.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage7.addInitialRewardItem("Gold", 5000, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage7.addPossibleRewardItems(new string[] { "Great Sword", "Novice Rags", "Gem of Energy", "Pet Evolution Stone"}, new float[] { 15, 35, 38, 15 }, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage7.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage7.addInitialRewardItem("Gold", 12000, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage7.addPossibleRewardItems(new string[] { "Epic Necklace", "Great Boots", "Gem of Fortune", "Pet Food", "Pet Evolution Stone"}, new float[] { 14, 39, 38, 60, 18 }, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage7.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage7.addInitialRewardItem("Pet Food", 2, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage7.addPossibleRewardItems(new string[] { "Epic Ring", "Epic Necklace", "Gem of Strength", "Pet Food", "Pet Evolution Stone"}, new float[] { 24, 21, 80, 75, 30 }, GameDifficultyMode.kGameDifficultyModeExpert);
        
		//lava world 2
		GameStageInfo gsInfoStage8 = new GameStageInfo("Ashcloud Mountains", GameStageInfoManager.gameStageEightID, generalLevelDescString2, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 9, 540, 5200, numLoops);
        gsInfoStage8.setTimeRequiredForScoreRatings(105, 140, 160);
        gsInfoStage8.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage8.addInitialRewardItem("Gold", 5800, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage8.addPossibleRewardItems(new string[] { "Great Armour", "Novice Boots", "Gem of Defence", "Pet Evolution Stone"}, new float[] { 16, 37, 28, 17 }, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage8.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage8.addInitialRewardItem("Gold", 14500, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage8.addPossibleRewardItems(new string[] { "Epic Bracers", "Gem of Life", "Gem of Recovery", "Pet Food", "Pet Evolution Stone"}, new float[] { 13, 36, 18, 60, 18 }, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage8.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage8.addInitialRewardItem("Pet Food", 3, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage8.addPossibleRewardItems(new string[] { "Epic Helmet", "Great Ring", "Gem of Life",  "Gem of Strength", "Pet Evolution Stone"}, new float[] { 24, 41, 29, 46, 30 }, GameDifficultyMode.kGameDifficultyModeExpert);
        
		//lava world 3
		GameStageInfo gsInfoStage9 = new GameStageInfo("The Mines", GameStageInfoManager.gameStageNineID, generalLevelDescString2, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 10, 650, 6500, numLoops);
        gsInfoStage9.setTimeRequiredForScoreRatings(125, 160, 220);
        gsInfoStage9.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage9.addInitialRewardItem("Gold", 6800, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage9.addPossibleRewardItems(new string[] { "Great Helmet", "Novice Sword", "Gem of Life", "Pet Food"}, new float[] { 17, 37, 38, 75 }, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage9.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage9.addInitialRewardItem("Gold", 16500, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage9.addPossibleRewardItems(new string[] { "Epic Blade", "Great Armour", "Gem of Life", "Pet Food", "Pet Evolution Stone"}, new float[] { 14, 36, 48, 60, 19 }, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage9.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage9.addInitialRewardItem("Pet Food", 4, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage9.addPossibleRewardItems(new string[] { "Chaos Blade", "Gem of Fortune", "Gem of Life",  "Gem of Defence", "Pet Evolution Stone"}, new float[] { 24, 29, 46, 35, 31}, GameDifficultyMode.kGameDifficultyModeExpert);
        
		//lava world 4
		GameStageInfo gsInfoStage10 = new GameStageInfo("The Eye Of Tartarus", GameStageInfoManager.gameStageTenID , generalLevelDescString2, (++stageNumberTrack), GameStageType.kGameStageTypeMainStoryBoss , 11, 820, 7850, numLoops*2);
	    gsInfoStage10.setTimeRequiredForScoreRatings(120, 150, 210);
        gsInfoStage10.addInitialRewardItem("Pet Spiritstone", 3, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage10.addInitialRewardItem("Crystals", 5, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage10.addInitialRewardItem("Gold", 8000, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage10.addInitialRewardItem("Pet Food", 20, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage10.addPossibleRewardItems(new string[] { "Great Ring", "Gem of Evasion", "Pet Food", "Pet Evolution Stone"}, new float[] { 18, 26, 62, 20 }, GameDifficultyMode.kGameDifficultyModeNormal);
     
        gsInfoStage10.addInitialRewardItem("Pet Spiritstone", 3, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage10.addInitialRewardItem("Crystals", 8, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage10.addInitialRewardItem("Gold", 19000, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage10.addInitialRewardItem("Pet Food", 25, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage10.addPossibleRewardItems(new string[] { "Epic Armour", "Great Necklace", "Gem of Strength", "Pet Food", "Pet Evolution Stone"}, new float[] { 17, 39, 40, 70, 25 }, GameDifficultyMode.kGameDifficultyModeHard);
     
        gsInfoStage10.addInitialRewardItem("Crystals", 10, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage10.addInitialRewardItem("Pet Spiritstone", 3, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage10.addInitialRewardItem("Pet Food", 30, GameDifficultyMode.kGameDifficultyModeExpert);
        // The Expert chance lists of stages 10 and 13 include Pet Spiritstone as a chance item (4
        // and 5), in addition to the fixed Pet Spiritstones added above.
        gsInfoStage10.addPossibleRewardItems(new string[] { "Epic Armour", "Epic Bracers",   "Gem of Regeneration",  "Pet Evolution Stone",  "Pet Spiritstone"}, new float[] { 27, 26, 32, 34, 4}, GameDifficultyMode.kGameDifficultyModeExpert);
     
        //lave world 5
		GameStageInfo gsInfoStage11 = new GameStageInfo("Scorching Isles", GameStageInfoManager.gameStage11ID, generalLevelDescString2, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 12, 950, 9000, numLoops);
        gsInfoStage11.setTimeRequiredForScoreRatings(105, 145, 190); 
        gsInfoStage11.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage11.addInitialRewardItem("Gold", 9500, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage11.addPossibleRewardItems(new string[] { "Great Necklace", "Novice Arm Bandages", "Gem of Energy", "Pet Evolution Stone"}, new float[] { 15, 48, 38, 21 }, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage11.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage11.addInitialRewardItem("Gold", 22500, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage11.addPossibleRewardItems(new string[] { "Epic Boots", "Great Sword", "Gem of Life", "Pet Food", "Pet Evolution Stone"}, new float[] { 16, 36, 48, 60, 26 }, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage11.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage11.addInitialRewardItem("Pet Food", 5, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage11.addPossibleRewardItems(new string[] { "Epic Blade", "Epic Ring", "Gem of Fortune",  "Gem of Life",  "Pet Evolution Stone"}, new float[] { 24, 29, 36, 27, 35 }, GameDifficultyMode.kGameDifficultyModeExpert);
        
		//lave world 6
		GameStageInfo gsInfoStage12 = new GameStageInfo("Traitor's Summit", GameStageInfoManager.gameStage12ID, generalLevelDescString2, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 13, 1080, 10500, numLoops);
        gsInfoStage12.setTimeRequiredForScoreRatings(130, 170, 240);
        gsInfoStage12.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage12.addInitialRewardItem("Gold", 11000, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage12.addPossibleRewardItems(new string[] { "Great Boots", "Novice Ring", "Gem of Life", "Pet Evolution Stone"}, new float[] { 21, 46, 48, 22 }, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage12.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage12.addInitialRewardItem("Gold", 24000, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage12.addPossibleRewardItems(new string[] { "Epic Ring", "Great Armour", "Gem of Energy", "Pet Food", "Pet Evolution Stone"}, new float[] { 19, 46, 48, 80, 28 }, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage12.addInitialRewardItem("Pet Spiritstone", 1, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage12.addInitialRewardItem("Pet Food", 5, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage12.addPossibleRewardItems(new string[] { "Epic Boots", "Epic Bracers", "Gem of Recovery",  "Gem of Life",  "Pet Evolution Stone"}, new float[] { 26, 31, 39, 42, 35 }, GameDifficultyMode.kGameDifficultyModeExpert);
        
		//lave world 7
		GameStageInfo gsInfoStage13 = new GameStageInfo("Ruins Of The Immortals", GameStageInfoManager.gameStage13ID, generalLevelDescString2, (++stageNumberTrack), GameStageType.kGameStageTypeMainStoryBoss, 15, 1225, 12500, numLoops * 3);
	    // Stage 13 is the last number reported as Lava Caves: 13 passes the > 6 test but not the >
	    // 13 test.
	    gsInfoStage13.setTimeRequiredForScoreRatings(120, 160, 210);
        gsInfoStage13.addInitialRewardItem("Pet Spiritstone", 5, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage13.addInitialRewardItem("Crystals", 8, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage13.addInitialRewardItem("Gold", 13000, GameDifficultyMode.kGameDifficultyModeNormal);
        gsInfoStage13.addPossibleRewardItems(new string[] { "Great Sword", "Great Helmet", "Gem of Strength", "Pet Evolution Stone"}, new float[] { 26, 29, 18, 25 }, GameDifficultyMode.kGameDifficultyModeNormal);
       
        gsInfoStage13.addInitialRewardItem("Pet Spiritstone", 5, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage13.addInitialRewardItem("Crystals", 10, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage13.addInitialRewardItem("Gold", 35000, GameDifficultyMode.kGameDifficultyModeHard);
        gsInfoStage13.addPossibleRewardItems(new string[] { "Epic Armour", "Great Necklace", "Great Ring",  "Gem of Strength",  "Pet Evolution Stone"}, new float[] { 28, 46, 38, 32, 30 }, GameDifficultyMode.kGameDifficultyModeHard);
        
		gsInfoStage13.addInitialRewardItem("Crystals", 15, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage13.addInitialRewardItem("Pet Spiritstone", 5, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage13.addInitialRewardItem("Pet Food", 15, GameDifficultyMode.kGameDifficultyModeExpert);
        gsInfoStage13.addPossibleRewardItems(new string[] { "Epic Armour", "Epic Helmet",   "Gem of Recovery", "Pet Evolution Stone",  "Pet Spiritstone"}, new float[] { 34, 36, 32, 40, 5 }, GameDifficultyMode.kGameDifficultyModeExpert);
        //-------------------------start ice stage 14-20 
        string generalLevelDescString3 = "The temperature has suddenly dropped and new enemies have appeared. It seems you must battle your way through this frozen world!";
		//ice world 1
		GameStageInfo gsInfoStage14 = new GameStageInfo("The Forest Of Gelid Gales", GameStageInfoManager.gameStage14ID, generalLevelDescString3, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 15, 75, 1250, numLoops);
	   	// The ice stages 14 to 20 are configured here with score times only; this constructor adds
	   	// no fixed or chance reward items for them.
	   	gsInfoStage14.setTimeRequiredForScoreRatings(80, 100, 160);
	 
		//ice world 2
		GameStageInfo gsInfoStage15 = new GameStageInfo("Icebound Plains", GameStageInfoManager.gameStage15ID, generalLevelDescString3, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 16, 75, 1250, numLoops);
	   	gsInfoStage15.setTimeRequiredForScoreRatings(80, 100, 160);
	  
		//ice world 3
		GameStageInfo gsInfoStage16 = new GameStageInfo("Azure Hills", GameStageInfoManager.gameStage16ID, generalLevelDescString3, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 17, 75, 1250, numLoops);
	   	gsInfoStage16.setTimeRequiredForScoreRatings(80, 100, 160);

	 
		//ice world 4
		GameStageInfo gsInfoStage17 = new GameStageInfo("Frozen Isles", GameStageInfoManager.gameStage17ID, generalLevelDescString3, (++stageNumberTrack), GameStageType.kGameStageTypeMainStoryBoss, 19, 75, 1250, numLoops * 2);
	   	gsInfoStage17.setTimeRequiredForScoreRatings(80, 100, 160);
       
		//ice world 5
		GameStageInfo gsInfoStage18 = new GameStageInfo("Frostbreath Mountains", GameStageInfoManager.gameStage18ID, generalLevelDescString3, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 20, 75, 1250, numLoops);
	   	gsInfoStage18.setTimeRequiredForScoreRatings(80, 100, 160);
	   	
		//ice world 6
		GameStageInfo gsInfoStage19 = new GameStageInfo("Glaciers Pass", GameStageInfoManager.gameStage19ID, generalLevelDescString3, (++stageNumberTrack), GameStageType.kGameStageTypeMainStory, 21, 75, 1250, numLoops);
	   	gsInfoStage19.setTimeRequiredForScoreRatings(80, 100, 160);
	   	
 
		//ice world 7 boss
		GameStageInfo gsInfoStage20 = new GameStageInfo("Highlander's Summit", GameStageInfoManager.gameStage20ID, generalLevelDescString3, (++stageNumberTrack), GameStageType.kGameStageTypeMainStoryBoss, 25, 75, 1250, numLoops * 3);
		gsInfoStage20.setTimeRequiredForScoreRatings(80, 100, 160);
		  
        // Append order defines list order. Lookups scan from the front, so this order also decides
        // which entry getGameStageIDForStageNumber returns first if two ever shared a number and
        // type.
        this.allGameStages.Add(gsInfoStage1);
        this.allGameStages.Add(gsInfoStage2);
        this.allGameStages.Add(gsInfoStage3);
        this.allGameStages.Add(gsInfoStage4);
        this.allGameStages.Add(gsInfoStage5);
        this.allGameStages.Add(gsInfoStage6);

        this.allGameStages.Add(gsInfoStage7);
        this.allGameStages.Add(gsInfoStage8);
        this.allGameStages.Add(gsInfoStage9);
        this.allGameStages.Add(gsInfoStage10);
        this.allGameStages.Add(gsInfoStage11);
        this.allGameStages.Add(gsInfoStage12);
        this.allGameStages.Add(gsInfoStage13);

        this.allGameStages.Add(gsInfoStage14);
        this.allGameStages.Add(gsInfoStage15);
        this.allGameStages.Add(gsInfoStage16);
        this.allGameStages.Add(gsInfoStage17);
        this.allGameStages.Add(gsInfoStage18);
        this.allGameStages.Add(gsInfoStage19);
        this.allGameStages.Add(gsInfoStage20);
	}
	
	/// <summary>
	/// Reading this, or any other static member, for the first time triggers the static
	/// constructor, which builds the whole stage list before the value is returned.
	/// </summary>
	public static GameStageInfoManager Instance{
		get{
			return instance;
		}
	}
	#endregion
	
	#region Fields
	/// <summary>
	/// Assigned by field initializers before the static constructor body runs. These strings are
	/// passed into the stage constructors and also used as keys in gameSceneNameForStageID, so each
	/// must stay distinct and non-null or Dictionary.Add throws there.
	/// </summary>
	public static string gameStageOneID = "GameStageForestMountainMapV1";
	public static string gameStageTwoID = "GameStageForestMountainMapV2";
	public static string gameStageThreeID = "GameStageForestMountainMapV3";
	public static string gameStageFourID = "GameStageForestMountainMapV4";
	public static string gameStageFiveID = "GameStageForestMountainMapV5";
	public static string gameStageSixID = "GameStageForestMountainMapV6";
	
	/// <summary>
	/// Lava IDs for stages 7 to 13. The string suffix restarts at V1 within the theme, while the
	/// field names continue the global stage count.
	/// </summary>
	public static string gameStageSevenID = "GameStageLavaCaveMapV1";
	public static string gameStageEightID = "GameStageLavaCaveMapV2";
	public static string gameStageNineID = "GameStageLavaCaveMapV3";
	public static string gameStageTenID = "GameStageLavaCaveMapV4";
	public static string gameStage11ID = "GameStageLavaCaveMapV5";
	public static string gameStage12ID = "GameStageLavaCaveMapV6";
	public static string gameStage13ID = "GameStageLavaCaveMapV7";
	
	/// <summary>
	/// Ice IDs for stages 14 to 20, again numbered V1 to V7 inside the theme.
	/// </summary>
	public static string gameStage14ID = "GameStageIceMountainsMapV1";
	public static string gameStage15ID = "GameStageIceMountainsMapV2";
	public static string gameStage16ID = "GameStageIceMountainsMapV3";
	public static string gameStage17ID = "GameStageIceMountainsMapV4";
	public static string gameStage18ID = "GameStageIceMountainsMapV5";
	public static string gameStage19ID = "GameStageIceMountainsMapV6";
	public static string gameStage20ID = "GameStageIceMountainsMapV7";
	
	/// <summary>
	/// No stage in allGameStages and no entry in the scene table uses this ID, so
	/// getGameStageInfoForStageID returns null for it.
	/// </summary>
	public static string gameStageSurvivalChallengeID = "GameStageSurvivalChallengeID";
	
  
	#endregion
	
	#region Variable declaration
	
	/// <summary>
	/// Filled once by the private constructor with the twenty stage definitions in stage-number
	/// order; getGameStageInfoForStageID hands out clones of its elements rather than the elements
	/// themselves.
	/// </summary>
	public List<GameStageInfo> allGameStages;
	#endregion
	
	#region Methods
	
    // input: game stage id
    // returns: the GameStageInfo object
	public GameStageInfo getGameStageInfoForStageID(string gameStageID)
	{
		// Stays null unless some entry's stageID equals the argument.
		GameStageInfo retObj = null;
		
		// Scans every entry without stopping at a match, so if two entries shared an ID the later
		// one's clone would be returned; with the distinct ID fields used here, at most one entry
		// matches.
		foreach(GameStageInfo g in this.allGameStages)
		{
			// string.Equals with a string argument compares ordinally and is case-sensitive, so
			// "gamestageforestmountainmapv1" finds nothing. A null gameStageID equals no string
			// and leads to a null result.
			if(g.stageID.Equals(gameStageID))
			{
				retObj = g.SerializedClone();
			}
		}
		
		// Returns a copy, so a stage run or a saved clear does not change the game-wide definition.
		// Returns null when no stage has the given ID, including gameStageSurvivalChallengeID,
		// which has no entry in allGameStages. Callers must check for null.
		return retObj;
	}

    // input: gameStageNum (1-20);
    // return: the GameStageID value
    public string getGameStageIDForStageNumber( int stageNum, GameStageType gsType)
    {
        // Returns at the first entry, in list order, that matches both the number and the type.
        foreach (GameStageInfo gInfo in this.allGameStages)
        {
           // Both tests must hold. Asking for stage 4 with kGameStageTypeMainStory finds nothing,
           // because stage 4 was created with kGameStageTypeMainStoryBoss; the loop then falls
           // through to the empty-string result.
           if( (gInfo.stageNumber == stageNum) && (gInfo.gameStageType == gsType ))
           {
               return gInfo.stageID;
           }    
        }

        // An empty string, not null, signals no match. This covers numbers outside 1 to 20 and
        // number and type pairs that no stage was created with.
        return string.Empty;
    }
    public string getGameStageThemeNameForStageNumber(int stageNum, GameStageType gsType)
    {
        // Forest Mountains is the starting value, so any number of 6 or less, including zero and
        // negatives, keeps it.
        string retStr = "Forest Mountains";

        // The checks run from low to high, and each later one overwrites the earlier result. Stage
        // 10 gets Lava Caves here and fails the > 13 test, so it keeps that value; stage 14 passes
        // both tests and ends as Ice World.
        if (stageNum > 6)
        {
            retStr = "Lava Caves";
        }

        // Any number above 13, even one past 20, gives Ice World. These bounds are written into
        // this method, not read from allGameStages, so they must be edited by hand if a theme
        // gains or loses stages.
        if (stageNum > 13)
        {
            retStr = "Ice World";
        }
		
        return retStr;
    }
    
    // method to find the mapping of the stageID to the actual name of the game scene asset
    // input: stageID
    // return: the name of the file to the game scene
    public string gameSceneNameForStageID(string stageID)
    {
        // Built fresh on every call and dropped after the lookup. Add throws ArgumentException if
        // two ID fields hold the same string, and ArgumentNullException if one of them is null.
        Dictionary<string, string> gameStageIDSceneMapping = new Dictionary<string, string>();
		
        // Scene names carry the stage number as two digits, GameStage01 to GameStage20, matching
        // the stageNumberTrack order in the constructor.
        gameStageIDSceneMapping.Add(gameStageOneID, "GameStage01");
        gameStageIDSceneMapping.Add(gameStageTwoID, "GameStage02");
        gameStageIDSceneMapping.Add(gameStageThreeID, "GameStage03");
        gameStageIDSceneMapping.Add(gameStageFourID, "GameStage04");
        gameStageIDSceneMapping.Add(gameStageFiveID, "GameStage05");
        gameStageIDSceneMapping.Add(gameStageSixID, "GameStage06");

        gameStageIDSceneMapping.Add(gameStageSevenID, "GameStage07");
        gameStageIDSceneMapping.Add(gameStageEightID, "GameStage08");
        gameStageIDSceneMapping.Add(gameStageNineID, "GameStage09");
        gameStageIDSceneMapping.Add(gameStageTenID, "GameStage10");
        gameStageIDSceneMapping.Add(gameStage11ID, "GameStage11");
        gameStageIDSceneMapping.Add(gameStage12ID, "GameStage12");
        gameStageIDSceneMapping.Add(gameStage13ID, "GameStage13");

        gameStageIDSceneMapping.Add(gameStage14ID, "GameStage14");
        gameStageIDSceneMapping.Add(gameStage15ID, "GameStage15");
        gameStageIDSceneMapping.Add(gameStage16ID, "GameStage16");
        gameStageIDSceneMapping.Add(gameStage17ID, "GameStage17");
        gameStageIDSceneMapping.Add(gameStage18ID, "GameStage18");
        gameStageIDSceneMapping.Add(gameStage19ID, "GameStage19");
        gameStageIDSceneMapping.Add(gameStage20ID, "GameStage20");

        // The indexer throws KeyNotFoundException for an ID with no entry, such as
        // gameStageSurvivalChallengeID or the empty string that getGameStageIDForStageNumber
        // returns on no match. It throws ArgumentNullException for null.
        return gameStageIDSceneMapping[stageID];
    }
	#endregion
}

/// <summary>
/// One chance-based reward tied to one difficulty mode; the attribute lets serializers that honour
/// it include the public fields below.
/// </summary>
[System.Serializable]
public class PossibleGameRewardItem
{
    // usually the item name is a clue to what the item is. 
    public string rewardItemName;

    /// <summary>
    /// A percentage on a 0 to 100 scale; getPercentChanceForUncompletedStage caps its doubled value
    /// at 100.
    /// </summary>
    public float percentChanceToGetItem;
    public GameDifficultyMode itemForGameDifficultyMode;
    /// <summary>
    /// Never set by the constructor, so it stays false unless code assigns it after construction.
    /// </summary>
    public bool isOneTimeOnlyItem;
    /// <summary>
    /// Left unset by the constructor, so every instance starts with a count of 1 until changed.
    /// </summary>
    public int itemCount = 1;

    /// <summary>
    /// Sets only name, chance and mode; isOneTimeOnlyItem and itemCount keep their defaults.
    /// </summary>
    public PossibleGameRewardItem(string itemNme, float percentChance, GameDifficultyMode diffMode)
    {
        this.rewardItemName = itemNme;
        this.percentChanceToGetItem = percentChance;
        this.itemForGameDifficultyMode = diffMode;
    }
    /// <summary>
    /// Doubles the stored chance and caps the result at 100. For example, 26 becomes 52, 50 becomes
    /// exactly 100 and is kept, and 60 becomes 120 and is cut to 100. There is no lower bound, so a
    /// negative chance comes back doubled, for example -5 as -10.
    /// </summary>
    public float getPercentChanceForUncompletedStage()
    {
        float retActualPercentChance = this.percentChanceToGetItem * 2;

        // The test is strictly greater than, so a doubled value of exactly 100 passes through
        // untouched, which gives the same result as capping it.
        if (retActualPercentChance > 100)
            retActualPercentChance = 100;

        return retActualPercentChance;
    }
}
