/*
 * Keeps this object alive across scene loads by passing it to DontDestroyOnLoad when it wakes.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
