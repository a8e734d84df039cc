// HomeTownScene.cs -- the scene "HomeTown" (the hub), built on Scenes.Shared(). API (add to it, never rename):
//   HomeTownScene.Build() -> town      the shared parts and the town, woken (Awake/OnEnable now, Start at the first
//                                      frame); HomeTownScene.Current is the last one built (for scene builders:
//                                      StandInPlayer.SceneBuilder = n => { if (n == "HomeTown") HomeTownScene.Build(); })
//   town.AddMenu<T>(name) -> T         a closed menu (inactive, under town.menus, listed in MainMenuGUIScript.allMenus,
//                                      with the town's messagePopup and notificationUI); set its fields before opening
//                                      it with town.menu.showMenu(obj). Add menus before the first frame if Start must
//                                      see them ("OpenGameMenuOnHomeMenuLoad").
//   HomeTownScene.TransactionPopup(parent)   a hidden yes/no ItemTransactionPopupGUI of the town's menus (selling,
//                                      gems, skills): title, body, price, gold/crystal icons; "OkBtn" confirms, "CloseBtn" cancels
//   fields: shared, scene (MainGameScene, tag GameSceneManager), menu (MainMenuGUIScript), hud, notification, popup,
//           server (GameServerConnect), canvas, guiHolder (HUD, joystick, CheatsBtn), menus, renderImage, cheatsButton,
//           loadingScreen; player (after Build)
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeTownScene
{
	public static HomeTownScene Current;

	public SharedParts shared;
	public MainGameScene scene;
	public MainMenuGUIScript menu;
	public HomeTownPlayerInfoHUD hud;
	public NotificationMsgBar notification;
	public MessagePopupBoxNotification popup;
	public GameServerConnect server;
	public GameObject canvas, guiHolder, menus, renderImage, cheatsButton, loadingScreen;

	public MainPlayerCharacter player { get { return scene.player; } }

	public static HomeTownScene Build()
	{
		HomeTownScene t = new HomeTownScene();
		t.shared = Scenes.Shared();

		t.canvas = Scenes.Root("MainMenuCanvas");
		t.menu = Scenes.Add<MainMenuGUIScript>(t.canvas);
		t.menu.homeTown_AudioID = "HomeTown_ThemeSong";
		t.guiHolder = Scenes.Child(t.canvas, "GameSceneGUIElements");
		t.menu.gameSceneGUIElementsHolder = t.guiHolder;

		t.hud = Scenes.Child<HomeTownPlayerInfoHUD>(t.guiHolder, "PlayerInfoHUD");
		GameObject h = t.hud.gameObject;
		t.hud.avatarImg = Scenes.Child<Image>(h, "Avatar");
		t.hud.playerUsernameTxt = Scenes.Child<Text>(h, "Username");
		t.hud.CPTxt = Scenes.Child<Text>(h, "CP");
		t.hud.CPCountdownTxt = Scenes.Child<Text>(h, "CPCountdown");
		t.hud.playerLvlTxt = Scenes.Child<Text>(h, "Level");
		t.hud.cpBar = Scenes.Child<Image>(h, "CPBar");
		t.hud.xpBar = Scenes.Child<Image>(h, "XPBar");
		t.hud.goldCurrencyTxt = Scenes.Child<Text>(h, "Gold");
		t.hud.crystalCurrencyTxt = Scenes.Child<Text>(h, "Crystals");
		t.hud.stonesCurrencyTxt = Scenes.Child<Text>(h, "Stones");
		t.menu.joystick = Scenes.Child<CnControls.SimpleJoystick>(t.guiHolder, "Joystick");
		t.cheatsButton = Scenes.Child(t.guiHolder, "CheatsBtn", false);
		Scenes.Add<Button>(t.cheatsButton);

		t.renderImage = Scenes.Child(t.canvas, "SceneRenderImage", false);
		Scenes.Add<RawImage>(t.renderImage);
		t.menu.sceneRenderImageObj = t.renderImage;
		t.menus = Scenes.Child(t.canvas, "Menus");

		t.notification = Scenes.Add<NotificationMsgBar>(Scenes.Child(t.canvas, "NotificationMsgBar", false));
		t.notification.msgTxt = Scenes.Child<Text>(t.notification.gameObject, "Msg");
		t.popup = Scenes.MessageBox(t.canvas);
		t.menu.notificationUI = t.notification;
		t.menu.messagePopup = t.popup;

		t.loadingScreen = Scenes.Child(t.canvas, "LoadingScreen", false);
		Scenes.Add<LoadingScreenGUI>(t.loadingScreen).loadingBarImg = Scenes.Child<Image>(t.loadingScreen, "LoadingBar");
		t.server = Scenes.Child<GameServerConnect>(t.canvas, "GameServerConnect");
		t.server.stateTxt = Scenes.Add<Text>(t.server.gameObject);

		GameObject sceneObj = Scenes.Root("MainGameScene", "GameSceneManager");
		t.scene = Scenes.Add<MainGameScene>(sceneObj);
		t.scene.loadingScreenObj = t.loadingScreen;

		t.shared.Wake();
		Scenes.Wake(t.canvas, sceneObj);
		Current = t;
		return t;
	}

	public T AddMenu<T>(string name) where T : BaseMenuGUI
	{
		T m = Scenes.Add<T>(Scenes.Child(menus, name, false));
		m.messagePopup = popup;
		m.notificationUI = notification;
		List<GameObject> all = new List<GameObject>(menu.allMenus);
		all.Add(m.gameObject);
		menu.allMenus = all.ToArray();
		return m;
	}

	public static ItemTransactionPopupGUI TransactionPopup(GameObject parent)
	{
		ItemTransactionPopupGUI t = Scenes.Add<ItemTransactionPopupGUI>(Scenes.Child(parent, "TransactionPopup", false));
		GameObject p = t.gameObject;
		t.titleTxt = Scenes.Child<Text>(p, "Title");
		t.bodyTxt = Scenes.Child<Text>(p, "Body");
		t.priceTxt = Scenes.Child<Text>(p, "Price");
		t.goldCoinIcon = Scenes.Child(p, "Gold");
		t.crystalIcon = Scenes.Child(p, "Crystal");
		t.btnTxt = Scenes.Child<Text>(p, "BtnTxt");
		Scenes.Child<Button>(p, "OkBtn").onClick.AddListener(t.transactionBtnWasPressed);
		Scenes.Child<Button>(p, "CloseBtn").onClick.AddListener(t.closePopup);
		return t;
	}
}
