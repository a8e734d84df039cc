// QuestScene.cs -- the quest system as the game's assets hold it (the quest tests own it). API:
//   QuestScene.Fill()                  fills this test's Scenes.QuestSystemPrefab (QuestSystemControl, Quest Machine
//                                      configuration, notification bar, quest HUD, the journal QuestJournalGUI with its
//                                      QuestListScroller, QuestInfoGUI, buttons and UnityUI templates; the save system
//                                      prefab) and Scenes.QuestJournalPrefab; both are kept through scene loads.
//   QuestScene.Town                    what each HomeTown built by QuestScene.Builder gets besides HomeTownScene (givers)
//   QuestScene.Builder(name)           the host's builder: "HomeTown", "CharacterSelect", "GameStageNN"
//   QuestScene.Control / Journal       GameManager's QuestSystemControl and the player's QuestJournal
//   QuestScene.MakeQuest(id, title, max, message, counters...)   a quest as its asset holds it: title, body and the
//                                      game's QuestDataContent (300 XP, 500 gold, a "Gold" x500 reward) and a
//                                      QuestGameItemRewardContent (Pet Food x3) on offer; per counter name one counter
//                                      0..max fed by message/name and a condition node (chained), then success
//   QuestScene.Giver(name, position, auto, quests...)   an NPC in the scene: QuestGiver, QuestTrigger (auto: opens
//                                      on a slow walk into its radius 2) with a camera preset, PerformActionButton
//                                      (radius 2.5) whose onAction opens the dialogue
//   QuestScene.Drop<T>(name)           a quest collectable prefab (T) with its text box, for GeneralVFXReferences
using System;
using PixelCrushers;
using PixelCrushers.QuestMachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class QuestScene
{
	/// <summary>
	/// A hook run on each home town that Builder creates; Fill resets it to null so one test's
	/// givers do not reach another.
	/// </summary>
	public static Action<HomeTownScene> Town;

	/// <summary>
	/// Resolved through GameManager.instance on each read, so it follows whatever GameManager
	/// exists after a scene load.
	/// </summary>
	public static QuestSystemControl Control { get { return GameManager.instance.questSystemControl; } }
	/// <summary>
	/// Asked for on each read, so after a character switch or scene load it may return another
	/// journal or null.
	/// </summary>
	public static QuestJournal Journal { get { return Control.getQuestJournalForActivePlayer(); } }

	/// <summary>
	/// Dispatches on the exact scene name. "HomeTown" and "CharacterSelect" have their own
	/// builders, and any other name goes to StageScene.Builder.
	/// </summary>
	public static void Builder(string sceneName)
	{
		if (sceneName == "HomeTown")
		{
			HomeTownScene town = HomeTownScene.Build();
			// Called after the town is built, so the hook can place givers into the finished
			// scene.
			if (Town != null) Town(town);
		}
		else if (sceneName == "CharacterSelect") CharacterSelectScene.Builder(sceneName);
		else StageScene.Builder(sceneName);
	}

	/// <summary>
	/// Must run before any scene load that needs quests, since the prefabs it fills are the ones
	/// the game instantiates.
	/// </summary>
	public static void Fill()
	{
		Town = null;
		Scenes.Add<DontDestroyGameObject>(Scenes.QuestJournalPrefab);

		GameObject qs = Scenes.QuestSystemPrefab;
		QuestSystemControl control = Scenes.Add<QuestSystemControl>(qs);
		Scenes.Add<QuestMachineConfiguration>(qs);
		Scenes.Add<DontDestroyGameObject>(qs);
		// The save system prefab carries the auto saver and is also kept through scene loads;
		// QuestSystemControl instantiates it from questSaveSystemPrefab.
		GameObject saver = Scenes.Prefab("QuestSaveSystem");
		Scenes.Add<DawnbladeAutoSaver>(saver);
		Scenes.Add<DontDestroyGameObject>(saver);
		control.questSaveSystemPrefab = saver;
		control.questHUDObj = Scenes.Child(qs, "QuestHUD");
		// The bar's object starts inactive; its msgTxt is the text the quest tests read as the
		// notice.
		control.notificationUI = Scenes.Add<NotificationMsgBar>(Scenes.Child(qs, "NotificationMsgBar", false));
		control.notificationUI.msgTxt = Scenes.Child<Text>(control.notificationUI.gameObject, "Msg");

		// The chained assignment stores the new journal GUI on the control and in gui at once.
		QuestJournalGUI gui = control.questJournalGUI = Scenes.Add<QuestJournalGUI>(Scenes.Child(qs, "QuestJournalGUI", false));
		GameObject g = gui.gameObject;
		// These three templates are created once and shared with the quest info panel below, so
		// both panels render from the same objects.
		gui.headingTemplate = TextTemplate("Heading");
		gui.subHeadingTemplate = new[] { TextTemplate("SubHeading") };
		gui.bodyTextTemplate = TextTemplate("Body");
		gui.claimRewardsBtn = Scenes.Child<Button>(g, "ClaimBtn");
		// Each journal button calls straight into the GUI or the control, so invoking onClick in a
		// test runs the same path as a click.
		gui.claimRewardsBtn.onClick.AddListener(gui.claimQuestRewards);
		gui.abandonQuestBtn = Scenes.Child<Button>(g, "AbandonBtn");
		gui.abandonQuestBtn.onClick.AddListener(gui.abandonQuest);
		gui.openPortalBtn = Scenes.Child<Button>(g, "PortalBtn");
		gui.openPortalBtn.onClick.AddListener(control.openPortalFromJournalWasPressed);

		QuestListScroller list = gui.questListScroller = Scenes.Child<QuestListScroller>(g, "QuestList");
		list.scrollerContent = Scenes.Child(list.gameObject, "Content");
		// The list builds its rows from this prefab under the Content child, which is where the
		// tests look for QuestListItems.
		list.scrollerItemPrefab = ListItemPrefab();

		QuestInfoGUI info = gui.questInfoGUI = Scenes.Child<QuestInfoGUI>(g, "QuestInfo");
		GameObject i = info.gameObject;
		// The content holder needs a RectTransform; the tests collect the Text children under it
		// to see what the info panel shows.
		info.contentHolderTrans = Scenes.Child(i, "Content").AddComponent<RectTransform>();
		info.rewardItemsHolder = Scenes.Child(i, "Rewards").transform;
		info.abandonBtn = Scenes.Child(i, "AbandonBtn");
		info.goldEXPHolder = Scenes.Child(i, "GoldEXP");
		info.questExpRewardText = Scenes.Child<Text>(info.goldEXPHolder, "XP");
		info.questGoldRewardText = Scenes.Child<Text>(info.goldEXPHolder, "Gold");
		info.headingTemplate = gui.headingTemplate;
		info.subHeadingTemplate = gui.subHeadingTemplate;
		info.bodyTextTemplate = gui.bodyTextTemplate;
		info.questStoryTextPrefab = TextTemplate("Story");
		info.iconListTemplate = Scenes.Add<UnityUIIconListTemplate>(Scenes.Prefab("IconList"));
		info.iconListTemplate.iconTemplate = Scenes.Child<Image>(info.iconListTemplate.gameObject, "Icon");
		info.buttonListTemplate = Scenes.Add<UnityUIButtonListTemplate>(Scenes.Prefab("ButtonList"));
		info.buttonListTemplate.buttonTemplate = Scenes.Child<Button>(info.buttonListTemplate.gameObject, "Button");
		info.progressTrackerListTemplate = Scenes.Add<UnityUIProgressTrackerListTemplate>(Scenes.Prefab("ProgressTrackerList"));
		info.progressBarTemplate = Scenes.Add<UnityUIQuestProgressBarTemplate>(Scenes.Prefab("ProgressBar"));
		info.progressBarTemplate.progressBarImg = Scenes.Child<Image>(info.progressBarTemplate.gameObject, "Bar");
		info.objectiveItemTemplate = Scenes.Add<UnityUIQuestObjectiveItemTemplate>(Scenes.Prefab("ObjectiveItem"));
		info.objectiveItemTemplate.checkIcon = Scenes.Child(info.objectiveItemTemplate.gameObject, "Check");
		info.objectiveItemTemplate.objectiveNameTxt = Scenes.Child<Text>(info.objectiveItemTemplate.gameObject, "Name");
		// The reward icon prefab needs a Count text; the info panel lists reward items with it.
		GameItemIcon reward = Scenes.ItemIcon(Scenes.Prefabs, "QuestRewardIcon");
		reward.itemCountTxt = Scenes.Child<Text>(reward.gameObject, "Count");
		info.gameItemPrefab = reward.gameObject;
	}

	/// <summary>
	/// For example "Heading" makes the prefab "QuestHeadingTemplate", with its Text on the same
	/// object.
	/// </summary>
	static UnityUITextTemplate TextTemplate(string name)
	{
		UnityUITextTemplate t = Scenes.Add<UnityUITextTemplate>(Scenes.Prefab("Quest" + name + "Template"));
		t.text = Scenes.Add<Text>(t.gameObject);
		return t;
	}

	static GameObject ListItemPrefab()
	{
		GameObject go = Scenes.Prefab("QuestListItem");
		QuestListItem item = Scenes.Add<QuestListItem>(go);
		item.itemIcon = Scenes.Child<Image>(go, "Icon");
		item.itemNameTxt = Scenes.Child<Text>(go, "Name");
		item.itemCountTxt = Scenes.Child<Text>(go, "Count");
		item.questTickIcon = Scenes.Child<Image>(Scenes.Child(go, "Tick"), "TickIcon");
		item.questLockIcon = Scenes.Child<Image>(go, "Lock");
		Scenes.Child<Text>(item.questLockIcon.gameObject, "LockLevel");
		item.questActiveShineHighlight = Scenes.Child(go, "Shine");
		item.questCompleteStamp = Scenes.Child(go, "CompleteStamp");
		item.progressBar = Scenes.Child<Image>(Scenes.Child(go, "Progress"), "Bar");
		item.XPRewardTxt = Scenes.Child<Text>(go, "XP");
		item.goldRewardTxt = Scenes.Child<Text>(go, "Gold");
		// Pressing a row calls itemWasPressed, which the journal tests use to select a quest.
		Scenes.Add<Button>(go).onClick.AddListener(item.itemWasPressed);
		return go;
	}

	/// <summary>
	/// Example: MakeQuest("Quest-2", "Lumber", 2, "Collected", "Wood") offers "Help us with Lumber"
	/// with "Bring 2 of each". Its Wood counter runs from 0 to 2 and gains 1 on each "Collected"
	/// message whose parameter is "Wood". One condition node waits for Wood at least 2, and success
	/// follows.
	/// </summary>
	public static Quest MakeQuest(string id, string title, int max, string message, params string[] counters)
	{
		QuestBuilder b = new QuestBuilder(title, id, title);
		QuestDataContent data = ScriptableObject.CreateInstance<QuestDataContent>();
		data.xpReward = 300;
		data.goldReward = 500;
		data.displayCounters = true;
		data.questInstructions = new StringField("Bring " + max + " of each");
		// The only reward that pays gold when claimed; the 500 in goldReward above only shows in
		// the UI.
		data.rewards.Add(new QuestRewardDataStruct { rewardItemName = new StringField("Gold"), amount = 500, chanceToObtain = 100 });
		QuestGameItemRewardContent item = ScriptableObject.CreateInstance<QuestGameItemRewardContent>();
		item.gameItemName = new StringField("Pet Food");
		item.count = 3;
		// The order of the offer contents is the order shown: title, body, the quest data, then
		// the Pet Food item reward.
		b.AddOfferContents(b.CreateTitleContent(), b.CreateBodyContent("Help us with " + title), data, item);
		QuestNode node = b.GetStartNode();
		// Each counter's condition node chains after the previous one, so with several counters,
		// such as the four of Baby Bosses, they are checked in sequence. With no counters, success
		// follows the start node directly.
		foreach (string counter in counters)
		{
			b.AddCounter(counter, 0, 0, max, false, QuestCounterUpdateMode.Messages).messageEventList.Add(
				new QuestCounterMessageEvent(null, new StringField(message), new StringField(counter), QuestCounterMessageEvent.Operation.ModifyByLiteralValue, 1));
			node = b.AddConditionNode(node, counter, counter, ConditionCountMode.Any, false);
			b.AddCounterCondition(node, counter, CounterValueConditionMode.AtLeast, max);
		}
		b.AddSuccessNode(node);
		Quest quest = b.ToQuest();
		// Lets the journal show the abandon button for quests built here.
		quest.isAbandonable = true;
		return quest;
	}

	/// <summary>
	/// Builds an NPC that offers quests, with a dialogue trigger of radius 2 and an action button
	/// of radius 2.5. The trigger's own camera preset has distance 4 and pitch 20.
	/// </summary>
	public static QuestTrigger Giver(string name, Vector3 position, bool auto, params Quest[] quests)
	{
		GameObject npc = Scenes.Root(name);
		npc.transform.position = position;
		QuestGiver giver = Scenes.Add<QuestGiver>(npc);
		giver.id = new StringField(name);
		giver.displayName = new StringField(name);
		giver.questList.AddRange(quests);
		QuestTrigger trigger = Scenes.Add<QuestTrigger>(npc);
		trigger.autoTrigger = auto;
		// With triggerBySpeed set, auto triggering depends on how fast the player moves; the
		// walking test expects a run through the radius to open nothing.
		trigger.triggerBySpeed = true;
		trigger.triggerRadius = 2f;
		trigger.cameraPreset = ScriptableObject.CreateInstance<CameraPresetObject>();
		trigger.cameraPreset.cameraPreset_Data = new PlayerCameraPreset { presetName = name, distanceFromTarget = 4f, cameraLerp = 0.1f, pitchAngle = 20f, pitchAngleLerp = 0.1f, shouldTrackTarget = true };
		PerformActionButton action = Scenes.Add<PerformActionButton>(npc);
		// The larger radius lets the button appear at 2.5 units, outside the 2 unit dialogue
		// radius; TalkToElder stands exactly 2 away.
		action.triggerRadius = 2.5f;
		action.onAction = new UnityEvent();
		action.onAction.AddListener(trigger.activateQuestDialog);
		// The button prefab is named after the NPC and gets a Button and a GUIElement3D for the
		// action button component to use.
		action.actionButtonUI = Scenes.Prefab(name + "ActionButton");
		Scenes.Add<Button>(action.actionButtonUI);
		Scenes.Add<GUIElement3D>(action.actionButtonUI);
		// Woken last, so every field above is set when the NPC's components start.
		Scenes.Wake(npc);
		return trigger;
	}

	/// <summary>
	/// The drop's text box prefab is made first and attached as guiTextBox; the prefab's object is
	/// returned for GeneralVFXReferences.
	/// </summary>
	public static GameObject Drop<T>(string name) where T : InGameDropCollectable
	{
		GameObject box = StageScene.TextBoxPrefab(name + "TextBox");
		T drop = Scenes.Add<T>(Scenes.Prefab(name));
		drop.guiTextBox = box;
		return drop.gameObject;
	}
}
