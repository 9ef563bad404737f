/*
 * Restarts the background music from the beginning, or fades it out. MusicOff lowers the volume
 * linearly over the given seconds by rescheduling Offing each frame, then mutes the source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	private float t_off = 0;
	public AudioSource musicSource;
	private float t;
	
	public void MusicOff(float time)
	{
		t_off = t = time;
		Offing();
	}
	public void MusicStart()
	{
		musicSource.mute = false;
		musicSource.volume = 1.0f;
		musicSource.time = 0.0f;
		musicSource.Play();
	}
	void Offing()
	{
		t = t - Time.deltaTime;
		// A fade time of zero or less mutes on the first step without dividing.
		if(t > 0)
		{
			musicSource.volume = t / t_off;
			Invoke("Offing", Time.deltaTime);
		}
		else
		{
			musicSource.mute = true;
		}
	}
}
