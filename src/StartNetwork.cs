/*
 * Creates the network prefab once, keeps it across scene loads and publishes its NetworkManager;
 * later starts see InitNetwork.network already set and skip.
 */
using UnityEngine;

public class StartNetwork : MonoBehaviour 
{
	public GameObject prefab;
	
	void Start () 
	{
		if(InitNetwork.network == null)
		{
			DontDestroyOnLoad(InitNetwork.network = Instantiate(prefab) as GameObject);
			NetworkManager.network = InitNetwork.network.GetComponent<NetworkManager>();
		}
	}
}
