using UnityEngine;

//--
// One line of a story dialog: who speaks, on which side, and with which avatar
//--
public class StoryDialogConversation {

	public string speakerName;
	public StoryDialogConversationSide dialogSide;
	public string dialogSpeech;
	public string avatarSpriteFile;
	public StoryDialogAction dialogAction;
	public Sprite speakerAvater;
}
