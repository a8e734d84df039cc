using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialMasterExtras : MonoBehaviour {

    public bool highlightTarget = true;

    public Material highlightMat;
    public Material highlightMatV2;
    public Material highlightTxtMat;

    public GameObject tutPopupsHolder;
    public List<TutorialFramePopups> tutPopupLinker = new List<TutorialFramePopups>();

    public TutorialFrameEventCall[] frameTriggers;

    public GameObject skipTutorialBtn;

    public MessagePopupBoxNotification msgBox;

    public Transform originalCanvasTransform;

    public Transform activeCanvasTransform;

    private TutorialMasterScript tutorialMaster;

    private List<GameObject> prevHighlightedObjs = new List<GameObject>();

    private void Awake() {
        tutorialMaster = GetComponent<TutorialMasterScript>();
    }

    void changeCanvasObject(Transform nCanvasTran) {

        activeCanvasTransform = nCanvasTran;

        // The tutorial's dark background, arrow, text and icon are moved under the new canvas, and
        // their scale is reset so the new parent's scale does not distort them.
        tutorial.tmObject.UICanvas = activeCanvasTransform.gameObject;

        //change background
        tutorialMaster.darkBackgroundUI.gameObject.SetActive(true);
        tutorial.tmObject.darkBackgroundUI.transform.SetParent(activeCanvasTransform, true);
        tutorial.tmObject.darkBackgroundUI.transform.localScale = Vector3.one;
        // Zero offsets stretch the background to fill the whole new canvas.
        tutorial.tmObject.darkBackgroundUI.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        tutorial.tmObject.darkBackgroundUI.GetComponent<RectTransform>().offsetMin = Vector2.zero;

        // The background is placed one index before the popups holder so it draws behind the
        // popups. This assumes the holder sits under the same parent.
        tutorialMaster.darkBackgroundUI.transform.SetSiblingIndex(tutPopupsHolder.transform.GetSiblingIndex()-1);


        tutorial.tmObject.arrowUI.transform.SetParent(activeCanvasTransform, true);
        tutorial.tmObject.arrowUI.transform.localScale = Vector3.one;

        tutorial.tmObject.textUI.transform.SetParent(activeCanvasTransform, true);
        tutorial.tmObject.textUI.transform.localScale = Vector3.one;

        tutorial.tmObject.iconUI.transform.SetParent(activeCanvasTransform, true);
        tutorial.tmObject.iconUI.transform.localScale = Vector3.one;

    }

    public void configureTutorialFrameChange() {

        TutorialMasterScript instance = tutorialMaster;

        Debug.Log("Config frame change to " + instance.frame_data.frameName+" frame id "+frame.id);

        // configureTutorialFrameChange runs on every frame change. It clears the old highlights,
        // shows the popup for this frame and closes the others, then highlights the target and
        // fires any event calls set up for the frame.
        if(!tutPopupsHolder.activeInHierarchy) {
            tutPopupsHolder.SetActive(true);
        }

        removePreviousTargetHighlights();

        bool foundPopup = false;

        foreach(TutorialFramePopups tfp in tutPopupLinker) {
            string frameTutName = instance.myTutorials[tutorial.id].tutorialName;

            if(frameTutName.Equals(tfp.tutorialName)) {

                foreach(TutorialFramePopupTrigger tfpTrigger in tfp.popupTriggers) {

                    if(tfpTrigger.frameID == frame.id) {
                        tfpTrigger.triggerPopup.showPopup();

                        // Clicking the popup moves the tutorial on to the next frame.
                        tfpTrigger.triggerPopup.callbackOnClick = () => {
							frame.Next();
						};

                        // A popup can ask for its own canvas. Otherwise the tutorial UI goes back
                        // to the original canvas, and nothing moves if it is already on the right
                        // one.
                        if(tfpTrigger.triggerPopup.overrideCanvasLayer != null) {
                            if(activeCanvasTransform != tfpTrigger.triggerPopup.overrideCanvasLayer) {
                                changeCanvasObject(tfpTrigger.triggerPopup.overrideCanvasLayer);
                            }
                        }
                        else if(activeCanvasTransform != originalCanvasTransform) {
                            changeCanvasObject(originalCanvasTransform);
                        }

                        foundPopup = true;
                    }
                    else if(tfpTrigger.triggerPopup.gameObject.activeInHierarchy) {
                        // Only this tutorial's popups for other frames are closed here; popups
                        // linked to other tutorials are left as they are.
                        tfpTrigger.triggerPopup.closePopup();
                    }

                }
            }
        }

        bool isRenderModeOverlay = false;

        if(activeCanvasTransform != null) {
            isRenderModeOverlay = activeCanvasTransform.GetComponent<Canvas>().renderMode == RenderMode.ScreenSpaceOverlay;
        }

        if(instance.frame_data.doHighlight && highlightTarget) {

            GameObject targObj = instance.frame_data.targetObject;

            if(isRenderModeOverlay) {
                // On an overlay canvas, positions are in pixels, so the arrow float range is
                // raised from the 0.25 world-unit value set in updateFrame.
                tutorialMaster.frame_data.arrowFloating_Range = 20;
            }

            Debug.Log("Will hightlight object " + targObj.name);

            Image[] childImgs = targObj.GetComponentsInChildren<Image>();

            foreach(Image img in childImgs) {
                bool addMat = true;

                // Additive images and mask images keep their own material, because replacing it
                // would change how they blend or what they clip.
                if(img.material.name.Equals("GUIAdditive")) {
                    addMat = false;
                }

                if(img.gameObject.GetComponent<Mask>() != null) {
                    addMat = false;
                }

                if(addMat) {
                    if(isRenderModeOverlay)
                        img.material = highlightMatV2;
                    else img.material = highlightMat;
                }
                Debug.Log("Adding overlay mat to img of obj "+img.gameObject.name);
            }

            Text[] childTxts = targObj.GetComponentsInChildren<Text>();

            foreach(Text txt in childTxts) {
                txt.material = highlightTxtMat;
            }

            bool isRenderModeScreenSpaceCamera = activeCanvasTransform.GetComponent<Canvas>().renderMode == RenderMode.ScreenSpaceCamera;

            UIBoundsDirectButton btn = targObj.GetComponent<UIBoundsDirectButton>();

            if(btn != null) {
                btn.enabled = true;
                Debug.Log("Enabling UIBoundsBtn script as it was already an added component");
            }
            else {
                // UIBoundsDirectButton is added only once; later highlights re-enable the existing
                // component.
                btn = targObj.AddComponent<UIBoundsDirectButton>();
            }

            btn.useGUICamera = isRenderModeScreenSpaceCamera;

            //if no Unity UI Button found, clicking the target advances the frame
            Button tBtn = targObj.GetComponent<Button>();

            if(!tBtn) {
                btn.callbackOnClick = () => {
					frame.Next();
				};
            }

            // The target is recorded so removePreviousTargetHighlights can undo this on the next
            // frame change or at the end.
            prevHighlightedObjs.Add(targObj);

        }

        foreach(TutorialFrameEventCall frameTrig in frameTriggers) {
            if(instance.frame_data.frameName.Equals(frameTrig.triggerForFrame)) {
                frameTrig.targetObj.SendMessage(frameTrig.methodName, frameTrig.intArgument);
            }
        }

        if(skipTutorialBtn != null) {
            if(Global.AllowedToSkipTutorial()) {
                // The skip button only shows on frames that have a popup, and never when skipping
                // is not allowed.
                skipTutorialBtn.SetActive(foundPopup);
            }
            else {
                skipTutorialBtn.SetActive(false);
            }
        }
    }

    public void configureTutorialEnd() {
        removePreviousTargetHighlights();

        foreach(TutorialFramePopups tfp in tutPopupLinker) {
            foreach(TutorialFramePopupTrigger tfpTrigger in tfp.popupTriggers) {
                if(tfpTrigger.triggerPopup.gameObject.activeInHierarchy) {
                    tfpTrigger.triggerPopup.closePopup();
                }
            }
        }

        tutPopupsHolder.SetActive(false);

        // prevtutIndex is read before Stop() is called.
        int prevtutIndex = tutorial.id;

        Global.SetCompletedTutorial(true, Global.activeTutorialName);

        tutorial.Stop();

        Debug.Log("Completed tutorial " + Global.activeTutorialName);

        // "None" is used as the marker for no active tutorial.
        Global.activeTutorialName = "None";

    }

    void skipTutorial() {
        foreach(TutorialFramePopups tfp in tutPopupLinker) {
            string frameTutName = tutorial.tmObject.myTutorials[tutorial.id].tutorialName;

            if(frameTutName.Equals(tfp.tutorialName)) {

                foreach(TutorialFramePopupTrigger tfpTrigger in tfp.popupTriggers) {

                    // Each remaining popup is shown and then closed at once, so any close handling
                    // runs for it before the tutorial stops.
                    if(tfpTrigger.frameID >= frame.id) {
                        tfpTrigger.triggerPopup.showPopup();

                        tfpTrigger.triggerPopup.closePopup();
                    }
                }
            }
        }

        // configureTutorialEnd also calls Stop(), so Stop() runs twice when a tutorial is skipped.
        tutorial.Stop();

        configureTutorialEnd();
    }

    public void skipTutorialNotice() {

        if(msgBox != null) {

            msgBox.showMsgBoxWithHeaderAndBodyWithCallback("Skip Tutorial", "Do you want to skip the rest of this tutorial?", (bool b) => {
                if(b) {
                    skipTutorial();
                }
            });


        }
    }

    void removePreviousTargetHighlights() {
        int ctr = 0;
        foreach(GameObject go in prevHighlightedObjs) {

            if(go != null) {

                Image[] childImgs = go.GetComponentsInChildren<Image>();

                foreach(Image img in childImgs) {
                    // Only the overlay materials are reset to null, which means the default
                    // material, so materials that were already there stay. This relies on the
                    // highlight materials being named GUIImageOverlay and GUITextOverlay.
                    if(img.material.name.Equals("GUIImageOverlay")) {
                        img.material = null;
                    }
                }

                Text[] childTxts = go.GetComponentsInChildren<Text>();

                foreach(Text txt in childTxts) {
                    if(txt.material.name.Equals("GUITextOverlay")) {
                        txt.material = null;
                    }
                }

                // This expects the UIBoundsDirectButton that was added during highlighting to
                // still be on the object.
                go.GetComponent<UIBoundsDirectButton>().enabled = false;
            }

            ctr++;
        }

        prevHighlightedObjs.Clear();


    }

    public void updateFrame(string fName, GameObject tObj, bool doHighlight) {

        // When doHighlight is false, the frame's previous highlight settings are kept.
        if(doHighlight) {

            tutorialMaster.frame_data.doHighlight = true;

            tutorialMaster.frame_data.targetObject = tObj;

            tutorialMaster.frame_data.detectUIClicks = true;

            tutorialMaster.frame_data.useArrow = true;
            tutorialMaster.frame_data.arrowFloating_Range = 0.25f;
            tutorialMaster.frame_data.arrowFloating_Speed = 4f;
        }



        // The old outlines, order, listener and arrow are torn down before the frame data is
        // rebuilt. The order matters: UpdateData must run before the Configure calls read from it.
        tutorial.tmObject.RemoveOutlines();

        tutorial.tmObject.ResetItemsOrder();

        tutorial.tmObject.RemoveTMListener();

        tutorial.tmObject.RemovePointingArrow();

        tutorial.tmObject.UpdateData();

        tutorial.tmObject.UpdateTutorialProgress();

        tutorial.tmObject.ConfigureItemsOrder();

        tutorial.tmObject.ConfigureBackground();

        tutorial.tmObject.ConfigureTarget();

        tutorial.tmObject.ConfigureIcon();

        tutorial.tmObject.ConfigureText();

        tutorial.tmObject.OutlineTarget();

        tutorial.tmObject.PointArrowAtTarget();

        tutorial.tmObject.ConfigureAudio();

        if(data.saveProgress) { data.UpdatePlayerPrefs(); }

        tutorial.tmObject.ConfigureTimer();

        if(tutorial.tmEvents != null) { tutorial.tmEvents.OnFrameEnter.Invoke(); }
    }

    public void updateArrowPosition() {
        tutorialMaster.arrowUI.SetActive(false);
        // The arrow is hidden for 0.25 s and then re-aimed, so it does not show at its old
        // position while the layout settles.
        StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, () => {
            tutorialMaster.arrowUI.SetActive(true);
            tutorialMaster.PointArrowAtTarget();
        }));
    }

}
