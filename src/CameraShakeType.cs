/// <summary>
/// Camera shake strengths: Default is 0, so unset fields get it.
/// </summary>
public enum CameraShakeType
{
	kCameraShakeTypeDefault,
	kCameraShakeTypeStrong,
}
