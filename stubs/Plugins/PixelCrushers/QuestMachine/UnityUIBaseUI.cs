// Stand-in for Pixel Crushers' Quest Machine (Unity UI): UnityUIBaseUI, the base of the game's QuestJournalGUI
// and QuestInfoGUI. It shows and hides through its UIPanel (or its GameObject); the content methods are the
// empty virtual members that QuestInfoGUI overrides.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PixelCrushers.QuestMachine
{
	public abstract class UnityUIBaseUI : MonoBehaviour
	{
		public UIPanel uiPanel;
		public Text entityName;
		public Image entityImage;

		protected UnityUIIconListTemplate currentIconList { get; set; }
		protected UnityUIButtonListTemplate currentButtonList { get; set; }

		protected abstract RectTransform currentContentContainer { get; }
		protected abstract UnityUIInstancedContentManager currentContentManager { get; }
		protected abstract UnityUITextTemplate currentHeadingTemplate { get; }
		protected abstract UnityUITextTemplate[] currentSubheadingTemplates { get; }
		protected abstract UnityUITextTemplate currentBodyTemplate { get; }
		protected abstract UnityUIIconListTemplate currentIconListTemplate { get; }
		protected abstract UnityUIButtonListTemplate currentButtonListTemplate { get; }

		public bool isVisible
		{
			get { return (uiPanel != null) ? uiPanel.isOpen : gameObject.activeInHierarchy; }
		}

		protected virtual void Awake()
		{
			if (uiPanel == null) uiPanel = GetComponent<UIPanel>();
		}

		public virtual void Show()
		{
			if (uiPanel != null) uiPanel.Open();
			else gameObject.SetActive(true);
		}

		public virtual void Hide()
		{
			if (uiPanel != null) uiPanel.Close();
			else gameObject.SetActive(false);
		}

		/// <summary>Level 1: the heading template; level n > 1: subheading template n - 2 (the last one for deeper levels).</summary>
		protected UnityUITextTemplate GetHeadingTemplate(int level)
		{
			UnityUITextTemplate[] subheadings = currentSubheadingTemplates;
			if (level <= 1 || subheadings == null || subheadings.Length == 0) return currentHeadingTemplate;
			return subheadings[Mathf.Min(level - 2, subheadings.Length - 1)];
		}

		// Controller navigation between the UI's selectables is presentation only; the stand-in navigates nothing.
		protected void RefreshNavigableSelectables() { }

		// The content methods that the game's QuestInfoGUI overrides (it lays the content out itself).
		protected virtual void SetContents(QuestParticipantTextInfo speaker, List<QuestContent> contents) { }
		protected virtual void SetContents(string displayName, Sprite image, List<QuestContent> contents) { }
		protected virtual void AddContents(List<QuestContent> contents) { }
		protected virtual void AddContent(QuestContent content) { }
		protected virtual void AddHeadingContent(HeadingTextQuestContent headingContent) { }
		protected virtual void AddBodyContent(BodyTextQuestContent bodyContent) { }
		protected virtual void AddIconContent(IconQuestContent iconContent) { }
		protected virtual void PrepareIconList() { }
		protected virtual UnityUIIconListTemplate AddIconList() { return null; }
		protected virtual void AddButtonContent(ButtonQuestContent buttonContent) { }
		protected virtual void PrepareButtonList() { }
		protected virtual UnityUIButtonListTemplate AddButtonList() { return null; }
		protected virtual void AddAudioContent(AudioClipQuestContent audioContent) { }
		protected virtual void ClearContent() { }
	}
}
