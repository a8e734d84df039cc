using UnityEngine;

/// <summary>
/// Marker for player spawn positions; it stays in the scene for its transform and scripts but is
/// hidden at runtime.
/// </summary>
public class PlayerSpawnPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//turn off the renderer for this spawn to prevent its visibility in the game.
		//Disabling the Renderer component only hinders the mesh from rendering, while the rest of the spawn in terms of logic, aka. Script components, are still intact.
		//Turn off the renderer via code instead of sticking the remove of the Renderer component on the levelArt prefab, coz it might have some mesh showing up that
		//probably contained with the renderer
		Renderer r = GetComponent<Renderer> ();
		// Spawn points without a Renderer are allowed and left as they are.
		if(r != null) {
			r.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
