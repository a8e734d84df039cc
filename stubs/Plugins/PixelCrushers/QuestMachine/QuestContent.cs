// Stand-in for Pixel Crushers' Quest Machine: QuestContent (a ScriptableObject, the base of the game's own quest
// content types) and the content types the game shows: heading text, body text, icon, button and audio clip.
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class QuestContent : ScriptableObject
	{
	}

	public class HeadingTextQuestContent : QuestContent
	{
		public int headingLevel = 1;
		public StringField headingText = new StringField();

		public string runtimeText
		{
			get { return StringField.GetStringValue(headingText); }
		}
	}

	public class BodyTextQuestContent : QuestContent
	{
		public StringField bodyText = new StringField();

		public string runtimeText
		{
			get { return StringField.GetStringValue(bodyText); }
		}
	}

	public class IconQuestContent : QuestContent
	{
		public StringField caption = new StringField();
		public int count = 1;
		public Sprite image;
	}

	public class ButtonQuestContent : QuestContent
	{
	}

	public class AudioClipQuestContent : QuestContent
	{
		public AudioClip audioClip;
		/// <summary>The object whose audio source plays the clip.</summary>
		public QuestAudioPlayer useAudioSourceOn;
	}
}
