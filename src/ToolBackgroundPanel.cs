/*
 * Tool panel for picking a stage background through six cascading combo boxes: Local, then Area,
 * Stage, Difficulty, and finally Wave and Time. SetData builds name-to-id maps from the stage
 * table to seed the Local box. Every box reports clicks to ClickComboButton, which decides which
 * level was clicked by looking the name up in those maps, clears every box below it and refills
 * the next one. ClickApply broadcasts the selection from the root of the hierarchy only when a
 * stage row, a wave and a time are all chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolBackgroundPanel : TooUI_Panel
{
    public ToolUI_ComboBox Local;
    public ToolUI_ComboBox Area;
    public ToolUI_ComboBox Stage;
    public ToolUI_ComboBox Difficulty;
    public ToolUI_ComboBox Wave;
    public ToolUI_ComboBox Time;

    /// <summary>
    /// Ids of the current selection at each level; _currentWave is 1-based, so 0 means no wave is
    /// chosen, and Error means no time is chosen.
    /// </summary>
    private int _currentLocal = 0;
    private int _currentArea = 0;
    private int _currentStage = 0;
    private int _currentWave = 0;
    private Type_StageTime _currentTime = Type_StageTime.Error;

    /// <summary>
    /// The stage row matched by the Difficulty click; the Wave and Time clicks are accepted only
    /// while it is set.
    /// </summary>
    private StageData _currentStageData = null;

    /// <summary>
    /// Name to id maps from the whole stage table, keeping the first id seen for each name;
    /// ClickComboButton uses membership in them to tell which box a name came from.
    /// </summary>
    private Dictionary<string, int> _localName = new Dictionary<string, int>();
    private Dictionary<string, int> _areaName = new Dictionary<string, int>();
    private Dictionary<string, int> _stageName = new Dictionary<string, int>();
    private Dictionary<string, int> _difficultyName = new Dictionary<string, int>();
    /// <summary>
    /// Holds the three time names with values 1 to 3, filled in SetData.
    /// </summary>
    private Dictionary<string, int> _dayName = new Dictionary<string, int>();

    //리스트에 추가하기 편하게 묶어놔보자
    private ToolUI_ListItem.Data _listItem = new ToolUI_ListItem.Data();
    
	void Start ()
    {
        Local.ItemClickEvent = ClickComboButton;
        Area.ItemClickEvent = ClickComboButton;
        Stage.ItemClickEvent = ClickComboButton;
        Difficulty.ItemClickEvent = ClickComboButton;
        Wave.ItemClickEvent = ClickComboButton;
        Time.ItemClickEvent = ClickComboButton;

        // Must run before the loop below, which seeds the Local box from the _localName keys.
        SetData();

        foreach (KeyValuePair <string, int> pair in _localName)
        {
            _listItem.Name = pair.Key;
            Local.AddItem(_listItem);
        }
	}

    private void SetData()
    {
        Dictionary<int, BaseData> stage_dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);

        StageData data = null;
        int max_wave = 0;

        foreach(KeyValuePair <int, BaseData> pair in stage_dic)
        {
            data = pair.Value as StageData;

            if(false == _localName.ContainsKey(data.LocalName))
            {
                _localName.Add(data.LocalName, data.Local);
            }

            if(false == _areaName.ContainsKey(data.AreaName))
            {
                _areaName.Add(data.AreaName, data.Area);
            }

            if (false == _stageName.ContainsKey(data.StageName))
            {
                _stageName.Add(data.StageName, data.Stage);
            }

            // Difficulties are keyed by DifficultyIndex.ToString(), the same text later shown in
            // the Difficulty box.
            if(false == _difficultyName.ContainsKey(data.DifficultyIndex.ToString()))
            {
                _difficultyName.Add(data.DifficultyIndex.ToString(), (int)data.DifficultyIndex);
            }

            if(max_wave < data.WaveList.Count)
            {
                max_wave = data.WaveList.Count;
            }
        }

        _dayName.Add("Morning", 1);
        _dayName.Add("Afternoon", 2);
        _dayName.Add("Night", 3);
    }

    public void ClickBack()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the panel first, then sends Background_ChangeBackground only when the stage row, a
    /// non-zero wave and a non-Error time are all set; otherwise it logs the three values.
    /// </summary>
    public void ClickApply()
    {
        ClickBack();

        if (null != _currentStageData && 0 != _currentWave && Type_StageTime.Error != _currentTime)
        {
            ToolBattleManager.Message_Background msg= new ToolBattleManager.Message_Background();
            msg.Local = _currentLocal;
            msg.Area = _currentArea;
            msg.Stage = _currentStage;
            msg.Difficulty = (int)_currentStageData.DifficultyIndex;
            msg.Wave = _currentWave;
            msg.Time = _currentTime;

            this.transform.root.BroadcastMessage(MessageID.ToolMsg.Background_ChangeBackground.ToString(), msg);
        }
        else
        {
            Debug.LogWarning("_currentStageData:" + _currentStageData + " _currentWave:" + _currentWave + " _currentTime:" + _currentTime);
        }
    }
    
    /// <summary>
    /// The maps are tested in the order Local, Area, Stage, Difficulty, so a name present in two
    /// maps is handled at the first one. Each branch resets the chosen stage row, wave and time,
    /// and empties every box below the clicked level. It then refills the next box with distinct
    /// names from the stage rows that match, using check_list to skip repeats.
    /// </summary>
    public void ClickComboButton(string name)
    {
        //셀랙트 하는거에 반응하는거
        if(_localName.ContainsKey(name))
        {
            _currentStageData = null;
            _currentWave = 0;
            _currentTime = Type_StageTime.Error;

            Area.RemoveAllItems();
            Stage.RemoveAllItems();
            Difficulty.RemoveAllItems();
            Wave.RemoveAllItems();
            Time.RemoveAllItems();

            StageData data = null;
            Dictionary<int, BaseData> stage_dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);
            Dictionary<string, int> check_list = new Dictionary<string, int>();

            foreach (KeyValuePair<int, BaseData> pair in stage_dic)
            {
                data = pair.Value as StageData;
                if (data.LocalName == name)
                {
                    if(false == check_list.ContainsKey(data.AreaName))
                    {
                        _listItem.Name = data.AreaName;
                        Area.AddItem(_listItem);
                        check_list.Add(data.AreaName, data.Area);
                    }

                    // Takes the Local id from the matching rows; if rows with the same name carry
                    // different ids, the last one iterated wins.
                    _currentLocal = data.Local;
                }

            }
        }

        else if (_areaName.ContainsKey(name))
        {
            _currentStageData = null;
            _currentWave = 0;
            _currentTime = Type_StageTime.Error;

            Stage.RemoveAllItems();
            Difficulty.RemoveAllItems();
            Wave.RemoveAllItems();
            Time.RemoveAllItems();

            StageData data = null;
            Dictionary<int, BaseData> stage_dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);
            Dictionary<string, int> check_list = new Dictionary<string, int>();

            foreach (KeyValuePair<int, BaseData> pair in stage_dic)
            {
                data = pair.Value as StageData;
                if (data.AreaName == name)
                {
                    if (false == check_list.ContainsKey(data.StageName))
                    {
                        _listItem.Name = data.StageName;
                        Stage.AddItem(_listItem);
                        check_list.Add(data.StageName, data.Stage);
                    }

                    _currentArea = data.Area;
                }

            }
        }

        else if (_stageName.ContainsKey(name))
        {
            _currentStageData = null;
            _currentWave = 0;
            _currentTime = Type_StageTime.Error;

            Difficulty.RemoveAllItems();
            Wave.RemoveAllItems();
            Time.RemoveAllItems();

            StageData data = null;
            Dictionary<int, BaseData> stage_dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);
            Dictionary<string, int> check_list = new Dictionary<string, int>();

            foreach (KeyValuePair<int, BaseData> pair in stage_dic)
            {
                data = pair.Value as StageData;
                if (data.StageName == name)
                {
                    if (false == check_list.ContainsKey(data.DifficultyIndex.ToString()))
                    {
                        _listItem.Name = data.DifficultyIndex.ToString();
                        Difficulty.AddItem(_listItem);
                        check_list.Add(data.DifficultyIndex.ToString(), (int)data.DifficultyIndex);
                    }

                    _currentStage = data.Stage;
                }
            }
        }

        else if (_difficultyName.ContainsKey(name))
        {
            _currentStageData = null;
            _currentWave = 0;
            _currentTime = Type_StageTime.Error;
            Wave.RemoveAllItems();
            Time.RemoveAllItems();

            StageData data = null;
            Dictionary<int, BaseData> stage_dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);

            foreach (KeyValuePair<int, BaseData> pair in stage_dic)
            {
                data = pair.Value as StageData;
                // Matches on the ids stored by the earlier clicks and on the difficulty text, so
                // the first matching row becomes the stage row.
                if (data.Local == _currentLocal && data.Area == _currentArea && data.Stage == _currentStage && data.DifficultyIndex.ToString() == name)
                {
                    // Waves are labelled from 1: a row with three waves gives Wave1, Wave2, Wave3.
                    for (int i = 0; i < data.WaveList.Count; ++i)
                    {
                        _listItem.Name = "Wave" + (i + 1);
                        Wave.AddItem(_listItem);
                    }

                    // Lists the names of Type_StageTime values 1, 2 and 3; the branch below
                    // compares clicked names against Morning, Afternoon and Night.
                    for (int i = 1; i < 4; ++i)
                    {
                        _listItem.Name = ((Type_StageTime)i).ToString();
                        Time.AddItem(_listItem);
                    }

                    _currentStageData = data;

                    break;
                }
            }
        }

        //Wave 숫자, Morning Type 선택
        else if (null != _currentStageData)
        {
            // For example, "Wave2" loses its prefix, leaving "2", so _currentWave becomes 2.
            if (0 <= name.IndexOf("Wave"))
            {
                name = name.Replace("Wave", string.Empty);
                _currentWave = System.Convert.ToInt32(name);
            }
            else if(name == Type_StageTime.Morning.ToString())
            {
                _currentTime = Type_StageTime.Morning;
            }
            else if (name == Type_StageTime.Afternoon.ToString())
            {
                _currentTime = Type_StageTime.Afternoon;
            }
            else if (name == Type_StageTime.Night.ToString())
            {
                _currentTime = Type_StageTime.Night;
            }
        }
    }
}
