/*
 * Finds this object and its immediate children whose materials use either of two named shaders,
 * then fades all their materials in and out on a timer. Start fills the list once, so fades
 * started before Start run touch nothing. Update adds frame time and, each time interval is
 * reached, starts one fade coroutine, switches direction and stops after numberOfFades fades. Each
 * fade sets every material's color to white with the animated alpha, so any earlier tint is
 * replaced.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
/// <summary>
/// FadeGameObject makes visible game objects fade in and out
/// </summary>

public class FadeGameObject : MonoBehaviour {
	public bool startAutomatically = true;
	
	public float numberOfFades = 5;
	
	public float fadeDuration = 0.1f;
	
	public float interval = 1.0f;


	/// <summary>
	/// Filled once in Start from the shader search; both fade coroutines loop over it on every
	/// frame.
	/// </summary>
	protected List< GameObject > objectsWithMDiffuseShader 
    = new List< GameObject >();

  private float timer = 0.0f;

  private bool enableFading = false;
  private bool toggle = false; 
  private int count = 0;
  private bool isFading = false; 


	/// <summary>
	/// Copies the inspector setting so Update starts cycling without any outside call.
	/// </summary>
	void Awake () {
		enableFading = startAutomatically;

	}

  void Start () {
		GameObject[] objs = getGameObjectsWithMobileDiffuseShader( transform );

		foreach ( GameObject go in objs ){
			objectsWithMDiffuseShader.Add( go );
			Renderer r = go.GetComponent<Renderer>();
      Material[] mats = r.materials;

		}
	}

	public void fadeIn( float dur ){
		StartCoroutine( animateFade( dur) );
	}

	public void fadeOut( float dur ){
		StartCoroutine( animateFadeOut( dur) );
  }

	IEnumerator animateFade( float dur ){
		isFading = true;
    // The 0.01 floor keeps the division below from being by zero; a duration of 0 fades in about
    // one frame.
    float fadeDur = Mathf.Max( 0.01f , dur );

    float t = 0;
		while (t <= 1.0)				// 0.0 <= t <= 1.0
		{
			// With fadeDur 0.1 and 0.02 s frames, t rises by 0.2 per frame, so alpha can pass 1 on
			// the last frame before the loop ends.
			t += Time.deltaTime / fadeDur;
		
			foreach (GameObject go in objectsWithMDiffuseShader ){
				Renderer r = go.GetComponent<Renderer>();

        Material[] mats = r.materials;
				
				foreach( Material m in mats ){
					// RGB is forced to white, not kept from the material.
					m.color = new Color( 1f ,1f,1f, t );
				}
      
        
			}

			yield return null;
		}

		isFading = false;
	}

	IEnumerator animateFadeOut( float dur ){
		isFading = true;

    Shader alphaShader = Shader.Find("Custom/MobileDiffuseWithAlpha");

    float fadeDur = Mathf.Max( 0.01f , dur );

    float t = 1f;
		while (t > 0.0)				// 0.0 <= t <= 1.0
		{
			t -= Time.deltaTime / fadeDur;
			
			foreach (GameObject go in objectsWithMDiffuseShader ){
				Renderer r = go.GetComponent<Renderer>();

        Material[] mats = r.materials;

        foreach( Material m in mats ){
					m.color = new Color( 1f , 1f , 1f , t );
				}
			}
      
			yield return null;
		}
	}

	/// <summary>
	/// Searches only trans itself and its direct children, not deeper descendants.
	/// </summary>
	public GameObject[] getGameObjectsWithMobileDiffuseShader( Transform trans ){

		string[] dShaderNames = {"Custom/MobileDiffuseWithOptions" , 
									 "Custom/MobileDiffuseWithAlpha"};

		List<GameObject> objs = new List<GameObject>();


		// check parent
		// check against whatever shader we want
		Renderer[] rends = trans.GetComponents<Renderer>();
		foreach( Renderer rend in rends ){
			foreach( Material m in rend.materials){
				foreach( string name in dShaderNames ){
					// Contains keeps an object listed once even when several of its materials
					// match.
					if ( name.Equals(m.shader.name) &&
						   !objs.Contains( trans.gameObject ) ) {
						      objs.Add( trans.gameObject );					
					}
				}
			}
		}

		// loop through children
		for( int i = 0 ; i < trans.childCount ; i ++ ){
			Transform tr = trans.GetChild(i);
			if ( tr != null ){
				// add every object that has a mobile shader
				Renderer[] childRends = tr.GetComponents<Renderer>();
				foreach( Renderer r in childRends ){
					foreach( Material m in r.materials){
						foreach( string name in dShaderNames ){
							if ( name.Equals(m.shader.name) &&
								 !objs.Contains( tr.gameObject ) ) {
							  	    objs.Add( tr.gameObject );										
							}
						}
					}
				}
			}
		}

		return objs.ToArray();
  }

	void Update () {
		if ( !enableFading ){
			return;
		}


		timer += Time.deltaTime;

		if ( timer < interval ) {
			return;
		}
		// Resetting to zero drops any time past interval, so frame time can slightly stretch the
		// spacing.
		timer = 0;
		
    if (toggle){

      fadeOut( fadeDuration );
    }
    else {
 
			fadeIn( fadeDuration );
    }

    toggle = !toggle;

    count ++;

		// With the default 5, the sequence is in, out, in, out, in, so the cycle ends faded in.
		if ( count >= numberOfFades ) {		
			enableFading = false;
			count = 0;
		}
	}

}
