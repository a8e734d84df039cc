// Stand-in for Pixel Crushers' Quest Machine: IQuestJournalUI, the UI a QuestJournal shows itself in.
namespace PixelCrushers.QuestMachine
{
	public interface IQuestJournalUI
	{
		bool isVisible { get; }

		void Show(QuestJournal questJournal);

		void Hide();
	}
}
