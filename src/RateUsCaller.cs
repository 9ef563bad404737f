/*
 * On scene start, once countGames reaches 3, spawns the prefab dialog, hides the listed objects
 * and sets the counter to -1 so it stops growing; Deactivation cancels that dialog through the
 * static reference.
 */
using UnityEngine;
public class RateUsCaller : MonoBehaviour {
    public GameObject prefab;
    public GameObject[] hides;
    private static Message message;
	// Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("countGames") >= 3)
        {
            PlayerPrefs.SetInt("countGames", -1);
            GameObject dialog = Instantiate(prefab) as GameObject;
            message = dialog.GetComponent<Message>();
            message.hideObjects = hides;
            foreach (GameObject obj in hides)
            {
                obj.SetActive(false);
            }
        }
    }
    public static void Deactivation()
    {
        message.CancelMessage();
    }
}
