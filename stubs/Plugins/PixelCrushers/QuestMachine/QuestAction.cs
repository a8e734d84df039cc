// Stand-in for Pixel Crushers' Quest Machine: QuestAction (a ScriptableObject, the base of the game's
// SetDMMapIconQuestAction) and the two actions QuestBuilder creates. A quest runs the actions of a state when
// it or its node enters that state, with quest set to itself.
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class QuestAction : ScriptableObject
	{
		public Quest quest { get; set; }

		public virtual void Execute()
		{
		}

		public virtual string GetEditorName()
		{
			return GetType().Name;
		}

		public virtual void OnBeforeProxySerialization()
		{
		}

		public virtual void OnAfterProxyDeserialization()
		{
		}
	}

	/// <summary>Shows an alert text; the stand-in writes it to the log.</summary>
	public class AlertQuestAction : QuestAction
	{
		public StringField alertText = new StringField();

		public override void Execute()
		{
			base.Execute();
			Debug.Log("Quest alert: " + StringField.GetStringValue(alertText));
		}
	}

	/// <summary>Sends "Set Indicator State": parameter the entity id, values [quest id, boxed QuestIndicatorState].</summary>
	public class SetIndicatorQuestAction : QuestAction
	{
		public StringField questID = new StringField();
		public StringField entityID = new StringField();
		public QuestIndicatorState indicatorState;

		public override void Execute()
		{
			base.Execute();
			MessageSystem.SendMessage(quest, "Set Indicator State", StringField.GetStringValue(entityID),
				StringField.GetStringValue(questID), indicatorState);
		}
	}
}
