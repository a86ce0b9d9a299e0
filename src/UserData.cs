using System;
using System.Collections.Generic;

/// <summary>
/// The player's account as the Login reply carries it (UserInfo); member names are the JSON names.
/// ChargeBp is the seconds left until Bp is full, counted down from when it was last set;
/// BPChargePerSecond (server const) is the seconds one Bp takes.
/// </summary>
public class UserData
{
	public string Name { get; set; }
	public int Level { get; set; }
	public int Exp { get; set; }
	public int Hp { get; set; }
	public float MoveSpeed { get; set; }
	public int CharacterIndex { get; set; }
	public int LeaderCard { get; set; }

	public int Diamond { get; set; }
	public long Gold { get; set; }
	public int Medal { get; set; }
	public int Gp { get; set; }
	public int MaxGp { get; set; }
	public int GuildStuff { get; set; }

	public int Bp { get; set; }
	public int MaxBp { get; set; }

	private int _chargeBp;
	private DateTime _chargeBpTime = DateTime.UtcNow;

	public int ChargeBp
	{
		get { return ChargeBpRemainSeconds; }
		set
		{
			_chargeBp = value;
			_chargeBpTime = DateTime.UtcNow;
		}
	}

	public int ChargeBpRemainSeconds
	{
		get { return Math.Max(0, _chargeBp - (int)(DateTime.UtcNow - _chargeBpTime).TotalSeconds); }
	}

	/// <summary>
	/// Adds the Bp recharged since ChargeBp was set: with 300 s a Bp, MaxBp 10 and 700 s left,
	/// Bp is at least 10 - 3 = 7.
	/// </summary>
	public void UpdateChargeBp()
	{
		int secondsPerBp = Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.BPChargePerSecond);
		if (0 < secondsPerBp && Bp < MaxBp)
		{
			Bp = Math.Max(Bp, MaxBp - (ChargeBpRemainSeconds + secondsPerBp - 1) / secondsPerBp);
		}
	}

	public List<List<int>> PartyList { get; set; }
	public List<int> CardGroupBonusMpList { get; set; }

	public uint GuildId { get; set; }
	public string GuildName { get; set; }
	public int GuildCp { get; set; }
	public int GuildAltarLevel { get; set; }
	public int GuildCanteenLevel { get; set; }
	public int GuildClinicLevel { get; set; }
	public int GuildGymLevel { get; set; }

	public List<int> ClearedLocalIndexList { get; set; }
	/// <summary>
	/// local -> area -> stage -> cleared difficulty bits (2 Easy, 4 Normal, 8 Hard).
	/// </summary>
	public SortedDictionary<int, SortedDictionary<int, SortedDictionary<int, int>>> ClearedStageInfo { get; set; }

	/// <summary>
	/// Item index -> count.
	/// </summary>
	public Dictionary<int, int> UpgradeStoneIndexDic { get; set; }
	public Dictionary<int, int> UltimateBookIndexDic { get; set; }

	public int ContinuousFeverCount { get; set; }
	public int LastStageBp { get; set; }
	public int BuyCount { get; set; }
	public bool GoogleAppraisal { get; set; }

	private string _lastMc;
	private string _expireMc;

	/// <summary>
	/// Monthly card: last claim and expiry as the server sends them; "0" or any text that is not a
	/// date reads as DateTime.MinValue.
	/// </summary>
	public string LastMc
	{
		get { return _lastMc; }
		set
		{
			_lastMc = value;
			LastMcDateTime = ToDateTime(value);
		}
	}

	public string ExpireMc
	{
		get { return _expireMc; }
		set
		{
			_expireMc = value;
			ExpireMcDateTime = ToDateTime(value);
		}
	}

	public DateTime LastMcDateTime { get; set; }
	public DateTime ExpireMcDateTime { get; set; }

	public UserData()
	{
		PartyList = new List<List<int>>();
		CardGroupBonusMpList = new List<int>();
		ClearedLocalIndexList = new List<int>();
		ClearedStageInfo = new SortedDictionary<int, SortedDictionary<int, SortedDictionary<int, int>>>();
		UpgradeStoneIndexDic = new Dictionary<int, int>();
		UltimateBookIndexDic = new Dictionary<int, int>();
	}

	public void AddClearedLocalIndex(int localIndex)
	{
		if (!ClearedLocalIndexList.Contains(localIndex))
		{
			ClearedLocalIndexList.Add(localIndex);
		}
	}

	public void SetClearedStageIndex(int local, int area, int stage, int difficulty)
	{
		AddClearedLocalIndex(local);
		SortedDictionary<int, SortedDictionary<int, int>> areaDic;
		if (!ClearedStageInfo.TryGetValue(local, out areaDic))
		{
			areaDic = new SortedDictionary<int, SortedDictionary<int, int>>();
			ClearedStageInfo.Add(local, areaDic);
		}
		SortedDictionary<int, int> stageDic;
		if (!areaDic.TryGetValue(area, out stageDic))
		{
			stageDic = new SortedDictionary<int, int>();
			areaDic.Add(area, stageDic);
		}
		stageDic[stage] = difficulty;
	}

	/// <summary>
	/// The cleared difficulty bits of a stage, 0 when none is cleared.
	/// </summary>
	public int GetCleardStageDifficulty(int local, int area, int stage)
	{
		SortedDictionary<int, SortedDictionary<int, int>> areaDic;
		SortedDictionary<int, int> stageDic;
		int difficulty = 0;
		if (ClearedStageInfo.TryGetValue(local, out areaDic) && areaDic.TryGetValue(area, out stageDic))
		{
			stageDic.TryGetValue(stage, out difficulty);
		}
		return difficulty;
	}

	private static DateTime ToDateTime(string value)
	{
		DateTime dateTime;
		if (!DateTime.TryParse(value, out dateTime))
		{
			return DateTime.MinValue;
		}
		return dateTime;
	}
}
