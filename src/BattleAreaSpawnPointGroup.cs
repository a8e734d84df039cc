using UnityEngine;

/// <summary>
/// Its child transforms are the spawn points for battle area spawnPointsForBattleAreaNumber.
/// </summary>
public class BattleAreaSpawnPointGroup : MonoBehaviour {

	public int spawnPointsForBattleAreaNumber;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
