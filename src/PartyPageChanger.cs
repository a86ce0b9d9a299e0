using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves between party pages by arrow or drag, and keeps the last page across visits.
/// </summary>
public class PartyPageChanger : MonoBehaviour
{
    /// <summary>
    /// 현재 파티 페이지
    /// </summary>
    int CurrentPage;
    public int CurrentPageValue
    {
        get { return CurrentPage; }
    }

    public GameObject[] PartyPage;
    public GameObject leftArrow;    // 파티 변경 화살표들
    public GameObject rightArrow;

    /// <summary>
    /// 파티 페이지 초기값
    /// </summary>
	void Start()
	{
        // Centering by drag or by arrow both update CurrentPage through this callback.
        GetComponent<UICenterOnChild>().onCenter = GridOnCenterObjectIs;
        // Delayed so the pages exist before centering; a saved page outside PartyPage throws.
        StartCoroutine(waitForParty(0.1f));
	}

    /// <summary>
    /// 마지막으로 본 파티페이지 기억
    /// </summary>
	private void OnDisable()
	{
        PlayerPrefs.SetInt("CurrentPartyPage", CurrentPage);
	}

    /// <summary>
    /// 파티 로딩 후, 시간적 에러 상황 완화 딜레이 코루틴
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
	IEnumerator waitForParty(float time)
    {
        yield return new WaitForSeconds(time);

        GetComponent<UICenterOnChild>().CenterOn(this.PartyPage[PlayerPrefs.GetInt("CurrentPartyPage")].transform);
    }

    /// <summary>
    /// 파티 페이지 넘기기
    /// </summary>
    public void PartyPageScrolling(GameObject direction)
    {
        if (direction.name == "LeftArrow" && CurrentPage > 0)
        {
            GetComponent<UICenterOnChild>().CenterOn(this.PartyPage[--CurrentPage].transform);
        }
        else if (direction.name == "RightArrow" && CurrentPage < PartyPage.Length - 1)
        {
            GetComponent<UICenterOnChild>().CenterOn(this.PartyPage[++CurrentPage].transform);
        }

        SetActiveArrows(CurrentPage);
    }

    /// <summary>
    /// 처음파티 or 마지막파티일 경우 화살표 비활성화
    /// </summary>
    /// <param name="pageIndex"></param>
    public void SetActiveArrows(int pageIndex)
    {
        // Uses CurrentPage and ignores pageIndex.
        leftArrow.SetActive(true);
        rightArrow.SetActive(true);

        if (CurrentPage == 0 && leftArrow.activeInHierarchy)
        {
            leftArrow.SetActive(false);
        }
        if (CurrentPage == 6 && rightArrow.activeInHierarchy)
        {
            rightArrow.SetActive(false);
        }
    }

    /// <summary>
    /// 중앙에 온 파티 페이지로 현재 페이지와 화살표 갱신
    /// </summary>
    /// <param name="pageIndex"></param>
    public void GridOnCenterObjectIs(GameObject pageIndex)
    {
        leftArrow.SetActive(true);
        rightArrow.SetActive(true);
        // Page names must parse as ints.
        CurrentPage = Convert.ToInt32(pageIndex.name);
        if (pageIndex.name == "0" && leftArrow.activeInHierarchy)
        {
            leftArrow.SetActive(false);
        }
        if (pageIndex.name == "6" && rightArrow.activeInHierarchy)
        {
            rightArrow.SetActive(false);
        }
    }

    /// <summary>
    /// 파티 변경 전, 해당 파티에서 이미 예비멤버로 존재하는 카드가 추가될 경우 예비멤버 중 해당 카드의 등록을 해제
    /// </summary>
    /// <param name="pos"></param>
    void RemoveDuplicateMember(TargetPartyPosition pos)
	{
        for(int i = 0; i < PartyPage.Length; ++i)
		{
            if (pos.PartyNumber == i)
            {
                this.PartyPage[i].GetComponent<HeroListParty>().SetInactiveThumbnail(pos.Position);
                break;
            }
        }
		
	}
}
