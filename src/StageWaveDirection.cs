/*
 * Shows and hides the wave-start and wave-clear panels and passes wave numbers to StageWaveStart.
 * Its private handlers take no callers in the class and are reached through Unity's message
 * dispatch by name, such as BroadcastMessage.
 */
using UnityEngine;

public class StageWaveDirection : MonoBehaviour
{
    public StageWaveStart WaveStart;
    public StageWaveClear WaveClear;

    private void Awake()
    {
        // Both panels start hidden; ActionStageTime and ActionWaveClear show them later.
        WaveClear.gameObject.SetActive(false);
        WaveStart.gameObject.SetActive(false);
    }

    /// <summary>
    /// The time argument is ignored; each stage-time message hides the clear banner and puts the
    /// start panel in its ready state.
    /// </summary>
    private void ActionStageTime(Type_StageTime time)
    {
        WaveClear.gameObject.SetActive(false);
        WaveStart.gameObject.SetActive(true);
        WaveStart.Ready();
    }

    private void ActionWaveNotice()
    {
        WaveStart.Action();
    }

    private void FinishActionWaveNotice()
    {
        WaveStart.Reset();
        WaveStart.gameObject.SetActive(false);
    }

    private void ActionWaveClear()
    {
        WaveClear.gameObject.SetActive(true);
    }

    private void FinishActionWaveClear()
    {
        WaveClear.gameObject.SetActive(false);
    }

    private void SetCurWave(int index)
    {
        WaveStart.CurrentWaveIndex = index;
    }

    private void SetMaxWave(int index)
    {
        WaveStart.MaxWaveIndex = index;
    }
}
