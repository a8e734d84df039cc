using System.Collections.Generic;

//--
// The popups of one tutorial, each linked to the frame that shows it
//--
[System.Serializable]
public class TutorialFramePopups {

	public string tutorialName;
	public List<TutorialFramePopupTrigger> popupTriggers = new List<TutorialFramePopupTrigger>();
}
