using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// A scroller of ScrollableItem rows under scrollerContent. It keeps the selected row; a pressed
/// row becomes selected and is reported through scrollerItemSelectedCallback. Subclasses create
/// and fill the rows from scrollerItemPrefab.
/// </summary>
public class ScrollableItemList : MonoBehaviour
{
	public GameObject scrollerItemPrefab;
	public GameObject scrollerContent;
	public CustomScrollRect scrollRectScript;

	[NonSerialized]
	public ScrollableItem selectedItem;

	public Action<ScrollableItem> scrollerItemSelectedCallback;

	public virtual void scrollableItemWasPressed(ScrollableItem item)
	{
		selectedItem = item;

		if (scrollerItemSelectedCallback != null) {
			scrollerItemSelectedCallback(item);
		}
	}

	/// <summary>
	/// Orders the shown rows by their sort priority, highest first; rows of equal priority keep
	/// their order.
	/// </summary>
	public virtual void refreshAndSortItems()
	{
		ScrollableItem[] items = scrollerContent.GetComponentsInChildren<ScrollableItem>().OrderByDescending(item => item.getItemSortPriority()).ToArray();

		for (int i = 0; i < items.Length; i++) {
			items[i].transform.SetSiblingIndex(i);
		}
	}

	/// <summary>
	/// Selects without reporting to scrollerItemSelectedCallback; only presses report. The index
	/// counts the shown rows in display order; an index past the last row selects nothing.
	/// </summary>
	public void selectItemAtIndex(int index)
	{
		ScrollableItem[] items = scrollerContent.GetComponentsInChildren<ScrollableItem>();

		if (index < items.Length) {
			selectedItem = items[index];
		}
	}

	public void unselectAnySelectedItems()
	{
		selectedItem = null;
	}

	public void showGUI(bool show)
	{
		this.gameObject.SetActive(show);
	}
}
