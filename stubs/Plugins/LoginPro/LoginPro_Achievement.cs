// Stand-in for the LoginPro asset: LoginPro_Achievement, one achievement (named after its object)
// whose progress percent is kept on the in-memory server for the signed-in user. With nobody signed
// in, Unlock and Lock do nothing (the real asset's server would refuse them).
using UnityEngine;

public class LoginPro_Achievement : MonoBehaviour
{
    public void Unlock(int percent)
    {
        if (LoginPro.Session.LoggedIn)
        {
            LoginPro.Manager.FilesOf(LoginPro.Session.Username)[AchievementKey()] = percent.ToString();
        }
    }

    public void Lock()
    {
        if (LoginPro.Session.LoggedIn)
        {
            LoginPro.Manager.FilesOf(LoginPro.Session.Username).Remove(AchievementKey());
        }
    }

    private string AchievementKey()
    {
        return "Achievement_" + gameObject.name;
    }
}
