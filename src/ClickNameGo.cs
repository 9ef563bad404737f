/*
 * Slides this object's local y up (Up) or down (Down) by a distance l over t seconds, moving at a
 * speed of l / t with one step per Invoke call. nowAnim blocks a second start: the methods return
 * true when they refuse and false when they start a slide.
 */
using UnityEngine;

public class ClickNameGo : MonoBehaviour
{
    /// <summary>
    /// time and length are static, so all instances share them, and the final snap uses the length
    /// from the most recent Up or Down.
    /// </summary>
    public static float time = 0;
    public static float length = 0;
    public bool nowAnim = false;
    
    private float deltaT;
    private float oldY;
    private float deltaLen;
    private float lengthLeft = 0;
    
    public bool Up(float t, float l)
    {
        if (nowAnim)
            return true;

        nowAnim = true;
        time = t;
        lengthLeft = length = l;
        deltaLen = l / t;
        oldY = transform.localPosition.y;
        InvokeUp();

        return false;
    }

    private void InvokeUp()
    {
        deltaT = Time.deltaTime;
        // Example: l 1 and t 0.2 give a speed of 5, so a 0.016 s frame moves 0.08.
        var tick = deltaT * deltaLen;
        lengthLeft -= tick;
        if (lengthLeft > 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + tick, transform.localPosition.z);
            Invoke("InvokeUp", deltaT);
        }
        else
        {
            // The last partial step is not applied; y snaps to the start height plus length, so
            // accumulated per-frame steps cannot leave it short or past the target.
            transform.localPosition = new Vector3(transform.localPosition.x, oldY + length, transform.localPosition.z);
            nowAnim = false;
        }
    }

    public bool Down(float t, float l)
    {
        if (nowAnim)
            return true;

        nowAnim = true;
        time = t;
        lengthLeft = length = l;
        deltaLen = l / t;
        oldY = transform.localPosition.y;
        InvokeDown();

        return false;
    }

    private void InvokeDown()
    {
        deltaT = Time.deltaTime;
        var tick = deltaT * deltaLen;
        lengthLeft -= tick;
        if (lengthLeft > 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - tick, transform.localPosition.z);
            Invoke("InvokeDown", deltaT);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, oldY - length, transform.localPosition.z);
            nowAnim = false;
        }
    }
}
