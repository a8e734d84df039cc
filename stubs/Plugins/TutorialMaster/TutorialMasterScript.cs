// Stand-in for the HardCodeLab Tutorial Master asset: TutorialMasterScript, the scene component that
// holds the tutorials (each a list of frames), plays them frame by frame and keeps the tutorial UI
// objects. Nothing is drawn: the dark background and the arrow are only switched on and off (the
// arrow is placed on the target), and a target's Button advances the frame when detectUIClicks is set.
using System.Collections.Generic;
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialMasterScript : MonoBehaviour
{
    [System.Serializable]
    public class Tutorial
    {
        public string tutorialName;
        public List<FrameData> frames = new List<FrameData>();
    }

    [System.Serializable]
    public class FrameData
    {
        public string frameName;
        public bool doHighlight;
        public GameObject targetObject;
        public bool detectUIClicks;
        public bool useArrow;
        public float arrowFloating_Range;
        public float arrowFloating_Speed;
    }

    public List<Tutorial> myTutorials = new List<Tutorial>();
    public TutorialEvents tmEvents = new TutorialEvents();

    /// <summary>The current frame's data (the same object as in myTutorials).</summary>
    public FrameData frame_data;

    public GameObject UICanvas;
    public GameObject darkBackgroundUI;
    public GameObject arrowUI;
    public GameObject textUI;
    public GameObject iconUI;

    internal bool playing;
    internal int tutorialIndex;
    internal int frameIndex;

    private Button listenedButton;
    private UnityAction buttonListener;

    protected virtual void Awake()
    {
        tutorial.tmObject = this;
    }

    internal void Play(int index, int firstFrame)
    {
        StopTutorial();
        playing = true;
        tutorialIndex = index;
        EnterFrame(firstFrame);
    }

    internal void EnterFrame(int index)
    {
        if (index >= myTutorials[tutorialIndex].frames.Count)
        {
            StopTutorial();
            tmEvents.OnTutorialEnd.Invoke();
            return;
        }
        RemoveTMListener();
        RemovePointingArrow();
        RemoveOutlines();
        frameIndex = index;
        UpdateData();
        UpdateTutorialProgress();
        ConfigureBackground();
        ConfigureTarget();
        OutlineTarget();
        PointArrowAtTarget();
        tmEvents.OnFrameEnter.Invoke();
    }

    internal void StopTutorial()
    {
        playing = false;
        RemoveTMListener();
        RemovePointingArrow();
        RemoveOutlines();
        if (darkBackgroundUI != null)
        {
            darkBackgroundUI.SetActive(false);
        }
    }

    /// <summary>Points frame_data at the current frame of the current tutorial.</summary>
    public void UpdateData()
    {
        frame_data = myTutorials[tutorialIndex].frames[frameIndex];
    }

    public void UpdateTutorialProgress()
    {
        if (data.saveProgress)
        {
            data.UpdatePlayerPrefs();
        }
    }

    public void ConfigureBackground()
    {
        if (darkBackgroundUI != null)
        {
            darkBackgroundUI.SetActive(playing);
        }
    }

    /// <summary>With detectUIClicks, a click on the target's Button enters the next frame.</summary>
    public void ConfigureTarget()
    {
        if (frame_data == null || !frame_data.detectUIClicks || frame_data.targetObject == null)
        {
            return;
        }
        Button button = frame_data.targetObject.GetComponent<Button>();
        if (button != null)
        {
            listenedButton = button;
            buttonListener = frame.Next;
            button.onClick.AddListener(buttonListener);
        }
    }

    public void RemoveTMListener()
    {
        if (listenedButton != null)
        {
            listenedButton.onClick.RemoveListener(buttonListener);
        }
        listenedButton = null;
        buttonListener = null;
    }

    public void PointArrowAtTarget()
    {
        if (arrowUI == null || frame_data == null)
        {
            return;
        }
        bool show = playing && frame_data.useArrow && frame_data.targetObject != null;
        if (show)
        {
            arrowUI.transform.position = frame_data.targetObject.transform.position;
        }
        arrowUI.SetActive(show);
    }

    public void RemovePointingArrow()
    {
        if (arrowUI != null)
        {
            arrowUI.SetActive(false);
        }
    }

    // Outlines, drawing order, icon, text, audio and frame timers are presentation only; the
    // stand-in draws and plays nothing, so these have nothing to do.
    public void RemoveOutlines() { }
    public void OutlineTarget() { }
    public void ResetItemsOrder() { }
    public void ConfigureItemsOrder() { }
    public void ConfigureIcon() { }
    public void ConfigureText() { }
    public void ConfigureAudio() { }
    public void ConfigureTimer() { }
}
