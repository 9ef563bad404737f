/*
 * Floating score text. DoAnim sets the text, color and anchor, then DoAnimation reschedules itself
 * with Invoke each frame, raising the text one unit over duration and destroying the object at the
 * end.
 */
using UnityEngine;

public class ScoreGo : MonoBehaviour 
{
	private const float DELTAOFFSET = 1.0f;
	private float time;
	private TextMesh mesh;
	private Vector3 where;
	private float duration = 1.0f;
	
	public void DoAnim(string value, Color color, Vector3 w, float t = 1.0f)
	{
		time = 0;
		mesh = GetComponent<TextMesh>();
		mesh.color = color;
		mesh.text = value;
		where = w;
		duration = t;
		DoAnimation();
	}
	void DoAnimation()
	{
		time = time + Time.deltaTime;
		if(time < duration)
		{
			// Alpha stays 1 for the first half, then falls linearly; time 0.75 of a 1.0 duration
			// gives 0.5.
			float y = (1.0f - time / duration)*2;
			mesh.color = new Color(mesh.color.r, mesh.color.g, mesh.color.b, Mathf.Min(1.0f, y));
			
			transform.localPosition = new Vector3(where.x, where.y + time / duration, where.z - 0.1f);
			Invoke("DoAnimation", Time.deltaTime);
		}
		else
		{
			GameObject.Destroy(mesh.gameObject);
		}
	}
}
