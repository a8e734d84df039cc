using UnityEngine;
using UnityEngine.UI;

public class GamePlayKillCountHUD : MonoBehaviour
{
	public Text killsTxt;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Restarts the scale pop on every update, even when the value is unchanged.
	/// </summary>
	public void setKills(int kills)
	{
		GameObjectScaleAnimator scaleAnim = killsTxt.GetComponent<GameObjectScaleAnimator>();
		scaleAnim.enabled = false;
		scaleAnim.enabled = true;

		killsTxt.text = kills.ToString();
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
