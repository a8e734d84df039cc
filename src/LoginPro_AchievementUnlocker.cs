using UnityEngine;
using UnityEngine.UI;

public class LoginPro_AchievementUnlocker : MonoBehaviour
{
    public LoginPro_Achievement Achievement;
    public InputField Percent;

    public void Unlock()
    {
        // This method unlock a given Achievement. This method works with the follow logic:
        // If the Achievement not have progress system, the Achievement is unlock with no parameter. if the Achievement have progress system, the Achievement need a value.
        // For Achievement with progress system, you can unlock in a multiple actions of 10%, for example.
        // Notice: This method will get 0 if have some convertion error. 
        int tempValue = 0;
        // Empty or non-numeric text leaves tempValue at 0, so Unlock is then called with 0.
        int.TryParse(Percent.text, out tempValue);

        // Achievements without progress get the parsed value too.
        this.Achievement.Unlock(tempValue);
    }

    public void Lock()
    {
        // Call to a lock method
        this.Achievement.Lock();
    }
}
