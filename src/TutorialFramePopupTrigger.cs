//--
// Shows triggerPopup while the tutorial is on frame frameID
//--
[System.Serializable]
public class TutorialFramePopupTrigger {

	public int frameID;
	public TutorialPopup triggerPopup;
}
