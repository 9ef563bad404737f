using UnityEngine;

public class ShadowManager : MonoBehaviour
{
    public SpriteRenderer topShadow;
    public SpriteRenderer bottomShadow;
    public float topOffSet;
    public float bottomOffSet;
    public float shadowLengthEnable = 5.0f;
    public void Change(float currenY)
    {

        float topDifferenc = currenY - topOffSet;
        float bottomDifference = bottomOffSet - currenY;
        if (topDifferenc > shadowLengthEnable)
            topDifferenc = shadowLengthEnable;
        if (bottomDifference > shadowLengthEnable)
            bottomDifference = shadowLengthEnable;
        topShadow.color = new Color(1.0f, 1.0f, 1.0f, topDifferenc / shadowLengthEnable);
        bottomShadow.color = new Color(1.0f, 1.0f, 1.0f, bottomDifference / shadowLengthEnable);
    }
}
