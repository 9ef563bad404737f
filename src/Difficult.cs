/*
 * Shows the level label every frame as Map.difficult plus one, so a stored 0 reads as 1.
 */
using UnityEngine;

public class Difficult : MonoBehaviour
{
    private TextMesh tMesh;

    void Start()
    {
        tMesh = GetComponent<TextMesh>();
    }

    void Update()
    {
        tMesh.text = "Уровень: " + (Map.difficult + 1) + "";
    }
}
