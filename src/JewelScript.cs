/*
 * Turns on one of three upgrade effect objects by rune class: Common and the raw value 0 both show
 * effect01, Rare shows effect02 and Unique shows effect03. Effects are only switched on here,
 * never off.
 */
using UnityEngine;

public class JewelScript : MonoBehaviour {

    public GameObject upgradeEffect01;
    public GameObject upgradeEffect02;
    public GameObject upgradeEffect03;

    public void SetJewelType(Type_RuneClass type)
    {
        switch (type)
        {
            case (Type_RuneClass)0:
                upgradeEffect01.SetActive(true);
                break;

            case Type_RuneClass.Common:
                upgradeEffect01.SetActive(true);
                break;

            case Type_RuneClass.Rare:
                upgradeEffect02.SetActive(true);
                break;

            case Type_RuneClass.Unique:
                upgradeEffect03.SetActive(true);
                break;
        }
    }
}
