/// <summary>
/// Ten easing curve choices, from Lerp (0) through Smoothstep (9).
/// </summary>
public enum MathFunctionType
{
	kMathFunctionLerp,
	kMathFunctionBerp,
	kMathFunctionHermite,
	kMathFunctionSinerp,
	kMathFunctionSinusoidalIn,
	kMathFunctionSinusoidalInOut,
	kMathFunctionSinusoidalOut,
	kMathFunctionCoserp,
	kMathFunctionBounce,
	kMathFunctionSmoothstep,
}
