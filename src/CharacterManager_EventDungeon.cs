/*
 * On the final wave of an event dungeon stage, adds one event supporter built from the stage's
 * event card, after the normal wave start has run.
 */
using UnityEngine;

public class CharacterManager_EventDungeon : CharacterManager_Normal
{
#region Unity callback methods
    protected override void StartGameImpl(int waveNumber)
    {
        base.StartGameImpl(waveNumber);

        // The supporter is added only when waveNumber equals WaveCount and the event card index is
        // above zero.
        if((StageInfoManager.Instance.WaveCount == waveNumber) && 0 < StageInfoManager.Instance.StageEventDungeon.EventCardIndex)
        {
            var cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, StageInfoManager.Instance.StageEventDungeon.EventCardIndex);
            if(null != cardData)
            {
                SummonSupporterCharacter(cardData, cardData.Name, SupportCharacter.SupportCharacterType.Event, false);
            }
        }
    }
#endregion Unity callback methods
}
