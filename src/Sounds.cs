/*
 * The first Awake instantiates the prefab, keeps it across scene loads, fills ten AudioSources
 * from named children and starts the music; later instances find thisObject set and do nothing.
 * Play and Stop return early until then, while GetTime and GetLastTime index sources directly.
 */
using UnityEngine;

/// <summary>
/// Sound registry kept across scenes; Musics values index sources in the order filled in Awake.
/// </summary>
public class Sounds : MonoBehaviour 
{
	static GameObject thisObject;
	public GameObject prefab;
	static AudioSource[] sources = null;
	public static SoundManager manager;

	public static void Play(Musics num)
	{
		if(sources == null)
		{
			return;
		}
		sources[(int)num].Play();
	}
	public static void Stop(Musics num)
	{
		if(sources == null)
		{
			return;
		}
		sources[(int)num].Stop();
	}
	/// <summary>
	/// Uses the static thisObject, so it works only after Awake has set it.
	/// </summary>
	AudioSource GetSource(string name)
	{
		return thisObject.transform.FindChild(name).GetComponent<AudioSource>();
	}
	public static float GetTime(Musics num)
	{
		return sources[(int)num].clip.length;
	}
	public static float GetLastTime(Musics num)
	{
		float time = 0;
		// Returns the seconds left in the clip (a 10 s clip at time 4 gives 6), or 0 when the
		// source is not playing.
		if(sources[(int)num].isPlaying)
		{
			time = sources[(int)num].clip.length - sources[(int)num].time;
		}
		Debug.Log("Delta time: " + time);
		return time;
	}
	void Awake()
	{
		if(thisObject == null)
		{
			thisObject = Instantiate(prefab) as GameObject;
			DontDestroyOnLoad(thisObject);
			manager = thisObject.GetComponent<SoundManager>();
			sources = new AudioSource[10];
			sources[0] = manager.musicSource = GetSource("fon music");
			sources[1] = GetSource("accept");
			sources[2] = GetSource("2 accept");
			sources[3] = GetSource("fail");
			sources[4] = GetSource("other");
			sources[5] = GetSource("close");
			sources[6] = GetSource("menu");
			sources[7] = GetSource("bonus");
			sources[8] = GetSource("win");
			sources[9] = GetSource("lose");
			manager.MusicStart();
		}
	}
}
