/*
 * Keeps this camera's viewport rect stretched between two marker transforms as a source camera
 * sees them, after each frame's updates. Start caches this camera and uses the main camera as the
 * source when none is set. LateUpdate projects both markers to screen pixels and turns them into a
 * normalized rect. It scales the orthographic size with the rect height and switches the camera
 * off while the top-left marker is inactive.
 */
using UnityEngine;

/// <summary>
/// Delegate-class script that allows you to specify a camera that should have its rect synchronized with whatever the target is.
/// If a top-left and bottom-right transform is specified, the camera's rect will stretch to match it. The only requirement is
/// that both the source camera and this camera should be orthographic, and have the same depth.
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

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if(topLeft.gameObject.activeInHierarchy)
			{
				Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// Example: on a 1000x500 screen with a at (100,400) and b at (600,100), the rect
				// is x 0.1, y 0.2, width 0.5, height 0.6; y starts from b because screen y grows
				// upward.
				Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height,(b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);

				// Scaling the size by rect height keeps world units per pixel the same as fullSize
				// gives on a full-screen rect.
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;

				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
