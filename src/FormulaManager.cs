/*
 * Static game formulas for card and monster stats, costs and mana. Most of them read
 * LocalDataManager tables by class, level, growth type or ultimate count. The methods stand alone
 * and share no state.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormulaManager 
{
	// 攻撃力　1.5秒毎の起動なので、合わせる篇？
	public static float GetAttackRandomValue()
	{
		// Random.Range with floats includes both ends, so the value lies from 4.75 to 5.25.
		return Random.Range(4.75f, 5.25f) ;
	}

	// 最大HP取得
	public static int GetCardMaxHp(int hp, int gutsLevel, float skillEffect)
	{
		float ret = hp;
		// Compounds 10% per level above 1: hp 100 at level 3 gives 110 and then 121, and
		// skillEffect scales the result. Level 1 or lower adds nothing.
		for (int i = 1; i < gutsLevel; i++)
		{
			ret += ret * 0.1f;
		}
		ret *= skillEffect;

		return (int)ret;
	}

	// 召喚費用取得
	public static int GetCardCost(int summonMp, int gutsLevel)
	{
		// Integer division comes first: summonMp 23 at level 2 gives 4 * 2 = 8.
		return ((summonMp / 5) * gutsLevel);
	}

	// ぺから　味方配置時取得するマナ　固定量
	public static int GetCardBonusMp(int cardClass, int ultimateCount)
	{
		CardBonusMpData cardBonusMpData = LocalDataManager.Instance.TryGetData<CardBonusMpData>(LocalDataManager.Type.CardBonusMp, cardClass);
		// ultimateCount indexes the class's list. When there is no row, or the count is past the
		// end of the list, the result is 0.
		if (null != cardBonusMpData && cardBonusMpData.BonusMpPerUltimate.Count > ultimateCount)
		{
			return cardBonusMpData.BonusMpPerUltimate[ultimateCount];
		}
		else
		{
			return 0;
		}
	}

	// ユニットの最大レベル取得
	public static int GetCardMaxLevel(int cardClass, int ultimateCount = 0)
	{
		CardMaxLevelPerClassData cardMaxLevelPerClassData = LocalDataManager.Instance.TryGetData<CardMaxLevelPerClassData>(LocalDataManager.Type.CardMaxLevelPerClass, cardClass);
		int maxLevel = 1;
		if (null != cardMaxLevelPerClassData)
		{
			// Each ultimate adds 5 levels, so a table max of 40 with 2 ultimates gives 50. With no
			// row the result is 1.
			maxLevel = cardMaxLevelPerClassData.MaxLevel + (ultimateCount * 5);
		}

		return maxLevel;
	}

	// ユニットのレベルによって、ステータス取得
	public static int GetCardAttack(int cardLevel, int cardClass, int growthType, int defaultAttack, float runeEffect, float guildEffect)
	{
		CardIncreaseRatePerGrowthTypeData data = LocalDataManager.Instance.TryGetData<CardIncreaseRatePerGrowthTypeData>(LocalDataManager.Type.CardIncreaseRatePerGrowthType, growthType);
		float increaseRate = data.IncreaseRate;
		float attackRate = defaultAttack * increaseRate;
		float devide = (((float)cardClass + 19f) * 10f);
		float level = cardLevel - 1;
		float baseValue = (float)defaultAttack;
		float runeTemp = runeEffect + 1f;
		float guildTemp = guildEffect + 1f;
		// Level 1 gives the base value, and each further level adds attackRate / ((class + 19) *
		// 10). Example: attack 100, rate 2, class 1, level 11 gives 200 / 200 * 10 + 100 = 110,
		// and a rune effect of 0.2 makes it 132.
		int rate = (int)(((attackRate / devide) * level + baseValue) * runeTemp * guildTemp);

		return rate;
	}
	
	// HP取得
	public static int GetCardHp(int cardLevel, int cardClass, int growthType, int defaultHp, float lifeRuneEffect, float guildEffect)
	{
		CardIncreaseRatePerGrowthTypeData data = LocalDataManager.Instance.TryGetData<CardIncreaseRatePerGrowthTypeData>(LocalDataManager.Type.CardIncreaseRatePerGrowthType, growthType);
		float increaseRate = data.IncreaseRate;
		float hpRate = defaultHp * increaseRate;
		float devide = (((float)cardClass + 19) * 10f);
		float level = cardLevel - 1;
		float baseValue = (float)defaultHp;
		float runeTemp = lifeRuneEffect + 1f;
		float guildTemp = guildEffect + 1f; 
		// Same shape as GetCardAttack, using HP and the life rune effect.
		int hp = (int)(((hpRate / devide) * level + baseValue) *  runeTemp * guildTemp);

		return hp;
	}

	// ユニットを売った金額の取得。
	public static  int GetCardPrice(int cardLevel,int cardClass,int cardUltimateCount)
	{
		CardPricePerClassData cardPricePerClassData = LocalDataManager.Instance.TryGetData<CardPricePerClassData>(LocalDataManager.Type.CardPricePerClass, cardClass);
		CardUpgradeNeedGoldData cardUpgradeNeedGoldData = LocalDataManager.Instance.TryGetData<CardUpgradeNeedGoldData>(LocalDataManager.Type.CardUpgradeNeedGold, cardLevel);
		int price = cardPricePerClassData.Price;
		price += (int)(cardUpgradeNeedGoldData.AccNeedGold * 0.1f);
		// The 75% share is truncated before it is multiplied. Price 1000, AccNeedGold 500 and 2
		// ultimates give 1000 + 50 + 750 * 2 = 2550.
		price += (int)(cardPricePerClassData.Price * 0.75f)* cardUltimateCount;
		return price;
	}

	// ルーン装着取得取得の取得
	public static int GetCardMaxRuneSlot(int cardClass, int ultimateCount)
	{
		// The ultimate count chooses the table row, and the class then picks the slot count inside
		// that row.
		CardMaxRuneSlotData cardMaxRuneSlotData = LocalDataManager.Instance.TryGetData<CardMaxRuneSlotData>(LocalDataManager.Type.CardMaxRuneSlot, ultimateCount);
		int ret = cardMaxRuneSlotData.GetSlotCount(cardClass);
		return ret;
	}

	// モンスターは3vs3にて、関連づいたモンスターのトレードを行ってもらう為、Hp攻撃を変動でも変える為
	public static int GetMonsterAttack(int sizeValue, int defaultAttack)
	{
		// sizeValue is per thousand, so 1500 scales an attack of 100 to 150.
		return (int)(defaultAttack * (sizeValue / 1000f));
	}

	public static int GetMonsterHp(int sizeValue, int defaultHp)
	{
		return (int)(defaultHp * (sizeValue / 1000f));
	}

	/// <summary>
	/// Sums BonusMp over non-null cards, then raises the sum by a percentage chosen by the largest
	/// number of cards sharing one Origin. A base value and guild bonuses are added after that and
	/// are not affected by the percentage.
	/// </summary>
	public static int GetCardGroupBonusMp(List<CardData> cardDataList, int guildAltarLevel, int guildCheerCount)
	{
		int bonusMp = 0;
		Dictionary<string, int> originCount = new Dictionary<string, int>();
		for (int index = 0; index < cardDataList.Count; index++)
		{
			if (null == cardDataList[index])
			{
				continue;
			}
			bonusMp += cardDataList[index].BonusMp;

			if (!originCount.ContainsKey(cardDataList[index].Origin))
			{
				originCount.Add(cardDataList[index].Origin, 1);
			}
			else
			{
				originCount[cardDataList[index].Origin]++;
			}
		}

		// ペットボーナス
		int maxCardCount = 0;
		foreach (KeyValuePair<string,int> pair in originCount)
		{
			if (maxCardCount < pair.Value)
			{
				maxCardCount = pair.Value;
			}
		}

		float originBonusRate = 1f;
		OriginBonusMpData originBonusMpData = LocalDataManager.Instance.TryGetData<OriginBonusMpData>(LocalDataManager.Type.OriginBonusMp, maxCardCount);
		if (null != originBonusMpData)
		{
			originBonusRate += ((float)originBonusMpData.Count / 100f);
		}
		// Example: bonuses 10, 10, 10 with origins A, A, B give a sum of 30 and a largest group of
		// 2. A table Count of 20 makes the rate 1.2 and the result 36.
		bonusMp = (int)(bonusMp * originBonusRate);

		// base値はペット関係なく加算
		CardBonusMpBaseValueData cardBonusMpBaseValueData = LocalDataManager.Instance.TryGetData<CardBonusMpBaseValueData>(LocalDataManager.Type.CardBonusMpBaseValue, 0);
		if (null != cardBonusMpBaseValueData)
		{
			bonusMp += cardBonusMpBaseValueData.BaseValue;
		}

		int exceptPetBonus = 0;
		if (0 < guildAltarLevel)
		{
			GuildAltarEffectPerLevelData guildAltarEffectPerLevelData = LocalDataManager.Instance.TryGetData<GuildAltarEffectPerLevelData>(LocalDataManager.Type.GuildAltarEffectPerLevel, guildAltarLevel );
			if (null != guildAltarEffectPerLevelData)
			{
				exceptPetBonus = guildAltarEffectPerLevelData.MpBonus;
			}
		}
		if (0 < guildCheerCount)
		{
			// Each cheer adds a flat 50 on top of the altar bonus.
			exceptPetBonus += (guildCheerCount * 50);
		}

		return bonusMp + exceptPetBonus;
	}
}
