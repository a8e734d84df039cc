// Stand-in for the HardCodeLab Tutorial Master asset: the static controls `tutorial`, `frame` and
// `data` (namespace HardCodeLab.TutorialMaster). The state they report is held by the scene's
// TutorialMasterScript, which registers itself as tutorial.tmObject when it wakes.
#pragma warning disable CS8981 // the asset's lower-case type names are kept as the game calls them
using UnityEngine;
using UnityEngine.Events;

namespace HardCodeLab.TutorialMaster
{
    public abstract class tutorial
    {
        /// <summary>The scene's TutorialMasterScript (set by its Awake).</summary>
        public static TutorialMasterScript tmObject;

        public static bool isPlaying
        {
            get { return tmObject != null && tmObject.playing; }
        }

        /// <summary>Index in tmObject.myTutorials of the current (or last) tutorial.</summary>
        public static int id
        {
            get { return tmObject != null ? tmObject.tutorialIndex : 0; }
        }

        public static TutorialEvents tmEvents
        {
            get { return tmObject != null ? tmObject.tmEvents : null; }
        }

        /// <summary>
        /// Plays tutorial `index` of tmObject.myTutorials from its first frame; with
        /// `resumeSavedProgress` (and data.saveProgress) from the frame data.UpdatePlayerPrefs saved.
        /// </summary>
        public static void Start(int index, bool resumeSavedProgress)
        {
            int firstFrame = 0;
            if (resumeSavedProgress && data.saveProgress)
            {
                firstFrame = PlayerPrefs.GetInt(data.PrefsKey(tmObject.myTutorials[index].tutorialName), 0);
            }
            tmObject.Play(index, firstFrame);
        }

        public static void Stop()
        {
            if (tmObject != null)
            {
                tmObject.StopTutorial();
            }
        }
    }

    public abstract class frame
    {
        /// <summary>Zero-based index of the current frame of the current tutorial.</summary>
        public static int id
        {
            get { return tutorial.tmObject != null ? tutorial.tmObject.frameIndex : 0; }
        }

        /// <summary>Enters the next frame; after the last frame the tutorial ends.</summary>
        public static void Next()
        {
            if (tutorial.isPlaying)
            {
                tutorial.tmObject.EnterFrame(tutorial.tmObject.frameIndex + 1);
            }
        }

        /// <summary>Enters frame `frameIndex` (zero-based); past the last frame the tutorial ends.</summary>
        public static void Goto(int frameIndex)
        {
            if (tutorial.isPlaying)
            {
                tutorial.tmObject.EnterFrame(frameIndex);
            }
        }
    }

    public static class data
    {
        /// <summary>When true, each tutorial's current frame is kept in PlayerPrefs.</summary>
        public static bool saveProgress;

        /// <summary>Writes the current tutorial's frame index to PlayerPrefs.</summary>
        public static void UpdatePlayerPrefs()
        {
            TutorialMasterScript script = tutorial.tmObject;
            if (script == null || script.myTutorials.Count <= script.tutorialIndex)
            {
                return;
            }
            PlayerPrefs.SetInt(PrefsKey(script.myTutorials[script.tutorialIndex].tutorialName), script.frameIndex);
            PlayerPrefs.Save();
        }

        internal static string PrefsKey(string tutorialName)
        {
            return "TutorialMaster_Progress_" + tutorialName;
        }
    }

    [System.Serializable]
    public class TutorialEvents
    {
        /// <summary>Invoked each time a frame is entered (Start, Next, Goto).</summary>
        public UnityEvent OnFrameEnter = new UnityEvent();

        /// <summary>
        /// Invoked when a tutorial ends by moving past its last frame (not on tutorial.Stop()).
        /// No game code calls it; the scene wires it, as the asset's inspector does.
        /// </summary>
        public UnityEvent OnTutorialEnd = new UnityEvent();
    }
}
