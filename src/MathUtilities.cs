using UnityEngine;

public static class MathUtilities
{
  ///<summary>
  /// Returns the position at a distance in front of the transform on the XZ plane
  /// </summary>
  public static Vector3 GetPositionInFrontOfTransform_XZ(Transform t, float inFrontDistance)
	{
		float maxDist = inFrontDistance;
		// Only yaw is used, so pitch and roll are ignored. Sin for x and cos for z make yaw 0 face
		// +z and yaw 90 face +x.
		float ang = t.rotation.eulerAngles.y * Mathf.Deg2Rad;

		Vector3 p = t.position;

		// Example: at the origin with yaw 90 and a distance of 2, the result is (2, y, 0).
		Vector3 pos = new Vector3(p.x + Mathf.Sin(ang) * maxDist, p.y, p.z + Mathf.Cos(ang) * maxDist);
    return pos;
	}
  ///<summary>
  /// Returns the position at a distance and angle around the transform on the XZ plane
  /// </summary>
    public static Vector3 GetPositionAroundTransform_XZ( Transform t , float distance , float angle) {
		float maxDist = distance;
		// The angle is in degrees, measured from +z toward +x. For example, 0 points along +z and
		// 90 along +x.
		float ang = angle * Mathf.Deg2Rad;

		Vector3 p = t.position;

		Vector3 pos = new Vector3(p.x + Mathf.Sin(ang) * maxDist, p.y, p.z + Mathf.Cos(ang) * maxDist);
    return pos;
  }
  
  ///<summary>
  /// Gets the distance between two Vector3s discounting the y
  /// </summary>
  public static float GetDistanceBetweenVectors_XZ(Vector3 v1, Vector3 v2)
	{
		// set the v1.y = 0 and v2.y = 0
		v1.y = 0;
		v2.y = 0;
		// return the distanc between the two vectors
		return (v1-v2).magnitude;
  }

}
