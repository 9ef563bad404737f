/*
 * Fades two shadow sprites by a vertical position: top alpha grows as currentY rises above
 * topOffSet, bottom alpha as it falls below bottomOffSet, each reaching 1 at shadowLengthEnable.
 * Example: topOffSet 0, currentY 2.5, length 5 gives top alpha 0.5.
 */
using UnityEngine;

public class ShadowManager : MonoBehaviour
{
    public SpriteRenderer topShadow;
    public SpriteRenderer bottomShadow;
    public float topOffSet;
    public float bottomOffSet;
    public float shadowLengthEnable = 5.0f;
    public void Change(float currentY)
    {

        float topDifference = currentY - topOffSet;
        float bottomDifference = bottomOffSet - currentY;
        // Differences are clamped only from above, so alpha tops out at 1.
        if (topDifference > shadowLengthEnable)
            topDifference = shadowLengthEnable;
        if (bottomDifference > shadowLengthEnable)
            bottomDifference = shadowLengthEnable;
        topShadow.color = new Color(1.0f, 1.0f, 1.0f, topDifference / shadowLengthEnable);
        bottomShadow.color = new Color(1.0f, 1.0f, 1.0f, bottomDifference / shadowLengthEnable);
    }
}
