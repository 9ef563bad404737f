using UnityEngine;

/// <summary>
/// Keeps the object at a point of the main camera's view, yTransform above it; x stays the one the
/// object was placed at, measured from the camera.
/// </summary>
public class AnchorMainCamera : MonoBehaviour
{
	public enum ScreenAnchor
	{
		Center,
		TopCenter
	}
	public ScreenAnchor anchor;
	public float yTransform;
	float x;

	void Awake()
	{
		x = transform.localPosition.x;
	}
	void LateUpdate()
	{
		Camera cam = Camera.main;
		Vector3 c = cam.transform.position;
		float y = anchor == ScreenAnchor.TopCenter ? c.y + cam.orthographicSize : c.y;
		transform.position = new Vector3(c.x + x, y + yTransform, transform.position.z);
	}
}
