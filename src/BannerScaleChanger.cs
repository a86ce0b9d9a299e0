/*
 * Drives one banner in a horizontally wrapping strip. Each frame it reads the banner's world x;
 * when x has changed, it dims and shrinks the banner by its distance from the centre. Once the
 * banner drifts past half the strip, it is moved by the full strip width to the other side.
 * BannerCount times 4 world units is treated as the strip width.
 */
using UnityEngine;

public class BannerScaleChanger : MonoBehaviour {

    float pastLocalx;
    float Localx;
    float borderPosition;
    public int BannerCount;

    void Awake()
    {
        pastLocalx = 0f;
        borderPosition = 6f;
    }

    void Update()
    {
        Localx = gameObject.transform.position.x;
        if (pastLocalx != Localx)
        {
            ChangeSaturation(Localx);
            ChangeScale(Localx);
        }
        pastLocalx = Localx;

        // BannerCount*4/2 is integer arithmetic, so 5 banners give a bound of 10 on either side.
        if (gameObject.transform.position.x > BannerCount*4 / 2)
        {
            ChangePosition(true);
        }
        else if (gameObject.transform.position.x < -(BannerCount*4 / 2))
        {
            ChangePosition(false);
        }
    }
    void ChangeSaturation(float position)
    {
        if(Mathf.Abs(position)  < borderPosition-2)
        {
            // Example: at x = 2 the grey level is 255 - 80 = 175. The check above keeps |x| under
            // 4, so the value stays above 95 and fits a byte.
            float changedSaturation = 255-Mathf.Abs(position)*40f;
            gameObject.GetComponent<UITexture>().color = new Color32((byte)changedSaturation, (byte)changedSaturation, (byte)changedSaturation, 255);
        }
    }

    void ChangeScale(float position)
    {
        if(Mathf.Abs(position) < borderPosition)
        {
            // Example: at x = 3 the scale is 0.85. At 6 units or more nothing is set, and the last
            // scale is kept.
            float changedScale = 1f- Mathf.Abs(position)*0.05f;
            gameObject.transform.localScale = new Vector3(changedScale, changedScale, 1);
        }
    }

    void ChangePosition(bool direction)
    {
        if (direction)
        {
            // Shifting by the whole strip width keeps the banner's place in the loop. y is pinned
            // to -1.55 and z to 0 on every wrap.
            float repositioned = gameObject.transform.position.x - BannerCount*4;
            gameObject.transform.position = new Vector3(repositioned, -1.55f, 0);
        } 
        else if (!direction)
        {
            float repositioned = gameObject.transform.position.x + BannerCount*4;
            gameObject.transform.position = new Vector3(repositioned, -1.55f, 0);
        }
    }
}
