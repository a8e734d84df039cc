// Stand-in for Pixel Crushers' Quest Machine (Unity UI): UnityUIInstancedContentManager, which keeps the template
// instances a UI has put into its content container and destroys them on Clear.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class UnityUIInstancedContentManager
	{
		public List<UnityUIContentTemplate> instancedContent = new List<UnityUIContentTemplate>();

		public void Add(UnityUIContentTemplate instance, RectTransform container)
		{
			instance.transform.SetParent(container, false);
			instance.gameObject.SetActive(true);
			instancedContent.Add(instance);
		}

		public void Clear()
		{
			foreach (UnityUIContentTemplate instance in instancedContent)
			{
				if (instance != null) Object.Destroy(instance.gameObject);
			}
			instancedContent.Clear();
		}
	}
}
