/*
 * Shows the stage result popup and turns a StageCompensationData into a RootingData that it
 * broadcasts from the root. CreatecClearPopup builds the popup when none exists: the guild-war
 * prefab for Guild stages and the generic one otherwise. Start builds it early, and each handler
 * calls it again so it is rebuilt after ContinueStage destroys it. Clear handlers add experience
 * percentages and send SetClearData; QuestFail sends loot only to SetFailedData.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultUI : MonoBehaviour
{
    /// <summary>
    /// Null means the popup has not been built yet or has been destroyed.
    /// </summary>
    private GameObject _clearPopup;
    
    void Start()
    {
        CreatecClearPopup();
    }

    void QuestCompensation(StageCompensationData stageCompensationData)
    {
        CreatecClearPopup();

        _clearPopup.SetActive(true);
        Singleton<SoundManager>.Instance.PlayFxBGM(SoundManager.BGM.BGM_FX_Stage_Clear);
        
        RootingData data = new RootingData
        {
            Gold = stageCompensationData.EarnedGold, 
            exp = stageCompensationData.EarnedExp, 
            levelupCount = stageCompensationData.LevelUpCount, 
            EarnRuneId = stageCompensationData.RundIndex.ToString(), 
            EarnMonsterCardId = stageCompensationData.MonsterIndex.ToString(),
            earnMonstersAttribute = stageCompensationData.MonsterAttribute,
            guildMaterialCount = stageCompensationData.GuildStuff,
            eventCardName = stageCompensationData.EventCardName
        };
        
        // Progress within the level before the stage. Example: PreMinExp 100, PreNextMinExp 300
        // and PreExp 150 give 50/200 = 0.25. A zero-width range gives 0 instead of the NaN or
        // infinity a float division would produce.
        if( stageCompensationData.PreNextMinExp - stageCompensationData.PreMinExp == 0)
            data.currentExpPercentage = 0f;
        else
            data.currentExpPercentage = (float)(stageCompensationData.PreExp - stageCompensationData.PreMinExp) / (float)(stageCompensationData.PreNextMinExp - stageCompensationData.PreMinExp);

        // The same ratio using values after the stage. Example: MinExp 300, NextMinExp 700 and Exp
        // 400 give 0.25.
        if( stageCompensationData.NextMinExp - stageCompensationData.MinExp == 0)
            data.earnedPercentageExp = 0f;
        else
            data.earnedPercentageExp = (float)(stageCompensationData.Exp - stageCompensationData.MinExp) / (float)(stageCompensationData.NextMinExp - stageCompensationData.MinExp); 
        
        data.EarnedUpgradeStone = new List<EarnedUpgradeStone>();
        // Each dictionary entry becomes one record: the key becomes the string index and the value
        // becomes the count. The order follows the dictionary's enumeration.
        foreach( KeyValuePair<int, int> item in stageCompensationData.UpgradeStoneIndex )
        {
            EarnedUpgradeStone earnedUpgradeStone = new EarnedUpgradeStone
            {
                upgradeStoneIndex = item.Key.ToString(),
                upgradeStoneCount = item.Value
            };
            data.EarnedUpgradeStone.Add(earnedUpgradeStone);
        }

        // BroadcastMessage passes data as the single argument to every SetClearData method under
        // the root.
        transform.root.BroadcastMessage(MessageID.StageMsg.SetClearData.ToString(), data);

        // The appraisal popup is skipped after either tutorial stage.
        if( StageInfoManager.StageType.Tutorial_1 != StageInfoManager.Instance.CurrentStageType &&
            StageInfoManager.StageType.Tutorial_2 != StageInfoManager.Instance.CurrentStageType )
        {
            // 튜토리얼 클리어 시는 평가 안 문구가 보이면 안된다.
            Singleton<PopupManager>.Instance.ShowAppraisalPopup(false);
        }
    }

    /// <summary>
    /// Same as QuestCompensation, except it sets cp instead of eventCardName and shows no appraisal
    /// popup.
    /// </summary>
    void GuildAttackCompensation(StageCompensationData stageCompensationData)
    {
        CreatecClearPopup();
        
        _clearPopup.SetActive(true);
        Singleton<SoundManager>.Instance.PlayFxBGM(SoundManager.BGM.BGM_FX_Stage_Clear);

        RootingData data = new RootingData
        {
            Gold = stageCompensationData.EarnedGold,
            exp = stageCompensationData.EarnedExp,
            levelupCount = stageCompensationData.LevelUpCount,
            EarnRuneId = stageCompensationData.RundIndex.ToString(),
            EarnMonsterCardId = stageCompensationData.MonsterIndex.ToString(),
            earnMonstersAttribute = stageCompensationData.MonsterAttribute,
            guildMaterialCount = stageCompensationData.GuildStuff,
            cp = stageCompensationData.GuildCp
        };

        if( stageCompensationData.PreNextMinExp - stageCompensationData.PreMinExp == 0)
            data.currentExpPercentage = 0f;
        else
            data.currentExpPercentage = (float)(stageCompensationData.PreExp - stageCompensationData.PreMinExp) / (float)(stageCompensationData.PreNextMinExp - stageCompensationData.PreMinExp);
    
        if( stageCompensationData.NextMinExp - stageCompensationData.MinExp == 0)
            data.earnedPercentageExp = 0f;
        else
            data.earnedPercentageExp = (float)(stageCompensationData.Exp - stageCompensationData.MinExp) / (float)(stageCompensationData.NextMinExp - stageCompensationData.MinExp);
       
        data.EarnedUpgradeStone = new List<EarnedUpgradeStone>();
        foreach( KeyValuePair<int, int> item in stageCompensationData.UpgradeStoneIndex)
        {
            EarnedUpgradeStone earnedUpgradeStone = new EarnedUpgradeStone();
            earnedUpgradeStone.upgradeStoneIndex = item.Key.ToString();
            earnedUpgradeStone.upgradeStoneCount = item.Value;
            data.EarnedUpgradeStone.Add(earnedUpgradeStone);
        }

        transform.root.BroadcastMessage(MessageID.StageMsg.SetClearData.ToString(), data);
    }

    /// <summary>
    /// Experience, level-up count and both percentages are left unset here. Only loot fields are
    /// filled before SetFailedData is sent.
    /// </summary>
    void QuestFail(StageCompensationData stageCompensationData)
    {
        CreatecClearPopup();

        _clearPopup.SetActive(true);
        Singleton<SoundManager>.Instance.PlayFxBGM(SoundManager.BGM.BGM_FX_Stage_Fail);

        RootingData data = new RootingData
        {
            Gold = stageCompensationData.EarnedGold,
            EarnRuneId = stageCompensationData.RundIndex.ToString(),
            EarnMonsterCardId = stageCompensationData.MonsterIndex.ToString(),
            earnMonstersAttribute = stageCompensationData.MonsterAttribute,
            guildMaterialCount = stageCompensationData.GuildStuff,
        };
        
        data.EarnedUpgradeStone = new List<EarnedUpgradeStone>();
        foreach( KeyValuePair<int, int> item in stageCompensationData.UpgradeStoneIndex)
        {
            EarnedUpgradeStone earnedUpgradeStone = new EarnedUpgradeStone();
            earnedUpgradeStone.upgradeStoneIndex = item.Key.ToString();
            earnedUpgradeStone.upgradeStoneCount = item.Value;
            data.EarnedUpgradeStone.Add(earnedUpgradeStone);
        }

        transform.root.BroadcastMessage(MessageID.StageMsg.SetFailedData.ToString(), data);
    }

    void CreatecClearPopup()
    {
        if( null == _clearPopup )
        {
            // Only Guild uses a different prefab; every other type, listed or not, falls to the
            // generic ClearPopup.
            switch( StageInfoManager.Instance.CurrentStageType)
            {
            case StageInfoManager.StageType.Normal :
            case StageInfoManager.StageType.DailyDungeon :            
            case StageInfoManager.StageType.Tutorial_1 :
            case StageInfoManager.StageType.Tutorial_2 :
            case StageInfoManager.StageType.EventDungeon :            
            default :
                _clearPopup = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, "ClearPopup");
                break;
            case StageInfoManager.StageType.Guild :
                _clearPopup = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, "ClearPopup_guildWar");
                break;
            }
            
            // Setting Transform.parent keeps the world scale, so localScale is reset to one to
            // undo the adjustment.
            _clearPopup.transform.parent = transform;
            _clearPopup.transform.localScale = Vector3.one;
        }
    }

    void ContinueStage()
    {
        // After Destroy, Unity's null check reports the field as null from the end of the frame
        // on, so the next handler builds a new popup.
        if( null != _clearPopup )
            Destroy(_clearPopup);
    }
}
