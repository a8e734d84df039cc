/*
 * Static event hooks that gameplay code calls on scene loads and hero actions, forwarding them to
 * the SoundFXManagerScript held in SoundFXManager. Of the shown branches, only Blade Master skill
 * 1 plays a sound, by name through PlaySound.
 */
using UnityEngine;

public static class SoundFXEvents
{
    /// <summary>
    /// Set in SoundFXManagerScript.Awake and cleared in OnDestroy; while null, the Blade Master
    /// skill 1 call throws NullReferenceException.
    /// </summary>
    public static SoundFXManagerScript SoundFXManager;

    public static void LoginSceneWasLoaded() {
    }


    public static void HomeSceneWasLoaded() {
    }


    public static void GamePlaySceneWasLoaded() {
    }




    /// <summary>
    /// skillNum is expected in 1 to 4; other values and other classes match no case and do nothing.
    /// </summary>
    public static void HeroPlayerActivatedSkill(GamePlayerClassType pClassType, int skillNum){
        
        if(pClassType == GamePlayerClassType.kPlayerClassBladeMaster){

            switch (skillNum) {
                case 1:
                    SoundFXManager.PlaySound("BMSkill1");
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }

        if(pClassType == GamePlayerClassType.kPlayerClassRogueAssassin){
            
            switch (skillNum) {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }

        if(pClassType == GamePlayerClassType.kPlayerClassMage){
            
            switch (skillNum) {
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }
    }
    
    public static void HeroPlayerDealtDamageWithSkill(GamePlayerClassType pClassType, int skillNum){
        
    }
    
    public static void HeroPlayerActivatedStandardAttack(GamePlayerClassType pClassType, int atkNum){
    }
    
    public static void HeroPlayerDealtDamageWithStandardAttack(GamePlayerClassType pClassType, int atkNum){
        
    }
    
    public static void HeroPlayerSufferedDamage(GamePlayerClassType pClassType, GamePlayer damageDealer){
        
    }
}
