/*
 * Every LateUpdate, projects two corner transforms through a source camera and fits this camera's
 * viewport to the screen area between them, scaling orthographic size by that area's height
 * fraction.
 */
using UnityEngine;

/// <summary>
/// Simple script that lets you adjust the camera's viewport based on the specified clipping window.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 minScreen = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 maxScreen = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so bottomRight gives the rect's y; corners at y 600 and 200
			// on an 800-pixel screen yield y 0.25, height 0.5.
			Rect rect = new Rect(	minScreen.x / Screen.width,
									maxScreen.y / Screen.height,
									(maxScreen.x - minScreen.x) / Screen.width,
									(minScreen.y - maxScreen.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
