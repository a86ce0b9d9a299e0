/*
 * Slot bar holding the summon buttons; it starts fully transparent. Slots are filled in arrival
 * order from user pet data, or placed directly by each character's slot index from local table
 * data. ShowCardSlot and ShowMonsterSlot hide and show the bar.
 */
using System;
using UnityEngine;

public class MonsterSlots : MonoBehaviour
{
    public MonsterSlotButton[] MonsterSlotButtonList;
    public SlotBarChange SlotBarChange;


    private int _inputIndex;
    
    void Awake()
    {
        UIWidget uiwidget = GetComponent<UIWidget>();
        uiwidget.alpha = 0f;
    }

    private void SetSlotButton(CardCharacter cardCharacter)
    {
        // Characters beyond the number of buttons are ignored.
        if (MonsterSlotButtonList.Length <= _inputIndex)
            return;

        var petdata = Singleton<UserManager>.Instance.GetPetData(cardCharacter.CardData.PetId);

        if(null != petdata)
        {
            MonsterSlotButtonList[_inputIndex].SetInfo(cardCharacter, petdata as PetData);
        }

        // The index advances even when no pet data is found, leaving that button blank.
        _inputIndex++;
    }

    public void SetSlotButton_Data(CardCharacter cardCharacter)
    {
        MonsterSlotButtonList[cardCharacter.SlotIndex].SetInfo(cardCharacter, LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, (int)cardCharacter.CardData.PetId));
    }

    private void ShowCardSlot()
    {
        this.SlotBarChange.Hide();
    }

    private void ShowMonsterSlot()
    {
        this.SlotBarChange.Show();
    }
}
