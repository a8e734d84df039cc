/*
 * Decides at start whether to show the login window, the logged-in character screen or a guest
 * session, and then keeps the character select GUI in step with account changes. After a login on
 * a device with no local profiles, it first offers to download a server save and otherwise offers
 * to carry over guest progress. Several paths switch the character GUI off and on so that it
 * rebuilds its profile list. They then refresh the shown model after a delay longer than the GUI's
 * own startup delay.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System;

public class GameLoginGUI : BaseMenuGUI {

	public bool disableAccountSystem = false;

	public GameObject characterHolderObj;
	public LoginWindow loginWindow;
	public AccountMenuWindow accountWindow;
	public LoadingSpinWheelGUI loadingSpinWheelGUI;
	public CharacterSelectGUI characterGUI;

	public GameObject accountMenuBtn;
	public Text accountUsernmeTxt;

	public GameServerConnect serverConnect;
	public NotificationMsgBar msgBar;
	protected GeneralSFXReferences generalSFXPrefabRefs;

	protected override void Awake() {
		base.Awake();

		var prefabRefGM = GameObject.Find("PrefabReferences");
		if (prefabRefGM) {
			generalSFXPrefabRefs = prefabRefGM.GetComponent<GeneralSFXReferences>();
		}
		var audioController = GameObject.FindGameObjectWithTag("GlobalAudioCTRL");
		if (!audioController) {
			audioController = GameObject.Instantiate(generalSFXPrefabRefs.globalAudioController) as GameObject;
		}
	}

	void Start ()
	{
		// Guest mode or a disabled account system goes straight to a guest session; otherwise the
		// LoginPro session decides.
		if (!GameAccountManager.isPlayingAsGuest && !disableAccountSystem) {
			
			if (!LoginPro.Session.LoggedIn) {
				successfullyLoggedOut();
			} else {
				successfullyLoggedIn();
			}
		} else {
			playAsGuestActivate();
		}

		accountMenuBtn.SetActive(!disableAccountSystem);

	}

	/// <summary>
	/// GetDirectoryName drops the last path segment. A path ending in a separator therefore creates
	/// the folder itself: "a/b/" creates "a/b", while "a/b" creates only "a".
	/// </summary>
	void ensureFolderPath(string path) {
		// this is folder
		string dir = Path.GetDirectoryName( path );

		// if folder doesn't exist and path not empty (to prevent ArgumentException on empty string)
		if( dir.Length > 0 && !Directory.Exists( dir ) ) {

			Directory.CreateDirectory( dir );
		}
	}

	public override void refreshGUI() {
	}

	public void successfullyLoggedIn() {
		GameFileSaveManager.EnsureFolderPathExists(Application.persistentDataPath+GameFileSaveManager.GetSaveFolderForActiveAccount());
		GameAccountManager.InitStaticVariables();

		// Turning both objects off and on runs CharacterSelectGUI.OnDisable and OnEnable, clearing
		// and rebuilding its profile list for the new account. The 0.1 second refresh falls after
		// that GUI's 0.05 second selection step.
		characterHolderObj.SetActive(false);
		characterGUI.gameObject.SetActive(false);
		characterHolderObj.SetActive(true);
		characterGUI.gameObject.SetActive(true);
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, () => { characterGUI.refreshDisplayedPlayer(); }));

		// The server is asked only when none of the account's class profile files exist.
		if (!GameAccountManager.DoesAccountExistOnDevice()) {
			tryFetchAccountFromServer();
		}
	}

	public void successfullyLoggedOut() {
		characterHolderObj.SetActive(false);
		characterGUI.gameObject.SetActive(false);
		loginWindow.showMenu();
	}

	public void accountMenuBtnWasPressed() {
		if (!LoginPro.Session.LoggedIn) {
			loginWindow.showMenu();
		} else {
			accountWindow.showMenu();
		}
	}

	/// <summary>
	/// An existing guest save starts at once; otherwise the player must confirm the warning first.
	/// </summary>
	public void playAsGuestWasPressed() {
		
		if (GameAccountManager.DoesGuestAccountExistOnDevice()) {
			
			playAsGuestActivate();

		} else {
			messagePopup.showMsgBoxWithHeaderAndBodyWithCallback("Play as guest", "Are you sure you want to play as a guest? Your progress won't be saved to the server. You have been warned!", delegate(bool b) {
				if (b) {playAsGuestActivate();}
			});
		}
	}

	void playAsGuestActivate() {
		GameAccountManager.InitStaticVariables();
		GameAccountManager.isPlayingAsGuest = true;
		
		ensureFolderPath(Application.persistentDataPath+GameFileSaveManager.GetSaveFolderForActiveAccount());

		loadingSpinWheelGUI.activateSpinWheel();
		// The GUI is shown at 0.5 seconds and refreshed at 0.6, after its own 0.05 second
		// selection step at about 0.55.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, () =>
			{
				loadingSpinWheelGUI.deactivateSpinWheel();
				characterHolderObj.SetActive(true);
				characterGUI.gameObject.SetActive(true);
				loginWindow.closeMenu();

			}));
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.6f, () =>
			{
				characterGUI.refreshDisplayedPlayer();
				
			}));

		
	}

	/// <summary>
	/// A server account leads to the download offer; no server account leads to the guest-transfer
	/// offer.
	/// </summary>
	void tryFetchAccountFromServer() {
		Debug.Log("There is no account on this device, checking if there is one on server");
		serverConnect.checkAccountIsOnServer(delegate(bool accountIsOnServer) {
			
			Debug.Log("Account is on server? "+accountIsOnServer);

			if (accountIsOnServer) {
				showLoadAccountMsg();
			} else {
				checkIfGuestAccount();
			}
			
		});
	}

	void checkIfGuestAccount() {
		if (GameAccountManager.DoesGuestAccountExistOnDevice()) {
			messagePopup.showMsgBoxWithHeaderAndBodyWithCallback("Guest Account", "You have progress on your guest account. Do you want to continue that progress on this new account?", delegate(bool confirm) {

				if (confirm) {
					transferGuestAccountToNewAccount();
				}

			});
		}
	}

	void showLoadAccountMsg() {
		messagePopup.showMsgBoxWithHeaderAndBodyWithCallback("Load Game Save", "This device does not have your game save on it, but it is on the server. Do you want to load it?", delegate(bool confirm) {

			if (confirm) {
				serverConnect.downloadPlayerAccountFromServerWithFinishCallback(delegate (string str) {
					accountLoadFinished(str);
				});
			} else {
				checkIfGuestAccount();
			}

		});
	}

	/// <summary>
	/// Rebuilds the GUI from the downloaded files, selects entry 0, and shows the server's message
	/// for 2.5 seconds.
	/// </summary>
	void accountLoadFinished(string str) {
		Debug.Log(str);
		characterGUI.gameObject.SetActive(false);
		characterGUI.gameObject.SetActive(true);
		characterGUI.setCharacterOnDisplay(0);
		characterGUI.refreshDisplayedPlayer();
		msgBar.activateMessageBoxWithMsgAndDuration(str, 2.5f);
	}

	/// <summary>
	/// Moves the guest save folder to the logged-in username, then rebuilds the GUI from it.
	/// </summary>
	void transferGuestAccountToNewAccount() {
		GameFileSaveManager.ChangeSavePathFromToAccountUsername(GameAccountManager.guestAccountName, LoginPro.Session.Username);
		characterGUI.gameObject.SetActive(false);
		characterGUI.gameObject.SetActive(true);
		characterGUI.refreshDisplayedPlayer();
	}

	/// <summary>
	/// Moves the save folder to the new username and refreshes the shown model 0.25 seconds later.
	/// </summary>
	public void changeAccountUsername(string newUsrNme) {
		GameFileSaveManager.ChangeSavePathFromToAccountUsername(LoginPro.Session.Username, newUsrNme);
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, () =>
			{
				characterGUI.refreshDisplayedPlayer();
				
			}));
		Debug.Log("Moved files to new directory for changed username: "+newUsrNme);
	}

	/// <summary>
	/// Updates the account button text once a second from the session.
	/// </summary>
	public override void oneSecondUpdater() {
		if (LoginPro.Session.LoggedIn) {
			accountUsernmeTxt.text = LoginPro.Session.Username;
		} else {
			accountUsernmeTxt.text = "Login";
		}

		base.oneSecondUpdater();
	}
}
