/*
 * Combines a stage's static setup with per-play values. Four write-only list properties
 * (WaveTimeInfo, WaveMonsterInfo, MonsterDropGoldList, MonsterDropGuildStuffList) spread their
 * entries over the WaveInfos dictionary by position. The first of them to mention a wave number
 * creates its WaveInfo, so they may be assigned in any order. Assigning BossMonster or
 * WaveMonsterInfo also loads a copy of each needed MonsterData from LocalDataManager into a cache
 * keyed by monster index and size type, which GetMonsterData reads back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StagePlayData : BaseData
{
    #region inner class

    /// <summary>
    /// One monster slot in a wave: which monster it is and at which size type.
    /// </summary>
    public class MonsterInfo
    {
        public int MonsterIndex { get; set; }
        public Type_MonsterSize MonsterSizeType { get; set; }
    }

    public class WaveInfo
    {
        public Type_StageTime StageTime { get; set; }
        private List<MonsterInfo> _monsterList = new List<MonsterInfo>();
        public List<MonsterInfo> MonsterList
        {
            get { return _monsterList; }
            set { _monsterList = value; }
        }

        public int MonsterDropGold { get; set; }
        public int MonsterDropGuildStuff { get; set; }
    }


    #endregion



    //
    // Static Data
    //

    private int _bossMonster = 0;
    public int BossMonster
    {
        get { return _bossMonster; }
        set
        {
            _bossMonster = value;

            // When the index has no table entry, only the index is stored and nothing is added to
            // the cache.
            MonsterData d = LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, _bossMonster);
            if (d != null)
            {
                MonsterData data = d.Copy();
                // The boss always takes the minimum size of upgrade entry 1, while wave monsters
                // get a random size from the entry that matches their size type.
                MonsterUpgradeValueData md = LocalDataManager.Instance.TryGetData<MonsterUpgradeValueData>(LocalDataManager.Type.MonsterUpgrade, 1);
                if (md != null)
                {
                    data.Size = md.MinSize;
                }
                AddMonsterData(data);
            }
        }
    }

    private Dictionary<int, WaveInfo> _waveInfos = new Dictionary<int, WaveInfo>();     // key: wave, val: info
    public Dictionary<int, WaveInfo> WaveInfos
    {
        get { return _waveInfos; }
        set { _waveInfos = value; }
    }

    /// <summary>
    /// The getter always returns null, so this acts only as a setter; entry i sets the stage time
    /// of wave i, e.g. {0, 2} sets wave 0 to time 0 and wave 1 to time 2.
    /// </summary>
    public List<int> WaveTimeInfo
    {
        private get { return null; }
        set
        {
            WaveInfo waveInfo = null;
            for (int i = 0; i < value.Count; i++)
            {
                // Find
                if (!_waveInfos.TryGetValue(i, out waveInfo))
                {
                    waveInfo = new WaveInfo();
                    _waveInfos.Add(i, waveInfo);
                }
                waveInfo.StageTime = (Type_StageTime)value[i];
            }
        }
    }

    /// <summary>
    /// Indexed as [wave][slot][field]: field 0 is the monster index and field 1 its size type, e.g.
    /// [[[5,1],[7,2]]] puts two monsters in wave 0.
    /// </summary>
    public List<List<List<int>>> WaveMonsterInfo
    {
        private get { return null; }
        set
        {
            WaveInfo waveInfo = null;
            MonsterInfo monsterInfo = null;
            for (int i = 0; i < value.Count; i++)
            {
                // Find
                if (!_waveInfos.TryGetValue(i, out waveInfo))
                {
                    waveInfo = new WaveInfo();
                    _waveInfos.Add(i, waveInfo);
                }

                // Monsters are appended, so assigning this property again adds to each wave's list
                // instead of replacing it.
                for (int j = 0; j < value[i].Count; j++)
                {
                    monsterInfo = new MonsterInfo();
                    monsterInfo.MonsterIndex = value[i][j][0];
                    monsterInfo.MonsterSizeType = (Type_MonsterSize)value[i][j][1];

                    // Only the first monster seen for an index and size type is loaded, so
                    // repeated monsters share one cached entry and one randomly chosen size.
                    if (GetMonsterData(monsterInfo.MonsterIndex, monsterInfo.MonsterSizeType) == null)
                    {
                        MonsterData d = LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, monsterInfo.MonsterIndex);
                        if (d != null)
                        {
                            MonsterData data = d.Copy();
                            MonsterUpgradeValueData md = LocalDataManager.Instance.TryGetData<MonsterUpgradeValueData>(LocalDataManager.Type.MonsterUpgrade, (int)monsterInfo.MonsterSizeType);
                            if (md != null)
                            {
                                // Size is drawn from the upgrade row that matches the size type;
                                // without that row the copy keeps its table size.
                                data.Size = UnityEngine.Random.Range(md.MinSize, md.MaxSize);
                            }
                            AddMonsterData(data);
                        }
                    }

                    waveInfo.MonsterList.Add(monsterInfo);
                }
            }
        }
    }

    public List<int> MonsterDropGoldList
    {
        private get { return null; }
        set
        {
            WaveInfo waveInfo = null;
            for (int i = 0; i < value.Count; i++)
            {
                // Find
                if (!_waveInfos.TryGetValue(i, out waveInfo))
                {
                    waveInfo = new WaveInfo();
                    _waveInfos.Add(i, waveInfo);
                }
                waveInfo.MonsterDropGold = value[i];
            }
        }
    }

    public List<int> MonsterDropGuildStuffList
    {
        private get { return null; }
        set
        {
            WaveInfo waveInfo = null;
            for (int i = 0; i < value.Count; i++)
            {
                // Find
                if (!_waveInfos.TryGetValue(i, out waveInfo))
                {
                    waveInfo = new WaveInfo();
                    _waveInfos.Add(i, waveInfo);
                }
                waveInfo.MonsterDropGuildStuff = value[i];
            }
        }
    }



    //
    // Play Data [Data]
    //

    // 던전에서 사용할 유저 카드 리스트
    public List<int> UserCardIndexList { get; set; }

    // Monster Drop Info
    public int DropMonster { get; set; }
    public int DropMonsterSize { get; set; }
    /// <summary>
    /// Looked up in the table on every read; returns 0 when DropMonster has no entry.
    /// </summary>
    public int DropMonsterClass
    {
        get
        {
            int value = 0;
            MonsterData data = LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, DropMonster);
            if (data != null)
            {
                value = data.Class;
            }
            return value;
        }
    }

    public Type_Attribute DropMonsterAttribute
    {
        get
        {
            // Fire is the fallback value when DropMonster has no table entry.
            Type_Attribute value = Type_Attribute.Fire;
            MonsterData data = LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, DropMonster);
            if (data != null)
            {
                value = data.Attribute;
            }
            return value;
        }
    }

    // Rune Drop Info
    public int DropRune { get; set; }
    public int DropRunePower { get; set; }

    public Dictionary<int, int> DropUpgradeStone { get; set; }    // key : upgrade index / val : probability

    // Monster Group Info
    public int MonsterGroupCountRandomMin { get; set; }
    public int MonsterGroupCountRandomMax { get; set; }
    public float MonsterGroupDelayRandomMin { get; set; }
    public float MonsterGroupDelayRandomMax { get; set; }

    
    

    // Monster Animation을 위해 Monster Data를 가지고 있음
    private Dictionary<int, Dictionary<Type_MonsterSize, MonsterData>> _monsterDataList = new Dictionary<int, Dictionary<Type_MonsterSize, MonsterData>>();

    /// <summary>
    /// A second monster with the same index and size type is ignored, so the first data added for
    /// that pair stays in the cache.
    /// </summary>
    public void AddMonsterData(MonsterData monsterData)
    {
        Dictionary <Type_MonsterSize, MonsterData> dic;
        if (!_monsterDataList.TryGetValue(monsterData.Index, out dic))
        {
            dic = new Dictionary<Type_MonsterSize, MonsterData>();
            _monsterDataList.Add(monsterData.Index, dic);
        }

        if (!dic.ContainsKey(monsterData.SizeType))
        {
            dic.Add(monsterData.SizeType, monsterData);
        }
    }

    /// <summary>
    /// Returns null when either the index or the size type has no entry.
    /// </summary>
    public MonsterData GetMonsterData(int index, Type_MonsterSize size)
    {
        MonsterData monsterData = null;
        Dictionary<Type_MonsterSize, MonsterData> dic;
        if (_monsterDataList.TryGetValue(index, out dic))
        {
            dic.TryGetValue(size, out monsterData);
        }
        return monsterData;
    }
}
