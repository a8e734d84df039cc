/*
 * After zoomDelay seconds, plays one zoom pulse on the main camera's PlayerCameraScript.
 * SmoothZoom eases the offset distance and padding from zero to full over the first half of
 * zoomDuration, then back to zero over the second half, and finally clears all three animation
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraZoomAnimationFX : MonoBehaviour {

	private PlayerCameraScript playerCam;
	
    public float zoomUnits;
    public float additionalLerp;
    public Vector3 additionalOffset = Vector3.zero;
    public float zoomDuration;
    public float zoomDelay;

    
    void Start()
    {
        GameObject camObj = GameObject.FindGameObjectWithTag("MainCamera");
        playerCam = camObj.GetComponent<PlayerCameraScript>();
        
        StartCoroutine(Extensions.DelayWithDurationAndCallback(zoomDelay, () =>
        {
            if (zoomUnits != 0 || zoomDuration != 0)
            {
                StartCoroutine(SmoothZoom(zoomDuration, -zoomUnits));
            }
        }
        ));
    }

    IEnumerator SmoothZoom(float dur, float zoomUnits)
    {
        playerCam.animationOffsetLerp = additionalLerp;
        float t = 0.0f;
        while (t <= 2.0f)
        {
            // t gains twice the frame's share of dur, so it reaches 1 at the midpoint and 2 at the
            // end. For example, with dur 1 a 0.1 s frame adds 0.2, and t 1.2 mirrors to 0.8.
            t += Time.deltaTime / (dur / 2.0f);
            float lerpRate = t;
            if (t > 1.0f)
            {
                lerpRate = 2.0f - t;
            }
            lerpRate = Mathfx.Sinerp(0f, 1f, lerpRate);

            playerCam.animationOffsetDistance = lerpRate * zoomUnits;
            playerCam.animationOffsetPadding = additionalOffset * lerpRate;
            yield return null;
        }

        playerCam.animationOffsetDistance = 0f;
        playerCam.animationOffsetPadding = Vector3.zero;
        playerCam.animationOffsetLerp = 0f;
    }
}
