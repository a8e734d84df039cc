/*
 * Builds all storyline dialog sets in a private constructor that runs once for the static
 * instance, then serves them by stage. Each StorylineDialogData gets a client-trigger flag, a room
 * number, a prefs flag and a stage tag in isForGameStageNumber; some also get an auto-trigger
 * condition from setAutoTriggerConditions, and each gets its lines in order through
 * addConversation. The sets are then appended to allStorylineDialogs in groups, and
 * GetAllDialogsForStageNumber filters that list by tag while keeping list order. Dorcha sets are
 * tagged 1 to 6 and Milleadh sets 7 to 13, while two sets gated on a stage-cleared value are
 * tagged 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A plain class rather than a component; its content exists only in memory and is built when the
/// static instance field is initialised.
/// </summary>
public class StorylineDialogDatabase
{
	/// <summary>
	/// Filled by the constructor in Add order, and the trailing //N comments on the Add calls
	/// record each set's position, so inserting a set shifts every number after it. Within one
	/// stage, this order is also the order in which GetAllDialogsForStageNumber returns the sets.
	/// </summary>
	public List<StorylineDialogData> allStorylineDialogs; //all the dialogs in the game
	
	/// <summary>
	/// The public static names serve as speaker names passed to addConversation and, for several of
	/// them, as text spliced into lines, so a rename updates both.
	/// </summary>
	public static string GameStory_GuideName = "Reveria";
	private string GameStory_GuideSprite = "GuideCharacterAvatarCutout";
	
	public static string GameStory_AntagonistName = "The Herald";
	/// <summary>
	/// Sprite names are passed as the fourth addConversation argument next to the matching speaker
	/// name; the player's lines pass none.
	/// </summary>
	private string GameStory_AntagonistSprite = "EvilNecromancerCutout";
	
	public static string GameStory_UnknownVoiceName = "Mysterious Entity";
	/// <summary>
	/// Used with GameStory_UnknownVoiceName in stages 4, 6 and 10, for lines spoken by a voice with
	/// no named speaker.
	/// </summary>
	private string GameStory_UnknownVoiceSprite = "MysteriousAvatar02_Dialog";
	
	//boss names
	public static string GameStory_MountainKingName = "Serpent King";
	/// <summary>
	/// Passed with the boss lines of stage 6 rooms 3 and 4, except one room 3 line that gives its
	/// sprite as a literal string.
	/// </summary>
	private string GameStory_MountainKingSprite = "MonsterBossAvatars_01_1_Dialog";
	
	public static string GameStory_LavaPitsBossName = "Flaming Wolf";
	/// <summary>
	/// Used for every boss line in stage 10 rooms 2 and 3.
	/// </summary>
	private string GameStory_LavaPitsBossSprite = "MonsterBossAvatars_02_1_Dialog";
	
	public static string GameStory_InfernoBossName = "Inferno";
	/// <summary>
	/// Used in stage 13 rooms 3 and 4, including the opening lines where the speaker is shown as
	/// "???" before the name is given.
	/// </summary>
	private string GameStory_InfernoBossSprite = "MonsterBossAvatars_02_2_Dialog";
	
	/// <summary>
	/// Has no sprite field; the name appears only inside the text of stage 13 room 3 and 4 lines
	/// and of the second stage-0 set.
	/// </summary>
	public static string GameStory_FinalBossName = "Demon-Lord";
	
	//singleton
	private static readonly StorylineDialogDatabase instance = new StorylineDialogDatabase();
		
	/// <summary>
	/// GameStory_Chapter3Name is spliced twice into the guide's lines of the second stage-0 set.
	/// </summary>
	private string GameStory_Chapter1Name = "Dorcha";
	private string GameStory_Chapter2Name = "Milleadh";
	private string GameStory_Chapter3Name = "Hoarfrost";
	
	/// <summary>
	/// Private, so the only object is the static one behind Instance, and this body runs once when
	/// that field is initialised.
	/// </summary>
	private StorylineDialogDatabase()
	{						
		//INITIAL SETUP!		
		allStorylineDialogs = new List<StorylineDialogData>();	
		
		//**AREA 1 ------------------------------------------------------------------------------------------------
		
		//room 1	
		bool shouldTriggerInClient = true;
		// Both flags keep these values for the whole constructor. Every set here passes
		// bypassMultiDialogPrefsUpdate as true, and three sets pass !shouldTriggerInClient, that
		// is false, as the first argument: the two stage-0 sets and stage 7 room 2. Changing
		// either local would change every set built from it.
		bool bypassMultiDialogPrefsUpdate = true;

		// Every "You" line goes on the left, and every other speaker, the pet included, goes on
		// the right.
		StoryDialogConversationSide leftSide = StoryDialogConversationSide.kDialogSideLeft;
		StoryDialogConversationSide rightSide = StoryDialogConversationSide.kDialogSideRight;
		
		// stgNum is 1 here and is incremented once per area through area 6, giving stages 1 to 6
		// for Dorcha; from area 7 on it is assigned 7 to 13 directly.
		int stgNum = 1;		
		// The second argument is the room number, which matches the roomID in the comments and
		// counts from 1 within each stage; convoID is the zero-based order of addConversation
		// calls on the set.
		StorylineDialogData set_Room1_CanGuideTeleportIntro = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		// GetAllDialogsForStageNumber matches on this tag alone, so a set must be tagged with its
		// stage to be returned for that stage.
		set_Room1_CanGuideTeleportIntro.isForGameStageNumber = stgNum;
		
		// roomID 1 / convoID 0
		set_Room1_CanGuideTeleportIntro.addConversation("You", leftSide, "Hrmm. Did the Shadow Slayers want me to come this way ? ");
		// roomID 1 / convoID 1
		set_Room1_CanGuideTeleportIntro.addConversation("You", leftSide, "These damned woodlands may be the death of me.");
		// roomID 1 / convoID 2
		set_Room1_CanGuideTeleportIntro.addConversation("You", leftSide, "I better push through. According to my summons, The Guide should be nearby.");
		
		// Rooms 1 and 2 of stage 1 are player-only, and no stage 1 set calls
		// setAutoTriggerConditions.
		StorylineDialogData set_Room2_CanGuideTeleport = new StorylineDialogData(shouldTriggerInClient, 2, bypassMultiDialogPrefsUpdate);
		set_Room2_CanGuideTeleport.isForGameStageNumber = stgNum;
		
		// roomID 2 / convoID 0
		set_Room2_CanGuideTeleport.addConversation("You", leftSide, "Have the Woodlands of Dorcha always been so infested with Demons?");
		// roomID 2 / convoID 1
		set_Room2_CanGuideTeleport.addConversation("You", leftSide, "I'm sure I'm not getting paid enough for this.");
		
		
		// Room 3 holds the first exchange with the guide: fourteen lines, convo 0 to 13, strictly
		// alternating between right and left. The speaker here is the literal "Guide" rather than
		// GameStory_GuideName.
		StorylineDialogData set_Room3_CanGuideTeleport = new StorylineDialogData(shouldTriggerInClient, 3, bypassMultiDialogPrefsUpdate);
		set_Room3_CanGuideTeleport.isForGameStageNumber = stgNum;
		
		// roomID 3 / convoID 0		
		set_Room3_CanGuideTeleport.addConversation("Guide", rightSide, "Late, as usual.");
		
		// roomID 3 / convoID 1
		set_Room3_CanGuideTeleport.addConversation("You", leftSide, "Perhaps if you'd told me Dorcha was so full of Demons, I'd be on time.");
		// roomID 3 / convoID 2
		set_Room3_CanGuideTeleport.addConversation("Guide", rightSide, "Is it always someone else's fault, with you?");
		// roomID 3 / convoID 3
		set_Room3_CanGuideTeleport.addConversation("You", leftSide, "Not always. Just mostly. Now, what's the job we have?");
		// roomID 3 / convoID 4
		set_Room3_CanGuideTeleport.addConversation("Guide", rightSide, "The Shadow Slayers have been hired to rid the woods of the Demonic infestation.");
		// roomID 3 / convoID 5
		set_Room3_CanGuideTeleport.addConversation("You", leftSide, "Sounds fun - Do you know where they came from? ");
		// roomID 3 / convoID 6
		set_Room3_CanGuideTeleport.addConversation("Guide", rightSide, "Do you care?");
		// roomID 3 / convoID 7
		set_Room3_CanGuideTeleport.addConversation("You", leftSide, "I suppose not. If it's alive, I can kill it. ");
		// roomID 3 / convoID 8
		set_Room3_CanGuideTeleport.addConversation("Guide", rightSide, "You'd best get to it. I'll be waiting at the Town Portal when you're done.");
		// roomID 3 / convoID 9
		set_Room3_CanGuideTeleport.addConversation("You", leftSide, "Very well.");
		// roomID 3 / convoID 10
		set_Room3_CanGuideTeleport.addConversation("Guide", rightSide, "Oh, one more thing?");
		// roomID 3 / convoID 11
		set_Room3_CanGuideTeleport.addConversation("You", leftSide, "What?");
		// roomID 3 / convoID 12
		set_Room3_CanGuideTeleport.addConversation("Guide", rightSide, "Don't embarrass me again.");
		// roomID 3 / convoID 13
		set_Room3_CanGuideTeleport.addConversation("You", leftSide, "Heh. I wouldn't dream of it!");			
		
		
		//**AREA 2 ------------------------------------------------------------------------------------------------
		
		//room 1	
		stgNum++;
		// Area 2 is stage 2, because stgNum was incremented just above; each later Dorcha area
		// relies on the same increment.
		StorylineDialogData set2_Room1_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set2_Room1_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set2_Room1_PlayerAlone.addConversation("You", leftSide, "Urgh. Demons of the woods, relentless and a waste of my time.");
		// roomID 1 / convoID 1
		set2_Room1_PlayerAlone.addConversation("You", leftSide, "How you all bore me…");		
		
		// Convo 1 builds its text with GameStory_GuideName, so the guide's displayed name and this
		// line change together.
		StorylineDialogData set2_Room2_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 2, bypassMultiDialogPrefsUpdate);
		set2_Room2_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 2 / convoID 0
		set2_Room2_PlayerAlone.addConversation("You", leftSide, "What manner of demons are these, that walk so freely in the sunlight?");
		// roomID 2 / convoID 1
		set2_Room2_PlayerAlone.addConversation("You", leftSide, "If "+GameStory_GuideName+" would tell me more, perhaps I’d be more adequately prepared.");
		// roomID 2 / convoID 2
		set2_Room2_PlayerAlone.addConversation("You", leftSide, "The last thing I need is to be ambushed by something like a massive hydra with two heads.");
		
		
		//**AREA 3------------------------------------------------------------------------------------------------
		
		//room 1	
		stgNum++;
		// Stage 3: neither of its two room sets calls setAutoTriggerConditions.
		StorylineDialogData set3_Room1_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set3_Room1_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set3_Room1_PlayerAlone.addConversation("You", leftSide, "By, Gwynn- Are these woods without end?");
		// roomID 1 / convoID 1
		set3_Room1_PlayerAlone.addConversation("You", leftSide, "When I started I thought I wasn’t getting paid enough- Now I’m certain of it.");
		
		// Antagonist lines pass GameStory_AntagonistSprite as a fourth argument, while the
		// player's lines pass only speaker, side and text. Convo 6 adds kDialogActionFadeOutAvatar
		// as a fifth argument, so the action belongs to that line, and the player's three closing
		// lines follow it with no avatar argument.
		StorylineDialogData set3_Room2_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 2, bypassMultiDialogPrefsUpdate);
		set3_Room2_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 2 / convoID 0
		set3_Room2_PlayerAlone.addConversation(GameStory_AntagonistName, rightSide, "These woods are slick with shadows, and you’ve come to destroy them.", GameStory_AntagonistSprite);
		// roomID 2 / convoID 1
		set3_Room2_PlayerAlone.addConversation(GameStory_AntagonistName, rightSide, "The Demons of the Dorcha Woodlands will not go quietly into the night.", GameStory_AntagonistSprite);
		// roomID 2 / convoID 2
		set3_Room2_PlayerAlone.addConversation("You", leftSide, "What black and midnight scum are you, exactly?");
		// roomID 2 / convoID 3
		set3_Room2_PlayerAlone.addConversation("You", leftSide, "Do you speak only in riddles?");
		// roomID 2 / convoID 4
		set3_Room2_PlayerAlone.addConversation(GameStory_AntagonistName, rightSide, "They will not surrender the Dawnblade. Not to you, or any other. Your quest is folly.", GameStory_AntagonistSprite);
		// roomID 2 / convoID 5
		set3_Room2_PlayerAlone.addConversation("You", leftSide, "My ‘quest’ might be underpaying, but it’s hardly ‘folly.’");
		// roomID 2 / convoID 6
		set3_Room2_PlayerAlone.addConversation(GameStory_AntagonistName, rightSide, "Death awaits beyond these trees. Your quest is folly…", GameStory_AntagonistSprite, StoryDialogAction.kDialogActionFadeOutAvatar);
		// roomID 2 / convoID 7
		set3_Room2_PlayerAlone.addConversation("You", leftSide, "I just said it WASN’T folly, you strange fool!");
		// roomID 2 / convoID 8
		set3_Room2_PlayerAlone.addConversation("You", leftSide, "Come back now, so I can correct you again!");
		// roomID 2 / convoID 9
		set3_Room2_PlayerAlone.addConversation("You", leftSide, "*sigh* Twisted prophets and sunburnt demons… What is the land coming to?");		
		
				
		//**AREA 4------------------------------------------------------------------------------------------------		
		stgNum++;		
		//room 1
		StorylineDialogData set4_Room1_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		// Stage 4: room 1 includes a "Pet" speaker on the right side with no sprite argument.
		set4_Room1_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set4_Room1_PlayerAlone.addConversation("You", leftSide, "I must say, I’m nothing if not persistent.");
		// roomID 1 / convoID 1
		set4_Room1_PlayerAlone.addConversation("Pet", rightSide, ". . .");
		// roomID 1 / convoID 2
		set4_Room1_PlayerAlone.addConversation("You", leftSide, "Anyway. Let’s get on with it.");	
		
		// Stage 4 room 2 introduces the unknown voice; like room 1, it sets no auto-trigger
		// condition.
		StorylineDialogData set4_Room2_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 2, bypassMultiDialogPrefsUpdate);
		// Unknown-voice lines pass GameStory_UnknownVoiceSprite as the avatar, and the player
		// replies without one.
		set4_Room2_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 2 / convoID 0
		set4_Room2_PlayerAlone.addConversation(GameStory_UnknownVoiceName, rightSide, "You enter the domain of the Dorcha overseer!", GameStory_UnknownVoiceSprite);
		// roomID 2 / convoID 1
		set4_Room2_PlayerAlone.addConversation("You", leftSide, "How now- What was that?");
		// roomID 2 / convoID 2
		set4_Room2_PlayerAlone.addConversation(GameStory_UnknownVoiceName, rightSide, "Beware!", GameStory_UnknownVoiceSprite);
		// roomID 2 / convoID 3
		set4_Room2_PlayerAlone.addConversation("You", leftSide, "Beware? This overseer should be… aware… of me! Hah!");
		
		
		//**AREA 5------------------------------------------------------------------------------------------------
		
		//room 1		
		stgNum++;
		// Stage 5 gets a single set, tagged from stgNum, which is 5 after the increment above; it
		// repeats the Pet exchange pattern of stage 4 room 1.
		StorylineDialogData set5_Room1_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set5_Room1_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set5_Room1_PlayerAlone.addConversation("You", leftSide, "And what black magic gives life to these foul creatures?");
		// roomID 1 / convoID 1
		set5_Room1_PlayerAlone.addConversation("Pet", rightSide, ". . .");
		// roomID 1 / convoID 2
		set5_Room1_PlayerAlone.addConversation("You", leftSide, "Some conversationalist you are.");						
		
		
		//**AREA 6------------------------------------------------------------------------------------------------
		
		//room 1		
		stgNum++;
		// Room 1 of stage 6 has two player lines and no condition; rooms 2 to 4 build up to the
		// boss and follow its defeat.
		StorylineDialogData set6_Room1_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		// Stage 6 holds four room sets, more than any other Dorcha stage. Its rooms 3 and 4 are
		// the only sets tagged 1 to 6 that get auto-trigger conditions.
		set6_Room1_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set6_Room1_PlayerAlone.addConversation("You", leftSide, "At long last, I can see the light at the end of the forest.");
		// roomID 1 / convoID 1
		set6_Room1_PlayerAlone.addConversation("You", leftSide, "Dorcha may at last be behind us.");
		
		StorylineDialogData set6_Room2_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 2, bypassMultiDialogPrefsUpdate);
		// Three lines in this room splice GameStory_MountainKingName into their text; convo 2 also
		// fades out the unknown voice's avatar with kDialogActionFadeOutAvatar.
		set6_Room2_PlayerAlone.isForGameStageNumber = stgNum;
		// roomID 2 / convoID 0
		set6_Room2_PlayerAlone.addConversation(GameStory_UnknownVoiceName, rightSide, "You enter the domain of the "+GameStory_MountainKingName+"!", GameStory_UnknownVoiceSprite);
		// roomID 2 / convoID 1
		set6_Room2_PlayerAlone.addConversation("You", leftSide, "Who’s there? Show yourself!");
		// roomID 2 / convoID 2
		set6_Room2_PlayerAlone.addConversation(GameStory_UnknownVoiceName, rightSide, "The "+GameStory_MountainKingName+" awaits. The Lieutenant of Dorcha.", GameStory_UnknownVoiceSprite, StoryDialogAction.kDialogActionFadeOutAvatar);
		// roomID 2 / convoID 3
		set6_Room2_PlayerAlone.addConversation("You", leftSide, "What? Come back! Where are you? Speak!");	
		// roomID 2 / convoID 4
		set6_Room2_PlayerAlone.addConversation("You", leftSide, "Well, if a "+GameStory_MountainKingName+" there is, he shall be slayed!");
		
		StorylineDialogData set6_Room3_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 3, bypassMultiDialogPrefsUpdate);
		set6_Room3_PlayerAlone.isForGameStageNumber = stgNum;
		// setAutoTriggerConditions takes a condition type, a target value and a comparison. Here
		// the boss-spawn condition is compared for equality with 1, so a value of exactly 1
		// matches and 0 or 2 do not. The trailing comment lists the three condition types used in
		// this constructor.
		set6_Room3_PlayerAlone.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresBossSpawn, 1, GreaterLessThanOperator.kEqualTo);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
		
		// roomID 3 / convoID 0
		set6_Room3_PlayerAlone.addConversation(GameStory_MountainKingName, rightSide, "Damn filth! You’re the one that’s been hackin and slashin all through my turf!", GameStory_MountainKingSprite);
		// roomID 3 / convoID 1
		set6_Room3_PlayerAlone.addConversation("You", leftSide, "Good god. What is that!?");
		// roomID 3 / convoID 2
		set6_Room3_PlayerAlone.addConversation(GameStory_MountainKingName, rightSide, "I’m the Lieutenant of Dorcha, the devourer of prey, the "+GameStory_MountainKingName+", and this is my domain!", GameStory_MountainKingSprite);
		// roomID 3 / convoID 3
		set6_Room3_PlayerAlone.addConversation("You", leftSide, "Not if I have anything to say about it!");
		// roomID 3 / convoID 4
		set6_Room3_PlayerAlone.addConversation(GameStory_MountainKingName, rightSide, "I spit on that!", "MountainKingDialogAvatar");
		// roomID 3 / convoID 5
		set6_Room3_PlayerAlone.addConversation("You", leftSide, "I’ll spit on your grave!");	
		
		// Room 4 is built like room 3, with the boss-kill condition and the boss's dying lines.
		// Its last line names the guide as a literal string rather than through
		// GameStory_GuideName.
		StorylineDialogData set6_Room4_PlayerAlone = new StorylineDialogData(shouldTriggerInClient, 4, bypassMultiDialogPrefsUpdate);
		set6_Room4_PlayerAlone.isForGameStageNumber = stgNum;
		// Boss-kill compared for equality with 1, the counterpart of room 3's boss-spawn
		// condition.
		set6_Room4_PlayerAlone.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresBossKill, 1, GreaterLessThanOperator.kEqualTo);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
		
		// roomID 4 / convoID 0
		set6_Room4_PlayerAlone.addConversation(GameStory_MountainKingName, rightSide, "Fool! *cough* This is only the beginning… Death is only the begin...ing… urghhh!", GameStory_MountainKingSprite);
		// roomID 4 / convoID 1
		set6_Room4_PlayerAlone.addConversation("You", leftSide, ". . .");
		// roomID 4 / convoID 2
		set6_Room4_PlayerAlone.addConversation("You", leftSide, "Well, that sorts that out. Back to see Reveria... and collect my sweet reward!");
		
		
				
		
		//ADD ALL TO THE LIST
		//AREA 1 - DORCHA
		allStorylineDialogs.Add(set_Room1_CanGuideTeleportIntro); //0
		// The //N comments give each set's list index, and Dorcha stages 1 to 6 fill indices 0 to
		// 13 in stage order, then room order.
		allStorylineDialogs.Add(set_Room2_CanGuideTeleport); //1
		allStorylineDialogs.Add(set_Room3_CanGuideTeleport); //2		
		//AREA 2 - DORCHA
		allStorylineDialogs.Add(set2_Room1_PlayerAlone); //3
		allStorylineDialogs.Add(set2_Room2_PlayerAlone); //4		
		//AREA 3 - DORCHA
		allStorylineDialogs.Add(set3_Room1_PlayerAlone); //5
		allStorylineDialogs.Add(set3_Room2_PlayerAlone); //6
		//AREA 4 - DORCHA
		allStorylineDialogs.Add(set4_Room1_PlayerAlone); //7
		allStorylineDialogs.Add(set4_Room2_PlayerAlone); //8
		//AREA 5 - DORCHA
		allStorylineDialogs.Add(set5_Room1_PlayerAlone); //9
		//AREA 6 - DORCHA
		allStorylineDialogs.Add(set6_Room1_PlayerAlone); //10
		allStorylineDialogs.Add(set6_Room2_PlayerAlone); //11			
		// Rooms 3 and 4 are added last for stage 6, so GetAllDialogsForStageNumber(6) returns them
		// after rooms 1 and 2, in room order.
		allStorylineDialogs.Add(set6_Room3_PlayerAlone); //12
		allStorylineDialogs.Add(set6_Room4_PlayerAlone); //13
		
		// --- neverending
		StorylineDialogData set_Room1_DorchaSecretTeleportTo = new StorylineDialogData(!shouldTriggerInClient, 0, bypassMultiDialogPrefsUpdate);
		// Tagged 0 rather than a played stage, so only a query for stage 0 returns it; its room
		// number is also 0, and it passes false for the client-trigger flag.
		set_Room1_DorchaSecretTeleportTo.isForGameStageNumber = 0;
		// The stage-cleared value is compared with 6 by greater-than-or-equal. A value of 5 fails,
		// while 6 passes, as does any later value such as 13, because Dorcha's tags end at 6.
		set_Room1_DorchaSecretTeleportTo.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresStageCleared, 6, GreaterLessThanOperator.kGreaterThanOrEqualTo);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
		
		// roomID 1 / convoID 0
		set_Room1_DorchaSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "Oh good, you’re back.");
		// roomID 1 / convoID 1
		set_Room1_DorchaSecretTeleportTo.addConversation("You", leftSide, "Didn’t think I’d leave without getting paid, did you?");
		// roomID 1 / convoID 2
		set_Room1_DorchaSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "You truly are yet to surprise me. Unfortunately for you, things have escalated.");
		// roomID 1 / convoID 3
		set_Room1_DorchaSecretTeleportTo.addConversation("You", leftSide, "*sigh* Meaning?");
		// roomID 1 / convoID 4
		set_Room1_DorchaSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "Meaning the Shadow Slayer’s work is not yet done. It seems the Demonic Infestation of the Dorcha Woodlands is linked to a greater threat.");
		// roomID 1 / convoID 5
		set_Room1_DorchaSecretTeleportTo.addConversation("You", leftSide, "Why is there ALWAYS a “greater threat”?");
		// roomID 1 / convoID 6
		set_Room1_DorchaSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "Because otherwise you’re in danger of being overpaid.");
		// roomID 1 / convoID 7
		set_Room1_DorchaSecretTeleportTo.addConversation("You", leftSide, "So what is it you need now?");
		// roomID 1 / convoID 8
		set_Room1_DorchaSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "There is an Archdemon in Milleadh who has awoken. Something in Dorcha has stirred him awake.");
		// roomID 1 / convoID 9
		set_Room1_DorchaSecretTeleportTo.addConversation("You", leftSide, "Milleadh? You know I can’t stand the heat…");
		// roomID 1 / convoID 10
		set_Room1_DorchaSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "Destroy The Inferno and put an end to all this. Any questions?");
		// roomID 1 / convoID 11
		set_Room1_DorchaSecretTeleportTo.addConversation("You", leftSide, "I don’t suppose I can get an upfront payment?");
		// roomID 1 / convoID 12
		set_Room1_DorchaSecretTeleportTo.addConversation("You", leftSide, "I guess not...");
		
		// Index 14 sits between the Dorcha and Milleadh groups; it is the first of the two stage-0
		// sets, so a query for stage 0 returns it first.
		allStorylineDialogs.Add(set_Room1_DorchaSecretTeleportTo); //14
		
		//**AREA 7------------------------------------------------------------------------------------------------
		
		//room 1		
		stgNum = 7;		
		// stgNum is set to 7 on the line above instead of being incremented; the result is the
		// same, since it held 6, but from here each Milleadh area fixes its own number.
		StorylineDialogData set_Room1_MilleadhIntro = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set_Room1_MilleadhIntro.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set_Room1_MilleadhIntro.addConversation("You", leftSide, "Ahh, Milleadh. Home of lava pits, scorching stone bridges and superheated ironworks.");
		// roomID 1 / convoID 1
		set_Room1_MilleadhIntro.addConversation("You", leftSide, "And demons... Hundred and hundreds of damned demons.");
		
		// Stage 7 room 2 is the only set tagged with a played stage that passes false for the
		// client-trigger flag.
		StorylineDialogData set_Room2_MilleadhTeleported = new StorylineDialogData(!shouldTriggerInClient, 2, bypassMultiDialogPrefsUpdate);
		set_Room2_MilleadhTeleported.isForGameStageNumber = stgNum;
		// Boss-spawn compared with 1 by greater-than-or-equal, so values of 1, 2 or more all
		// match, unlike the equality used for stage 6 room 3.
		set_Room2_MilleadhTeleported.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresBossSpawn, 1, GreaterLessThanOperator.kGreaterThanOrEqualTo);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
		
		// roomID 2 / convoID 0
		set_Room2_MilleadhTeleported.addConversation("You", leftSide, "Hah! You there- Where is The Inferno? I’ve come to snuff it out!");
		// roomID 2 / convoID 1
		set_Room2_MilleadhTeleported.addConversation("Manticore", rightSide, "RAWR!!", "MonsterBossAvatars_01_2_Dialog");
		// roomID 2 / convoID 2
		set_Room2_MilleadhTeleported.addConversation("You", leftSide, ". . .");
		// roomID 2 / convoID 3
		set_Room2_MilleadhTeleported.addConversation("You", leftSide, "Very well then!");
		
		
		//**AREA 8------------------------------------------------------------------------------------------------
		
		//room 1		
		stgNum = 8;
		// Stage 8 brackets the antagonist's lines with avatar actions: convo 0 fades the avatar
		// in, and convo 8 fades it out.
		StorylineDialogData set_Room1_MilleadhAntagonist = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set_Room1_MilleadhAntagonist.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set_Room1_MilleadhAntagonist.addConversation(GameStory_AntagonistName, rightSide, ". . .", GameStory_AntagonistSprite, StoryDialogAction.kDialogActionFadeInAvatar);
		// roomID 1 / convoID 1
		set_Room1_MilleadhAntagonist.addConversation("You", leftSide, "You again? I thought I left you in Dorcha.");
		// roomID 1 / convoID 2
		set_Room1_MilleadhAntagonist.addConversation(GameStory_AntagonistName, rightSide, "I am everywhere. And nowhere.", GameStory_AntagonistSprite);
		// roomID 1 / convoID 3
		set_Room1_MilleadhAntagonist.addConversation("You", leftSide, "Yes, yes, very cryptic. Now step aside- I’ve demons to kill.");
		// roomID 1 / convoID 4
		set_Room1_MilleadhAntagonist.addConversation(GameStory_AntagonistName, rightSide, "I’ll warn you only once, Shadow Slayer: Leave this place. Leave and never return.", GameStory_AntagonistSprite);
		// roomID 1 / convoID 5
		set_Room1_MilleadhAntagonist.addConversation("You", leftSide, "Hah! Your words frighten me not, creature. Begone, lest you taste my blade.");
		// roomID 1 / convoID 6
		set_Room1_MilleadhAntagonist.addConversation(GameStory_AntagonistName, rightSide, "You are a fool.", GameStory_AntagonistSprite);
		// roomID 1 / convoID 7
		set_Room1_MilleadhAntagonist.addConversation("You", leftSide, "So you say.");
		// roomID 1 / convoID 8
		set_Room1_MilleadhAntagonist.addConversation(GameStory_AntagonistName, rightSide, "The Inferno will burn your flesh and soul.", GameStory_AntagonistSprite, StoryDialogAction.kDialogActionFadeOutAvatar);
		// roomID 1 / convoID 9
		set_Room1_MilleadhAntagonist.addConversation("You", leftSide, "A coward you are! A true coward!");
		
		
		//**AREA 9------------------------------------------------------------------------------------------------
		
		//room 1		
		stgNum = 9;
		StorylineDialogData set_Room1_MilleadhPlayerAlone = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set_Room1_MilleadhPlayerAlone.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set_Room1_MilleadhPlayerAlone.addConversation("You", leftSide, "Milleadh is more vast and dreadful than I recall.");
		// roomID 1 / convoID 1
		set_Room1_MilleadhPlayerAlone.addConversation("You", leftSide, "But, if I want to fill my purse, then The Inferno must be snuffed out.");
		
		
		//**AREA 10------------------------------------------------------------------------------------------------
		
		//room 1		
		stgNum = 10;
		// Stage 10 room 1 has no condition, while rooms 2 and 3 are gated on boss spawn and boss
		// kill respectively.
		StorylineDialogData set_Room1_MilleadhBossPlayerAlone = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set_Room1_MilleadhBossPlayerAlone.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set_Room1_MilleadhBossPlayerAlone.addConversation(GameStory_UnknownVoiceName, rightSide, "The Milleadh Lieutenant awaits!", GameStory_UnknownVoiceSprite);
		// roomID 1 / convoID 1
		set_Room1_MilleadhBossPlayerAlone.addConversation("You", leftSide, "Those voices again! Show yourself!");
		// roomID 1 / convoID 2
		set_Room1_MilleadhBossPlayerAlone.addConversation(GameStory_UnknownVoiceName, rightSide, "Slay the Lieutenant… Reveal The Inferno…", GameStory_UnknownVoiceSprite);
		// roomID 1 / convoID 3
		set_Room1_MilleadhBossPlayerAlone.addConversation("You", leftSide, "Spoken as if from the Shadows themselves… These unseen voices come to my aid. But on who’s bidding?");		
		
		// Room 2 pairs GameStory_LavaPitsBossName with GameStory_LavaPitsBossSprite on each boss
		// line (convos 0, 2 and 4), five lines in all with the player's replies.
		StorylineDialogData set_Room2_MilleadhBossPlayerAlone = new StorylineDialogData(shouldTriggerInClient, 2, bypassMultiDialogPrefsUpdate);
		set_Room2_MilleadhBossPlayerAlone.isForGameStageNumber = stgNum;
		// Same boss-spawn rule as stage 7 room 2: a value of 1 or more matches.
		set_Room2_MilleadhBossPlayerAlone.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresBossSpawn, 1, GreaterLessThanOperator.kGreaterThanOrEqualTo);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
		
		// roomID 2 / convoID 0
		set_Room2_MilleadhBossPlayerAlone.addConversation(GameStory_LavaPitsBossName, rightSide, "You’re the one who pushed us out of Dorcha, aren’t you?", GameStory_LavaPitsBossSprite);
		// roomID 2 / convoID 1
		set_Room2_MilleadhBossPlayerAlone.addConversation("You", leftSide, "How’d you guess? Do you smell the slain Demon-blood on me?");
		// roomID 2 / convoID 2
		set_Room2_MilleadhBossPlayerAlone.addConversation(GameStory_LavaPitsBossName, rightSide, "This won’t be easy, Shadow Slayer. Milleadh will never fall. Not so long as The Inferno burns- And I am sworn to protect it!", GameStory_LavaPitsBossSprite);
		// roomID 2 / convoID 3
		set_Room2_MilleadhBossPlayerAlone.addConversation("You", leftSide, "Yes, there’s been quite a lot of talk of that- I don’t think we need to get into it again.");
		// roomID 2 / convoID 4
		set_Room2_MilleadhBossPlayerAlone.addConversation(GameStory_LavaPitsBossName, rightSide, "Die!", GameStory_LavaPitsBossSprite);		
		
		// Room 3 is the longest stage 10 set, with eleven lines, and it ends on two consecutive
		// player lines.
		StorylineDialogData set_Room3_MilleadhBossPlayerAlone = new StorylineDialogData(shouldTriggerInClient, 3, bypassMultiDialogPrefsUpdate);
		set_Room3_MilleadhBossPlayerAlone.isForGameStageNumber = stgNum;
		// Boss-kill compared with 0 by greater-than: 0 fails and 1 passes, which for whole-number
		// values matches the same cases as greater-than-or-equal to 1.
		set_Room3_MilleadhBossPlayerAlone.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresBossKill, 0, GreaterLessThanOperator.kGreaterThan);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
		
		// roomID 3 / convoID 0
		set_Room3_MilleadhBossPlayerAlone.addConversation(GameStory_LavaPitsBossName, rightSide, "Go on, kill me! Death is onl-", GameStory_LavaPitsBossSprite);
		// roomID 3 / convoID 1
		set_Room3_MilleadhBossPlayerAlone.addConversation("You", leftSide, "-Only the beginning, yes. Whatever. Now, tell me where The Inferno is.");
		// roomID 3 / convoID 2
		set_Room3_MilleadhBossPlayerAlone.addConversation(GameStory_LavaPitsBossName, rightSide, "How would I know?", GameStory_LavaPitsBossSprite);
		// roomID 3 / convoID 3
		set_Room3_MilleadhBossPlayerAlone.addConversation("You", leftSide, "Well, ignoring the fact that you said you were “sworn to protect it”, some lovely disembodied voices told me you would.");
		// roomID 3 / convoID 4
		set_Room3_MilleadhBossPlayerAlone.addConversation(GameStory_LavaPitsBossName, rightSide, "I’ll never talk!", GameStory_LavaPitsBossSprite);
		// roomID 3 / convoID 5
		set_Room3_MilleadhBossPlayerAlone.addConversation("You", leftSide, "Oh really? Even if I ease your passing? Take THAT!");
		// roomID 3 / convoID 6
		set_Room3_MilleadhBossPlayerAlone.addConversation(GameStory_LavaPitsBossName, rightSide, "Hyurrk! Oww!", GameStory_LavaPitsBossSprite);
		// roomID 3 / convoID 7
		set_Room3_MilleadhBossPlayerAlone.addConversation("You", leftSide, "Talk!");
		// roomID 3 / convoID 8
		set_Room3_MilleadhBossPlayerAlone.addConversation(GameStory_LavaPitsBossName, rightSide, "The Inferno burns to the south! The south!", GameStory_LavaPitsBossSprite);
		// roomID 3 / convoID 9
		set_Room3_MilleadhBossPlayerAlone.addConversation("You", leftSide, "Very well. On with your dying then. And your new beginning, or whatever.");
		// roomID 3 / convoID 10
		set_Room3_MilleadhBossPlayerAlone.addConversation("You", leftSide, "As for me. The Inferno can wait a moment- I’ve got some loot to sort.");
		
		
		//**AREA 11------------------------------------------------------------------------------------------------

		//room 1		
		stgNum = 11;
		// Stages 11 and 12 each hold a single player-only set with no condition.
		StorylineDialogData set_Room1_MilleadhBossKilled = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set_Room1_MilleadhBossKilled.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set_Room1_MilleadhBossKilled.addConversation("You", leftSide, "The deeper I travel, the stranger these Milleadh-dwelling demons become.");
		// roomID 1 / convoID 1
		set_Room1_MilleadhBossKilled.addConversation("You", leftSide, "I’m unsure exactly what it is that makes them feel so different- so ferocious.");
		// roomID 1 / convoID 2
		set_Room1_MilleadhBossKilled.addConversation("You", leftSide, "It’s as if they’re… Fighting for something. Something they believe in.");
		
		
		//**AREA 12------------------------------------------------------------------------------------------------
						
		//room 1		
		stgNum = 12;
		StorylineDialogData set_Room1_MilleadhFinalGauntlt = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		set_Room1_MilleadhFinalGauntlt.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set_Room1_MilleadhFinalGauntlt.addConversation("You", leftSide, "To the south… to the south! Frustration! I keep walking south and The Inferno alludes me!");
		// roomID 1 / convoID 1
		set_Room1_MilleadhFinalGauntlt.addConversation("You", leftSide, "Such twisted creatures that stalk Milleadh, barring the way between me and my quarry.");
		// roomID 1 / convoID 2
		set_Room1_MilleadhFinalGauntlt.addConversation("You", leftSide, "I’m no longer here to play games- I am here to do my duty. Let all beware! Hyah!");
		
		
		//**AREA 13------------------------------------------------------------------------------------------------
						
		//room 1		
		stgNum = 13;
		// Stage 13 has four rooms. Rooms 1 and 2 carry no condition, room 3 needs boss spawn equal
		// to 1, and room 4 needs boss kill equal to 1.
		StorylineDialogData set_Room1_MilleadhFinalBossRoom = new StorylineDialogData(shouldTriggerInClient, 1, bypassMultiDialogPrefsUpdate);
		// Room 1 of stage 13 is player-only, with its three lines added in convo order 0 to 2.
		set_Room1_MilleadhFinalBossRoom.isForGameStageNumber = stgNum;
		// roomID 1 / convoID 0
		set_Room1_MilleadhFinalBossRoom.addConversation("You", leftSide, "*sniff* Something about the air here seems more foul than before.");
		// roomID 1 / convoID 1
		set_Room1_MilleadhFinalBossRoom.addConversation("You", leftSide, "I’ve nearly released the demonic stranglehold on Milleadh- But, for this last southern land.");
		// roomID 1 / convoID 2
		set_Room1_MilleadhFinalBossRoom.addConversation("You", leftSide, "I feel… Something inside… Something is stirring.");
		
		// Here "Demon" and its sprite are literal strings rather than class fields.
		StorylineDialogData set_Room2_MilleadhFinalBossRoom = new StorylineDialogData(shouldTriggerInClient, 2, bypassMultiDialogPrefsUpdate);
		set_Room2_MilleadhFinalBossRoom.isForGameStageNumber = stgNum;
		// roomID 2 / convoID 0
		set_Room2_MilleadhFinalBossRoom.addConversation("You", leftSide, "Filthy, wretched demons of darkness and shadow- Bring me to The Inferno!");
		// roomID 2 / convoID 1
		set_Room2_MilleadhFinalBossRoom.addConversation("Demon", rightSide, "Death to this Shadow Slayer!", "LavaLeaper_Dialog");
		// roomID 2 / convoID 2
		set_Room2_MilleadhFinalBossRoom.addConversation("You", leftSide, "You are welcome to try, creature!");
		
		StorylineDialogData set_Room3_MilleadhFinalBossRoom = new StorylineDialogData(shouldTriggerInClient, 3, bypassMultiDialogPrefsUpdate);
		set_Room3_MilleadhFinalBossRoom.isForGameStageNumber = stgNum;
		// The speaker name is "???" for convos 0 and 2 and switches to GameStory_InfernoBossName
		// from convo 4 on, while the sprite stays GameStory_InfernoBossSprite throughout.
		set_Room3_MilleadhFinalBossRoom.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresBossSpawn, 1, GreaterLessThanOperator.kEqualTo);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
				
		// roomID 3 / convoID 0
		set_Room3_MilleadhFinalBossRoom.addConversation("???", rightSide, "Shadow Slayer… You’ve been looking for me.", GameStory_InfernoBossSprite);
		// roomID 3 / convoID 1
		set_Room3_MilleadhFinalBossRoom.addConversation("You", leftSide, "Have I? It seems I have trouble telling you apart from any of the other hundred demons I’ve slain.");
		// roomID 3 / convoID 2
		set_Room3_MilleadhFinalBossRoom.addConversation("???", rightSide, "I’ve heard whispers in the flames, echoes in the lava below- You wish to snuff me out.", GameStory_InfernoBossSprite);
		// roomID 3 / convoID 3
		set_Room3_MilleadhFinalBossRoom.addConversation("You", leftSide, "...You’re The Inferno?");
		// roomID 3 / convoID 4
		set_Room3_MilleadhFinalBossRoom.addConversation(GameStory_InfernoBossName, rightSide, "I am the manifestation of the "+GameStory_FinalBossName+"’s fury. I am shadow and I am flame. I am burning death, and righteous destruction.", GameStory_InfernoBossSprite);
		// roomID 3 / convoID 5
		set_Room3_MilleadhFinalBossRoom.addConversation(GameStory_InfernoBossName, rightSide, "I am your end, Shadow Slayer.", GameStory_InfernoBossSprite);
		// roomID 3 / convoID 6
		set_Room3_MilleadhFinalBossRoom.addConversation("You", leftSide, "Heh. No, Inferno. You’re my paycheck.");
		
		// Room 4 has twelve lines, and the last is a boss line, so the conversation ends on the
		// right side.
		StorylineDialogData set_Room4_MilleadhInfernoKilled = new StorylineDialogData(shouldTriggerInClient, 4, bypassMultiDialogPrefsUpdate);
		set_Room4_MilleadhInfernoKilled.isForGameStageNumber = stgNum;
		// Boss-kill equal to 1, mirroring stage 6 room 4.
		set_Room4_MilleadhInfernoKilled.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresBossKill, 1, GreaterLessThanOperator.kEqualTo);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
		
		// roomID 4 / convoID 0
		set_Room4_MilleadhInfernoKilled.addConversation(GameStory_InfernoBossName, rightSide, "Hahah!", GameStory_InfernoBossSprite);
		// roomID 4 / convoID 1
		set_Room4_MilleadhInfernoKilled.addConversation("You", leftSide, "You find your own demise amusing, demon?");
		// roomID 4 / convoID 2
		set_Room4_MilleadhInfernoKilled.addConversation(GameStory_InfernoBossName, rightSide, "I am but a cog in the "+GameStory_FinalBossName+"’s machine. A guardian of his will.", GameStory_InfernoBossSprite);
		// roomID 4 / convoID 3
		set_Room4_MilleadhInfernoKilled.addConversation("You", leftSide, "Who is this "+GameStory_FinalBossName+"?");
		// roomID 4 / convoID 4
		set_Room4_MilleadhInfernoKilled.addConversation(GameStory_InfernoBossName, rightSide, "The rightful wielder of the Dawnblade. He will bring about the time of the Demon- The world as you know it, has ended.", GameStory_InfernoBossSprite);
		// roomID 4 / convoID 5
		set_Room4_MilleadhInfernoKilled.addConversation("You", leftSide, "If there is a battle to be fought, then the Shadow Slayers will do so.");
		// roomID 4 / convoID 6
		set_Room4_MilleadhInfernoKilled.addConversation(GameStory_InfernoBossName, rightSide, "You’re too late. You’re always too late. The battle has begun, and the world is freezing over.", GameStory_InfernoBossSprite);
		// roomID 4 / convoID 7
		set_Room4_MilleadhInfernoKilled.addConversation("You", leftSide, "Freezing? From where I’m standing, we’re more likely to burn to death.");
		// roomID 4 / convoID 8
		set_Room4_MilleadhInfernoKilled.addConversation(GameStory_InfernoBossName, rightSide, "You are, and always will be, a-", GameStory_InfernoBossSprite);
		// roomID 4 / convoID 9
		set_Room4_MilleadhInfernoKilled.addConversation("You", leftSide, "-A fool, yes.");
		// roomID 4 / convoID 10
		set_Room4_MilleadhInfernoKilled.addConversation("You", leftSide, "I know. Hiyah!");
		// roomID 4 / convoID 11
		set_Room4_MilleadhInfernoKilled.addConversation(GameStory_InfernoBossName, rightSide, "Hyurrk!", GameStory_InfernoBossSprite);
		
		
		
		//ADD ALL TO THE LIST
		//AREA 7 - MILLEADH
		allStorylineDialogs.Add(set_Room1_MilleadhIntro); //15
		// Milleadh sets take indices 15 to 26, in stage order, then room order.
		allStorylineDialogs.Add(set_Room2_MilleadhTeleported); //16
		//AREA 8 - MILLEADH
		allStorylineDialogs.Add(set_Room1_MilleadhAntagonist); //17
		//AREA 10 - MILLEADH
		allStorylineDialogs.Add(set_Room1_MilleadhBossPlayerAlone); //18 
		allStorylineDialogs.Add(set_Room2_MilleadhBossPlayerAlone); //19			
		allStorylineDialogs.Add(set_Room3_MilleadhBossPlayerAlone); //20
		//AREA 11 - MILLEADH
		allStorylineDialogs.Add(set_Room1_MilleadhBossKilled); //21
		//AREA 12 - MILLEADH
		allStorylineDialogs.Add(set_Room1_MilleadhFinalGauntlt); //22
		//AREA 13 - MILLEADH
		allStorylineDialogs.Add(set_Room1_MilleadhFinalBossRoom); //23
		allStorylineDialogs.Add(set_Room2_MilleadhFinalBossRoom); //24
		// Stage 13's four sets are added in room order at indices 23 to 26.
		allStorylineDialogs.Add(set_Room3_MilleadhFinalBossRoom); //25
		allStorylineDialogs.Add(set_Room4_MilleadhInfernoKilled); //26
		
		// --- neverending
		//**AREA 0 / 14- Dorcha to Milleadh Teleport 1st Time ------------------------------------------------------------------------------------------------
		
		//room 1		
		StorylineDialogData set_Room1_MilleadhSecretTeleportTo = new StorylineDialogData(!shouldTriggerInClient, 0, bypassMultiDialogPrefsUpdate);
		// The second set tagged 0, added last at index 27, so GetAllDialogsForStageNumber(0)
		// returns the Dorcha stage-0 set first and this one second.
		set_Room1_MilleadhSecretTeleportTo.isForGameStageNumber = 0;
		// The stage-cleared value must be at least 13. At 12, only the first stage-0 set's
		// condition (at least 6) holds; at 13 or more, both hold.
		set_Room1_MilleadhSecretTeleportTo.setAutoTriggerConditions(DialogTriggerConditionType.kTriggerRequiresStageCleared, 13, GreaterLessThanOperator.kGreaterThanOrEqualTo);
		//kTriggerRequiresBossSpawn, kTriggerRequiresBossKill, kTriggerRequiresStageCleared
		
		// roomID 1 / convoID 0
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "Welcome back. I see Milleadh is finally cooling down- if only a little.");
		// roomID 1 / convoID 1
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "Thank you. Though I’m still covered head-to-toe in soot.");
		// roomID 1 / convoID 2
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "I suppose we’d better sort out your payment. I was think-");
		// roomID 1 / convoID 3
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "Hang on, hang on! Inferno spoke of someone called the "+GameStory_FinalBossName+". Does that name mean anything to you?");
		// roomID 1 / convoID 4
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "Not outside of myths and legends.");
		// roomID 1 / convoID 5
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "What about the “Dawnblade”?");
		// roomID 1 / convoID 6
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "...Where did you hear that?");
		// roomID 1 / convoID 7
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "I first heard it in Dorcha. But the Lieutenants and Inferno have all mentioned it.");
		// roomID 1 / convoID 8
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "I had assumed it was some demonic nonsense.");
		// roomID 1 / convoID 9
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "The Dawnblade is a mythical weapon, thought lost.");
		// roomID 1 / convoID 10
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "It is said that it’s wielder can tip the balance between good and evil, and bring about the end times for one side or the other.");
		// roomID 1 / convoID 11
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "Is that so? (Hmm I bet it's worth a lot of gold!)");
		// roomID 1 / convoID 12
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "Where can I learn more about this?");
		// roomID 1 / convoID 13
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "They’re just stories. You don’t need to.");
		// roomID 1 / convoID 14
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "Tell me.");
		// roomID 1 / convoID 15
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "*sigh* There is a village near the "+GameStory_Chapter3Name+" mountains. The wizened old woman who taught me lives there. You can ask her.");
		// roomID 1 / convoID 16
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "I’m going there now!");
		// roomID 1 / convoID 17
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "Don’t! It’s far too cold. "+GameStory_Chapter3Name+" has been struck with horrid snow storms these last few days.");
		// roomID 1 / convoID 18
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "…”And the world is freezing over.”");
		// roomID 1 / convoID 19
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "What’s that?");
		// roomID 1 / convoID 20
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "Nothing. I’ll speak with you soon.");
		// roomID 1 / convoID 21
		set_Room1_MilleadhSecretTeleportTo.addConversation(GameStory_GuideName, rightSide, "You know this isn’t an assignment? We’re not paying you for this.");
		// roomID 1 / convoID 22
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "Never mind that! This is something I must do!");
		// roomID 1 / convoID 23
		set_Room1_MilleadhSecretTeleportTo.addConversation("You", leftSide, "(Plus, if I found the Dawnblade, I know that will fetch me a nice reward hahahaha!)");
		
		// Index 27 is the last Add, leaving the list with 28 entries, indices 0 to 27.
		allStorylineDialogs.Add(set_Room1_MilleadhSecretTeleportTo); //27
	}
	

	/// <summary>
	/// Returns the one object built by the private constructor. Because allStorylineDialogs is a
	/// public list field, any change a caller makes to it is seen through every later Instance
	/// call.
	/// </summary>
	public static StorylineDialogDatabase Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// Scans every set in list order and keeps those whose tag equals stageNum, so results within a
	/// stage follow Add order. For example, 6 gives four sets (rooms 1 to 4), 0 gives the two
	/// stage-0 sets, and a number with no tagged sets gives an empty array, never null.
	/// </summary>
	public StorylineDialogData[] GetAllDialogsForStageNumber(int stageNum)
	{
		List<StorylineDialogData> results = new List<StorylineDialogData>();
		
		// foreach over a List throws if the list is changed during the scan, so nothing may add to
		// allStorylineDialogs while this runs.
		foreach (StorylineDialogData dat in allStorylineDialogs)
		{
			if (dat.isForGameStageNumber == stageNum)
			{
				results.Add(dat);
			}
		}
		
		// Returns a new array on each call, so callers can reorder or replace its entries without
		// touching allStorylineDialogs, though the set objects themselves are shared.
		return results.ToArray();
	}	
}
