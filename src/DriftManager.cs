/*
 * Moves the mahjong board with one finger. The first frame of a single touch stores the offset
 * between finger and board, and later frames aim the board at the finger minus that offset,
 * clamped to ±Mahjong.xRange and ±Mahjong.yRange. The static dragging and length keep their values
 * after release until the next single touch begins.
 */
using UnityEngine;

public class DriftManager : MonoBehaviour {
	public const float RANGE_NO_DRAG = 0.3f;
	public Mahjong mahjong;
	private Vector2 grab_offset;
	public static bool dragging;
	private bool begin = true;
	public float speed = 0.2f;
	public static float length = 0;
	
	void Update()
	{
		if (Input.touchCount == 1) {
			if (begin) {
				grab_offset = Camera.main.ScreenToWorldPoint (Input.touches [0].position) - mahjong.transform.localPosition;
				begin = false;
				dragging = false;
				length = 0;
			} else {
				Vector2 finger_pos = Camera.main.ScreenToWorldPoint (Input.touches [0].position);
				float x = finger_pos.x - grab_offset.x;
				float y = finger_pos.y - grab_offset.y;
				float distance = Mathf.Sqrt((x - mahjong.transform.localPosition.x) * (x - mahjong.transform.localPosition.x) + (y - mahjong.transform.localPosition.y) * (y - mahjong.transform.localPosition.y));
				// length keeps the largest distance seen during this touch. Until dragging is set
				// the board stays put, so this is the finger's travel from its grab point: a move
				// of 0.2 does nothing, and a move of 0.35 passes RANGE_NO_DRAG and starts the
				// follow.
				if(length < distance)
				{
					length = distance;
					if(length > RANGE_NO_DRAG)
					{
						dragging = true;
					}
				}
				if(x > Mahjong.xRange)
				{
					x = Mahjong.xRange;
				}
				if(x < -Mahjong.xRange)
				{
					x = -Mahjong.xRange;
				}
				
				if(y > Mahjong.yRange)
				{
					y = Mahjong.yRange;
				}
				if(y < -Mahjong.yRange)
				{
					y = -Mahjong.yRange;
				}
				if(dragging)
				{
					mahjong.transform.localPosition = new Vector3(x, y, mahjong.transform.localPosition.z);
				}
			}
		} else {
			begin = true;
		}
	}
}
