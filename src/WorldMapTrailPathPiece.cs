using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One segment of the trail drawn between stages. It is greyed out until the last cleared stage
/// number reaches its unlock value.
/// </summary>
public class WorldMapTrailPathPiece : MonoBehaviour {
	
	public int requiredStageNumCompletionForUnlock;
	private Image pathPieceImg;

	// Use this for initialization
	void Awake () {
		// Needs an Image on the same object, or setPathPieceLocked will throw.
		pathPieceImg = GetComponent<Image> ();
	}

	// Use this for initialization
	void Start () {
	
	}

	public void setPathPieceLocked(bool locked){
		if(locked){
			pathPieceImg.color = Color.grey;
		}else{
			pathPieceImg.color = Color.white;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
