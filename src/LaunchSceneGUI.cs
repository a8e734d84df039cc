using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LaunchSceneGUI : BaseMenuGUI
{
    public Image dawnblade;
    public Image ixdaLor;
	public GameObject loadingScreenObj;
	public bool proceedToNextScene = false;

	void Start()
	{
        StartCoroutine(LoadCharacterSelectScene());
	}

    /// <summary>
    /// Fades the ixdaLor image in and then out, shows dawnblade, then waits until
    /// proceedToNextScene is set from outside before loading.
    /// </summary>
    IEnumerator LoadCharacterSelectScene()
    {
        Coroutine fadeIn = StartCoroutine(FadeTo(255, 2.5F * 100, ixdaLor));

        yield return new WaitForSeconds(3F);

        //fade out of Presents title
        StopCoroutine(fadeIn);
        StartCoroutine(FadeTo(-255, 2.5F * 100, ixdaLor));

        //wait for ixdalor to fade out
        yield return new WaitForSeconds(3.5F);

        StartCoroutine(FadeTo(255, 0.001F * 100, dawnblade));
        yield return new WaitForSeconds(0.2F);

		while (proceedToNextScene == false)
		{
			yield return null;
		}

        Debug.Log("Quality was selected!");
        loadGameScene("CharacterSelect");
    }

    /// <summary>
    /// Each frame adds deltaTime/time to t, so t reaches 1 after time seconds.
    /// A target of 255 or -255 lies outside alpha's 0 to 1 range. The RGB
    /// is always reset to white.
    /// </summary>
    IEnumerator FadeTo(float value, float time, Image image){
        
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / time) {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, value, t));
            image.color = newColor;

            yield return null;
        }
    }

    public void loadGameScene(string sceneName)
    {
        if (loadingScreenObj != null)
        {
            loadingScreenObj.SetActive(true);
        }

        StartCoroutine(loadSceneCoroutine(sceneName));
    }

    IEnumerator loadSceneCoroutine(string sceneName)
    {
        LoadingScreenGUI loadingScreenScript = null;
        
        if (loadingScreenObj != null)
        {
            loadingScreenScript = loadingScreenObj.GetComponent<LoadingScreenGUI>();
        }

        // Loading progress reaches only 0.9 before activation, so dividing by 0.9 lets the bar
        // reach full.
        AsyncOperation asyncLoad = Application.LoadLevelAsync(sceneName);

        while(!asyncLoad.isDone)
        {
            if (loadingScreenScript != null)
            {
                loadingScreenScript.setLoadingBarFillPercent(asyncLoad.progress / 0.9f);
            }

            yield return null;
        }
    }

    /// <summary>
    /// Loads directly, without the loading screen.
    /// </summary>
    public void loadNextScene()
    {
        SceneManager.LoadScene("CharacterSelect");
    }
}
