/*
 * Status popup closed by any key. OnEnable hides hideObjects, and a key press reactivates either
 * those objects or resumeObjects, as chosen by resumeHideObject, before deactivating the popup.
 * ShowMessage fills these fields on a message's Status and then shows it.
 */
using UnityEngine;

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
	/// The first hideCount objects become hideObjects and the rest resumeObjects; hideCount must be
	/// between 0 and objects.Length.
	/// </summary>
	public static void ShowMessage (GameObject message, string text, bool hide, int hideCount, params GameObject[] objects)
	{
		message.transform.FindChild("text").GetComponent<TextMesh>().text = text;
		int n = objects.Length;
		// For example, hideCount 2 with objects A, B and C gives hideObjects A, B and
		// resumeObjects C.
		GameObject[] part = new GameObject[hideCount];
		for (int i = 0; i < hideCount; i++) 
		{
			part[i] = objects[i];
		}
		message.GetComponent<Status>().hideObjects = part;
		part = new GameObject[n - hideCount];
		for (int i = 0; i < n - hideCount; i++) 
		{
			part[i] = objects[hideCount + i];
		}
		message.GetComponent<Status>().resumeObjects = part; 
		// The lists are set before activation because OnEnable reads hideObjects.
		message.GetComponent<Status>().resumeHideObject = hide;
		// включаем сообщение
		message.SetActive(true);
	}
}
