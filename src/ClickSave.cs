/*
 * Turns a save-list entry into a tap toggle. A short tap on its collider opens it: the child
 * "name" rises by one unit and "btn_play" and "btn_trash" fade in. A second tap closes it. The
 * static oldRecord holds the single open entry, so opening another entry first closes that one.
 * Input is ignored while any of these child animations, on this entry or on the open one, is still
 * running.
 */
using UnityEngine;

public class ClickSave : MonoBehaviour
{
    public bool state = false;

    private Vector3 oldPos;
    private Vector3 pos;
    private bool trueClick;

    private static GameObject oldRecord = null;

    private Ray ray;
    private RaycastHit raycastHit;

    private float timeAnim = 0.2f;

    void Awake()
    {
        Input.multiTouchEnabled = false;
    }

    void Update()
    {
        // The three children must exist under these exact names; otherwise FindChild returns null
        // and the GetComponent call throws.
        if (transform.FindChild("name").GetComponent<ClickNameGo>().nowAnim ||
            transform.FindChild("btn_play").GetComponent<ClickBtnShow>().nowAnim ||
            transform.FindChild("btn_trash").GetComponent<ClickBtnShow>().nowAnim)
            return;

        if (oldRecord != null)
        {
            if (oldRecord.transform.FindChild("name").GetComponent<ClickNameGo>().nowAnim ||
                oldRecord.transform.FindChild("btn_play").GetComponent<ClickBtnShow>().nowAnim ||
                oldRecord.transform.FindChild("btn_trash").GetComponent<ClickBtnShow>().nowAnim)
                return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            oldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            trueClick = true;
        }

        {
            // This check runs every frame, not only while the button is held, so pointer movement
            // of more than 0.2 world units between press and release cancels the tap.
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Mathf.Sqrt((pos.x - oldPos.x) * (pos.x - oldPos.x) + (pos.y - oldPos.y) * (pos.y - oldPos.y)) > 0.2f)
            {
                trueClick = false;
            }

        }

        if (Input.GetMouseButtonUp(0))
        {
            // Every entry runs this check on its own, and only the one whose own object the ray
            // hits within 20 units reacts; this requires a 3D collider on the entry.
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (trueClick && Physics.Raycast(ray, out raycastHit, 20))
                if (raycastHit.transform.gameObject == gameObject)
                {
                    if (state)
                    {
                        state = false;
                        transform.FindChild("name").GetComponent<ClickNameGo>().Down(timeAnim, 1f);
                        transform.FindChild("btn_play").GetComponent<ClickBtnShow>().Down(timeAnim);
                        transform.FindChild("btn_trash").GetComponent<ClickBtnShow>().Down(timeAnim);
                        oldRecord = null;
                    }
                    else
                    {
                        state = true;
                        if (oldRecord != null && oldRecord != gameObject)
                        {
                            oldRecord.GetComponent<ClickSave>().state = false;
                            oldRecord.transform.FindChild("name").GetComponent<ClickNameGo>().Down(timeAnim, 1f);
                            oldRecord.transform.FindChild("btn_play").GetComponent<ClickBtnShow>().Down(timeAnim);
                            oldRecord.transform.FindChild("btn_trash").GetComponent<ClickBtnShow>().Down(timeAnim);
                        }
                        // The buttons are reactivated before fading in because a finished fade-out
                        // switched them off.
                        transform.FindChild("btn_play").gameObject.SetActive(true);
                        transform.FindChild("btn_trash").gameObject.SetActive(true);

                        transform.FindChild("name").GetComponent<ClickNameGo>().Up(timeAnim, 1f);
                        transform.FindChild("btn_play").GetComponent<ClickBtnShow>().Up(timeAnim);
                        transform.FindChild("btn_trash").GetComponent<ClickBtnShow>().Up(timeAnim);
                        oldRecord = gameObject;
                    }
                }
        }
    }
}
