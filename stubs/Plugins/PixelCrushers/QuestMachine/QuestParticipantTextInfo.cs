// Stand-in for Pixel Crushers' Quest Machine: QuestParticipantTextInfo, the name and image of a quest participant.
using System;
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	[Serializable]
	public class QuestParticipantTextInfo
	{
		public StringField displayName = new StringField();
		public Sprite image;
	}
}
