/*
 * Single static alarm text: Start stores this instance and hides it, Show restarts the animation
 * and Deny hides it. Update scales from 'from' to 'to' during the first fproc share of time,
 * holds, then fades out after proc times time and deactivates at time.
 */
using UnityEngine;

public class ShowAlarm : MonoBehaviour 
{
	static ShowAlarm alarm;
	public TextMesh mesh;
	public float from;
	public float to;
	public float time;
	public float t;
	public float proc;
	public float fproc;
	private float dTo;

	void Start () 
	{
		alarm = GetComponent<ShowAlarm>();
		alarm.gameObject.SetActive(false);
	}
	public static void Deny()
	{
		alarm.gameObject.SetActive(false);
	}
	public static void Show(string txt)
	{
		alarm.gameObject.SetActive(true);
		alarm.mesh.text = txt;
		Color c = alarm.mesh.color;
		alarm.mesh.color = new Color(c.r, c.g, c.b, 1.0f);
		alarm.transform.localScale = new Vector3(alarm.from, alarm.from, alarm.from);
		alarm.t = 0;
		alarm.dTo = alarm.proc * Mathf.Abs(alarm.to - alarm.from);
	}
	void Update () 
	{
		float dt = Time.deltaTime;
		t = t + dt;
		float y = t / time * (to - from);
		if(t > fproc * time)
		{
			if(t > proc * time)
			{
				if(t > time)
				{
					gameObject.SetActive(false);
				}
				else
				{
					Color c = mesh.color;
					// |y| equals dTo when the fade starts, giving alpha 1, and |to − from| at t =
					// time, giving 0. For example, from 0.5, to 1.5, time 2 and proc 0.75 give
					// alpha 0.5 at t = 1.75.
					mesh.color = new Color(c.r, c.g, c.b, 1.0f - (Mathf.Abs(y) - dTo) / (Mathf.Abs(to - from) - dTo));
				}
			}
		}
		else
		{
			y = y / fproc;
			transform.localScale = new Vector3(y + from, y + from, y + from);
		}
	}
}
