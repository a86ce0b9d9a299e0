/*
 * Daily event stage row: day, difficulty, wave list, attribute, stamina cost, rewards and upgrade
 * stone drop settings. SetJson splits the pairs in "drop_upgrade_list" into two parallel lists,
 * stone index and probability, and GetJsonData joins them back into pairs, so both lists must stay
 * the same length and order.
 */
using System;
using System.Collections.Generic;


public class DailyEventStageData : BaseData
{
	public DailyEventStageData() { }

	/// <summary>
	/// 해당 요일. 월요일 = 0
	/// </summary>
	public int Week { get; set; }

	/// <summary>
	/// 난이도 단위
	/// </summary>
	public Type_StageDifficultyLevelIndex DifficultyIndex { get; set; }

	/// <summary>
	/// 실제난이도
	/// </summary>
	public List<int> WaveList { get; set; }

	public Type_Attribute Attribute { get; set; }

	/// <summary>
	/// 스태미너 소모량
	/// </summary>
	public int UseBp { get; set; }

	public int Exp { get; set; }

	public int Gold { get; set; }

	public int Stuff { get; set; }

	/// <summary>
	/// 강화석 드랍 확률
	/// </summary>
	public int DropUpgradeStoneProbability{ get; set; }

	/// <summary>
	/// 내림차순으로 되어있는 리스트에서 drop_upgrade_probability에따라 나온 강화석을 사용한다.
	/// </summary>
	public List<int> DropUpgradeStoneList { get; set; }

	/// <summary>
	/// DropUpgradeStoneList에 연결하여 확률을 나열한{ 강화석인덱스, 드롭확률 } 목록.
	/// </summary>
	public List<int> DropUpgradeStoneProbabilityList { get; set; }

	public int ResourceIndex { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Index			= Convert.ToInt32(json["index"]);
		Week			= Convert.ToInt32(json["week"]);
		// Difficulty arrives as an integer and is cast to the enum; attribute arrives as an enum
		// name, and Enum.Parse throws on an unknown one.
		DifficultyIndex = (Type_StageDifficultyLevelIndex)Convert.ToInt32(json["difficulty"]);
		WaveList		= new List<int>((int[])json["wave_list"]);
		Attribute		= (Type_Attribute)System.Enum.Parse(typeof(Type_Attribute), Convert.ToString(json["attribute"]));
		UseBp			= Convert.ToInt32(json["use_bp"]);
		Exp				= Convert.ToInt32(json["exp"]);
		Gold			= Convert.ToInt32(json["gold"]);
		Stuff			= Convert.ToInt32(json["stuff"]);

		DropUpgradeStoneProbability = Convert.ToInt32(json["drop_upgrade_probability"]);

		DropUpgradeStoneList = new List<int>();
		DropUpgradeStoneProbabilityList = new List<int>();
		// Each inner array is [stone index, probability]; e.g. [[101, 70], [102, 30]] gives stone
		// list 101, 102 and probability list 70, 30. A missing or differently typed value leaves
		// both lists empty rather than null.
		int[][] arrayDrop = json["drop_upgrade_list"] as int[][];
		if(arrayDrop != null)
		{
			for(int i = 0; i < arrayDrop.Length; i++)
			{
				DropUpgradeStoneList.Add(arrayDrop[i][0] );
				DropUpgradeStoneProbabilityList.Add( arrayDrop[i][1] );
			}
		}

		ResourceIndex = Convert.ToInt32(json["resource"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("index",			Index);
		json.Add("week",			Week);
		json.Add("difficulty",		(int)DifficultyIndex);
		// Written as an array, the type SetJson casts "wave_list" to.
		json.Add("wave_list",		WaveList.ToArray());
		json.Add("attribute",		Attribute.ToString());
		json.Add("use_bp",			UseBp);
		json.Add("exp",				Exp);
		json.Add("gold",			Gold);
		json.Add("stuff",			Stuff);
		json.Add("drop_upgrade_probability",	DropUpgradeStoneProbability);

		// Pair count follows the stone list, so the probability list needs at least as many
		// entries, in the same order.
		int[][] array = new int[DropUpgradeStoneList.Count][];
		for(int i = 0; i < DropUpgradeStoneList.Count; i++)
		{
			array[i] = new int[2];
			array[i][0] = DropUpgradeStoneList[i];
			array[i][1] = DropUpgradeStoneProbabilityList[i];
		}
		json.Add("drop_upgrade_list",	array);
		json.Add("resource",			ResourceIndex);
		return json;
	}
}
