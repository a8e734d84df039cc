/*
 * Keeps a row's selected flag in step with the base class's selection display; Awake starts each
 * row unselected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemFusionEquipmentScrollerItem : InventoryScrollerItem {

	public bool itemIsSelected
	{
		get
		{
			return _itemIsSelected;
		}
		
		set
		{
			_itemIsSelected = value;
			
			setInventoryItemSelected(_itemIsSelected);
		}
	}
	
	private bool _itemIsSelected;

	protected override void Awake() {
		base.Awake();

		itemIsSelected = false;
	}
	

}
