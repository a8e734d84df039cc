/*
 * Drives one stage button on the world map: it shows a stage as locked, highlighted or completed
 * with a rating letter, and passes presses on unlocked stages to the world map GUI, using an ID
 * resolved in Awake. While the highlight object is active, Update restarts a one-second pulse of a
 * fading, growing circle each time the previous pass ends; isAnimatingHighligher marks a pass in
 * progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameStageBtn : MonoBehaviour {

	public int gameStageNumber;
	public int requiredStageNumberCompletion;
	public GameStageType gameStageType;

	[System.NonSerialized]
	public string gameStageID;

	public Text stageNameTxt;
	public GameObject lockedImg;
	public Image ratingLetterImg;
	public Image extraIconImg;
	public GameObject highlightVFX;
	public Image highlightCircleVFX;
	public GameObject questActiveIcon;
	private bool isAnimatingHighligher = false;
	
	public Sprite[] ratingLetterSprites;
	public WorldMapGUIScript worldMapGUI;

	void Awake(){
		// Awake runs before any Start, so the ID is set before a press can read it.
		gameStageID = GameStageInfoManager.Instance.getGameStageIDForStageNumber(gameStageNumber, gameStageType);
	}

	// Use this for initialization
	void Start () {
		StartCoroutine (this.animateHighlightVFX ());
	}

	void OnEnable(){
		StartCoroutine (this.animateHighlightVFX ());
	}

	public void stageButtonWasPressed(){

		Debug.Log ("Stage button " + this.gameStageID + " number " + this.gameStageNumber + " was pressed");

		// The locked state is read from the lock image, not from a flag, so whichever call last
		// ran setStageBtnLocked decides it.
		if(this.lockedImg.activeInHierarchy) return;
		
		if (this.worldMapGUI != null) {
			worldMapGUI.showGameStageIntroHUD(this.gameStageID);
		}
	}
	
	public void setStageBtnCompletedWithRatingScore(GameVictoryRating rating){
		// Unlock comes first because setStageBtnLocked hides the rating letter's parent, so the
		// reveal must follow it. The rating's enum value indexes ratingLetterSprites.
		this.setStageBtnLocked (false);
		this.ratingLetterImg.transform.parent.gameObject.SetActive(true);
		this.ratingLetterImg.sprite = this.ratingLetterSprites[(int)rating];
	}
	
	public void setStageBtnHighlighted(){
		this.ratingLetterImg.transform.parent.gameObject.SetActive(false);
		this.setStageBtnLocked (false);
		// Turned on after unlocking because setStageBtnLocked switches the highlight off.
		this.highlightVFX.SetActive (true);
	}
	
	public void setStageBtnLocked(bool locked){
		this.ratingLetterImg.transform.parent.gameObject.SetActive(false);
		Image img = this.stageNameTxt.transform.parent.GetComponent<Image> ();
		if (locked) {
			img.color = new Color(0.5f,0.5f,0.5f,1f);
			this.extraIconImg.color = Color.grey;
		} else {
			img.color = new Color(1f,0.8f,0f,1f);
			this.extraIconImg.color = Color.white;
		}
		this.lockedImg.SetActive (locked);
		this.highlightVFX.SetActive (false);
	}

	private IEnumerator animateHighlightVFX(){

		this.isAnimatingHighligher = true;
		float fadeInDur = 0.5f;
		float fadeOutDur = 0.5f;
		
		Color originalCol = highlightCircleVFX.color;
		
		Vector3 startSize = new Vector3(0.3f,0.3f,0.3f);
		Vector3 endSize = new Vector3(1.4f,1.4f,1.4f);
		float t = 0f;
		// Two 0.5 s phases: alpha rises while the scale grows from 0.3 to 1.05 (1.4 × 0.75), then
		// alpha falls while the scale grows from 1.05 to 1.4.
		while (t <= 1f) {
			t += Time.deltaTime / fadeInDur;
			highlightCircleVFX.color = new Color(originalCol.r , originalCol.g, originalCol.b,Mathfx.Coserp(0f, 1f, t) );
			highlightCircleVFX.gameObject.transform.localScale = Vector3.Lerp(startSize, endSize * 0.75f, t);
			yield return null;
		}
		
		t = 0f;
		while (t <= 1f) {
			t += Time.deltaTime / fadeOutDur;
			highlightCircleVFX.color = new Color(originalCol.r , originalCol.g, originalCol.b,Mathfx.Coserp(1f, 0f, t) );
			highlightCircleVFX.gameObject.transform.localScale = Vector3.Lerp(endSize * 0.75f, endSize, t);
			yield return null;
		}

		this.isAnimatingHighligher = false;
	}

	void Update(){
		if (!this.isAnimatingHighligher && this.highlightVFX.activeInHierarchy) {
			StartCoroutine(this.animateHighlightVFX());
		}
	}
}
