/*
 * Binds characters to SlotButtonList in order. Each SetSlotButton call fills the next slot, and
 * extra calls are ignored once all slots are full; two more methods show or hide SlotBarChange.
 */
using UnityEngine;

public class SlotButtons : MonoBehaviour
{
    public SlotButton[] SlotButtonList;

    public SlotBarChange SlotBarChange;

    private int _inputIndex;

    private void SetSlotButton(CardCharacter cardCharacter)
    {
        if (SlotButtonList.Length <= _inputIndex) {
            return;
        }

        SlotButtonList[_inputIndex].SetInfo(cardCharacter);        
        _inputIndex++;
    }

    private void ShowCardSlot()
    {        
        this.SlotBarChange.Show();
    }

    private void ShowMonsterSlot()
    {        
        this.SlotBarChange.Hide();
    }
}
