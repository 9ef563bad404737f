/*
 * Each frame, moves this popup to the top center, 2.5 units down, while the textPlace EnterText
 * has a keyboard, and back to the center otherwise.
 */
using UnityEngine;

public class UpMessage : MonoBehaviour 
{
	EnterText enterText;
	AnchorMainCamera anchor;

	// Use this for initialization
	void Start () 
	{
		enterText = transform.FindChild("textPlace").GetComponent<EnterText>();
		anchor = transform.GetComponent<AnchorMainCamera>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(enterText.keyboard != null)
		{
			anchor.anchor = AnchorMainCamera.ScreenAnchor.TopCenter;
			anchor.yTransform = -2.5f;
		}
		else
		{
			anchor.anchor = AnchorMainCamera.ScreenAnchor.Center;
			anchor.yTransform = 0.0f;
		}
	}
}
