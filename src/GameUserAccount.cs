/*
 * Serializable container pairing an account user name with one CharacterInformation per player
 * class; the constructor initializes neither field.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameUserAccount{
    
    public string accountUserName;
    public Dictionary<GamePlayerClassType, CharacterInformation> playerProfilesDict;
    
    public GameUserAccount(){
        
        
        
    }
    
}
