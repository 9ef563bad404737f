using UnityEngine;

/// <summary>
/// Sound registry kept across scenes; Musics values index clips in the order filled in Awake.
/// </summary>
public class Sounds : MonoBehaviour 
{
	static GameObject thisObject;
	public GameObject prefab;
	static AudioSource[] clips = null;
	public static SoundManager manager;

	public static void Play(Musics num)
	{
		// Before the first Awake, play and stop do nothing.
		if(clips == null)
		{
			return;
		}
		clips[(int)num].Play();
	}
	public static void Stop(Musics num)
	{
		if(clips == null)
		{
			return;
		}
		clips[(int)num].Stop();
	}
	AudioSource GetSource(string name)
	{
		return thisObject.transform.FindChild(name).GetComponent<AudioSource>();
	}
	public static float GetTime(Musics num)
	{
		return clips[(int)num].clip.length;
	}
	/// <summary>
	/// Seconds left in the clip, or 0 when it is not playing.
	/// </summary>
	public static float GetLastTime(Musics num)
	{
		float time = 0;
		if(clips[(int)num].isPlaying)
		{
			time = clips[(int)num].clip.length - clips[(int)num].time;
		}
		Debug.Log("Delta time: " + time);
		return time;
	}
	void Awake()
	{
		// Only the first instance creates the persistent prefab; later scenes reuse it, so the
		// music is not restarted.
		if(thisObject == null)
		{
			thisObject = Instantiate(prefab) as GameObject;
			DontDestroyOnLoad(thisObject);
			manager = thisObject.GetComponent<SoundManager>();
			clips = new AudioSource[10];
			clips[0] = manager.musicSource = GetSource("fon music");
			clips[1] = GetSource("accept");
			clips[2] = GetSource("2 accept");
			clips[3] = GetSource("fail");
			clips[4] = GetSource("other");
			clips[5] = GetSource("close");
			clips[6] = GetSource("menu");
			clips[7] = GetSource("bonus");
			clips[8] = GetSource("win");
			clips[9] = GetSource("lose");
			manager.MusicStart();
		}
	}
}
