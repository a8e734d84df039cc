/*
 * Shows the defeat screen. It closes through a quit button, which runs the caller's callback, or
 * through one of five buttons that first store a home-menu choice in PlayerPrefs. Both ignore
 * presses until Update has counted touchDelay down to zero.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameOverLoseGUI : BaseMenuGUI {
	Action callback;
	/// <summary>
	/// Seconds of input lockout. Update clamps it to exactly 0 once spent, so both the != 0 and
	/// &gt; 0 checks pass afterwards.
	/// </summary>
	float touchDelay = 1.5f;
	protected override void Awake() {
		base.Awake();
	}

	public void quitWasPressed() {
		if (touchDelay != 0) { 
			return; 
		}

		if (callback != null) {
			callback();
		}
		closeMenu();
	}

	public override void refreshGUI() {
		base.refreshGUI();
	}

	public void showLoseGUI(Action callbackOnClose) {
		this.showMenu();
		callback = callbackOnClose;
	}

	public override void closeMenu() {
		base.closeMenu();
	}

	public void improvePlayerButtonWasPressed(int btnNum) {
		if (touchDelay > 0f) {
			return;
		}

		// Buttons 1 to 5 store 0, 1, 4, 2 and 3. Any other number stores nothing and just quits.
		if (btnNum == 1) {
			PlayerPrefs.SetInt("OpenGameMenuOnHomeMenuLoad", 0);
		}
		if (btnNum == 2) {
			PlayerPrefs.SetInt("OpenGameMenuOnHomeMenuLoad", 1);
		}
		if (btnNum == 3) {
			PlayerPrefs.SetInt("OpenGameMenuOnHomeMenuLoad", 4);
		}
		if (btnNum == 4) {
			PlayerPrefs.SetInt("OpenGameMenuOnHomeMenuLoad", 2);
		}
		if (btnNum == 5) {
			PlayerPrefs.SetInt("OpenGameMenuOnHomeMenuLoad", 3);
		}

		quitWasPressed();
	}

	void Update() {
		if (touchDelay > 0.0f) {
			touchDelay -= Time.deltaTime;
		}
		else {
			touchDelay = 0.0f;
		}
	}

}
