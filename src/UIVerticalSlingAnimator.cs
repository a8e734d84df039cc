using UnityEngine;
using System.Collections;

/// <summary>
/// Drops a UI element from offsetSling units above its resting local position down into place.
/// </summary>
public class UIVerticalSlingAnimator : MonoBehaviour {

	public float delay;
	public float duration = 0.5f;

	public bool slingOnEnable = true;
	[System.NonSerialized]
	public Vector3 startPosition;
	public float offsetSling = 1000.0f;
	private bool animateOnEnable = false;
	
	[System.NonSerialized]
	public Vector3 startScale;
	
	public bool hiddenUntilStart = true;
	public bool repeating = false;
	public bool removeWhenFinished = true;
	
	public MathFunctionType mathFuncType = MathFunctionType.kMathFunctionSinerp;
	
	public int functionNesting=1;

		// Use this for initialization
		void Awake () {
		
		//store the original transform
		startScale = transform.localScale;


		if (hiddenUntilStart) {
			// Zero scale hides the element until the animation restores startScale.
			transform.localScale = Vector3.zero;
		}

	}

	void Start(){

		// The resting position is read in Start, after Awake, and reused for every replay.
		startPosition = transform.localPosition;

		//start sequence as soon as this frame is activated
		if (slingOnEnable) {

			//run the invoke code 
			initAnimCode();
			
		} 
	}

	/// <summary>
	/// With a delay, the element stays hidden until the animation starts and restores its scale.
	/// </summary>
	void initAnimCode(){

		//start Delay
		if (delay > 0) {
			
			//make sure this object is hidden
			gameObject.transform.localScale = Vector3.zero;
			
			StartCoroutine (Extensions.DelayWithDurationAndCallback (delay, ()=> {
				
				StartCoroutine (animateObjTransform ());
			}));
			
		} else {
			
			gameObject.transform.localPosition = startPosition;
			
			//start the animation
			StartCoroutine (animateObjTransform ());
			
		}
		}

	//invoked from where its attached if needed multiple times.
	void OnEnable(){
		
		//if coming from a disable state, and the original settings mean to animate it on init, then repeat it
		if (animateOnEnable) {

			//turn off the aniamte on enable, just needed to be on once for the OnDisable event to catch
			//this object existing or enabling for the first time - since theres no call back function for OnLoad (e.g. Awake)
			initAnimCode ();

			animateOnEnable = false;
			
		}
	}

	/// <summary>
	/// Unity stops this object's coroutines when it is deactivated, so enabling it again must
	/// restart the sequence. The first OnEnable runs before Start while the flag is still false, so
	/// Start alone begins the first run.
	/// </summary>
	void OnDisable(){

		//mark this object to re-run the sequence flow if initially turned on
		animateOnEnable = slingOnEnable;

	}
	
	IEnumerator animateObjTransform ()
	{		

		// Every run, including repeats, resets to the resting position before jumping above it.
		gameObject.transform.localPosition = startPosition;
		
		//make sure the size is back to normal
		if (transform.localScale != startScale) {
			transform.localScale = startScale;
		}

		Vector3 slingshotPos = startPosition;
		// Example: offsetSling 1000 from a resting y of 0 starts the element at y 1000.
		slingshotPos.y += offsetSling;
		
		

		float t = 0.0f;
		while (t <= 1.0f)
		{
			
			t += Time.deltaTime / duration;
			
			float lerpRate = t;
			
			// Applies the easing functionNesting times. A value of 0 leaves the motion linear, and
			// 2 feeds the eased value through the same curve again.
			for(int i = 0; i<functionNesting; i++){

				if(mathFuncType == MathFunctionType.kMathFunctionBerp){
					
					lerpRate = Mathfx.Berp (0,1,lerpRate);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionHermite){
					
					lerpRate = Mathfx.Hermite(0,1,lerpRate);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionSinerp){
					
					lerpRate = Mathfx.Sinerp(0,1,lerpRate);
				}

				if(mathFuncType == MathFunctionType.kMathFunctionSinusoidalIn){
					
					lerpRate = Mathfx.SinusoidalInInterpolation(0,1,lerpRate);
				}

				if(mathFuncType == MathFunctionType.kMathFunctionSinusoidalInOut){
					
					lerpRate = Mathfx.SinusoidalInOutInterpolation(0,1,lerpRate);
				}

				if(mathFuncType == MathFunctionType.kMathFunctionSinusoidalOut){
					
					lerpRate = Mathfx.SinusoidalOutInterpolation(0,1,lerpRate);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionCoserp){
					
					lerpRate = Mathfx.Coserp(0,1,lerpRate);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionBounce){
					
					lerpRate = Mathfx.Bounce(lerpRate);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionSmoothstep){
					
					lerpRate = Mathf.SmoothStep(0,1,lerpRate);
				}
			}
			
			gameObject.transform.localPosition = Vector3.Lerp(slingshotPos, startPosition, lerpRate);
			
			yield return null;
		}
		
		if (!repeating) {
			if(removeWhenFinished){
				// Removes the whole object, not just this component.
				Destroy (this.gameObject);
			}
		} else {
			
			StartCoroutine(animateObjTransform ());
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
