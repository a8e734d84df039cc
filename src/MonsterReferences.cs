/*
 * Holds monster prefabs assigned in the inspector, split into regular monsters and bosses by
 * inspector headers; there is no lookup method, so callers read each field by name and must expect
 * null for any prefab left unlinked.
 */
using UnityEngine;

public class MonsterReferences : MonoBehaviour {
	
	[Header("Monsters")]
	public GameObject skeleton;
	public GameObject skeletonDualWield;
	public GameObject skeletonBig;
	public GameObject skeletonArcher;
	public GameObject troll;
	public GameObject darkKnight;
	public GameObject fish;
	public GameObject fatFish;
	public GameObject spiderCrab;
	public GameObject crabMan;
	public GameObject fishBeast;
	public GameObject platypusSniper;
	public GameObject fishWarrior;
	public GameObject amphisbaena;
	public GameObject fairyGirl;
	public GameObject giantSpiderWoman;
	public GameObject vulture;
	public GameObject jungleTroll;
	public GameObject tiger;
	public GameObject giantBat;
	public GameObject lavaLeaper;
	public GameObject magicTortoise;
	public GameObject manticore;
	public GameObject minataur;
	public GameObject scorpionMan;
	public GameObject stoneman;
	public GameObject trollBeserker;
	public GameObject wolf;
	
	/// <summary>
	/// Bosses are separate fields from their regular counterparts, such as manticore and
	/// manticoreBoss, so each needs its own prefab assigned.
	/// </summary>
	[Header("Monster Bosses")]
	public GameObject golemBoss;
	public GameObject manticoreBoss;
	public GameObject minotaurBoss;
	public GameObject hydraBoss;
	public GameObject wolfBoss;
	public GameObject vultureBoss;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
