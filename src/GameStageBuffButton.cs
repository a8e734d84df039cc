/*
 * Holds a stage buff's price and type for a selectable button, and switches its highlight, glow
 * and description objects on or off when asked.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameStageBuffButton : MonoBehaviour 
{
	public int buffPrice;
	public GameStageBuff stageBuffType;
	public GameObject highlightedObj;
	public GameObject glowObj;

	public GameObject buffDescObj;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void setBuffHighlighted(bool b)
	{
		highlightedObj.SetActive(b);
		glowObj.SetActive(b);
	}

	public void showBuffDescription(bool b)
	{
		buffDescObj.SetActive(b);
	}
}
