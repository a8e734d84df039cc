/*
 * Flashes this object's own material by alternating alpha fades started from Update on a timer,
 * keeping the material's RGB. Awake shortens fadeDuration when it exceeds interval.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// FlashGameObject class flashes a game object by fading the alpha
/// of its material in and out repeatedly
/// </summary>

public class FlashGameObject : MonoBehaviour {

	public bool startAutomatically = true;
  public float numberOfFades = 25; 
  public float fadeDuration = 0.10f; 
  public float interval = 0.25f;
  
  private float timer = 0.0f;

  private bool enableFading = false;
  private bool toggle = false; 
  private int count = 0;
  private bool isFading = false; 

	

	void Awake () {

		enableFading = startAutomatically;
    
    // Keeps each fade shorter than the gap between fades; fadeDuration 0.5 with interval 0.25
    // becomes 0.225.
    if ( fadeDuration > interval ){
      fadeDuration = interval * 0.90f;
    }
	}

  void Start () {
	
	}

	public void fadeIn( float dur ){
		StartCoroutine( animateFade( dur) );
	}

	public void fadeOut( float dur ){
		StartCoroutine( animateFadeOut( dur) );
  }

	
	IEnumerator animateFade( float dur ){
		isFading = true;

    // Renderer.material gives this renderer its own material instance, so objects sharing the
    // material are not changed.
    Material matt = gameObject.GetComponent<Renderer>().material;
    float fadeDur = Mathf.Max( 0.01f , dur );

    float t = 0;
		while (t <= 1.0)				// 0.0 <= t <= 1.0
		{
			t += Time.deltaTime / fadeDur;

      matt.color = new Color( matt.color.r , matt.color.g , matt.color.b , t );

      
			yield return null;
		}

		isFading = false;
	}

	IEnumerator animateFadeOut( float dur ){
		isFading = true;

    Material matt = gameObject.GetComponent<Renderer>().material;
    float fadeDur = Mathf.Max( 0.01f , dur );

    float t = 1;
		// Alpha can drop a little below zero on the last frame, because the check runs on the next
		// loop.
		while (t > 0.0)				// 0.0 <= t <= 1.0
		{
			t -= Time.deltaTime / fadeDur;

      matt.color = new Color( matt.color.r , matt.color.g , matt.color.b 
                              , t );

      
			yield return null;
		}
	}


	void Update () {
		if ( !enableFading ){
			return;
		}


		timer += Time.deltaTime;

		if ( timer < interval ) {
			return;
		}
		timer = 0;
		
		
    if (toggle){

      fadeOut( fadeDuration );
    }
    else {

			fadeIn( fadeDuration );
    }

    toggle = !toggle;

    count ++;

		// With the defaults of 25 fades and 0.25 s interval, flashing lasts about 6.25 s and ends
		// on a fade-in.
		if ( count >= numberOfFades ) {		
			enableFading = false;
			count = 0;
		}
	}
    
  

}
