/*
 * Represents one pet slot: it shows the pet's icon and level when filled. The slot reports whether
 * a given pet ID is the one it holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetEquipSlot : MonoBehaviour
{
	public GameItemIcon gameItemIcon;
	public Text petLvlTxt;
	public PetCharacterProfile equippedPetProfile;
	public bool slotIsEmpty = true;


	void Start ()
	{

	}

	public void equipPetGameItemInSlot (PetCharacterProfile petProfile)
	{
		slotIsEmpty = false;
		gameItemIcon.gameObject.SetActive (true);
		gameItemIcon.setDisplayedGameItem (petProfile.generateGameItemFromPetProfile ());
		petLvlTxt.text = "Lv." + petProfile.petLevel;
		equippedPetProfile = petProfile;
	}

	/// <summary>
	/// The stored profile is kept, but slotIsEmpty alone stops checkIsPetEquipped from matching it.
	/// </summary>
	public void emptyOutEquipSlot ()
	{
		gameItemIcon.gameObject.SetActive (false);
		slotIsEmpty = true;
	}

	public bool checkIsPetEquipped (string petID)
	{
		// Returns false for an empty slot or a null ID.
		if (slotIsEmpty == false && petID != null) {
			return petID.Equals (equippedPetProfile.petUniqueID);
		}

		return false;
	}
}
