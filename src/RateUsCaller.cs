using UnityEngine;
public class RateUsCaller : MonoBehaviour {
    public GameObject prefab;
    public GameObject[] hides;
    private static Message objM;
	// Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("countGames") >= 3)
        {
            PlayerPrefs.SetInt("countGames", -1);
            GameObject parentM = Instantiate(prefab) as GameObject;
            objM = parentM.GetComponent<Message>();
            objM.hideObjects = hides;
            foreach (GameObject obj in hides)
            {
                obj.SetActive(false);
            }
        }
    }
    public static void Deactivation()
    {
        objM.CancelMessage();
    }
}
