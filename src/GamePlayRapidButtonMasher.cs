/*
 * Runs a button-mashing minigame for a skill: six bars fill as the player presses. Filling all six
 * or running out of time ends it, starts the skill's cooldown and hides the panel after a short
 * delay.
 */
using UnityEngine;

public class GamePlayRapidButtonMasher : MonoBehaviour
{
	public int barsFilled;
	private int mashCounter;
	public GameObject[] mashBars;

	public float timeRemaining;
	public bool mashingIsActive;

	private GamePlaySkillIcon targetSkillIcon;
	private PlayerSkillInformation targetSkillInfo;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void activateRapidButtonMashingWithTimer(GamePlaySkillIcon skllIcn, PlayerSkillInformation skillInfo, float timerDur)
	{
		this.gameObject.SetActive(true);

		mashCounter = 0;
		barsFilled = 0;

		timeRemaining = timerDur;
		mashingIsActive = true;

		targetSkillIcon = skllIcn;
		targetSkillInfo = skillInfo;

		// mashBars needs at least six entries; all start unlit because barsFilled is 0.
		for (int i = 0; i < 6; i++)
		{
			GameObject mashBar = mashBars[i];
			GamePlayRapidMashBar mashBarScript = mashBar.GetComponent<GamePlayRapidMashBar>();
			mashBarScript.setBarHighlighted(barsFilled > i);
		}
	}

	public void successfullyFilledBars()
	{
		finishedMashing();
		closeGUI(0.25f);
	}

	void finishedMashing()
	{
		mashingIsActive = false;
		timeRemaining = 0.0f;
		targetSkillIcon.activateCooldownWithDuration(targetSkillInfo.cooldownDuration);
	}

	public void closeGUI(float delayDur)
	{
		StartCoroutine(Extensions.DelayWithDurationAndCallback(delayDur, () => {
			this.gameObject.SetActive(false);
		}));
	}

	public void mashButtonWasPressed()
	{
		if (timeRemaining == 0.0f || barsFilled == 6)
		{
			return;
		}

		// The first three bars take one press each and the last three take two, so a full run
		// needs 3 + 6 = 9 presses.
		int requiredMashButtonPresses = 1;
		if (barsFilled > 2)
		{
			requiredMashButtonPresses += 1;
		}

		mashCounter++;
		if (mashCounter == requiredMashButtonPresses)
		{
			mashCounter = 0;
			barsFilled = Mathf.Min(barsFilled + 1, 6);

			if (barsFilled == 6)
			{
				// Success ends mashing with a 0.25 s close, and the loop below still lights the
				// sixth bar before the panel hides.
				successfullyFilledBars();
			}

			for (int i = 0; i < 6; i++)
			{
				GameObject mashBar = mashBars[i];
				GamePlayRapidMashBar mashBarScript = mashBar.GetComponent<GamePlayRapidMashBar>();
				mashBarScript.setBarHighlighted(barsFilled > i);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!mashingIsActive)
		{
			return;
		}

		if (timeRemaining > 0.0f)
		{
			timeRemaining -= Time.deltaTime;
		}

		// Clamping to exactly 0 lets the checks here and in mashButtonWasPressed compare against
		// 0.0f.
		if (timeRemaining < 0.0f)
		{
			timeRemaining = 0.0f;
		}

		if (timeRemaining == 0.0f && mashingIsActive)
		{
			finishedMashing();
			closeGUI(0.1f);
		}
	}
}
