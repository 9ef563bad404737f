using UnityEngine;

/// <summary>
/// Dismissable status message: any key closes it and reactivates either the hidden objects or the
/// resume objects.
/// </summary>
public class Status : MonoBehaviour 
{
	public GameObject[] hideObjects;
	public GameObject[] resumeObjects;
	public bool resumeHideObject = true;
	
	void OnEnable()
	{
		foreach(GameObject go in hideObjects)
		{
			go.SetActive(false);
		}
	}
	void Update () 
	{
		if (Input.anyKeyDown)
		{
			if(resumeHideObject)
			{
				foreach(GameObject go in hideObjects)
				{
					go.SetActive(true);
				}
			}
			else
			{
				foreach(GameObject go in resumeObjects)
				{
					go.SetActive(true);
				}
			}
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// The first k objects in obj become hideObjects and the rest resumeObjects; k must be between
	/// 0 and obj.Length.
	/// </summary>
	public static void ShowMessage (GameObject message, string text, bool hide, int k, params GameObject[] obj)
	{
		message.transform.FindChild("text").GetComponent<TextMesh>().text = text;
		int n = obj.Length;
		GameObject[] b = new GameObject[k];
		for (int i = 0; i < k; i++) 
		{
			b[i] = obj[i];
		}
		message.GetComponent<Status>().hideObjects = b;
		b = new GameObject[n - k];
		for (int i = 0; i < n - k; i++) 
		{
			b[i] = obj[k + i];
		}
		message.GetComponent<Status>().resumeObjects = b; 
		message.GetComponent<Status>().resumeHideObject = hide;
		// включаем сообщение
		message.SetActive(true);
	}
}
