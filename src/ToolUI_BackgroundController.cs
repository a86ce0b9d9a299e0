/*
 * Lets the user pick a stage background through chained toggle lists: local, area, stage,
 * difficulty, then wave and time of day. At start, SetData builds name-to-id tables from every
 * stage row. OnToggle then decides which level a clicked name belongs to by checking those tables
 * in order. Choosing a level clears every list below it, refills the next list from the stage rows
 * and records the chosen id. ClickChangeBackground sends the full choice only once stage data,
 * wave and time are all set.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class ToolUI_BackgroundController : MonoBehaviour
{
    public GameObject LocalListUI;
    public GameObject AreaListUI;
    public GameObject StageListUI;
    public GameObject DifficultyListUI;
    public GameObject WaveListUI;
    public GameObject DayListUI;

    /// <summary>
    /// The chosen ids; each is overwritten by a later choice at its level and read together when a
    /// difficulty is picked and when the background is sent.
    /// </summary>
    private int _currentLocal;
    private int _currentArea;
    private int _currentStage;
    private int _currentWave;
    private Type_StageTime _currentTime;
    private StageData _currentStageData;

    /// <summary>
    /// Display name to id for each level. A name shared by rows with different ids keeps the first
    /// id seen.
    /// </summary>
    private Dictionary<string, int> _localName = new Dictionary<string, int>();
    private Dictionary<string, int> _areaName = new Dictionary<string, int>();
    private Dictionary<string, int> _stageName = new Dictionary<string, int>();
    private Dictionary<string, int> _difficultyName = new Dictionary<string, int>();
    private Dictionary<string, int> _dayName = new Dictionary<string, int>();

    public void Start()
    {
        SetData();
        SetDataUI();
    }

    /// <summary>
    /// Duplicates are skipped with ContainsKey because Dictionary.Add throws on an existing key.
    /// </summary>
    private void SetData()
    {
        Dictionary<int, BaseData> stage = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);

        StageData data = null;

        int findMaxWave = 0;

        foreach (KeyValuePair<int, BaseData> pair in stage)
        {
            data = (StageData)pair.Value;

            // 국가
            if (false == _localName.ContainsKey(data.LocalName))
            {
                _localName.Add(data.LocalName, data.Local);
            }

            // 지역
            if (false == _areaName.ContainsKey(data.AreaName))
            {
                _areaName.Add(data.AreaName, data.Area);
            }

            // 스테이지
            if (false == _stageName.ContainsKey(data.StageName))
            {
                _stageName.Add(data.StageName, data.Stage);
            }

            // 난이도
            if (false == _difficultyName.ContainsKey(data.DifficultyIndex.ToString()))
            {
                _difficultyName.Add(data.DifficultyIndex.ToString(), (int)data.DifficultyIndex);
            }

            if (findMaxWave < data.WaveList.Count)
            {
                findMaxWave = data.WaveList.Count;
            }
        }

        _dayName.Add("Morning", 1);
        _dayName.Add("Afternoon", 2);
        _dayName.Add("Night", 3);
    }

    /// <summary>
    /// Only the local list is filled at start; the lower lists fill in as choices are made.
    /// </summary>
    private void SetDataUI()
    {
        foreach (KeyValuePair<string, int> pair in _localName)
        {
            LocalListUI.BroadcastMessage(MessageID.ToolMsg.AddToggle.ToString(), pair.Key);
        }
    }

    /// <summary>
    /// Tables are checked in the order local, area, stage, difficulty, so a name found in two of
    /// them is always handled as the higher level. A name found in none is taken as a wave or time
    /// choice, but only after a difficulty has set _currentStageData.
    /// </summary>
    private void OnToggle(string name)
    {
        if (_localName.ContainsKey(name))
        {
            // Every level choice drops the stage data, wave and time, so ClickChangeBackground
            // refuses until difficulty, wave and time are chosen again.
            _currentStageData = null;
            _currentWave = 0;
            _currentTime = Type_StageTime.Error;

            AreaListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            StageListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            DifficultyListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            WaveListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            DayListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());

            StageData data = null;

            Dictionary<int, BaseData> stage = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);
            Dictionary<string, int> area = new Dictionary<string, int>();

            // 지역 추가
            foreach (KeyValuePair<int, BaseData> pair in stage)
            {
                data = (StageData)pair.Value;

                if (data.LocalName == name)
                {
                    if (false == area.ContainsKey(data.AreaName))
                    {
                        AreaListUI.BroadcastMessage(MessageID.ToolMsg.AddToggle.ToString(), data.AreaName);
                        area.Add(data.AreaName, data.Area);
                    }

                    // Set on every matching row, so it ends as the Local of the last row with this
                    // name.
                    _currentLocal = data.Local;
                }
            }
        }
        else if (_areaName.ContainsKey(name))
        {
            _currentStageData = null;
            _currentWave = 0;
            _currentTime = Type_StageTime.Error;

            StageListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            DifficultyListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            WaveListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            DayListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());

            StageData data = null;

            Dictionary<int, BaseData> stage = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);
            Dictionary<string, int> area = new Dictionary<string, int>();

            // 스테이지 추가
            foreach (KeyValuePair<int, BaseData> pair in stage)
            {
                data = (StageData)pair.Value;

                // Rows match on area name alone, across all locals, so _currentArea ends as the
                // Area of the last such row.
                if (data.AreaName == name)
                {
                    if (false == area.ContainsKey(data.StageName))
                    {
                        StageListUI.BroadcastMessage(MessageID.ToolMsg.AddToggle.ToString(), data.StageName);
                        area.Add(data.StageName, data.Stage);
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

            DifficultyListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            WaveListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            DayListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());

            StageData data = null;

            Dictionary<int, BaseData> stage = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);
            Dictionary<string, int> area = new Dictionary<string, int>();

            // 난이도 추가
            foreach (KeyValuePair<int, BaseData> pair in stage)
            {
                data = (StageData)pair.Value;

                if (data.StageName == name)
                {
                    if (false == area.ContainsKey(data.DifficultyIndex.ToString()))
                    {
                        DifficultyListUI.BroadcastMessage(MessageID.ToolMsg.AddToggle.ToString(), data.DifficultyIndex.ToString());
                        area.Add(data.DifficultyIndex.ToString(), (int)data.DifficultyIndex);
                    }

                    _currentStage = data.Stage;
                }
            }
        }else if (_difficultyName.ContainsKey(name))
        {
            // 스테이지 결정 함
            _currentStageData = null;
            _currentWave = 0;
            _currentTime = Type_StageTime.Error;

            WaveListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());
            DayListUI.BroadcastMessage(MessageID.ToolMsg.RemoveAllToggle.ToString());

            StageData data = null;

            Dictionary<int, BaseData> stage = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage);

            foreach (KeyValuePair<int, BaseData> pair in stage)
            {
                data = (StageData)pair.Value;

                // The first row matching the stored local, area and stage ids and the difficulty
                // text becomes the chosen stage, and its wave count sets how many wave toggles
                // appear.
                if (data.Local == _currentLocal
                    && data.Area == _currentArea
                    && data.Stage == _currentStage
                    && data.DifficultyIndex.ToString() == name)
                {
                    for (int i = 0; i < data.WaveList.Count; i++)
                    {
                        // A row with three waves gives the labels "wave1", "wave2" and "wave3".
                        WaveListUI.BroadcastMessage(MessageID.ToolMsg.AddToggle.ToString(), "wave"+(i + 1));
                    }

                    // Offers Type_StageTime values 1 to 3 by name; the last branch of this method
                    // accepts only Morning, Afternoon and Night.
                    for (int i = 1; i < 4; i++)
                    {
                        DayListUI.BroadcastMessage(MessageID.ToolMsg.AddToggle.ToString(), ((Type_StageTime)i).ToString());
                    }

                    _currentStageData = data;

                    break;
                }                 
            }
        }else if (null != _currentStageData)
        {
            // "wave3" loses its prefix and becomes 3; the text left after removing the prefix must
            // be a number for Convert.ToInt32.
            if (0 <= name.IndexOf("wave"))
            {
                name =  name.Replace("wave", string.Empty);
                _currentWave = Convert.ToInt32(name);
            }else if (name == Type_StageTime.Morning.ToString())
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

    private void OffToggle(string name)
    {
    }

    /// <summary>
    /// Sends only when a difficulty is chosen and both wave and time are nonzero, and otherwise
    /// logs the three values. The message name matches ToolBattleManager's
    /// Background_ChangeBackground and is broadcast from the root of this hierarchy.
    /// </summary>
    public void ClickChangeBackground()
    {
        if (null != _currentStageData && 0 != _currentWave && 0 != (int)_currentTime)
        {
            ToolBattleManager.Message_Background messageBg = new ToolBattleManager.Message_Background();

            messageBg.Local = _currentLocal;
            messageBg.Area = _currentArea;
            messageBg.Stage = _currentStage;
            messageBg.Difficulty = (int)_currentStageData.DifficultyIndex;
            messageBg.Wave = _currentWave;
            messageBg.Time = _currentTime;

            transform.root.BroadcastMessage(MessageID.ToolMsg.Background_ChangeBackground.ToString(), messageBg);
        }
        else
        {
            Debug.LogWarning("_currentStageData:" + _currentStageData + " _currentWave:" + _currentWave + " _currentTime:" + _currentTime);
        }
    }
}
