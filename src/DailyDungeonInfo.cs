/*
 * Builds the daily dungeon's data from local DailyEventStage rows and hands it to the world map UI
 * by broadcast messages. Every request first reloads _dailyDungeonStageDataList through
 * LoadDailyDungeonStageData, so the dictionary always holds the rows of the last day loaded, keyed
 * by difficulty, and _dailyDungeonId names that day. RequestDungeon loads today from server time,
 * and RequestDungeonStageData loads the day it is given. SetStageDifficulty and StartDungeon only
 * read what was loaded last, so one of the two requests must run before them. A difficulty with no
 * row reads as 0 for both its stage index and its AP cost.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Daily dungeon side of the world map and lobby. Today's dungeon is the DailyEventStage rows whose
/// Week is the server date's day of the week (0 Sunday to 6 Saturday), one row per difficulty; the
/// week day is the dungeon id. There is no list packet, so nothing is cleared in advance.
/// </summary>
public class DailyDungeonInfo : BaseDungeonInfo {

    /// <summary>
    /// Cleared and refilled by every load. When two rows share a Week and a DifficultyIndex, the
    /// later row in the list overwrites the earlier one.
    /// </summary>
    private Dictionary<Type_StageDifficultyLevelIndex, DailyEventStageData>    _dailyDungeonStageDataList  = new Dictionary<Type_StageDifficultyLevelIndex, DailyEventStageData>();
    /// <summary>
    /// Stays -1 until the first load; after that it holds the week day loaded last.
    /// </summary>
    private int                                                                 _dailyDungeonId             = -1;

    public override void RequestDungeon(int localIndex) {
        LoadDailyDungeonStageData((int)ServerTimeManager.Instance.GetServerDateTime().DayOfWeek);

        DailyDungeonData dailyDungeonData = new DailyDungeonData();
        dailyDungeonData.ClearProgress = 0;
        dailyDungeonData.EachDiffNeedAP = new int[4];
        // Slot (int)i - 1 holds difficulty i. The four slots fit only when Easy to VeryHard cast
        // to 1 to 4, so Easy lands in [0] and VeryHard in [3]. A difficulty with no row leaves its
        // slot at 0.
        for (Type_StageDifficultyLevelIndex i = Type_StageDifficultyLevelIndex.Easy; i <= Type_StageDifficultyLevelIndex.VeryHard; i++) {
            dailyDungeonData.EachDiffNeedAP[(int)i - 1] = GetNeedAp(i);
        }
        dailyDungeonData.DailyDungeonId = _dailyDungeonId;

        // With DontRequireReceiver, Unity raises no error when nothing under the root handles the
        // message.
        transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetDailyDungeonData.ToString(), dailyDungeonData, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Shows the select page of the dungeon given; nothing is shown when it has no Easy row.
    /// </summary>
    public override void RequestDungeonStageData(int dungeonId) {
        LoadDailyDungeonStageData(dungeonId);

        DailyEventStageData easyData = null;
        // Returning here broadcasts nothing, but the dictionary has already been reloaded for
        // dungeonId. StartDungeon and SetStageDifficulty now see that day's rows, which may be
        // none.
        if (!_dailyDungeonStageDataList.TryGetValue(Type_StageDifficultyLevelIndex.Easy, out easyData)) {
            return;
        }

        // The reward page gets two empty lists and only the Easy row's upgrade stones.
        // SetStageDifficulty later swaps in the page of the chosen difficulty.
        SelectData selectData = new SelectData() {
            DungeonType     = Type_Dungeon.DailyDungeon,
            Ddata           = GetDifficultData(0, GetIndex(Type_StageDifficultyLevelIndex.Easy), GetIndex(Type_StageDifficultyLevelIndex.Normal), GetIndex(Type_StageDifficultyLevelIndex.Hard), GetIndex(Type_StageDifficultyLevelIndex.VeryHard)),
            Ppage           = GetPartyPage(),
            Rpage           = GetRewardPage(new List<int>(), new List<int>(), easyData.DropUpgradeStoneList)
        };
        // The costs are written after GetDifficultData returns and come from each row's UseBp, so
        // a missing difficulty shows 0.
        selectData.Ddata.EasyDifficultInfo.Bp = GetNeedAp(Type_StageDifficultyLevelIndex.Easy);
        selectData.Ddata.NormalDifficultInfo.Bp = GetNeedAp(Type_StageDifficultyLevelIndex.Normal);
        selectData.Ddata.HardDifficultInfo.Bp = GetNeedAp(Type_StageDifficultyLevelIndex.Hard);
        selectData.Ddata.VeryhardDifficultInfo.Bp = GetNeedAp(Type_StageDifficultyLevelIndex.VeryHard);
        // Every difficulty shows the Easy row's attribute.
        selectData.Ddata.Attribute = easyData.Attribute;
        selectData.Ddata.stageName = "Daily Dungeon";

        // No SendMessageOptions is passed here, so Unity's default RequireReceiver applies, unlike
        // the broadcast in RequestDungeon.
        transform.root.BroadcastMessage(MessageID.WorldmapMsg.setCharacterSelectPage_eventDungeon.ToString(), selectData);
    }

    public override void StartDungeon() {
        // Owning fewer than five cards blocks entry: 4 shows the popup, while 5 passes.
        if (5 > Singleton<UserManager>.Instance.GetCardList().Count) {
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_NotEnoughPartyMember);
            return;
        }

        DailyEventStageData data = null;
        // The selected difficulty must have a row in the last day loaded. Without one, nothing
        // happens and no popup is shown.
        if (!_dailyDungeonStageDataList.TryGetValue(_selectedStageDifficultyLevelIndex, out data)) {
            return;
        }

        // StageInfoManager carries the whole selection into the Loading scene, so every value must
        // be set before LoadScene runs.
        StageInfoManager.Instance.SelectedUserCardGroupIndex = _selectedUserCardGroup;
        StageInfoManager.Instance.SelectedDifficultyLevelIndex = _selectedStageDifficultyLevelIndex;
        StageInfoManager.Instance.SelectedBp = data.UseBp;
        StageInfoManager.Instance.StageDailyDungeon.ResourceNumber = data.ResourceIndex;
        StageInfoManager.Instance.CurrentStageType = StageInfoManager.StageType.DailyDungeon;
        StageInfoManager.Instance.DungeonBeginScene = Singleton<SceneManager>.Instance.CurrentSceneName;

        // The amplifiers are reset first, so a stage without a StageWeaponRate row (looked up by
        // the row's Index) gets the reset values rather than the previous stage's.
        StageInfoManager.Instance.ResetWeaponTypeAmplifier();

        StageWeaponRateData stageWeaponRateData = LocalDataManager.Instance.TryGetData<StageWeaponRateData>(LocalDataManager.Type.StageWeaponRate, data.Index);
        if (null != stageWeaponRateData) {
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Slash]    = stageWeaponRateData.Slash;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Pierce]   = stageWeaponRateData.Pierce;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Impact]   = stageWeaponRateData.Impact;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Bow]      = stageWeaponRateData.Bow;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Gun]      = stageWeaponRateData.Gun;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Magic]    = stageWeaponRateData.Magic;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Healer]   = stageWeaponRateData.Healer;
        }

        Singleton<SceneManager>.Instance.LoadScene("Loading");
    }

    public override void SetStageDifficulty(Type_StageDifficultyLevelIndex index) {
        DailyEventStageData data = null;
        // A difficulty without a row sends nothing, and the reward popup keeps the page it had.
        if (_dailyDungeonStageDataList.TryGetValue(index, out data)) {
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetRewardPopupData.ToString(), GetRewardPage(new List<int>(), new List<int>(), data.DropUpgradeStoneList));
        }
    }

    /// <summary>
    /// Scans every DailyEventStage row. For example, week 3 keeps the rows whose Week is 3, keyed
    /// by their DifficultyIndex. A week with no rows leaves the dictionary empty but still sets
    /// _dailyDungeonId.
    /// </summary>
    private void LoadDailyDungeonStageData(int week) {
        _dailyDungeonId = week;
        _dailyDungeonStageDataList.Clear();

        List<DailyEventStageData> list = LocalDataManager.Instance.TryGetList<DailyEventStageData>(LocalDataManager.Type.DailyEventStage);
        for (int i = 0; i < list.Count; i++) {
            if (list[i].Week == week) {
                _dailyDungeonStageDataList[list[i].DifficultyIndex] = list[i];
            }
        }
    }

    /// <summary>
    /// Returns 0 when the difficulty has no row in the last day loaded.
    /// </summary>
    private int GetIndex(Type_StageDifficultyLevelIndex levelIndex) {
        DailyEventStageData data = null;
        _dailyDungeonStageDataList.TryGetValue(levelIndex, out data);
        return (null != data) ? data.Index : 0;
    }

    /// <summary>
    /// Returns the row's UseBp, or 0 when the difficulty has no row, so a missing difficulty looks
    /// free.
    /// </summary>
    private int GetNeedAp(Type_StageDifficultyLevelIndex levelIndex) {
        DailyEventStageData data = null;
        _dailyDungeonStageDataList.TryGetValue(levelIndex, out data);
        return (null != data) ? data.UseBp : 0;
    }
}
