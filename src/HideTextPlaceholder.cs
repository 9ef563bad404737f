/*
 * Each frame, hides the placeholder object while this TextMesh has any text and shows it when the
 * text is empty.
 */
using UnityEngine;

public class HideTextPlaceholder : MonoBehaviour
{
	public GameObject textPlaceholder;
	
	TextMesh textMesh;
	
	void Start()
	{
		textMesh = GetComponent<TextMesh>();
	}
	
	void Update()
	{
		if(textMesh.text.Length > 0)
		{
			textPlaceholder.SetActive(false);
		}
		else
		{
			textPlaceholder.SetActive(true);
		}
	}
}
