/*
 * Maps a stuff amount to a guild facility level using the GuildFacilitiesStuffPerLevel rows from
 * LocalDataManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Util;

/// <summary>
/// 길드 유틸리티 클래스
/// </summary>
public class GuildUtil : MonoBehaviour
{
    /// <summary>
    /// 지금 받은 라벨값의 레벨값을 가져오는 함수
    /// </summary>
    public static int GetGuildFacilitiesStuffPerLevel(int stuff)
    {
        int result = 1;
        List<GuildFacilitiesStuffPerLevelData> stuffLevel = LocalDataManager.Instance.TryGetList<GuildFacilitiesStuffPerLevelData>(LocalDataManager.Type.GuildFacilitiesStuffPerLevel);
        // The first row whose MinStuff..MaxStuff range holds stuff wins. If none does, the last
        // row's Level is used, and with no rows the result stays 1. With rows 0-99 at level 1 and
        // 100-199 at level 2, both 150 and 500 give 2.
        for (int i = 0; i < stuffLevel.Count; i++)
        {
            if (stuffLevel[i].MinStuff <= stuff && stuffLevel[i].MaxStuff >= stuff)
            {
                result = stuffLevel[i].Level;
                break;
            }
            else if (i == stuffLevel.Count - 1)
            {
                result = stuffLevel[i].Level;
            }
        }
        return result;
    }


}
