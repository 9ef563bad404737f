/*
 * Prepares the main menu. On wake it turns off multi-touch, loads the three tile sprite sheets
 * into static fields on Mahjong, and on first run seeds a ten-entry score table in PlayerPrefs.
 * While the menu runs, Escape opens the exit popup.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public GameObject popupExit;

    void Awake()
    {
        Input.multiTouchEnabled = false;

        // The sprite arrays are static, so later visits to the menu skip loading; all three are
        // reloaded together if any one is null.
        if (Mahjong.icons == null || Mahjong.icons_extinct == null || Mahjong.icons_svet == null)
        {
            Mahjong.icons = Resources.LoadAll<Sprite>("madjong/lists/list");
            Mahjong.icons_svet = Resources.LoadAll<Sprite>("madjong/lists/list_svet");
            Mahjong.icons_extinct = Resources.LoadAll<Sprite>("madjong/lists/list_extinct");
        }

        // GetInt returns 0 for an absent key, so seeding happens when Top10 is absent or holds 0.
        // Scores run from 20000 down to 15500 in steps of 500 under the keys Top1 to Top10.
        if (PlayerPrefs.GetInt("Top10") == 0)
        {
            PlayerPrefs.SetInt("Top1", 20000);
            PlayerPrefs.SetInt("Top2", 19500);
            PlayerPrefs.SetInt("Top3", 19000);
            PlayerPrefs.SetInt("Top4", 18500);
            PlayerPrefs.SetInt("Top5", 18000);
            PlayerPrefs.SetInt("Top6", 17500);
            PlayerPrefs.SetInt("Top7", 17000);
            PlayerPrefs.SetInt("Top8", 16500);
            PlayerPrefs.SetInt("Top9", 16000);
            PlayerPrefs.SetInt("Top10", 15500);

            string[] mNames = {"John", "Nick", "David", "Roger", "George", "Sam", "Bret", "Garry", "Keith", "Hugh", "Leo", "Kevin", "Marvin", "Jose", "Diego", "Kurt", "Eugene", "Alex", "Jack", "Manuel", "Dallas", "Andrew", "Bill", "Eric", "Robin", "Michael" };
            string[] wNames = {"Lesley", "Sarah", "Christine", "Nicole", "Kate", "Marry", "Sofia", "Helene", "Laura", "Jodi", "Stephanie", "Karrie", "Alejandra", "Regina", "Amelia", "Daniela", "Harley", "Tiffany", "Ann", "Angela", "Charlotte", "Scissile", "Cat" };

            // The flags mark names already used, so the ten entries get ten different names.
            bool[] mNamesFlag = new bool[mNames.Length];
            bool[] wNamesFlag = new bool[wNames.Length];

            for (var x = 0; x < mNames.Length; x++)
                mNamesFlag[x] = false;

            for (var x = 0; x < wNames.Length; x++)
                wNamesFlag[x] = false;

            for (int x = 1; x <= 10; x++)
            {
                var name = string.Empty;

                while (name == string.Empty)
                {
                    var index = 0;
                    // Each attempt picks one of the two lists with even odds and then a random
                    // slot in it; a slot already used yields no name, and the loop tries again.
                    if (Random.value < 0.5f)
                    {
                        index = Mathf.FloorToInt(Random.value * mNames.Length);
                        if (!mNamesFlag[index])
                        {
                            name = mNames[index];
                            mNamesFlag[index] = true;
                        }
                    }
                    else
                    {
                        index = Mathf.FloorToInt(Random.value * wNames.Length);
                        if (!wNamesFlag[index])
                        {
                            name = wNames[index];
                            wNamesFlag[index] = true;
                        }
                    }
                }

                // Names are stored under TopN1 to TopN10, matching the score keys by number.
                PlayerPrefs.SetString("TopN" + x, name);
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            popupExit.SetActive(true);
        }
    }
}
