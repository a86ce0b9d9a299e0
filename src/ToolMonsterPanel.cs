/*
 * Tool panel for editing a five-slot monster party. ClickSlot marks the slot to change, and
 * SelectMonster, wired as the list's click event, writes the clicked monster id into that slot.
 * ClickApply hands the slot ids to ToolBattleManager and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolMonsterPanel : TooUI_Panel {

    public ToolBattleManager ToolBattleManager;

    public ToolUI_MonsterList MonsterList;

    private int _currentSlotIndex = 0;
    public ToolUI_Button[] _slotButtonList;
    private ToolUI_Button _currentButton;
    /// <summary>
    /// Monster id per slot; Awake creates five zero entries, and 0 marks an empty slot.
    /// </summary>
    private List<int> _slotList = new List<int>();

    private void Awake()
    {
        for (int i = 0; i < 5; ++i)
        {
            _slotList.Add(0);
        }

        MonsterList.ListContent.ClickEvent = SelectMonster;
    }

    /// <summary>
    /// Copies ids into the leading slots, so idList may hold at most five entries. Each button's
    /// GameObject name becomes the id, or "0" when the id has no monster row, and the button is
    /// sent the data or a reset message.
    /// </summary>
    public void SetMonsterList(List<int> idList)
    {
        for (int i = 0; i < idList.Count; ++i)
        {
            _slotList[i] = idList[i];

            MonsterData data = LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, idList[i]);

            if (null != data)
            {
                _slotButtonList[i].name = data.Index.ToString();
                _slotButtonList[i].BroadcastMessage(MessageID.ToolMsg.SetMonsterData.ToString(), data);
            }
            else
            {
                _slotButtonList[i].name = "0";
                _slotButtonList[i].BroadcastMessage(MessageID.ToolMsg.ResetMonsterData.ToString());
            }
        }
    }

    //ToolUI_ListContent.ClickDelegate
    public void SelectMonster(string name)
    {
        // Nothing happens until ClickSlot has chosen a slot.
        if(null == _currentButton)
        {
            return;
        }

        //혹시몰라 검증
        int id = System.Convert.ToInt32(name);

        // Rejects an id already placed in any slot, including the chosen slot itself, so no
        // monster appears twice.
        for (int i = 0; i < _slotList.Count; ++i)
        {
            if(_slotList[i] == id)
            {
                return;
            }
        }

        // The id is stored before the lookup, so an id with no monster row is still kept, but the
        // button is left unchanged.
        _slotList[_currentSlotIndex] = id;

        //메세지 보내기
        MonsterData data = LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, System.Convert.ToInt32(name));

        if (null != data)
        {
            _currentButton.name = name;
            _currentButton.BroadcastMessage(MessageID.ToolMsg.SetMonsterData.ToString(), data);
        }
    }

    public void ClickSlot(int index)
    {
        _currentSlotIndex = index;

        if(null != _currentButton)
        {
            _currentButton.CheckUnselect();
        }

        _slotButtonList[_currentSlotIndex].CheckSelect();
        _currentButton = _slotButtonList[_currentSlotIndex];
    }

    public void ClickBack()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes the panel's own slot list object to SetMonsterParty.
    /// </summary>
    public void ClickApply()
    {
        this.ToolBattleManager.SetMonsterParty(_slotList);

        ClickBack();
    }
}
