using UnityEngine;

/// <summary>
/// A text field: a tap opens the on-screen keyboard, whose text goes to textMessage and the
/// TextMesh; keyboard is null again once the keyboard closes.
/// </summary>
public class EnterText : MonoBehaviour
{
	public TouchScreenKeyboard keyboard;
	public string textMessage = "";
	TextMesh mesh;
	RaycastHit hit;

	void Start()
	{
		mesh = GetComponent<TextMesh>();
	}
	void Update()
	{
		if (keyboard != null)
		{
			textMessage = mesh.text = keyboard.text;
			if (keyboard.done)
			{
				keyboard = null;
			}
		}
		else if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100) && hit.transform == transform)
		{
			keyboard = TouchScreenKeyboard.Open(textMessage);
		}
	}
}
