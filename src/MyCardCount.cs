/*
 * Writes a card count out of 100, so 37 shows "37/100".
 */
using UnityEngine;

public class MyCardCount : MonoBehaviour {

    public void MyCardCountIs(int count)
    {
        gameObject.GetComponent<UILabel>().text = count + "/100";
    }
}
