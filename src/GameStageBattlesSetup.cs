using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the spawn point groups for a stage's battle areas.
/// </summary>
public class GameStageBattlesSetup : MonoBehaviour
{
    public List<BattleAreaSpawnPointGroup> spawnPointGroups = new List<BattleAreaSpawnPointGroup>();

    public GameStageBattlesSetup()
    {
        
    }

	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
