/*
 * Holds a list of message objects; WinLoseManager activates entry 0 when it is disabled.
 */
using UnityEngine;

public class Messages : MonoBehaviour 
{
	public GameObject[] messageObjects;
}
