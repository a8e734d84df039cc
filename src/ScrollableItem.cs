using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// One row of a ScrollableItemList: an ID, a name, an icon and a count. Subclasses fill it from
/// their own data in setItemData. Pressing the row reports it to the list through onClickCallBack.
/// </summary>
public class ScrollableItem : MonoBehaviour
{
	[NonSerialized] public string itemID;
	[NonSerialized] public string itemName;

	public Image itemIcon;
	public Text itemNameTxt;
	public Text itemCountTxt;

	// Set by the list; rows with higher values are sorted first.
	[NonSerialized] public int itemSortPriorityValue;

	public Action<ScrollableItem> onClickCallBack {
		get;
		set;
	}

	/// <summary>
	/// The base only keeps the callback; subclasses read dataObject as their own type.
	/// </summary>
	public virtual void setItemData(object dataObject, Action<ScrollableItem> callback)
	{
		onClickCallBack = callback;
	}

	public int getItemSortPriority()
	{
		return itemSortPriorityValue;
	}

	// Called by the row's button.
	public void itemWasPressed()
	{
		if (onClickCallBack != null) {
			onClickCallBack(this);
		}
	}
}
