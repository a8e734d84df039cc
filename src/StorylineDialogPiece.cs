/*
 * Drives one storyline dialog panel that steps through a list of conversation lines and shows each
 * speaker on a left or right side. fillWithData copies the settings and lines from a
 * StorylineDialogData. showDialog opens the panel, optionally pauses gameplay and calls
 * playNextDialog, which shows the line at conversationIndex, advances the index, and closes the
 * panel once the index runs past the list. setupDialogUI replaces placeholder speaker names such
 * as Player, Guide and Pet with real names and avatars, and dims the other side. closeDialog
 * restores gameplay and the saved game state, then fires callbackOnFinish.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Text;


public class StorylineDialogPiece:MonoBehaviour
{
    public bool requiresManualTrigger = true;
    public int optionalIDNumber;
    /// <summary>
    /// Cached result of generateUniqueIDString, built from content, so two pieces with identical
    /// lines share an ID.
    /// </summary>
    [System.NonSerialized] private string uniqueIDString;

    [System.NonSerialized] public StorylineDialogData dialogData;

    public int byTriggerNumber;
    /// <summary>
    /// A GameStoryDialogTrigger sets this when it shows the piece; it is not serialized, so it
    /// starts false on each load.
    /// </summary>
    [System.NonSerialized] public bool hasBeenTriggered= false;
    /// <summary>
    /// When true, gameplay is switched off while the panel is open and back on when it closes.
    /// </summary>
    public bool deactivateGamePlay;

	
	private MainGameScene gameScene;
    private StorylineDialogGUI dialogControl;

    public List<StoryDialogConversation> dialogConversations = new List<StoryDialogConversation>();

    private GameObject leftDialog;
    private GameObject rightDialog;
    private GameObject tapTxt;

    /// <summary>
    /// Index of the next line to show: after playNextDialog shows line n, this holds n + 1.
    /// </summary>
    private int conversationIndex = 0;

    //****************************************
    //* Callback on Finish
    //****************************************
    public System.Action callbackOnFinish;

    /// <summary>
    /// Saved by showDialog; closeDialog writes it back only when deactivateGamePlay is set and
    /// hasChangedGameStage is still true.
    /// </summary>
    private GamePlayState prevGameState;
    private bool hasChangedGameStage;

    private bool isGameStageScene = true;

    //---------------------------------------------------
    // Awake()
    //---------------------------------------------------
    private void Awake()
    {
        gameScene = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<MainGameScene>();
        // The panel must be a child of the object that holds StorylineDialogGUI, whose msgBox is
        // used by skipAllDialog.
        dialogControl = transform.parent.GetComponent<StorylineDialogGUI>();

        // The children LeftDialog, RightDialog and TapTxt must exist; Find returns null otherwise,
        // and reading gameObject from null throws.
        leftDialog = this.transform.Find("LeftDialog").gameObject;
        rightDialog = this.transform.Find("RightDialog").gameObject;

        tapTxt = this.transform.Find("TapTxt").gameObject;
    }

    //---------------------------------------------------
    // generateUniqueIDString()
    //---------------------------------------------------
    public string generateUniqueIDString()
    {
        // For each line, appends the speaker name, side and speech with no separator; lines (A,
        // left, Hi) and (B, right, Yo) give "AkDialogSideLeftHiBkDialogSideRightYo".
        StringBuilder strbuilder = new StringBuilder();
        foreach (StoryDialogConversation dConvo in dialogConversations)
        {
            strbuilder.Append(dConvo.speakerName);
            strbuilder.Append(dConvo.dialogSide.ToString());
            strbuilder.Append(dConvo.dialogSpeech);
        }

        return strbuilder.ToString();
    }

    //---------------------------------------------------
    // getUniqueIDString()
    //---------------------------------------------------
    public string getUniqueIDString()
    {
        // Builds and caches the ID on the first call; later calls return the cached string even if
        // the lines change, until showDialog rebuilds it.
        if (uniqueIDString != null ) return uniqueIDString;

        uniqueIDString = generateUniqueIDString();

        return generateUniqueIDString();
    }

    //---------------------------------------------------
    // showDialog()
    //---------------------------------------------------
    public void showDialog()
    {
        this.gameObject.SetActive(true);

        // Rebuilds the cached ID, so lines added since the first getUniqueIDString call are
        // included.
        uniqueIDString = generateUniqueIDString();

        // Saved before setActiveGamePlay can change the state, so that closeDialog can put it
        // back.
        prevGameState = gameScene.gamePlayState;
        hasChangedGameStage = true;

        if (deactivateGamePlay == true)
        {
            gameScene.setActiveGamePlay(false, false, false);
        }

        // Both sides start hidden; setupDialogUI turns on only the current speaker's side, so a
        // side stays hidden until someone speaks on it.
        leftDialog.SetActive(false);
        rightDialog.SetActive(false);

        // Starts from the first line; playNextDialog shows index 0 and leaves the index at 1.
        conversationIndex = 0;
        playNextDialog();
    }

    //---------------------------------------------------
    // closeDialog()
    //---------------------------------------------------
    public void closeDialog()
    {
        this.gameObject.SetActive(false);

        // The null check guards only the restore; the callback below still runs.
        if ( (this.deactivateGamePlay == true) && (gameScene != null))
        {
            gameScene.setActiveGamePlay(true, true, true);

            if ( hasChangedGameStage == true )
            {
                gameScene.gamePlayState = prevGameState;
                hasChangedGameStage = false;
            }
        }

        if (callbackOnFinish != null)
        {
            // Runs on every close, including a confirmed skip and running past the last line.
            callbackOnFinish();
        }
    }

    //---------------------------------------------------
    // playNextDialog()
    //---------------------------------------------------
    public void playNextDialog()
    {
        int dialogIndex = 0;

        bool didPlayConvo = false;

        // Walks the list to find the entry whose position equals conversationIndex; with three
        // lines and index 3, nothing matches and the panel closes.
        foreach (StoryDialogConversation dConvo in dialogConversations)
        {
            if (conversationIndex == dialogIndex)
            {
                setupDialogUI(dConvo);
                didPlayConvo = true;
            }
            dialogIndex++;
        }


        // Gameplay is set again on every line, so any change made while the panel is open is reset
        // to match deactivateGamePlay.
        if (this.deactivateGamePlay == true)
        {
            gameScene.setActiveGamePlay(false, false, false);
        }
        else
        {
            gameScene.setActiveGamePlay(true, true, true);
        }

        // Advanced whether or not a line was shown, so after a shown line the index points one
        // past it.
        conversationIndex++;

        if (didPlayConvo == false) {
            closeDialog();
            }
    }
    //---------------------------------------------------
    // playPrevDialog()
    //---------------------------------------------------
    public void playPrevDialog()
    {
        // The index is one past the shown line, so the line before it is two back. An index below
        // zero matches nothing and closes the panel.
        conversationIndex -= 2;

        int dialogIndex = 0;

        bool didPlayConvo = false;

        foreach (StoryDialogConversation dConvo in dialogConversations)
        {
            if (conversationIndex == dialogIndex)
            {
                setupDialogUI(dConvo);
                didPlayConvo = true;
            }
            dialogIndex++;
        }

        // The tap hint shows only when the panel is back at the first line.
        tapTxt.SetActive(conversationIndex == 0);
        conversationIndex++;

        if (didPlayConvo == false)
        {
            closeDialog();
        }
    }
    
    //---------------------------------------------------
    // skipToNextDialog()
    //---------------------------------------------------
    private void skipToNextDialog()
    {
        conversationIndex++;
    }
    
    //---------------------------------------------------
    // setupDialogUI()
    //---------------------------------------------------
    private void setupDialogUI(StoryDialogConversation dConvo)
    {
        string speakerName = dConvo.speakerName;
        // "Player" and "You" stand for the active character, whose user name is shown; its cutout
        // sprite, when named, replaces the avatar.
        if (speakerName.Equals("Player") || (speakerName.Equals("You")))
        {
            CharacterInformation activeCharInfo = GameAccountManager.GetActiveCharacterInformation();
            speakerName = activeCharInfo.characterUserName;
            if (activeCharInfo.playerCutoutSpriteFile != null)
            {
                // Stored on the conversation entry itself, so later showings of this line use the
                // speakerAvater branch below.
                dConvo.speakerAvater = gameScene.spriteAssetsPrefabRefs.getPlayerAvatarSpriteNamed(activeCharInfo.playerCutoutSpriteFile);
            }
        }
        // Any guide alias becomes the database's guide name and gets the guide cutout.
        if ((speakerName.Equals("The Guide"))||(speakerName.Equals("Guide"))||(speakerName.Equals(StorylineDialogDatabase.GameStory_GuideName)))
        {
            speakerName = StorylineDialogDatabase.GameStory_GuideName;
            dConvo.speakerAvater = gameScene.spriteAssetsPrefabRefs.getPlayerAvatarSpriteNamed("GuideCharacterAvatarCutout");
        }
        PetCharacterProfile foundPetProfile = null;

        // "Pet #1" and "Pet #2" name a slot; plain "Pet" goes to the loop, which with these bounds
        // tries only slot 1.
        if ((speakerName.Equals("Pet #1"))|| (speakerName.Equals("Pet #2"))|| (speakerName.Equals("Pet")))//Pet player name for display
        {
            // With no active pets, the placeholder name is shown unchanged.
            if (gameScene.getNumberOfActivePetsForPlayer() > 0)
            {
                if ((foundPetProfile == null) && (speakerName.Equals("Pet #1")))
                {
                    foundPetProfile = gameScene.getPetInSlotNumber(1);
                }
                else if ((foundPetProfile == null) && (speakerName.Equals("Pet #2")))
                {
                    foundPetProfile = gameScene.getPetInSlotNumber(2);
                }
                else
                {
                    for (int i = 1; i < (2); i++)
                    {
                        if (foundPetProfile == null)
                        {
                            foundPetProfile = gameScene.getPetInSlotNumber(i);
                        }
                    }
                }
                if (foundPetProfile != null)
                {
                    speakerName = "Pet - " + foundPetProfile.petName;
                    // A pet line is not drawn if the pet has no avatar file or its sprite cannot
                    // be found.
                    if (foundPetProfile.petDialogAvatarFilename == null)
                    {
                        // This advance plus the one in playNextDialog moves the index by two (4
                        // becomes 6), and the panel keeps showing what it showed before.
                        skipToNextDialog();
                        return;
                    }
                    Sprite petAvatarSprite = gameScene.spriteAssetsPrefabRefs.getPlayerAvatarSpriteNamed(foundPetProfile.petDialogAvatarFilename);
                    if (petAvatarSprite == null)
                    {
                        skipToNextDialog();
                        return;
                    }
                    dConvo.speakerAvater = petAvatarSprite;
                }
            }
        }


        GameObject dialogSideObj = null;
        GameObject otherSideObj = null;
        // The side decides which panel holds this line and which one gets dimmed.
        if (dConvo.dialogSide == StoryDialogConversationSide.kDialogSideLeft)
        {
            dialogSideObj = leftDialog;
            otherSideObj = rightDialog;
        }
        if (dConvo.dialogSide == StoryDialogConversationSide.kDialogSideRight)
        {
            dialogSideObj = rightDialog;
            otherSideObj = leftDialog;
        }


        dialogSideObj.SetActive(true);

        Text speakerNameTxt = dialogSideObj.transform.Find("AvatarNameTxt").GetComponent<Text>();

        speakerNameTxt.text = speakerName;
        // Full alpha undoes the dimming a side gets while the other side speaks.
        speakerNameTxt.color = new Color(speakerNameTxt.color.r, speakerNameTxt.color.g, speakerNameTxt.color.b, 1f);

        Image speakerAvatarImg = dialogSideObj.transform.Find("Avatar").GetComponent<Image>();




        // A sprite already on the entry wins; otherwise avatarSpriteFile is looked up, and if that
        // fails the image keeps the sprite it last showed.
        if (dConvo.speakerAvater != null)
        {
            speakerAvatarImg.sprite = dConvo.speakerAvater;
        }
        else
        {
            Sprite avatarSprite = gameScene.spriteAssetsPrefabRefs.getPlayerAvatarSpriteNamed(dConvo.avatarSpriteFile);
            if (avatarSprite != null)
            {
                speakerAvatarImg.sprite = avatarSprite;
            }
                
        }
        // White removes the gray tint left from dimming.
        speakerAvatarImg.color = new Color(1f, 1f, 1f, 1f);

        Text speakerDialogTxt = dialogSideObj.transform.Find("DialogTxt").GetComponent<Text>();
        speakerDialogTxt.text = dConvo.dialogSpeech;

        speakerDialogTxt.color = new Color(speakerDialogTxt.color.r, speakerDialogTxt.color.g, speakerDialogTxt.color.b, 1f);

        // The index value expected after playNextDialog advances past this line; if it still holds
        // when the 2.5 s delay ends, the reader has not moved on, so the line hides its side and
        // advances by itself.
        int convoIndex = conversationIndex + 1;

        if (dConvo.dialogAction == StoryDialogAction.kDialogActionFadeOutAvatar)
        {
            StartCoroutine(Extensions.DelayWithDurationAndCallback(2.5f, () =>
            {
                if (convoIndex == conversationIndex)
                {
                    dialogSideObj.SetActive(false);
                    playNextDialog();
                }
            }));
        }

        //Deal with the other avatar
        if (otherSideObj.activeInHierarchy == true)
        {
            // Other side: name at half alpha, avatar tinted 50% gray, and speech at quarter alpha
            // (0.5 / 2), all using the active speaker's text colours.
            float secondarySpeakerGrayAmount = 0.5f;

            Text otherSpeakerNameTxt = otherSideObj.transform.Find("AvatarNameTxt").GetComponent<Text>();
            Image otherSpeakerAvatarImg = otherSideObj.transform.Find("Avatar").GetComponent<Image>();
            Text otherSpeakerDialogTxt = otherSideObj.transform.Find("DialogTxt").GetComponent<Text>();

            otherSpeakerNameTxt.color = new Color(speakerNameTxt.color.r, speakerNameTxt.color.g, speakerNameTxt.color.b, secondarySpeakerGrayAmount);
            otherSpeakerAvatarImg.color = new Color(secondarySpeakerGrayAmount, secondarySpeakerGrayAmount, secondarySpeakerGrayAmount, 1f);
            otherSpeakerDialogTxt.color = new Color(speakerDialogTxt.color.r, speakerDialogTxt.color.g, speakerDialogTxt.color.b, secondarySpeakerGrayAmount / 2f);
        }
    }

    //---------------------------------------------------
    // fillWithData()
    //---------------------------------------------------
    public void fillWithData(StorylineDialogData dialogDta)
    {
        dialogData = dialogDta;
        requiresManualTrigger = dialogDta.requiresManualTrigger;
        byTriggerNumber = dialogDta.byTriggerNumber;
        deactivateGamePlay = dialogDta.deactivateGamePlay;

        // Settings overwrite the inspector values, but lines are appended to whatever the list
        // already holds.
        dialogConversations.AddRange(dialogDta.dialogConversations);
    }

    //---------------------------------------------------
    // skipAllDialog()
    //---------------------------------------------------
    public void skipAllDialog()
    {
        // Asks for confirmation through the parent GUI's message box; only a true answer closes
        // the panel, which also runs callbackOnFinish.
        dialogControl.msgBox.showMsgBoxWithHeaderAndBodyWithCallback("Skip","Do you want to skip this conversation?", (button) =>
        {
            if (button == true)
            {
                closeDialog();
            }
        });
    }

    //---------------------------------------------------
    // Update()
    //---------------------------------------------------
    private void Update()
    {

    }



}
