/*
 * After delay seconds, eases the game scene's gameTimeScale from 1 toward timeScale and back again
 * over duration. Time is measured with realtimeSinceStartup. Progress t runs from 0 to 2, the
 * second half mirrors the first, and the chosen easing function shapes the curve. The scene is
 * found by the GameSceneManager tag in Start, and its play state is read every frame so progress
 * stops while the game is paused.
 */
using UnityEngine;
using System.Collections;

public class TimeScaleAnimator : MonoBehaviour {

	public float delay;
	public float duration = 0.5f;
	
	public float timeScale = 1.0f;
	public MathFunctionType mathFuncType = MathFunctionType.kMathFunctionSinerp;

	private GameStageScene gameScene;

	// Use this for initialization

	void Start () {

		gameScene = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameStageScene>();
		
		//start Delay
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, ()=> {

			StartCoroutine(animateTimeScale());
		}));




	}


	IEnumerator animateTimeScale ()
	{		
		

		float prevTime = Time.realtimeSinceStartup;
		float originalTimeScale = 1.0f;
		float t = 0.0f;
		while (t <= 2.0f)
		{
			//if the game isnt paused, update the anim like normal
			if(gameScene.gamePlayState != GamePlayState.kGamePlayStatePaused)
			{
				
				// Each half takes duration/2 of unpaused real time. For example, duration 0.5
				// makes t rise by 4 per second, peaking at 0.25 s and ending at 0.5 s.
				t += (Time.realtimeSinceStartup-prevTime) / (duration/2.0f);
				float pT = t;
				
				if (t > 1.0f) {
					// Mirrors the progress so pT goes 0→1→0. For example, t = 1.3 gives 0.7.
					pT = 2.0f - t;
				}

				float start = 0;
				float end = 1;
				
				if(mathFuncType == MathFunctionType.kMathFunctionBerp){
					
					pT = Mathfx.Berp (start, end, pT);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionHermite){
					
					pT = Mathfx.Hermite(start, end, pT);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionSinerp){
					
					pT = Mathfx.Sinerp(start, end, pT);
				}

				if(mathFuncType == MathFunctionType.kMathFunctionSinusoidalIn){
					
					pT = Mathfx.SinusoidalInInterpolation(start, end, pT);
				}

				if(mathFuncType == MathFunctionType.kMathFunctionSinusoidalInOut){
					
					pT = Mathfx.SinusoidalInOutInterpolation(start, end, pT);
				}

				if(mathFuncType == MathFunctionType.kMathFunctionSinusoidalOut){
					
					pT = Mathfx.SinusoidalOutInterpolation(start, end, pT);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionCoserp){
					
					pT = Mathfx.Coserp(start, end, pT);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionBounce){
					
					pT = Mathfx.Bounce(pT);
				}
				
				if(mathFuncType == MathFunctionType.kMathFunctionSmoothstep){
					
					pT = Mathf.SmoothStep(start, end, pT);
				}
							
				
				// Example: with timeScale 0.2 and pT 0.5, the result is 1 + (0.2 − 1) × 0.5 = 0.6.
				gameScene.gameTimeScale = originalTimeScale+  ((timeScale - originalTimeScale) * pT); 
			}
			
			// prevTime is updated even while paused, so the paused interval is not added to t when
			// play resumes.
			prevTime = Time.realtimeSinceStartup;
			
			
			yield return null;
		}
		
		//make sure at the end its reset.
		gameScene.gameTimeScale = originalTimeScale;
			
	}

	
}
