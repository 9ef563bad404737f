/*
 * Shows saved games as a vertical list of record objects, one per name from Save.LoadAll, and lets
 * the user drag that list up and down with the mouse or a single touch. Reset rebuilds the list
 * each time the component is enabled. Update passes the list's height to the shadow manager every
 * frame, and moves the list only while a press that started on this object is held.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadList : MonoBehaviour {
	public static LoadList thisObj;
	public static bool loaded;
	public GameObject listObject;
	public ShadowManager shadowManager;
	List<GameObject> objects = new List<GameObject>();
	List<string> names;
	Ray ray;
	float downY;
	float yBottom;
	bool btnDowned;
	void OnEnable () {
		thisObj = this;
		Input.multiTouchEnabled = false;
		Reset();
	}
	
	public void Reset() {
		for (int i=0; i<objects.Count; i++) {
			DestroyImmediate(objects[i]);
		}
		objects.Clear();
		listObject.transform.position = new Vector3(0, 0, listObject.transform.position.z);
		names = Save.LoadAll();
		for (int i=0; i<names.Count; i++) {
			GameObject record = Instantiate(Resources.Load<GameObject>("madjong/Prefabs/record")) as GameObject;
			record.transform.parent = listObject.transform.FindChild("list");
			record.transform.localPosition = new Vector3(0, -4.7f * i, 0);
			record.transform.FindChild("name").GetComponent<TextMesh>().text = names[i];
			objects.Add(record);
		}
		// Scroll limit. For 5 records it is (5 - 3) × 4.7 + 1.65 = 11.05.
		yBottom = (objects.Count - 3) * 4.7f + 1.65f;
		shadowManager.bottomOffSet = yBottom;
	}
	void Update() {
		shadowManager.Change(listObject.transform.position.y);
		if (btnDowned) {
			Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			float newPos = mouse.y + downY;
			if (newPos < 0) {
				newPos = 0;
			} else {
				// Lists of two records or fewer never scroll.
				if (objects.Count > 2) {
					if (newPos > yBottom) {
						newPos = yBottom;
					}
				} else {
					newPos = 0;
				}
			}
			listObject.transform.position = new Vector3(0, newPos, listObject.transform.position.z);
		}
		
		if (Input.GetMouseButtonDown(0)) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll (ray, 100);
		    for (int i=0; i<hits.Length; i++) {
				if (hits[i].transform.gameObject == this.gameObject) {
					// Stores the offset between the list and the pointer, so the list follows the
					// pointer without jumping to it.
					downY = listObject.transform.position.y - Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
					btnDowned = true;
				}
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			btnDowned = false;
		}
	}
}
