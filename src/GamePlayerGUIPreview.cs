/*
 * Shows one 3D preview model under model3DHolder and lets the user spin it by dragging. Awake
 * caches the prefab reference components, and each display method destroys the current model,
 * instantiates a new one and keeps it in activeGamePlayerOnDisplay. refreshGUI and Update then
 * work on that model. Update folds a single touch or the left mouse button into one TouchPhase,
 * records on Began whether the gesture started inside windowRect, and on Moved turns the model
 * about its Y axis by the horizontal drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class GamePlayerGUIPreview : MonoBehaviour
{
	public GameObject prefabReferencesObj;
	private CharacterPrefabReferences characterPrefabs;
	private MonsterReferences monsterPrefabs;
	private PetCharacterPrefabReferences petsPrefabs;
	private Player3DEquipmentReferences equipmentReferences;

	public GameObject model3DHolder;

	public Camera canvasCamera;

	public RectTransform windowRect;

	/// <summary>
	/// mousePrevPos is updated every frame that a model is shown, even with no button held, so the
	/// mouse delta is always measured against the previous frame and the first drag frame does not
	/// jump.
	/// </summary>
	Vector2 mousePrevPos = Vector2.zero;
	Vector2 mouseDeltaPos = Vector2.zero;

	void Awake () 
	{
		if(prefabReferencesObj)
		{
			characterPrefabs = prefabReferencesObj.GetComponent<CharacterPrefabReferences>();
			monsterPrefabs = prefabReferencesObj.GetComponent<MonsterReferences>();
			petsPrefabs = prefabReferencesObj.GetComponent<PetCharacterPrefabReferences>();
			equipmentReferences = prefabReferencesObj.GetComponent<Player3DEquipmentReferences>();
		}
	}
	
	void Start () 
	{



	}
	
	GamePlayer activeGamePlayerOnDisplay;
	/// <summary>
	/// Each call replaces the current model under the holder with a new one.
	/// </summary>
	public void setGamePlayerClassTypeOnDisplay(GamePlayerClassType gc)
	{
		// Fetches the components again if Awake has not run yet or left them unset.
		if(characterPrefabs == null)
		{
			characterPrefabs = prefabReferencesObj.GetComponent<CharacterPrefabReferences>();
		}

		if(monsterPrefabs == null)
		{
			monsterPrefabs = prefabReferencesObj.GetComponent<MonsterReferences>();
		}

		if(activeGamePlayerOnDisplay != null)
		{
			// Unity's Destroy takes effect later in the frame, so the reference is cleared at once
			// so nothing afterwards uses the doomed model.
			GameObject.Destroy(activeGamePlayerOnDisplay.gameObject);
			activeGamePlayerOnDisplay = null;
		}

		GameObject prefab = characterPrefabs.getPreviewPrefabForGamePlayerClassType(gc);
		GameObject charModel = (GameObject) MonoBehaviour.Instantiate(prefab);
		// worldPositionStays is false, so the prefab's local position, rotation and scale apply
		// relative to the holder.
		charModel.transform.SetParent(model3DHolder.transform, false);
		activeGamePlayerOnDisplay = charModel.GetComponent<GamePlayer>();
	}

	public void setPetPlayerOnDisplay(PetCharacterProfile petProfile)
	{
		// A null profile is logged and the shown model is kept.
		if(petProfile == null)
		{
			Debug.Log("pet profile is null");
			return;
		}


		if(activeGamePlayerOnDisplay != null)
		{
			GameObject.Destroy(activeGamePlayerOnDisplay.gameObject);
			activeGamePlayerOnDisplay = null;
		}

		GameObject prefab = petsPrefabs.getPrefabForPetName(petProfile.petName);
		GameObject charModel = (GameObject) MonoBehaviour.Instantiate(prefab);
		charModel.transform.SetParent(model3DHolder.transform, false);
		// Pets get a fixed local yaw of 180 degrees; class models keep the prefab's own rotation.
		charModel.transform.localRotation = Quaternion.Euler( new Vector3(0, 180, 0) );
		PetGamePlayer pgp = charModel.GetComponent<PetGamePlayer>();
		// Set before setPetProfile, so preview mode is already on while the profile is applied.
		pgp.isInPreviewMode = true;
		pgp.setPetProfile(petProfile);
		
		// Stored as the base GamePlayer type, so refreshGUI and Update treat pets and class models
		// the same way.
		activeGamePlayerOnDisplay = pgp;
	}

	public void refreshGUI()
	{
		if(activeGamePlayerOnDisplay != null)
		{
			activeGamePlayerOnDisplay.refreshPlayerEquipment();
		}
		else
		{
			Debug.Log("Cannot refresh because activeGamePlayerOnDisplay is null");
		}
	}

	void Update()
	{
		// Unity's overloaded check is also true for a destroyed model, so nothing below runs
		// without a live model.
		if(!activeGamePlayerOnDisplay)
			return;

		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		mouseDeltaPos = mousePos - mousePrevPos;
		mousePrevPos = mousePos;


		// Defaults: with no touch and no mouse button the phase stays Stationary and nothing
		// rotates; deltaPosition falls back to the mouse delta.
		TouchPhase phase = TouchPhase.Stationary;
		Vector2 position = Vector2.zero;
		Vector2 deltaPosition = mouseDeltaPos;
		float deltaTime = Time.unscaledDeltaTime;

		
		// Only exactly one touch is read; with two or more touches the mouse is ignored too and
		// the phase stays Stationary, so multi-touch never rotates.
		if(Input.touchCount == 1)
		{
			Touch t = Input.GetTouch(0);
			phase = t.phase;
			position = t.position;
			deltaPosition = t.deltaPosition;

		}

		if(Input.touchCount == 0)
		{
			
			if(Input.GetMouseButtonDown(0))
			{
				phase = TouchPhase.Began;
				position = Input.mousePosition;
			}else if(Input.GetMouseButton(0))
			{
				phase = TouchPhase.Moved;
				position = Input.mousePosition;
			}
			
			
			// Kept outside the else-if chain, so a release reported in the same frame as a press
			// or hold overrides it with Ended.
			if(Input.GetMouseButtonUp(0))
			{
				phase = TouchPhase.Ended;
				position = Input.mousePosition;
			}
			
			
		}



		// The Began position decides the whole gesture: a drag that starts outside the window
		// never rotates, even after it moves inside.
		if(phase == TouchPhase.Began)
		{
			touchStartedInsideWindow = IsTouchInsideView(position);
		}

		if(phase == TouchPhase.Moved)
		{
			if(touchStartedInsideWindow)
			{
				// One degree per pixel: a 10-pixel drag to the right lowers the Y angle by 10
				// degrees, while the X and Z angles are kept.
				activeGamePlayerOnDisplay.transform.rotation = Quaternion.Euler( new Vector3( activeGamePlayerOnDisplay.transform.rotation.eulerAngles.x, 
				                                                                             activeGamePlayerOnDisplay.transform.rotation.eulerAngles.y - (deltaPosition.x),
				                                                                             activeGamePlayerOnDisplay.transform.rotation.eulerAngles.z));
			}
		}
	}
	
	/// <summary>
	/// Keeps its value after a gesture ends until the next Began replaces it.
	/// </summary>
	private bool touchStartedInsideWindow;
	
	/// <summary>
	/// With no windowRect every point counts as inside. With canvasCamera set the test goes through
	/// that camera, otherwise through the overload without a camera.
	/// </summary>
	private bool IsTouchInsideView(Vector2 touchPos)
	{
		if(windowRect == null)
		{
			return true;
		}
		
		if(canvasCamera)
		{
			return RectTransformUtility.RectangleContainsScreenPoint(windowRect, touchPos, canvasCamera);
		}else
		{
			return RectTransformUtility.RectangleContainsScreenPoint(windowRect, touchPos);
		}
	}
}
