using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of tab buttons of which one is selected. Each button has a child named "Highlighted"
/// that shows on the selected tab.
/// </summary>
public class MultiTabButtons : MonoBehaviour
{
	public Button[] tabButtons;

	/// <summary>
	/// index is 0-based; an index outside the row leaves every tab unselected.
	/// </summary>
	public void selectTab(int index)
	{
		for (int i = 0; i < tabButtons.Length; i++)
		{
			Transform highlightTransform = tabButtons[i].transform.Find("Highlighted");
			highlightTransform.gameObject.SetActive(i == index);
		}
	}
}
