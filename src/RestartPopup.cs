/*
 * Activates obj whenever this object is disabled.
 */
using UnityEngine;

public class RestartPopup : MonoBehaviour {
	public GameObject obj;
	
	void OnDisable()
	{
		obj.SetActive(true);
	}
}
