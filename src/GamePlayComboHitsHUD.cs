/*
 * Counts hits the main player character lands on monsters and shows the running count with a
 * pulse. The count clears after comboIntervalTime seconds without a hit, while topComboHitCount
 * keeps the best count.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayComboHitsHUD : MonoBehaviour
{
	public GameObject comboHitHolder;
	public Text comboHitsTxt;
	public int topComboHitCount = 0;

	private int currentComboHitCount = 0;
	public float comboIntervalTime = 2.0f;
	private float timer;

	public bool permanentlyVisible;
	public bool stopTimer;
	
	// Use this for initialization
	void Start ()
	{
		comboHitHolder.SetActive(false);
	}

	void OnEnable()
	{
		GamePlayerEventManager.Instance.gamePlayerDamageSufferedEvents += gamePlayerSufferedDmgEventListenerFunc;
	}

	void OnDisable()
	{
		GamePlayerEventManager.Instance.gamePlayerDamageSufferedEvents -= gamePlayerSufferedDmgEventListenerFunc;
	}

	protected virtual void gamePlayerSufferedDmgEventListenerFunc (object sender, System.EventArgs ea)
	{
		GamePlayerDamageSufferedEventArg gamePlayerSufferedDmgEvent = (GamePlayerDamageSufferedEventArg)ea;
		if ((gamePlayerSufferedDmgEvent.damageSuffererPlayer is Monster) && (gamePlayerSufferedDmgEvent.damageDealerPlayer is MainPlayerCharacter))
		{
			incrementComboHits();
		}
	}

	public void incrementComboHits()
	{
		if (currentComboHitCount == 0)
		{
			comboHitHolder.SetActive(true);
		}

		currentComboHitCount++;
		if (currentComboHitCount > topComboHitCount)
		{
			topComboHitCount = currentComboHitCount;
		}
		
		GameObjectScaleAnimator scaleAnim = comboHitsTxt.GetComponent<GameObjectScaleAnimator>();
		// Turning the animator off and on restarts its pulse on every hit.
		scaleAnim.enabled = false;
		scaleAnim.enabled = true;

		comboHitsTxt.text = currentComboHitCount.ToString();
		// Each hit restarts the window: with 2.0 s, hits at 0 s and 1.5 s keep the combo alive
		// until 3.5 s.
		timer = comboIntervalTime;
	}

	// Update is called once per frame
	void Update ()
	{
		// Permanent visibility skips the countdown entirely, so the count never resets.
		if (permanentlyVisible)
		{
			if (!comboHitHolder.activeInHierarchy)
			{
				comboHitHolder.SetActive(true);
			}
			
			return;
		}
		
		if (currentComboHitCount > 0)
		{
			// stopTimer freezes the countdown without hiding the count.
			if (!stopTimer)
			{
				timer -= Time.deltaTime;
			}
			
			if (timer <= 0.0f)
			{
				currentComboHitCount = 0;
				comboHitHolder.SetActive(false);
			}
		}
	}
}
