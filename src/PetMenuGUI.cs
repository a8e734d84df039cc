/*
 * The pets screen: it shows a 3D preview of the selected pet, the pet HUD and a scroller of pets,
 * plus counts of three pet materials. Picking a pet in the scroller updates the preview and the
 * HUD, then refreshes the whole menu. Enabling the menu raises the preview model on wider screens.
 * Closing it queues the pet profiles for saving.
 */
using UnityEngine;
using UnityEngine.UI;
using HardCodeLab;

public class PetMenuGUI : BaseMenuGUI
{
	public GameObject pet3DPreviewCamera;
	public GamePlayerGUIPreview pet3DGUIPreview;

	public PetMenuHUD petHUD;

	public PetMenuPetScroller petItemsScroller;

	SpriteAssetReferences spriteAssets;

	public NotificationMsgBar notificationMsgBar;
	public Text petFoodTxt;
	public Text petEvolStonesTxt;
	public Text petSpiritstoneTxt;

	Transform modelHolder;
	float origY;
	protected override void Awake ()
	{
		base.Awake ();

		isFullScreenMenu = true;

		GameObject refObj = GameObject.Find ("PrefabReferences");
		if (refObj) {
			spriteAssets = refObj.GetComponent<SpriteAssetReferences> ();
		}

		// The scroller found among the children replaces whatever was assigned in the inspector.
		petItemsScroller = gameObject.GetComponentInChildren<PetMenuPetScroller> ();

		petItemsScroller.scrollerItemSelectedCallback = (PetScrollerItem invItem) => {
			inventoryScrollerItemWasSelected (invItem);
		};
		modelHolder = pet3DPreviewCamera.transform.Find ("3DModelHolder");
		// The starting Y is stored once, so each OnEnable offsets from it and the offsets don't
		// add up over repeated openings.
		origY = modelHolder.localPosition.y;
	}

	void OnEnable ()
	{
		AudioController.Play ("Button_Click_Pets_Open");

		pet3DPreviewCamera.SetActive (true);
		var screenratio = ((float)Screen.width / (float)Screen.height);
		float moveAmount = 0;
		// Offsets by aspect ratio. For example, 2160x1080 gives 2.0, so 40; 1920x1080 gives about
		// 1.78, so 30; 1600x1000 gives 1.6, so 20; 4:3 gives about 1.33, so 0.
		if (screenratio > 1.8f)
			moveAmount = 40;
		else if (screenratio > 1.7f)
			moveAmount = 30;
		else if (screenratio > 1.5f)
			moveAmount = 20;
		
		if (GetComponent<AudioSource> () != null) {
			// Destroys only the AudioSource component, not the GameObject that holds it.
			Destroy (GetComponent<AudioSource> ());
		}
		modelHolder.localPosition = new Vector3 (modelHolder.localPosition.x, origY + moveAmount, modelHolder.localPosition.z);
	}

	void OnDisable ()
	{
		if (pet3DPreviewCamera != null) {
			pet3DPreviewCamera.SetActive (false);
		}
	}

	public override void refreshGUI ()
	{
		base.refreshGUI ();

		//sorting inventory items again=> when a pet has been unlocked
		if (petItemsScroller.isActiveAndEnabled) {
			petItemsScroller.refreshAndSortInventoryPetItems ();
		}

		CharacterInformation charInfo = ActiveCharacter.getActiveCharacterInformation ();
		// A material missing from the inventory shows as 0. Otherwise the count is the stack's
		// identicalNumberOfItems.
		int petFoodAmt = 0;
		GameItem foodItem = charInfo.searchInventoryArrayForItemName (InventoryArrayType.kInventoryArrayMaterialItems, "Pet Food");
		if (foodItem != null) {
			petFoodAmt = foodItem.identicalNumberOfItems;
		}

		int evolStoneAmt = 0;

		GameItem evolItem = charInfo.searchInventoryArrayForItemName (InventoryArrayType.kInventoryArrayMaterialItems, "Pet Evolution Stone");
		if (evolItem != null) {
			evolStoneAmt = evolItem.identicalNumberOfItems;
		}

		int petSpiritstoneAmt = 0;
		GameItem spiritstoneItem = charInfo.searchInventoryArrayForItemName (InventoryArrayType.kInventoryArrayMaterialItems, "Pet Spiritstone");
		if (spiritstoneItem != null) {
			petSpiritstoneAmt = spiritstoneItem.identicalNumberOfItems;
		}

		petFoodTxt.text = petFoodAmt.ToString ();
		petEvolStonesTxt.text = evolStoneAmt.ToString ();
		petSpiritstoneTxt.text = petSpiritstoneAmt.ToString ();
	}

	//										SCROLLER CALLBACK
	public void inventoryScrollerItemWasSelected (PetScrollerItem invItem)
	{
		PetCharacterProfile item = invItem.displayedPetProfile;
		pet3DGUIPreview.setPetPlayerOnDisplay (item);
		petHUD.setPetOnDisplay (item);
		petHUD.refreshGUI ();
		refreshGUI ();
	}

	//================================================================================
	//																		MENU DISPLAY
	//assumes they are a FULLSCREEN MENU

	public override void showMenu ()
	{
		// Activates the object and sets menuIsOpen itself. If nothing is selected, the first pet
		// is selected so the preview and HUD have a pet to show.
		base.gameObject.SetActive (true);
		menuIsOpen = true;

		petHUD.gameObject.SetActive (true);

		if (petItemsScroller.gameObject.activeInHierarchy == false) {
			petItemsScroller.gameObject.SetActive (true);
		}

		petItemsScroller.refreshAndSortInventoryPetItems ();

		if (!petItemsScroller.selectedItem) {
			petItemsScroller.selectInventoryItemAtIndex (0);
		}

		refreshGUI ();

	}


	public override void closeMenu ()
	{
		//hide popup
		petHUD.viewPetPopup.gameObject.SetActive (false);

		petHUD.gameObject.SetActive (false);

		// The scroller is left active for the next opening, and the pet profiles are queued for
		// saving.
		petItemsScroller.gameObject.SetActive (true);
		GameAccountManager.GameServerConnect.queueGameFileForSavingToServer (GameSaveFileType.kGameSaveFileTypePetCharacterProfile);

		base.closeMenu ();
	}
}
