/*
 * Offers to teleport the player to another stage. activatePortalWithStageID sets the target, looks
 * up the stage name and spawns a title label. Touching the trigger opens a confirmation pop-up,
 * and confirming loads that stage's scene. Update keeps the label over the portal on screen,
 * removes the portal after removeAfterDuration seconds and retries finding the player.
 * getLocationToSpawnPortal picks a spawn spot on rings around an owner, away from the point just
 * ahead of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStagePortal : MonoBehaviour {

	public string targetStageID;

	public GameObject portalDestinationTxtPrefab;
	public Vector3 portalText3DOffset;
	private GameObject portalTxt;
	
	public bool autoActivate = true;
	private MainGameScene gameScene;
	private MainPlayerCharacter targetPlayer;
	private Camera playerCam;
	private string portalTitleStr;
	private string stageName;
	public bool hasBeenTriggered;
	public float removeAfterDuration = 10f;
	
	private float timer = 0f;
	private float removeTimer = 0f;

	private float interval = 0.1f;

	// Use this for initialization
	void Start () {
		gameScene = MainGameScene.mainGameSceneInstance;
		
		if(targetPlayer == null && gameScene != null) {
			targetPlayer = gameScene.player;
		}
		
		playerCam = MainGameScene.mainGameSceneInstance.playerCamera.GetComponent<Camera>();
	}

	/// <summary>
	/// Activates the object first so Unity runs its Start and Update. The title serves both the
	/// label and the pop-up heading. The label is instantiated either way, but is only placed on
	/// the canvas and given text when a MainGameScene exists.
	/// </summary>
	public void activatePortalWithStageID(string stageID) {
		gameObject.SetActive(true);
		targetStageID = stageID;
		stageName = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID).stageName;
		portalTitleStr = "Enter Stage: " + stageName;
		
		portalTxt = GameObject.Instantiate(portalDestinationTxtPrefab) as GameObject;
		if(MainGameScene.mainGameSceneInstance != null) {
			MainGameScene.mainGameSceneInstance.addGUIObjectToCanvas(portalTxt);
			GameSceneGUITextBox guiTextBox = portalTxt.GetComponent<GameSceneGUITextBox>();
			guiTextBox.setGUITextBoxText(portalTitleStr, GameSceneTextBoxTextType.kGameSceneTextBoxTypeStandard);
		}
		else if(Global.debug) {
			Debug.Log("There is no MainGameScene active");
		}
	}
	
	void loadTargetStage() {
	}
	
	public void playerEnteredPortal() {
		// Only a confirmed answer loads the scene; a declined one does nothing.
		System.Action <bool> completionHandler = (bool confirm) => 
		{
			if(confirm) {
				gameScene.loadGameScene(GameStageInfoManager.Instance.gameSceneNameForStageID(targetStageID));
			}
		};
		
		gameScene.activateGUIConfirmationPopUpBox(true, portalTitleStr, "Do you want to teleport to this area: " + stageName + "?", completionHandler);
	}

	void OnTriggerEnter (Collider other) {
		// Matches by layer only, so any collider on the player's layer opens the pop-up, not only
		// the player object.
		if(targetPlayer.gameObject.layer == other.gameObject.layer) {
			playerEnteredPortal();
		}
	}

	void OnTriggerExit (Collider other) {
		if(targetPlayer.gameObject.layer == other.gameObject.layer) {
			gameScene.activateGUIConfirmationPopUpBox(false, null, null, null);
		}
	}

	public Vector3 getLocationToSpawnPortal(Transform portalOwner) {
		float portalSpawnAngle = 1f;
		float portalSpawnRange = 2f;
		float mySphereRadius = GetComponent<SphereCollider>().radius;
		// With a collider radius of 1 this is 1 + 0.5 + 0.1 = 1.6.
		float minDistanceToReturn = ((portalSpawnRange / 2) + (mySphereRadius / 2) + 0.1f);
		float searchRadius = 4f;

		// With radius 1: 1 + (int)((4 - 1.6) / 1) = 3 rings, at radii 4, 3 and 2.
		int extendRadiusLimit = 1;
		extendRadiusLimit += (int)((searchRadius - minDistanceToReturn) / mySphereRadius);

		Vector3 ownerPos = portalOwner.position;
		Vector3 ownerFrontPos = MathUtilities.GetPositionInFrontOfTransform_XZ(portalOwner, 1f);

		float circumFerenceStepAngle = 0f;
		int maxArraySize = (int)(36 * extendRadiusLimit);
		Vector3[] suitablePositionArray = new Vector3[maxArraySize];
		int addPositionCounter = 0;

		Debug.Log ("Function check 1");
		// Each pass walks a full circle at searchRadius, then shrinks the radius by one collider
		// radius. The angle is not reset between rings but wraps at 360; with a 20 degree step, 18
		// points bring it back to 0.
		for(int d = 0; d < extendRadiusLimit; d++) {
			float interval = 10f;

			if(searchRadius < 1f) {
				interval = 45f;
			} else if(searchRadius < 2f) {
				interval = 30f;
			} else if(searchRadius < 5f) {
				interval = 20f;
			}else if(searchRadius < 8f) {
				interval = 10f;
			}

			for(int a = 0; a < (int)(360f / interval); a++) {
				Vector3 minPointOnCircumFerence = new Vector3(ownerPos.x + (Mathf.Sin(circumFerenceStepAngle * Mathf.Deg2Rad) * searchRadius), 
				                                              ownerPos.y, 
				                                              ownerPos.z + (Mathf.Cos(circumFerenceStepAngle * Mathf.Deg2Rad) * searchRadius));

				float possTargetRadius = mySphereRadius;
				Vector3 vectorDir = minPointOnCircumFerence - ownerPos;
				vectorDir = vectorDir.normalized;
				Vector3 checkPossTargetPoint = new Vector3(minPointOnCircumFerence.x + (vectorDir.x * possTargetRadius), minPointOnCircumFerence.y, minPointOnCircumFerence.z + (vectorDir.z * possTargetRadius));

				// Keeps a ring point only if it is farther than minDistanceToReturn from the spot
				// 1 unit directly ahead of the owner.
				if(MathUtilities.GetDistanceBetweenVectors_XZ(minPointOnCircumFerence, ownerFrontPos) > minDistanceToReturn) {
					suitablePositionArray[addPositionCounter++] = minPointOnCircumFerence;
				}

				circumFerenceStepAngle += interval;

				if(circumFerenceStepAngle >= 360)
					circumFerenceStepAngle -= 360;
			}

			searchRadius -= mySphereRadius;
		}
		Debug.Log ("Function check 2");

		Debug.Log ("Function check 3");
		// Sorts by exchange on XZ distance from the owner: after each outer pass, slot pos holds
		// the nearest remaining point, so inner rings end up before outer ones.
		for(int pos = 0; pos < addPositionCounter; pos++) {
			float distSelf = ownerPos.ReturnXZLengthFromVectors(suitablePositionArray[pos]);

			for(int pos2 = pos + 1; pos2 < addPositionCounter; pos2++) {
				float distTarget = ownerPos.ReturnXZLengthFromVectors(suitablePositionArray[pos2]);

				if(distTarget < distSelf) {
					Vector3 tempCachePos = suitablePositionArray[pos];
					suitablePositionArray[pos] = suitablePositionArray[pos2];
					suitablePositionArray[pos2] = tempCachePos;
					distSelf = distTarget;
				}
			}
		}
		Debug.Log ("Function check 4");
		Vector3 foundLocation = portalOwner.position;
		// Picks at random among at most the 10 nearest candidates; rand.Next() is non-negative, so
		// the index is 0 to min(10, count) - 1. With no candidates, the owner's own position is
		// returned.
		if(addPositionCounter > 0) {
			System.Random rand = new System.Random();
			int randNum = rand.Next() % Mathf.Min(10, addPositionCounter);
			foundLocation = suitablePositionArray[randNum];
		}
		Debug.Log ("Function check 5");

		Debug.Log ("Function check 6");
		return foundLocation;
	}


	void removePortal() {
		Destroy(portalTxt);
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		// Converts the portal's world position to screen space each frame and adds the x/y offset,
		// so the label follows the portal as the camera moves.
		if(portalTxt != null) {
			Vector2 currIconGUIPos = playerCam.WorldToScreenPoint(transform.position);
			portalTxt.transform.position = new Vector2(currIconGUIPos.x + portalText3DOffset.x, currIconGUIPos.y + portalText3DOffset.y);
		}

		removeTimer += Time.deltaTime;
		if(removeTimer >= removeAfterDuration) {
			removePortal();
			removeTimer = 0f;
		}

		if(timer < interval) {
			timer += Time.deltaTime;
			return;
		}

		timer = 0;
		if(targetPlayer == null && MainGameScene.mainGameSceneInstance != null) {
			targetPlayer = MainGameScene.mainGameSceneInstance.player;
		}
	}
}
