/*
 * Derives from WaveManager_Normal, so QuestClear handling, Compensate and ContinueStageImpl come
 * from it, while setup and the wave hooks are replaced by copies with tutorial steps added. While
 * IsTutorial is true, wave index 0's notice starts Tutorial_Sub_4_2 and index 1's notice advances
 * the tutorial twice, once at once and once a frame later. Unlike the first tutorial, the last
 * wave broadcasts only QuestClear, with no direct QuestCompensation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Second tutorial stage (the first play of 1-1-1), reported like a normal stage; besides the tutorial
/// steps it scales starting mana by a continue bonus.
/// </summary>
public class WaveManager_Tutorial_2 : WaveManager_Normal
{
    /// <summary>
    /// Within this class it is only set, to true, in StartImpl; it gates the tutorial steps in
    /// FinishActionWaveNoticeImpl.
    /// </summary>
    public bool IsTutorial
    {
        get;
        set;
    }

    /// <summary>
    /// Hides WaveManager_Normal's _bossWave; these overrides read and write this field, not the
    /// inherited one.
    /// </summary>
    bool _bossWave = false;

    private void UserDied()
    {
        // Reports failure with local data and no packet, like the other stage managers.
        transform.root.BroadcastMessage(MessageID.StageMsg.QuestFail.ToString(), GetFailedCompensationData());
    }

    protected override void StartImpl()
    {
        IsTutorial = true;

        PoolManager.Pools["DamageLabel"].Spawn("DamageLabel");

        PotentialUpgradeData potentialGainMpData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade,
            1);
    	PotentialUpgradeData potentialLevelCostData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade,
            2);

        PotentialLevel = 1;
        PotentialGainMpRate = potentialGainMpData.GainMpRate;
        PotentialCost = potentialLevelCostData.CostMp;
        PotentialMax = false;

        transform.root.BroadcastMessage(MessageID.StageMsg.OnPotentialButton.ToString(), SendMessageOptions.DontRequireReceiver);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialLevel.ToString(), PotentialLevel);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialMp.ToString(), PotentialGainMpRate);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialCost.ToString(), PotentialCost);

        // The whole continue-bonus table is fetched even when the user has never continued.
        Dictionary<int, BaseData> stageBonusDataContainer = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.StageContinueBonus);
        // 1 means no bonus; it stays 1 when CountinueCount is 0 or the table is empty.
        float bonus = 1;
        if (0 < Singleton<UserManager>.Instance.CountinueCount)
        {
            StageContinueBonusData bonusData = null;
            // Takes the first entry, in the dictionary's enumeration order, whose ContinueNumber
            // is at most the user's continue count.
            foreach (KeyValuePair<int, BaseData> kvp in stageBonusDataContainer)
            {
                bonusData = (StageContinueBonusData)kvp.Value;
                if (bonusData.ContinueNumber <= Singleton<UserManager>.Instance.CountinueCount)
                {
                    break;
                }
            }

            if (bonusData != null)
            {
                bonus = bonusData.MpMultiple;
            }
        }

        // Example: StartMp 101 with MpMultiple 1.5 gives 151.5, truncated to 151 by the int cast.
        Mp = (int)(StageInfoManager.Instance.StartMp * bonus);

        transform.root.BroadcastMessage(MessageID.StageMsg.CreateUserCharacter.ToString());
        transform.root.BroadcastMessage(MessageID.StageMsg.CreateCardCharacters.ToString(), 
            StageInfoManager.Instance.CardCharacterDataList);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetMaxWave.ToString(), 
            StageInfoManager.Instance.WaveCount);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetDifficultyLevel.ToString(), 
            StageInfoManager.Instance.SelectedDifficultyLevelIndex);
        transform.root.BroadcastMessage(MessageID.StageMsg.OnCard.ToString());

        StartWave(StageInfoManager.Instance.GetWaveInfo(_currentWaveIndex));

        Singleton<SoundManager>.Instance.PlayStageBGM(StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
            StageInfoManager.Instance.StageNormal.SelectedAreaIndex,
            StageInfoManager.Instance.StageNormal.SelectedStageIndex);
	}

    protected override void FinishWaveImpl()
	{
        if (StageInfoManager.Instance.WaveCount <= _currentWaveIndex)
        {
            // Only QuestClear is broadcast; no QuestCompensation follows it directly here.
            transform.root.BroadcastMessage(MessageID.StageMsg.QuestClear.ToString());
        }
        else
        {
            transform.root.BroadcastMessage(MessageID.StageMsg.ActionWaveClear.ToString());
        }
	}

   protected override void FinishActionWaveNoticeImpl()
    {
        if (_bossWave)
        {
            StartCoroutine(PlayBossWarning());
        }

        // Tutorial steps run only while IsTutorial is true; the boss check above runs either way.
        if (IsTutorial)
        {
            switch(_currentWaveIndex)
            {
                case 0:
                    // Index 0 opens the Tutorial_Sub_4_2 step.
                    Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_2);
                    break;
                case 1:
                    // Index 1 sends NextFunction twice: once on the next line, and again one frame
                    // later from the coroutine.
                    StartCoroutine(NextFunction_Coroutine());
                    transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.NextFunction.ToString());
                    break;
            }
        }
    }

    IEnumerator NextFunction_Coroutine()
    {
        // Waits one frame, so the second NextFunction arrives after the first has been handled.
        yield return null;
        transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.NextFunction.ToString());
        
    }

    protected override void ActionWaveNoticeCoroutineImpl()
    {
        if (_bossWave)
        {
            Singleton<SoundManager>.Instance.PlayBossStageBGM(StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
                StageInfoManager.Instance.StageNormal.SelectedAreaIndex,
                StageInfoManager.Instance.StageNormal.SelectedStageIndex);
        }
    }

    protected override void NextWaveImpl()
    {
        StartWave(StageInfoManager.Instance.GetWaveInfo(_currentWaveIndex));
        // Set after StartWave from the new wave's BossMonster; above 0 marks a boss wave.
        _bossWave = 0 < _currentWaveInfo.BossMonster;
    }

    protected override void LoadingStageImple()
    {
        // Passes the 1-based wave number: index 0 passes 1.
        SetWaveBegin(StageInfoManager.Instance.StageNormal.ResourceNumber.ToString(), _currentWaveIndex + 1);
    }

    IEnumerator PlayBossWarning()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Boss_alert);
        // Half a second of scaled game time separates the alert sound from the warning message.
        yield return new WaitForSeconds(0.5f);
        transform.root.BroadcastMessage(MessageID.StageMsg.ActionBossWarning.ToString());
    }
}
