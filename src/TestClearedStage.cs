/*
 * When clicked, sends a "Cleared Stage" message and logs the stage ID for each game stage the
 * active character has completed on normal difficulty.
 */
using UnityEngine;
using PixelCrushers;

public class TestClearedStage : MonoBehaviour
{
    
    public void Click()
    {
        CharacterInformation charInf = ActiveCharacter.getActiveCharacterInformation();
        foreach(GameStageInfo gameStageInfo in GameStageInfoManager.Instance.allGameStages)
        {
            if(charInf.hasPlayerCompletedGameStage(gameStageInfo.stageID, GameDifficultyMode.kGameDifficultyModeNormal))
            {
                // Sends one message per completed stage, with the stage ID as argument.
                MessageSystem.SendMessage(this, "Cleared Stage", gameStageInfo.stageID);
                Debug.Log("Cleared stage: " + gameStageInfo.stageID);
            }
            
        }
        
    }
}
