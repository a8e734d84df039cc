using UnityEngine;
using UnityEngine.UI;

public class LoadingSpinWheelGUI : MonoBehaviour 
{	//Displays a loading wheel on screen - used to mask loading phases during release-mode build so users don't panic thinking game is unresponsive
	public LoadingSpinWheelGUI()
	{

	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void activateSpinWheel()
	{
		this.gameObject.SetActive(true);
	}

	public void deactivateSpinWheel()
	{
		this.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
