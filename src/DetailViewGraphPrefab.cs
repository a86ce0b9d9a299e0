/*
 * Shows a card's stats in labels and keeps the data for child graph widgets. When the information
 * grid centers the status or attribute page, it broadcasts the matching graph message with the
 * stored data and an indicator index string. HeroCardDataRefresh copies upgraded attack, HP, level
 * and MP bonus into the stored data when the index matches IllustId. ChangeStatValue redraws the
 * labels and status graph from data it is given, without storing that data.
 */
using UnityEngine;
using static CardManagermentScene;

public class DetailViewGraphPrefab : MonoBehaviour {

    private CardDetailInformation Data;

    public UICenterOnChild InformationGrid;

    public UILabel HP;
    public UILabel Attack;
    public UILabel MoveSpeed;
    public UILabel AttackRate;
    public UILabel Range;
    public UILabel Toughness;
    public UILabel VersusFire;
    public UILabel VersusWater;
    public UILabel VersusWind;
    public UILabel VersusLight;
    public UILabel VersusDark;

    public void DetailInformationIs(CardDetailInformation data)
    {
        Data = data;
        PrintLabel(data);
    }

    void HeroCardDataRefresh(HeroCardUpgradedData data)
    {
        // Requires DetailInformationIs to have run first, since Data is read here.
        if(System.Convert.ToInt32(Data.IllustId) == data.index)
        {
            Data.Attack = data.attack;
            Data.HP = data.hp;
            Data.Level = data.level;
            Data.BonusMP = data.mpBonus;

            // PrintLabel is not a coroutine; StartCoroutine by name still calls it.
            StartCoroutine("PrintLabel", Data);
        }
    }

    void PrintLabel(CardDetailInformation data)
    {
        HP.text = data.HP.ToString();
        Attack.text = data.Attack.ToString();
        AttackRate.text = data.AttackRate.ToString();
        MoveSpeed.text = data.MoveSpeed.ToString();
        Range.text = data.AttackReach.ToString();
        Toughness.text = data.Toughness.ToString();
        VersusFire.text = data.VersusFire.ToString();
        VersusWater.text = data.VersusWater.ToString();
        VersusWind.text = data.VersusWind.ToString();
        VersusLight.text = data.VersusLight.ToString();
        VersusDark.text = data.VersusDark.ToString();

        // The callback is reassigned on every print, and later centering events broadcast the
        // stored Data, not the argument passed here.
        InformationGrid.onCenter = isCenteredObject;
    }

    void isCenteredObject(GameObject centeredObject)
    {
        if(centeredObject.name == "StatusWidget")
        {
            BroadcastMessage("PrintStatusGraph", Data);
            BroadcastMessage("IndicatorChange", "0");
        }
        else if(centeredObject.name == "AttributeWidget")
        {
            BroadcastMessage("PrintAttributeGraph", Data);
            BroadcastMessage("IndicatorChange", "1");
        }
    }

    void ChangeStatValue(CardDetailInformation statData)
    {
        PrintLabel(statData);

        BroadcastMessage("PrintStatusGraph", statData);
        BroadcastMessage("IndicatorChange", "0");
    }
}
