/*
 * Shows a round's remaining time, which the caller pushes in through setTimeRemaining. Below 10 s
 * the clock turns red and pulses each second, and below 4 s it gives way to a large single digit.
 * At 0 a finished text appears and later calls are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class GamePlayCountdownTimer : MonoBehaviour
{
	public GameObject textHolder;
	public Text timeTxt;
	public Text finalSecsTxt;
	public Text finishedTxt;

	private bool finishedTimer;
	private int prevTimeReminaing;

	// Use this for initialization
	void Start()
	{
		finishedTimer = false;
	}

	public void setTimeRemaining(float t)
	{
		if (finishedTimer)
		{
			return;
		}

		if (timeTxt.gameObject.activeInHierarchy)
		{
			timeTxt.text = getTimeStringFormatted(t);
		}

		bool shouldAnimateText = false;
		// The display pulses only when the whole second changes. Since this value starts at 0, the
		// first value below 1 s does not pulse.
		int flooredTime = (int)t;
		if (prevTimeReminaing != flooredTime)
		{
			prevTimeReminaing = flooredTime;
			shouldAnimateText = true;
		}

		if (t < 4.0f)
		{
			if (t <= 0.0f)
			{
				if (finalSecsTxt.gameObject.activeInHierarchy)
				{
					finalSecsTxt.gameObject.SetActive(false);
				}

				finishedTimer = true;
				finishedTimerFX();
			}
			else
			{
				if (textHolder.activeInHierarchy)
				{
					textHolder.SetActive(false);
				}

				if (!finalSecsTxt.gameObject.activeInHierarchy)
				{
					finalSecsTxt.gameObject.SetActive(true);
				}

				// 3.7 s shows 3, and 0.5 s shows 0.
				finalSecsTxt.text = flooredTime.ToString();

				if (shouldAnimateText)
				{
					GameObjectScaleAnimator scaleAnim = finalSecsTxt.GetComponent<GameObjectScaleAnimator>();
					scaleAnim.enabled = false;
					scaleAnim.enabled = true;
				}
			}
		}
		else if (t < 10.0f)
		{
			if (timeTxt.color != Color.red)
			{
				timeTxt.color = Color.red;
			}

			if (shouldAnimateText)
			{
				GameObjectScaleAnimator scaleAnim = timeTxt.GetComponent<GameObjectScaleAnimator>();
				scaleAnim.enabled = false;
				scaleAnim.enabled = true;
			}
		}
	}

	string getTimeStringFormatted(float secs)
	{
		TimeSpan timeSpan = TimeSpan.FromSeconds(secs);
		// Formats minutes, seconds and tenths: 75.35 s reads 1:15.3. Hours are dropped, so 3700 s
		// reads 1:40.0.
		string timeString = String.Format("{0:D1}:{1:D2}.{2}",
		                                  timeSpan.Minutes,
		                                  timeSpan.Seconds,
		                                  timeSpan.Milliseconds / 100);

		return timeString;
	}

	public void finishedTimerFX()
	{
		finishedTxt.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
