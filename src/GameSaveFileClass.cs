/*
 * Serializable base type for every object passed through GameFileSaveManager's generic save and
 * load methods.
 */
using UnityEngine;

[System.Serializable]
public class GameSaveFileClass
{
    public GameSaveFileClass ()
    {
    }
}
