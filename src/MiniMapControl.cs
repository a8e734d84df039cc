/*
 * Keeps minimap icons in step with the scene. Start focuses the map on the tagged player, gives
 * the player a rotating green icon and collects the QuestGivers found at that moment. Every
 * interval seconds, Update adds red icons for live monsters, icons for attackable objects and
 * yellow icons for quest givers with offerable quests. Each kind is tracked by id in its own list,
 * so an object gets a DMMapIcon only once and quest giver icons are afterwards shown or hidden
 * instead of recreated.
 */
using UnityEngine;
using DMM;
using PixelCrushers.QuestMachine;
using System.Collections.Generic;

public class MiniMapControl : MonoBehaviour {
	public DMMap dmmap;
	
	public Camera minimapCamera;

	public Sprite playerIcon;

	private MainPlayerCharacter targetPlayer;

	private MainGameScene gameScene;

	private float timer = 0f;

	/// <summary>
	/// Ids of objects that already received a DMMapIcon. Each list is checked before adding, so no
	/// object gets a second icon.
	/// </summary>
	private List<string> monsterIDsWithIcons = new List<string>();
	private List<string> attackableObjectsIDsWithIcons = new List<string>();
	private List<string> questGiverIDsWithIcons = new List<string>();
	private List<QuestGiver> questGivers = new List<QuestGiver>();

	private float interval = 0.1f;

	// Use this for initialization
	void Start () {

		GameObject player = GameObject.FindGameObjectWithTag ("Player");

		// Start needs an object tagged "Player" carrying a MainPlayerCharacter, otherwise this
		// dereference throws.
		targetPlayer = player.GetComponent<MainPlayerCharacter> ();
		gameScene = targetPlayer.gameScene;

		dmmap.configs [dmmap.loadedConfig].objectToFocusOn = player.transform;
		minimapCamera.gameObject.SetActive(true);
		DMMapIcon playerMapIcon = targetPlayer.gameObject.AddComponent<DMMapIcon>();
		playerMapIcon.icon = playerIcon;
		playerMapIcon.tint = Color.green;
		playerMapIcon.rotate = true;

		// Quest givers are collected only here, so updateQuests never sees givers created later.
		questGivers.AddRange (GameObject.FindObjectsOfType<QuestGiver> ());

		updateQuests ();
	}

	void updateQuests() {

		foreach(QuestGiver questGiver in questGivers)
		{
			bool hasNewQuest = false;
			
			foreach(Quest quest in questGiver.questList)
			{
				// A giver counts as having a new quest if any of its quests can be offered and is
				// still waiting to start.
				if(quest.canOffer && quest.GetState() == QuestState.WaitingToStart)
				{
					hasNewQuest = true;
				}
			}
			
			if(hasNewQuest)
			{
				if(!doesQuestGiverHaveIcon(questGiver))
				{
					addQuestGiverIcon(questGiver);
					
				} else {
					
					showQuestGiverIcon(questGiver, true);
				}
				
			} else {
				
				showQuestGiverIcon(questGiver, false);
				
			}
		}
		
	}

	void addQuestGiverIcon(QuestGiver g)
	{
		string spriteName = "EventIcon"; // prefix? keep the same, use color only
		
		DMMapIcon mapIcon = g.gameObject.AddComponent<DMMapIcon> ();
		mapIcon.icon = gameScene.spriteAssetsPrefabRefs.getSpriteByName (spriteName);
		mapIcon.tint = Color.yellow;
		
		questGiverIDsWithIcons.Add (g.id.value);
	}
	
	void showQuestGiverIcon(QuestGiver g, bool show)
	{
		if (doesQuestGiverHaveIcon (g)) {
			
			g.GetComponent<DMMapIcon> ().iconGO.SetActive (show);
		}
	}
	
	bool doesQuestGiverHaveIcon(QuestGiver g)
	{
		return questGiverIDsWithIcons.Contains (g.id.value);
	}

	public void updateMonsters () {

		List<string> monstersToRemove = new List<string> ();

		// determine monsters to remove if dead
		foreach (Monster m in gameScene.enemyTeam) {
			
			// A dead monster's id is dropped from the tracked list, but its icon component is not
			// removed here.
			if (m.gamePlayerIsDead || m.monsterState == MonsterState.kMonsterStateDead) {
				
				if (doesMonsterHaveIcon (m)) {

					monsterIDsWithIcons.Remove(m.uniqueID);
				}
			} else {
				
				// Icons are added only once the monster reports ready, so a monster that is not
				// yet ready is tried again on a later tick.
				if (m.gamePlayerIsReady && !doesMonsterHaveIcon(m)) {
				
					addMonsterIcon(m);
				}
			}
		}

	}

	private void addMonsterIcon(Monster m) {
		
		string spriteName = "GlowCircle_ExtraSmall"; // prefix? keep the same, use color only

		// Bosses get the larger glow sprite.
		if (m.monsterIsBoss) {
			spriteName = "GlowCircle";
		}
		
		DMMapIcon mapIcon = m.gameObject.AddComponent<DMMapIcon> ();
		mapIcon.icon = gameScene.spriteAssetsPrefabRefs.getSpriteByName (spriteName);
		mapIcon.tint = Color.red;
		mapIcon.rotate = true;
		
		monsterIDsWithIcons.Add (m.uniqueID);
	}
	
	private bool doesMonsterHaveIcon(Monster m) {
		return monsterIDsWithIcons.Contains (m.uniqueID);
	}

	public void updateTreasureChests () {

		List<string> chestsToRemove = new List<string> ();

		// determine chests to remove if dead
		foreach (AttackableObject ao in gameScene.stageAttackableObjects ) {
			
			if (ao.objectHasBeenCollected) {

				monsterIDsWithIcons.Remove(ao.uniqueID);
			} else {
				
				if (ao.gamePlayerIsReady && !doesAtkObjHaveIcon(ao)) {
					
					addAtkObjIcon(ao);
				}
			}
		}

	}
	
	private void addAtkObjIcon(AttackableObject ao) {

		bool showIcon = false;
		string spriteName = string.Empty; // prefix? keep the same, use color only
		Color32 color = Color.white;

		// Only treasure chests get a named sprite and a yellow tint.
		if (ao is GameStageTreasureChest) {
			spriteName = "BaddieIcon";
			color = Color.yellow;
			showIcon = true;
		}
		
		DMMapIcon mapIcon = ao.gameObject.AddComponent<DMMapIcon> ();
		mapIcon.icon = gameScene.spriteAssetsPrefabRefs.getSpriteByName (spriteName);
		mapIcon.tint = color;
		
		attackableObjectsIDsWithIcons.Add (ao.uniqueID);
	}
	
	private bool doesAtkObjHaveIcon(AttackableObject ao) {
		return attackableObjectsIDsWithIcons.Contains (ao.uniqueID);
	}

	// Update is called once per frame
	void Update () {

		// The work runs once every interval seconds (0.1) rather than every frame, and the tick
		// that runs it does not add that frame's delta.
		if (timer < interval) {
			timer += Time.deltaTime;
			return;
		} else {

			timer = 0f;

			updateMonsters ();
			updateTreasureChests ();

			updateQuests ();
		}

	}
}
