using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one reward won from a treasure chest: the item's icon, its name and the amount won.
/// </summary>
public class TreasureRewardItemIcon : MonoBehaviour
{
	public GameItemIcon gameItemIcon;
	public Text itemNameTxt;
	public Text itemAmountTxt;

	/// <summary>
	/// itemName must be an item of the game's catalogue; 5000 gold shows "Gold" and "x5,000".
	/// </summary>
	public void setGameitemNameDisplayed(string itemName, int amount)
	{
		GameItem catalogueItem = GameItemManager.Instance.getGameItemWithNameFromDB(itemName);
		gameItemIcon.setDisplayedGameItem(catalogueItem);

		itemNameTxt.text = itemName;
		itemAmountTxt.text = "x" + amount.GetDecimalStyleStringFromInt();
	}
}
