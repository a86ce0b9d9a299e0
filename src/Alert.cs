using UnityEngine;

public class Alert : MonoBehaviour
{
    public GameObject alertCountTexture;
    private int alertCount;

    void Start()
    {
        alertCountTexture.SetActive(false);
    }

    public int AlertCount
    {
        get
        {
            // Only the displayed value is capped at 99; the stored count stays uncapped.
            if (alertCount > 99) //if the alertCount is greater than 99
                return 99; //count it as 99

            return alertCount; // if not return alertCount
        }
        set
        {
            alertCount = value;
            if (alertCount > 0)
            {
                alertCountTexture.SetActive(true);  //show alert if count is more than 0
            }
            else if (alertCount <= 0)
            {
                alertCountTexture.SetActive(false); // hide if count is zero or below
            }
        }


    }
}
