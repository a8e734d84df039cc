/*
 * Holds prefabs assigned in the inspector for scene effects, dropped collectables, buff and
 * recovery effects, pet and revive effects, and incoming-attack markers. It has no logic of its
 * own, so other code reads the public fields directly and gets null for any prefab left
 * unassigned.
 */
using UnityEngine;

public class GeneralVFXReferences : MonoBehaviour {
	
	/// <summary>
	/// The header labels the first field, and the fields after it show in the same inspector
	/// section.
	/// </summary>
	[Header("GameSceneVFX")]
	public GameObject monsterSpawnVFX;
	public GameObject bossSpawnVFX;
	public GameObject bossKillTimeEffect;
	public GameObject bossRageAuraVFX;
	public GameObject groundBloodSpatterVFX;
	public GameObject gamePlayerBloodSpatterVFX;
	public GameObject gamePlayerHeavyBloodSpatterVFX;
	public GameObject coinDropCollectable;
	public GameObject shardDropCollectable;
	public GameObject lostGoldDropCollectable;
	public GameObject woodDropCollectable;
	public GameObject stolenJewelsDropCollectable;
	public GameObject gameItemDropCollectable;
	
	public GameObject playerLevelUpVFX;
	public GameObject positivePlayerBuffVFX;
	public GameObject negativePlayerBuffVFX;
	public GameObject hpRecoverVFX;
	public GameObject mpRecoverVFX;
	
	public GameObject petGroundRingVFX;
	public GameObject petSpawnVFX;
	
	public GameObject reviveVFX;
	
	public GameObject incomingAtkRoundMarker;
	public GameObject incomingAtkRectMarker;
	public GameObject incomingAtkAngleMarker;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
