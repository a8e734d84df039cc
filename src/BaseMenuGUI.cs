using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Common base of the game's menus. showMenu shows the menu's GameObject and refreshes it,
/// closeMenu hides it again, and oneSecondUpdater is called once a second while the menu is shown.
/// The base also holds the shared yes/no popup, the notification bar and the open-sound AudioObject.
/// </summary>
public class BaseMenuGUI : MonoBehaviour
{
	[NonSerialized]
	public bool menuIsOpen = false;

	// Full-screen menus hide the town completely; the others show a preview image of it behind them.
	public bool isFullScreenMenu = false;

	public MessagePopupBoxNotification messagePopup;
	public NotificationMsgBar notificationUI;

	// The sound played when the menu opens, kept so a subclass can stop it.
	protected AudioObject audioObj;

	private Coroutine oneSecondUpdaterRoutine;

	protected virtual void Awake()
	{
		startOneSecondUpdater();
	}

	public virtual void refreshGUI()
	{
	}

	/// <summary>
	/// The GameObject is switched on before refreshGUI, so a refresh can start coroutines.
	/// </summary>
	public virtual void showMenu()
	{
		this.gameObject.SetActive(true);
		menuIsOpen = true;

		refreshGUI();

		startOneSecondUpdater();
	}

	/// <summary>
	/// Hiding the GameObject also stops the once-a-second updates.
	/// </summary>
	public virtual void closeMenu()
	{
		menuIsOpen = false;
		this.gameObject.SetActive(false);
	}

	public virtual void oneSecondUpdater()
	{
	}

	public void showPopupMsgBox(string headerStr, string bodyStr)
	{
		messagePopup.showMsgBoxWithHeaderAndBody(headerStr, bodyStr);
	}

	public void showPopupMsgBoxWithCallback(string headerStr, string bodyStr, Action<bool> callBk)
	{
		messagePopup.showMsgBoxWithHeaderAndBodyWithCallback(headerStr, bodyStr, callBk);
	}

	/// <summary>
	/// Restarts the updates from now, so calling it again never runs two of them at once.
	/// </summary>
	private void startOneSecondUpdater()
	{
		if (oneSecondUpdaterRoutine != null)
		{
			StopCoroutine(oneSecondUpdaterRoutine);
		}
		oneSecondUpdaterRoutine = StartCoroutine(oneSecondUpdaterLoop());
	}

	// A coroutine stops when its GameObject is switched off, so this runs only while the menu is shown.
	private IEnumerator oneSecondUpdaterLoop()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			oneSecondUpdater();
		}
	}
}
