/*
 * Shows a suggested move as two coordinate pairs on this object's TextMesh, rebuilt every frame
 * from the static x1, y1, x2 and y2 that other code sets.
 */
using UnityEngine;

public class AvailibleStep : MonoBehaviour
{
    public static int x1 = 0;
    public static int y1;
    public static int x2;
    public static int y2;

    private TextMesh tMesh;

    void Start()
    {
        tMesh = GetComponent<TextMesh>();
    }

    void Update()
    {
        tMesh.text = "Доступный ход: (" + x1 + ", " + y1 + ") : (" + x2 + ", " + y2 + ")";
    }
}
