using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the MP bonus of the party page now in the center.
/// </summary>
public class PartyListMpBonus : MonoBehaviour
{
    /// <summary>
    /// MP보너스 숫자. 5등분 값.
    /// </summary>
    List<int> mpBonus;
    public UILabel mplabel;

    int currentPage;

	private void Awake()
	{
        mpBonus = null;
        currentPage = 0;
	}

    /// <summary>
    /// MP 보너스 수치 갱신
    /// </summary>
    /// <param name="mp"></param>
    public void SetMpBonus(List<int> mp)
    {
        // Shows the bonus of the last centered page, so a refresh keeps the page the user is on.
        mpBonus = mp;
        if (mpBonus != null)
        {
            //MbBonus값 입력
            mplabel.text = mpBonus[Convert.ToInt32(currentPage)].ToString();
        }
    }

    /// <summary>
    /// 현재 파티번호에 따른 MpBonus 출력
    /// </summary>
    /// <param name="centeredObj"></param>
	public void GridOnCenterObjectIs(GameObject centeredObj)
	{
        // Throws if the list has not arrived yet, because mpBonus is still null.
        mplabel.text = mpBonus[Convert.ToInt32(centeredObj.name)].ToString();
        currentPage = (Convert.ToInt32(centeredObj.name));
	}
}
