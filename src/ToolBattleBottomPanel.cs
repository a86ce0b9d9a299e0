/*
 * Shows the card and monster parties in rows of UI slots and turns slot clicks into summon and
 * editor actions on the battle manager. A new party arrives through SetCardSlotData or
 * SetMonsterSlotData. Each of these first destroys every spawned character through Reset, then
 * sends each slot a set or reset message by name. The stored lists are the very list objects the
 * manager passes in, so later clicks read its current party by slot index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToolBattleBottomPanel : MonoBehaviour
{
    public ToolBattleManager ToolBattleManager;
    public GameObject[] CardSlotList;
    public GameObject[] MonsterSlotList;

    /// <summary>
    /// Null until the first Set...SlotData call. The click handlers below index these lists
    /// directly by slot, and a null entry marks an empty slot.
    /// </summary>
    public List<CardData> _cardDataList;
    public List<MonsterData> _monsterDataList;

    public ToolCardDetailPanel ToolCardDetailPanel;
    public ToolMonsterDetailPanel ToolMonsterDetailPanel;

    void Start()
    {
        ToolCardDetailPanel.gameObject.SetActive(false);
        ToolMonsterDetailPanel.gameObject.SetActive(false);
    }

    public void SetCardSlotData(List<CardData> cardDataList)
    {
        Reset();

        // CardSlotList must have at least as many entries as cardDataList. Clearing Character in
        // both branches stops a slot from showing HP for a character that Reset has just
        // destroyed.
        for (int i = 0; i < cardDataList.Count; i++)
        {
            if (cardDataList[i] != null)
            {
                CardSlotList[i].BroadcastMessage(MessageID.ToolMsg.SetCardData.ToString(), cardDataList[i]);
                 CardSlotList[i].GetComponent<ToolBattleSlot>().Character = null;
            }
            else
            {
                CardSlotList[i].BroadcastMessage(MessageID.ToolMsg.ResetCardData.ToString());
                CardSlotList[i].GetComponent<ToolBattleSlot>().Character = null;
            }
        }

        _cardDataList = cardDataList;
    }

    public void SetMonsterSlotData(List<MonsterData> monsterDataList)
    {
        Reset();

        for (int i = 0; i < monsterDataList.Count; i++)
        {
            if (monsterDataList[i] != null)
            {
                MonsterSlotList[i].BroadcastMessage(MessageID.ToolMsg.SetMonsterData.ToString(), monsterDataList[i]);
            }
            else
            {
                MonsterSlotList[i].BroadcastMessage(MessageID.ToolMsg.ResetMonsterData.ToString());
            }
        }

        _monsterDataList = monsterDataList;
    }

    public void SetCardCharacterHpUI(int slotIndex, CardCharacter character)
    {
        GameObject slot = CardSlotList[slotIndex];
        if (null != slot)
        {
            slot.GetComponent<ToolBattleSlot>().Character = character;
        }
    }

    /// <summary>
    /// Resending the card data after SummonCard lets the slot redraw once the summon has run.
    /// </summary>
    public void ClickCard(int index)
    {
        ToolBattleManager.SummonCard(index);
        if(_cardDataList[index] != null)
        CardSlotList[index].BroadcastMessage(MessageID.ToolMsg.SetCardData.ToString(), _cardDataList[index]);
    }

    /// <summary>
    /// The editor opens only when the slot holds data and a character with that card index is
    /// already spawned; otherwise the click does nothing.
    /// </summary>
    public void ClickCardModify(int index)
    {
        CardCharacter character = null;
        if (_cardDataList[index] != null)
        {
            character = ToolBattleManager.GetCardCharacter(_cardDataList[index].Index);
        }
        if (_cardDataList[index] != null && null != character)
        {
            ToolCardDetailPanel.gameObject.SetActive(true);
            ToolCardDetailPanel.BroadcastMessage(MessageID.ToolMsg.SetCardData.ToString(), _cardDataList[index]);
            ToolCardDetailPanel.BroadcastMessage(MessageID.ToolMsg.SetCardCharacter.ToString(), character);    
        }
    }

    public void ClickMonster(int index)
    {
        ToolBattleManager.SummonMonster(index);
    }

    /// <summary>
    /// Unlike the card editor, this needs no spawned monster, only data in the slot.
    /// </summary>
    public void ClickMonsterModify(int index)
    {
        if (_monsterDataList[index] != null)
        {
            ToolMonsterDetailPanel.gameObject.SetActive(true);
            ToolMonsterDetailPanel.BroadcastMessage(MessageID.ToolMsg.SetMonsterData.ToString(), _monsterDataList[index]);
        }
    }

    public void Reset()
    {
        ToolBattleManager.ResetCharacters();
    }

}
