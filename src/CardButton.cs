/*
 * Shows the card-mode or skill-mode look of the card button. When pressed outside card mode, it
 * tells every component under the root object to enter card mode and show the card slots, and
 * plays a sound.
 */
using UnityEngine;

public class CardButton : MonoBehaviour
{
    public GameObject On;
    public GameObject Off;

    void Start()
    {

    }

    void OnSkill()
    {
        On.SetActive(false);
        Off.SetActive(true);
    }

    void OnCard()
    {
        On.SetActive(true);
        Off.SetActive(false);
    }

    public void OnCardButton()
    {
        // Off being active means skill mode is showing; in card mode a press does nothing.
        // BroadcastMessage reaches OnCard here and ShowCardSlot in MonsterSlots.
        if (Off.activeSelf)
        {
            transform.root.BroadcastMessage(MessageID.StageMsg.OnCard.ToString());
            transform.root.BroadcastMessage( MessageID.StageMsg.ShowCardSlot.ToString());

            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Mode_Change);
            
        }
    }
}
