/*
 * Shows or hides this bar's child named Highlight to mark the bar as filled.
 */
using UnityEngine;

public class GamePlayRapidMashBar : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}

	public void setBarHighlighted(bool isHighlighted)
	{
		Transform img = this.transform.Find("Highlight");
		img.gameObject.SetActive(isHighlighted);
	}
}
