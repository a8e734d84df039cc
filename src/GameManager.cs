/*
 * Keeps one game-wide manager that lives across scene loads, hands out the quest system component,
 * shows notification messages on whichever notification bar the current scene has, and maps Unity
 * quality levels 6, 7 and 8 to low, medium and high. Awake claims the static instance and marks it
 * to persist, and later copies remove their own component. After each scene load, OnSceneLoaded
 * adds the quest system, either on every scene or only on the named one, by reusing a tagged
 * object or instantiating the prefab. The notification bar is looked up on the first message and
 * then cached in notificationUI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GameManager to run Awake; later copies leave it pointing at that first one.
    /// </summary>
    public static GameManager instance;

    public static System.Action OnSetGraphicsLevel;

    public CustomQualitySetting activeQualitySetting;

    public GameObject questSystemPrefab;
    /// <summary>
    /// Cached component; the questSystemControl getter returns this before it searches the scene.
    /// </summary>
    public QuestSystemControl m_questSystemControl;

	private NotificationMsgBar	notificationUI;

	/// <summary>
	/// Unity quality indices that getGameQuality and setGameQualityToIndex map; any other index
	/// reads back as low.
	/// </summary>
	private int gameQuality_Low    = 6;
	private int gameQuality_Medium = 7;
	private int gameQuality_High   = 8;


    // Leave this empty if you want quest system to be available on every scene.
    public string addQuestSystemOnSceneName = "HomeTown";


    /// <summary>
    /// When no component is cached, the getter searches for the tagged object on every call and
    /// does not store what it finds; it returns null if neither exists.
    /// </summary>
    public QuestSystemControl questSystemControl
    {
        get
        {
            if (m_questSystemControl != null)
            {
                return m_questSystemControl;
            }

            GameObject questSystemObj = GameObject.FindWithTag("QuestSystem");
            if (questSystemObj != null)
            {
                return questSystemObj.GetComponent<QuestSystemControl>();
            }

            return null;
        }

        set
        {
            m_questSystemControl = value;
        }
    }

	void Awake()
	{
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // This destroys only the duplicate component, not its GameObject.
            Destroy(this);
        }

		// This also runs on a duplicate, because Destroy does not stop the rest of Awake.
		activeQualitySetting = getGameQuality();
	}

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
    {
        // An empty name adds the quest system on every scene load; otherwise scene names must
        // match exactly, case included.
        if (addQuestSystemOnSceneName.Length == 0)
        {
            initQuestSystem();
        }
        else
        {
            if (addQuestSystemOnSceneName.Length > 0 && scene.name.Equals(addQuestSystemOnSceneName))
            {
                initQuestSystem();
            }
        }
    }

    void initQuestSystem()
    {
        Debug.Log("Initialising quest system");

        // An existing tagged object is reused so that a second copy of the prefab is not created.
        GameObject questSystemObj = GameObject.FindWithTag("QuestSystem");
        if (questSystemObj != null)
        {
            questSystemControl = questSystemObj.GetComponent<QuestSystemControl>();
        }
        else
        {
            // Load QuestSystem prefab
            GameObject obj = Instantiate(questSystemPrefab);
            questSystemControl = obj.GetComponent<QuestSystemControl>();
        }        
    }

    void getNotificationUI()
    {
        // notificationUI stays null here, so the next message tries the lookup again.
        if (MainGameScene.mainGameSceneInstance == null)
        {
            // This is the title scene
            return;
        }

        // The main menu bar wins when both it and the in-game box exist.
        if (MainGameScene.mainGameSceneInstance.mainMenuGUI != null)
        {
            notificationUI = MainGameScene.mainGameSceneInstance.mainMenuGUI.notificationUI;
        }
        else if (MainGameScene.mainGameSceneInstance.inGameLayer != null)
        {
            notificationUI = MainGameScene.mainGameSceneInstance.inGameLayer.notificationBox;
        }
    }

	public void activateNotificationUI(string msgStr)
	{
		activateNotificationUIWithDuration(msgStr, 2.0f);
	}

	public void activateNotificationUIWithDuration(string msgStr, float duration)
	{
		// If the lookup finds nothing, the message is only logged and is lost.
		if (notificationUI == null)
		{
			getNotificationUI();
		}

		if (notificationUI != null)
		{
			notificationUI.activateMessageBoxWithMsgAndDuration(msgStr, duration);
		}
		else
		{
			Debug.Log("Notification UI is null.");
		}
	}

	/// <summary>
	/// For example, level 7 gives medium, and level 3 matches none of the checks and keeps the low
	/// default.
	/// </summary>
	public CustomQualitySetting getGameQuality()
	{
		CustomQualitySetting activeQuality = CustomQualitySetting.kGameQualityLow;
		int qualityIndex = QualitySettings.GetQualityLevel();

		if (qualityIndex == gameQuality_Low)
		{
			activeQuality = CustomQualitySetting.kGameQualityLow;
		}
		if (qualityIndex == gameQuality_Medium)
		{
			activeQuality = CustomQualitySetting.kGameQualityMedium;
		}
		if (qualityIndex == gameQuality_High)
		{
			activeQuality = CustomQualitySetting.kGameQualityHigh;
		}

		return activeQuality;
	}

	public void setGameQualityToIndex(int q)
	{
		switch (q)
		{
		case 6:
			activeQualitySetting = CustomQualitySetting.kGameQualityLow;
			break;

		case 7:
			activeQualitySetting = CustomQualitySetting.kGameQualityMedium;
			break;

		case 8:
			activeQualitySetting = CustomQualitySetting.kGameQualityHigh;
			break;
		}

        Debug.Log("Setting quality to " + activeQualitySetting);
		// Passing false asks Unity not to apply its expensive changes right away.
		QualitySettings.SetQualityLevel(q, false);
		activeQualitySetting = getGameQuality();
	}

	/// <summary>
	/// These wrappers let UI buttons pick a level without an argument.
	/// </summary>
	public void setGameQualityLow()
	{
		setGameQualityToIndex(6);
	}

	public void setGameQualityMedium()
	{
		setGameQualityToIndex(7);
	}

	public void setGameQualityHigh()
	{
		setGameQualityToIndex(8);
	}
}
