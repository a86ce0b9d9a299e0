/*
 * Sets up the tutorial stage locally, with no server request. It fixes the selection to local 1,
 * area 1, stage 1 on Easy and resets the weapon amplifiers. It builds two waves from one
 * hard-coded monster index, puts every owned card in the index list, and makes five preset cards
 * from card table copies. After SetStageData it sends the NextScene message straight from Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadingScene_Tutorial : MonoBehaviour
{
    void Start()
    {
        StageInfoManager.Instance.StageNormal.SelectedLocalIndex = 1;
        StageInfoManager.Instance.StageNormal.SelectedAreaIndex = 1;
        StageInfoManager.Instance.StageNormal.SelectedStageIndex = 1;
        StageInfoManager.Instance.SelectedDifficultyLevelIndex = Type_StageDifficultyLevelIndex.Easy;
        // The stage index is derived from the fixed selection in the same way as for a normal
        // stage.
        StageInfoManager.Instance.StageNormal.SelectedIndex = StageInfoManager.Instance.GetStageIndex(
            StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
            StageInfoManager.Instance.StageNormal.SelectedAreaIndex,
            StageInfoManager.Instance.StageNormal.SelectedStageIndex,
            (int)StageInfoManager.Instance.SelectedDifficultyLevelIndex
            );

        StageInfoManager.Instance.ResetWeaponTypeAmplifier();

        StagePlayData stagePlayData = new StagePlayData();

        List<List<List<int>>> waveInfo = new List<List<List<int>>>();

        List<List<int>> wave = new List<List<int>>();
        List<int> waveData = new List<int>();

        //1웨이브 준비
        //monsterIndex / count
        //몬스터의 인덱스는 몬스터 정보(index 눌러서 찾기)에서 확인
        waveData.Add(12000001);
        waveData.Add(1);

        // The same waveData list object is added five times, so every entry in this wave shares
        // one [monster, 1] list.
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);

        waveInfo.Add(wave);

        //2웨이브 준비
        wave = new List<List<int>>();

        // A fresh list, so the ten entries of wave two do not share the list used by wave one.
        waveData = new List<int>();
        //monsterIndex / count
        waveData.Add(12000001);
        waveData.Add(1);

        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);
        wave.Add(waveData);

        waveInfo.Add(wave);

        stagePlayData.WaveMonsterInfo = waveInfo;

        List<int> waveTimeInfo = new List<int>();
        // One time entry per wave, two in all.
        waveTimeInfo.Add(1);
        waveTimeInfo.Add(1);
        stagePlayData.WaveTimeInfo = waveTimeInfo;

        List<int> cardIndexList = new List<int>();
        // Collects the index of every owned card, not a selected card group.
        for (int i = 0; i < Singleton<UserManager>.Instance.GetCardList().Count; i++)
        {
            cardIndexList.Add(Singleton<UserManager>.Instance.GetCardList()[i].Index);
        }
        stagePlayData.UserCardIndexList = cardIndexList;

        //몬스터 리젠 정보
        stagePlayData.MonsterGroupCountRandomMin = 20;
        // Min equals max, so the group count range is the single value 20; the delay range below
        // is likewise 0 to 0.
        stagePlayData.MonsterGroupCountRandomMax = 20;

        //몬스터 리젠 시간
        stagePlayData.MonsterGroupDelayRandomMin = 0;
        stagePlayData.MonsterGroupDelayRandomMax = 0;

        stagePlayData.DropUpgradeStone = new Dictionary<int, int>();

	    // Builds a tutorial card from the Copy() of a table entry: level 1, no ultimates, the
	    // given pet id and a null rune list. It returns null when the card table has no such
	    // entry.
	    System.Func<int, ulong, CardData> createCard = (int cardIndex, ulong monsterIndex) =>
		{
			CardData cardData = null;
			CardData originalCardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, cardIndex);
			if (originalCardData != null)
			{
				cardData = originalCardData.Copy();
				cardData.Level = 1;
				cardData.UltimateCount = 0;
				cardData.PetId = monsterIndex;
				cardData.RuneList = null;
			}
			return cardData;
		};

	    List<CardData> userCardList = new List<CardData>();
	    // The five cards are added in this fixed order; a missing table entry adds null to the
	    // list.
	    userCardList.Add(createCard(11000200, 12000144));		// 유리
	    userCardList.Add(createCard(11000193, 12000156));		// 여설
	    userCardList.Add(createCard(11000196, 12000159));		// 나인하르트
	    userCardList.Add(createCard(11000191, 12000172));		// 오브라인
	    userCardList.Add(createCard(11000197, 12000173));		// 바레트

        // The preset cards, not the owned ones, are passed as the card data here.
        StageInfoManager.Instance.SetStageData(stagePlayData, userCardList);

        // Sent immediately, without waiting a frame.
        transform.SendMessage(MessageID.LoadingMsg.NextScene.ToString(), (SceneIndex.Stage).ToString());
    }
}
