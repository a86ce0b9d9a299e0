/*
 * Shows the dot for the party page centered in the grid, along with its one-based title; a page
 * named "2" lights Indicators[2] and reads "Party 3".
 */
using System;
using UnityEngine;

public class PageIndicatorForManager : MonoBehaviour
{
    public GameObject[] Indicators;
    public UILabel partyNumber;

    public void GridOnCenterObjectIs(GameObject centeredObject)
    {
        for (int i = 0; i < Indicators.Length; i++)
        {
            Indicators[i].SetActive(false);
        }
        Indicators[Convert.ToInt32(centeredObject.name)].SetActive(true);

        partyNumber.text = "Party " + (Convert.ToInt32(centeredObject.name) + 1);
    }
}
