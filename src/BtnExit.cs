/*
 * On Escape, leaves the current scene: from the scene named "Multiplayer" it loads "PreGame", and
 * from any other scene it loads "Menu".
 */
using UnityEngine;

public class BtnExit : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            switch (Application.loadedLevelName)
            {
                case ("Multiplayer"):
                    Application.LoadLevel("PreGame");
                    break;
                default:
                    Application.LoadLevel("Menu");
                    break;
            }
    }
}
