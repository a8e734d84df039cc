using UnityEngine;

/// <summary>
/// Holds a chapter's number and name for the world map.
/// </summary>
public class WorldMapChapter : MonoBehaviour {

	public int chapterNumber;
	public string chapterName;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
