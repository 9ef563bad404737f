/*
 * Every frame, copies the parent TextMesh's text into this black child text at a fixed offset,
 * using the parent's alpha.
 */
using UnityEngine;

public class ScoreSinchron : MonoBehaviour 
{
	TextMesh mesh;
	TextMesh parentMesh;
	void Start()
	{
		mesh = GetComponent<TextMesh>();
		parentMesh = transform.parent.GetComponent<TextMesh>();
		transform.localPosition = new Vector3(0.43f, -0.3f, 0.01f);
	}
	
	void Update () 
	{
		mesh.color = new Color(0, 0, 0, parentMesh.color.a);
		mesh.text = parentMesh.text;
	}
}
