/*
 * Sets the text of a named child TextMesh, found once in Awake, either directly or by index into
 * the Strings component on this object.
 */
using UnityEngine;

public class Rename : MonoBehaviour 
{
	TextMesh textMesh;
	public string childName;
	
	void Awake()
	{
		textMesh = transform.FindChild(childName).GetComponent<TextMesh>();
	}
	public void ReName(int index)
	{
		string[] s = transform.GetComponent<Strings>().strings;
		ReName(s[index]);
	}
	public void ReName(string newName)
	{
		textMesh.text = newName;
	}
}
