// Stand-in for Pixel Crushers' Quest Machine (Unity UI): UnityUIContentTemplate and the templates the game uses.
// A template is a UI object that is instantiated and filled for each piece of content.
using UnityEngine;
using UnityEngine.UI;

namespace PixelCrushers.QuestMachine
{
	public class UnityUIContentTemplate : MonoBehaviour
	{
	}

	/// <summary>A line of text.</summary>
	public class UnityUITextTemplate : UnityUIContentTemplate
	{
		public Text text;

		public void Assign(string text)
		{
			if (this.text != null) this.text.text = text;
		}
	}

	/// <summary>A row of icons: each icon is a copy of iconTemplate under this object.</summary>
	public class UnityUIIconListTemplate : UnityUIContentTemplate
	{
		public Image iconTemplate;

		public void AddIcon(IconQuestContent iconContent)
		{
			Image icon = Instantiate(iconTemplate, transform);
			icon.sprite = iconContent.image;
			icon.gameObject.SetActive(true);
		}
	}

	/// <summary>A row of buttons: each button is a copy of buttonTemplate under this object.</summary>
	public class UnityUIButtonListTemplate : UnityUIContentTemplate
	{
		public Button buttonTemplate;

		public void AddButton(ButtonQuestContent buttonContent)
		{
			Button button = Instantiate(buttonTemplate, transform);
			button.gameObject.SetActive(true);
		}
	}

	/// <summary>A template that holds other template instances as its children.</summary>
	public class UnityUIContainerTemplate : UnityUIContentTemplate
	{
		public void AddInstanceToContainer(UnityUIContentTemplate instance)
		{
			instance.transform.SetParent(transform, false);
			instance.gameObject.SetActive(true);
		}
	}
}
