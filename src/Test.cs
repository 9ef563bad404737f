/*
 * A MonoBehaviour whose Start method is empty.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
}
