// Stand-in for Pixel Crushers' Quest Machine (Unity UI): UnityUIBaseUI, the base of the game's QuestJournalGUI
// and QuestInfoGUI. It shows and hides through its UIPanel (or its GameObject) and lays quest content out as
// instances of its templates in its content container.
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

		protected virtual void SetContents(QuestParticipantTextInfo speaker, List<QuestContent> contents)
		{
			string displayName = (speaker != null) ? StringField.GetStringValue(speaker.displayName) : null;
			Sprite image = (speaker != null) ? speaker.image : null;
			SetContents(displayName, image, contents);
		}

		protected virtual void SetContents(string displayName, Sprite image, List<QuestContent> contents)
		{
			if (entityName != null) entityName.text = displayName;
			if (entityImage != null) entityImage.sprite = image;
			ClearContent();
			AddContents(contents);
			RefreshNavigableSelectables();
		}

		protected virtual void AddContents(List<QuestContent> contents)
		{
			if (contents == null) return;
			foreach (QuestContent content in contents) AddContent(content);
		}

		protected virtual void AddContent(QuestContent content)
		{
			if (content is HeadingTextQuestContent) AddHeadingContent((HeadingTextQuestContent)content);
			else if (content is BodyTextQuestContent) AddBodyContent((BodyTextQuestContent)content);
			else if (content is IconQuestContent) AddIconContent((IconQuestContent)content);
			else if (content is ButtonQuestContent) AddButtonContent((ButtonQuestContent)content);
			else if (content is AudioClipQuestContent) AddAudioContent((AudioClipQuestContent)content);
		}

		protected virtual void AddHeadingContent(HeadingTextQuestContent headingContent)
		{
			UnityUITextTemplate instance = Instantiate(GetHeadingTemplate(headingContent.headingLevel));
			currentContentManager.Add(instance, currentContentContainer);
			instance.Assign(headingContent.runtimeText);
			currentIconList = null;
			currentButtonList = null;
		}

		protected virtual void AddBodyContent(BodyTextQuestContent bodyContent)
		{
			UnityUITextTemplate instance = Instantiate(currentBodyTemplate);
			currentContentManager.Add(instance, currentContentContainer);
			instance.Assign(bodyContent.runtimeText);
			currentIconList = null;
			currentButtonList = null;
		}

		protected virtual void AddIconContent(IconQuestContent iconContent)
		{
			PrepareIconList();
			currentIconList.AddIcon(iconContent);
		}

		protected virtual void PrepareIconList()
		{
			if (currentIconList == null) currentIconList = AddIconList();
		}

		protected virtual UnityUIIconListTemplate AddIconList()
		{
			UnityUIIconListTemplate instance = Instantiate(currentIconListTemplate);
			currentContentManager.Add(instance, currentContentContainer);
			return instance;
		}

		protected virtual void AddButtonContent(ButtonQuestContent buttonContent)
		{
			PrepareButtonList();
			currentButtonList.AddButton(buttonContent);
		}

		protected virtual void PrepareButtonList()
		{
			if (currentButtonList == null) currentButtonList = AddButtonList();
		}

		protected virtual UnityUIButtonListTemplate AddButtonList()
		{
			UnityUIButtonListTemplate instance = Instantiate(currentButtonListTemplate);
			currentContentManager.Add(instance, currentContentContainer);
			return instance;
		}

		protected virtual void AddAudioContent(AudioClipQuestContent audioContent)
		{
			if (audioContent.audioClip != null && audioContent.useAudioSourceOn != null)
			{
				audioContent.useAudioSourceOn.Play(audioContent.audioClip);
			}
		}

		protected virtual void ClearContent()
		{
			currentContentManager.Clear();
			currentIconList = null;
			currentButtonList = null;
		}
	}
}
