/*
 * Fades a sprite's alpha in (Up) or out (Down) over a given number of seconds. Each step
 * reschedules itself with Invoke, and the object is deactivated once a fade-out ends. While
 * nowAnim is set, Up and Down do nothing and return true; they return false when they start a
 * fade.
 */
using UnityEngine;

public class ClickBtnShow : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance, so each Up or Down call overwrites the duration that all running
    /// fades divide by.
    /// </summary>
    public static float time = 0;
    public bool nowAnim = false;

    private SpriteRenderer sRend;

    private float deltaT;
    private float deltaLen;
    private float lengthLeft = 0;

    void Awake()
    {
        sRend = GetComponent<SpriteRenderer>();
        sRend.color = new Color(sRend.color.r, sRend.color.g, sRend.color.b, 0f);
    }

    public bool Up(float t)
    {
        if (nowAnim)
            return true;

        nowAnim = true;
        time = t;
        lengthLeft = 1;

        InvokeUp();

        return false;
    }

    private void InvokeUp()
    {
        deltaT = Time.deltaTime;
        // Each step removes the share of the duration that one frame took. With time 0.2 and a
        // 0.02 s frame, tick is 0.1, so about ten steps reach full alpha; with time 0 the division
        // gives infinity and the fade ends at once.
        var tick = deltaT / time;
        lengthLeft -= tick;
        if (lengthLeft > 0)
        {
            sRend.color = new Color(sRend.color.r, sRend.color.g, sRend.color.b, 1 - lengthLeft);
            Invoke("InvokeUp", deltaT);
        }
        else
        {
            sRend.color = new Color(sRend.color.r, sRend.color.g, sRend.color.b, 1f);
            nowAnim = false;
        }
       
    }

    public bool Down(float t)
    {
        if (nowAnim)
            return true;

        nowAnim = true;
        time = t;
        lengthLeft = 1;

        InvokeDown();
        
        return false;
    }

    private void InvokeDown()
    {
        deltaT = Time.deltaTime;
        var tick = deltaT / time;
        lengthLeft -= tick;
        if (lengthLeft > 0)
        {
            sRend.color = new Color(sRend.color.r, sRend.color.g, sRend.color.b, lengthLeft);
            Invoke("InvokeDown", deltaT);
        }
        else
        {
            sRend.color = new Color(sRend.color.r, sRend.color.g, sRend.color.b, 0f);
            nowAnim = false;
            // The object is switched off after fading out, so callers must reactivate it before
            // calling Up.
            gameObject.SetActive(false);
        }
    }
}
