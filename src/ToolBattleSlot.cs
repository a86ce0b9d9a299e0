/*
 * Each frame copies the bound card character's HP, max HP and guts into the slot's texts and fills
 * the bar by Hp/MaxHp, so 30 of 120 gives 0.25. An unbound slot keeps whatever it last showed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolBattleSlot : MonoBehaviour {

    public GameObject Hp;
    public Image HpImage;
    public Text GutsLevelText;
    public Text CurrentHpText;
    public Text MaxHpText;

    private CardCharacter _character;

    public CardCharacter Character
    {
        get
        {
            return _character;
        }
        set
        {
            _character = value;
        }
    }

    void Update () {
	
        if (null != Character)
        {
            CurrentHpText.text = Character.Hp.ToString();
            MaxHpText.text = Character.MaxHp.ToString();

            HpImage.fillAmount = ((float)Character.Hp / (float)Character.MaxHp);
            GutsLevelText.text = Character.Guts.ToString();
        }
	}

}
