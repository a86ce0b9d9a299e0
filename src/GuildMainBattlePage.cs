/*
 * Shows the guild war state and a row of guild tags. GuildBattleDataIs ranks the entries by cp,
 * switches to the war-on image and fills tags from tagIndex onward. ClearBattleData empties the
 * list, restores the war-off image, hides four tags and resets tagIndex, so it belongs between
 * loads.
 */
using UnityEngine;
using System.Collections.Generic;


public class GuildMainBattlePage : MonoBehaviour
{
    public GameObject[] TeamTag;
    /// <summary>
    /// The next tag slot to fill. It persists between GuildBattleDataIs calls until ClearBattleData
    /// sets it back to 0.
    /// </summary>
    int tagIndex;

    public GameObject supportPopup;
    public GameObject attackPopup;
    public GameObject guildMainImage;

    public Texture guildWarOn;
    public Texture guildWarOff;

    List<GuildBattleData> Data = new List<GuildBattleData>();

    public int AttackConsumePoint;
    public int PrayConsumePoint;
    public int SupportConsumePoint;

    public void GuildBattleDataIs(List<GuildBattleData> data)
    {
        Data = data;
        
        if(Data.Count > 1)
        {
            CalculateRank();
        }
        
        guildMainImage.GetComponent<UITexture>().mainTexture = guildWarOn;

        // An entry whose guildUniqueId is "0" leaves its tag untouched but still uses up a slot.
        // The index stops advancing at 4, so at most indices 0 to 4 are processed.
        while(tagIndex < Data.Count)
        {
			if(!Data[tagIndex].guildUniqueId.Equals("0")){
                
                TeamTag[tagIndex].SetActive(true);
                TeamTag[tagIndex].GetComponent<GuildBattleTeamTag>().SetTag(Data[tagIndex]);
			}

            if(tagIndex < 4) tagIndex++;
            else break;
        }
    }

    void GilldBattleNonOpen()
    {
        guildMainImage.GetComponent<UITexture>().mainTexture = guildWarOff;
    }

    /// <summary>
    /// For every entry with a different guildUniqueId and a higher cp, adds one to this entry's
    /// existing rank. With cp values of 500, 800 and 300 and ranks starting at 0, the ranks become
    /// 1, 0 and 2. Equal cp gives equal rank.
    /// </summary>
    void CalculateRank()
    {
        for(int i = 0; i < Data.Count; i++)
        {
            for(int j = 0; j < Data.Count; j++)
            {
                if(Data[i].guildUniqueId == Data[j].guildUniqueId)
                    continue;

                if(Data[i].cp < Data[j].cp)
                    Data[i].rank++;
            }
        }
    }

    void ClearBattleData()
    {
        Data.Clear();

        guildMainImage.GetComponent<UITexture>().mainTexture = guildWarOff;
        for(int i = 0; i < 4; i++)
        {
            if(TeamTag[i].activeInHierarchy)
            {
                TeamTag[i].SetActive(false);
            }
        }

        tagIndex = 0;
    }

    public void Touched_myGuild()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        supportPopup.SetActive(true);
    }

    public void Touched_enemyGuild(GameObject obj)
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        attackPopup.SetActive(true);

        if(attackPopup.activeInHierarchy)
        {
            // The tag's object name must be a number, which is used as the index into Data. The id
            // is set only if the popup ends up active in the hierarchy.
            attackPopup.GetComponent<GuildBattleAttackPopup>()._SelectedEnemyGuildsUniqueId = Data[System.Convert.ToInt32(obj.name)].guildUniqueId;
        }
    }

    //// [0] : Attack, [1] : Pray, [2] : Support
    void SetPointConsumeData(List<int> Attack_Pray_SupportPoint)
    {
        AttackConsumePoint = Attack_Pray_SupportPoint[0];
        PrayConsumePoint = Attack_Pray_SupportPoint[1];
        SupportConsumePoint = Attack_Pray_SupportPoint[2];
    }
}
