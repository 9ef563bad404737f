/*
 * Plain list of strings on a GameObject; Rename.ReName(int) reads it by index.
 */
using UnityEngine;

public class Strings : MonoBehaviour 
{
	public string[] strings;
}
