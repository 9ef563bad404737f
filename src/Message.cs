/*
 * Popup that hides hideObjects, plus hideObjectsMP in network mode, when shown. CancelMessage,
 * also triggered by Escape, brings the hidden objects back. ApplyMessage activates the resume
 * lists instead. Both then deactivate the popup.
 */
using UnityEngine;

public class Message : MonoBehaviour 
{
	public GameObject[] hideObjects;
	public GameObject[] hideObjectsMP;
	public GameObject[] resumeObjects;
	public GameObject[] resumeObjectsMP;
	
	void OnEnable()
	{
		foreach(GameObject go in hideObjects)
		{
			go.SetActive(false);
		}
		if(NetworkManager.mode)
		{
			foreach(GameObject go in hideObjectsMP)
			{
				go.SetActive(false);
			}
		}
	}
	public void CancelMessage()
	{
		foreach(GameObject go in hideObjects)
		{
			if(go != null)
			{
				go.SetActive(true);
			}
		}
		if(NetworkManager.mode)
		{
			foreach(GameObject go in hideObjectsMP)
			{
				go.SetActive(true);
			}
		}
		gameObject.SetActive(false);
	}
	/// <summary>
	/// The hidden objects are not restored here; only the resume lists are activated.
	/// </summary>
	public void ApplyMessage()
	{
		foreach(GameObject go in resumeObjects)
		{
			if(go != null)
			{
				go.SetActive(true);
			}
		}
		if(NetworkManager.mode)
		{
			foreach(GameObject go in resumeObjectsMP)
			{
				go.SetActive(true);
			}
		}
		gameObject.SetActive(false);
	}
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CancelMessage();
		}
	}
}
