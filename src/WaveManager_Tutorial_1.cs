/*
 * Runs the first tutorial stage with the same wave hooks as a normal stage but no server traffic:
 * the last wave broadcasts QuestClear and then QuestCompensation straight away. Each wave notice
 * also steps the tutorial, starting the scene's current dialogue on wave index 0 and, on index 1,
 * stopping stage time, advancing the tutorial and activating its monster. Boss waves get the same
 * alert, warning message and music as a normal stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class WaveManager_Tutorial_1 : WaveManager
{
    /// <summary>
    /// Separate from WaveManager_Normal's flag, since this class derives from WaveManager;
    /// NextWaveImpl sets it per wave.
    /// </summary>
    bool _bossWave = false;

    void StartGame(int wave)
    {
    }

    private void UserDied()
    {
        // Failure is reported from local data only; no stage-fail packet is sent here.
        transform.root.BroadcastMessage(MessageID.StageMsg.QuestFail.ToString(), GetFailedCompensationData());
    }

    protected override void StartImpl()
    {
        // Setup matches a normal stage step for step: potential values from table rows 1 and 2,
        // start MP, characters, cards, wave count, difficulty, first wave, then BGM.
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

        // No continue bonus here; starting MP is the stage's StartMp as is.
        Mp = StageInfoManager.Instance.StartMp;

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
        // Same end test as a normal stage: an index at or past WaveCount ends the stage.
        if (StageInfoManager.Instance.WaveCount <= _currentWaveIndex)
        {
            transform.root.BroadcastMessage(MessageID.StageMsg.QuestClear.ToString());
            // The tutorial stage is local: its result is what was earned here, shown without a server reply.
            transform.root.BroadcastMessage(MessageID.StageMsg.QuestCompensation.ToString(), GetFailedCompensationData());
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

        // Tutorial steps are keyed to the wave index; any other index adds nothing beyond the boss
        // check above.
        switch (_currentWaveIndex)
        {
            case 0:
                // Index 0: the scene manager runs its current tutorial dialogue.
                Singleton<SceneManager>.Instance.StartCurrentTutorialDialogue();
                break;
            case 1:
                // Index 1: stage time stops first, then the tutorial advances and its monster is
                // activated, all within this one call.
                transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.StopStageTime.ToString());
                transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.NextFunction.ToString());
                transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.ActiveTutorialMonster.ToString());
                break;
        }
    }

    protected override void ActionWaveNoticeCoroutineImpl()
    {
        if (_bossWave)
        {
            // Music uses StageNormal's indices, the same as a normal stage.
            Singleton<SoundManager>.Instance.PlayBossStageBGM(StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
                StageInfoManager.Instance.StageNormal.SelectedAreaIndex,
                StageInfoManager.Instance.StageNormal.SelectedStageIndex);
        }
    }

    protected override void NextWaveImpl()
    {
        StartWave(StageInfoManager.Instance.GetWaveInfo(_currentWaveIndex));
        // Set after StartWave from the new wave's BossMonster; above 0 means a boss wave.
        _bossWave = 0 < _currentWaveInfo.BossMonster;
    }

    protected override void LoadingStageImple()
    {
        // Passes the 1-based wave number: index 1 passes 2.
        SetWaveBegin(StageInfoManager.Instance.StageNormal.ResourceNumber.ToString(), _currentWaveIndex + 1);
    }

    IEnumerator PlayBossWarning()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Boss_alert);
        // Waits half a second of scaled time between the alert and the warning message.
        yield return new WaitForSeconds(0.5f);
        transform.root.BroadcastMessage(MessageID.StageMsg.ActionBossWarning.ToString());
    }

    void FinishActionBossWarning()
    {

    }

   void LoadingWave(int waveIndex)
    {

        string time;

        // Maps the current wave's time of day to one letter: Afternoon to a, Night to n, anything
        // else to m.
        switch (_currentWaveInfo.Time)
        {
            case Type_StageTime.Afternoon:
                time = "a";
                break;
            case Type_StageTime.Night:
                time = "n";
                break;
            default:
                time = "m";
                break;
        }

        // Example: waveIndex 2 on a Night wave gives "_3n".
        string loadString = "_" + (waveIndex + 1).ToString() + time;

    }

}
