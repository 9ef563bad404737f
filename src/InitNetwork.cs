using UnityEngine;

/// <summary>
/// The one network object, kept across levels once StartNetwork has created it.
/// </summary>
public static class InitNetwork
{
	public static GameObject network;
}
