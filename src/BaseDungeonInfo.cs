using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Common part of the daily and event dungeon infos that DungeonController switches between:
/// the selected difficulty and party (set by the select popup's broadcasts) and the pages the
/// select popup shows.
/// </summary>
public abstract class BaseDungeonInfo : MonoBehaviour {

    protected Type_StageDifficultyLevelIndex    _selectedStageDifficultyLevelIndex      = Type_StageDifficultyLevelIndex.Easy;
    protected int                               _selectedUserCardGroup                  = 0;

    public abstract void RequestDungeon(int localIndex);
    public abstract void RequestDungeonStageData(int dungeonId);
    public abstract void StartDungeon();
    public abstract void SetStageDifficulty(Type_StageDifficultyLevelIndex index);

    /// <summary>
    /// The select popup starts at Easy.
    /// </summary>
    protected void SetStageDifficultyLevelIndex(Type_StageDifficultyLevelIndex index) {
        _selectedStageDifficultyLevelIndex = index;
    }

    /// <summary>
    /// Both infos receive the broadcast; only the enabled one (the dungeon being shown) answers
    /// with its reward page.
    /// </summary>
    protected void SetStageDifficultyLevelIndex_eventDungeon(Type_StageDifficultyLevelIndex index) {
        _selectedStageDifficultyLevelIndex = index;
        if (enabled) {
            SetStageDifficulty(index);
        }
    }

    protected void SetUserCardGroupIndex(int index) {
        _selectedUserCardGroup = index;
    }

    /// <summary>
    /// clearedLevelIndex holds one bit per cleared difficulty (2 to the power of its index); the
    /// indices are the stage rows, used for the weapon rate table. Bp, Attribute and stageName are
    /// left to the caller.
    /// </summary>
    protected DifficultData GetDifficultData(int clearedLevelIndex, int easyIndex, int normalIndex, int hardIndex, int veryHardIndex) {
        DifficultData difficultData = new DifficultData();

        SetDifficultInfo(difficultData.EasyDifficultInfo, clearedLevelIndex, Type_StageDifficultyLevelIndex.Easy, easyIndex);
        SetDifficultInfo(difficultData.NormalDifficultInfo, clearedLevelIndex, Type_StageDifficultyLevelIndex.Normal, normalIndex);
        SetDifficultInfo(difficultData.HardDifficultInfo, clearedLevelIndex, Type_StageDifficultyLevelIndex.Hard, hardIndex);
        SetDifficultInfo(difficultData.VeryhardDifficultInfo, clearedLevelIndex, Type_StageDifficultyLevelIndex.VeryHard, veryHardIndex);

        return difficultData;
    }

    private void SetDifficultInfo(DifficultData.DifficultInfo info, int clearedLevelIndex, Type_StageDifficultyLevelIndex level, int stageIndex) {
        info.IsClear = 0 != (clearedLevelIndex & (1 << (int)level));

        StageWeaponRateData weaponRateData = LocalDataManager.Instance.TryGetData<StageWeaponRateData>(LocalDataManager.Type.StageWeaponRate, stageIndex);
        if (null != weaponRateData) {
            info.SlashAmplifier     = weaponRateData.Slash;
            info.AssaultAmplifier   = weaponRateData.Pierce;
            info.BlowAmplifier      = weaponRateData.Impact;
            info.BowAmplifier       = weaponRateData.Bow;
            info.GunAmplifier       = weaponRateData.Gun;
            info.MagicAmplifier     = weaponRateData.Magic;
            info.CureAmplifier      = weaponRateData.Healer;
        }
    }

    /// <summary>
    /// One page per saved party; a slot with no card, or a card not found, is null.
    /// </summary>
    protected PartyPage GetPartyPage() {
        PartyPage partyPage = new PartyPage();
        partyPage.PartyPageList = new List<PartyData>();

        List<List<int>> partyList = Singleton<UserManager>.Instance.UserData.PartyList;
        for (int i = 0; i < partyList.Count; i++) {
            PartyData partyData = new PartyData();
            partyData.PartyMemberList = new List<PartyMember>();

            for (int j = 0; j < partyList[i].Count; j++) {
                PartyMember member = null;
                if (0 < partyList[i][j]) {
                    CardData cardData = Singleton<UserManager>.Instance.GetCardData(partyList[i][j]);
                    if (null != cardData) {
                        member              = new PartyMember();
                        member.illustId     = cardData.Index.ToString();
                        member.attribute    = cardData.Attribute;
                        member.job          = cardData.AttackType;
                        member.level        = cardData.Level;
                        member.grade        = cardData.Class;
                        member.hp           = cardData.Hp;
                        member.attack       = cardData.Attack;
                    }
                }
                partyData.PartyMemberList.Add(member);
            }

            partyData.bonusMP = Singleton<UserManager>.Instance.UserData.CardGroupBonusMpList[i];
            partyPage.PartyPageList.Add(partyData);
        }

        return partyPage;
    }

    /// <summary>
    /// Monster drops are listed once each, in order of first appearance; runes and upgrade stones
    /// as they are.
    /// </summary>
    protected RewardPage GetRewardPage(List<int> dropMonsters, List<int> dropRunes, List<int> dropUpgradeStones) {
        RewardPage rewardPage = new RewardPage();
        rewardPage.rewardCard = new List<int>();
        rewardPage.rewardRune = new List<int>(dropRunes);
        rewardPage.rewardUpgradeStone = new List<int>(dropUpgradeStones);

        for (int i = 0; i < dropMonsters.Count; i++) {
            if (!rewardPage.rewardCard.Contains(dropMonsters[i])) {
                rewardPage.rewardCard.Add(dropMonsters[i]);
            }
        }

        return rewardPage;
    }
}
