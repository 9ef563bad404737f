/*
 * Pinch zoom for the board. The first two-finger frame stores the finger distance in world units
 * and the board's x scale. Later frames pass the start scale plus the distance change times speed,
 * clamped to MIN_SIZE..MAX_SIZE, to mahjong.Resize.
 */
using UnityEngine;

public class ZoomManager : MonoBehaviour 
{
	const float MAX_SIZE = 1.5f;
	const float MIN_SIZE = 0.8f;
	public Mahjong mahjong;
	private float start;
	float distance;
	private float start_size;
	private bool begin = true;
	public float speed = 0.2f;
	
	float Size(Vector2 v1, Vector2 v2)
	{
		v1 = Camera.main.ScreenToWorldPoint (v1);
		v2 = Camera.main.ScreenToWorldPoint (v2);
		return Mathf.Sqrt ((v1.x - v2.x) * (v1.x - v2.x) + (v1.y - v2.y) * (v1.y - v2.y));
	}
	
	void Update()
	{
		if (Input.touchCount == 2) {
			if (begin) {
				start = Size (Input.touches [0].position, Input.touches [1].position);
				start_size = mahjong.transform.localScale.x;
				begin = false;
			} else {
				distance = Size (Input.touches [0].position, Input.touches [1].position);
				float size = start_size + (distance - start) * speed;
				// On a clamp the baseline moves to the current distance and scale, so reversing
				// the pinch changes size at once. For example, scale 1, start 2, speed 0.2 and
				// distance 6 give 1.8, which is clamped to 1.5.
				if(size > MAX_SIZE)
				{
					size = MAX_SIZE;
					start = distance;
					start_size = mahjong.transform.localScale.x;
				}
				if(size < MIN_SIZE)
				{
					size = MIN_SIZE;
					start = distance;
					start_size = mahjong.transform.localScale.x;
				}
				mahjong.Resize(size, false);
			}
		} else {
			begin = true;
		}
	}
}
