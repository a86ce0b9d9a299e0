using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds one label per party slot on the pages and cycles the label view.
/// </summary>
public class PartyMemberLabelPrinter : MonoBehaviour
{
    /// <summary>
    /// 멤버 라벨 프리팹
    /// </summary>
    public GameObject PartyMemberPrefab;
    /// <summary>
    /// 세부 포지션 6개
    /// </summary>
    public List<GameObject> partyMember;
    /// <summary>
    /// 세부포지션이 속하는 파티 페이지 6개
    /// </summary>
    public GameObject[] partyPage;
    /// <summary>
    /// MP 보너스
    /// </summary>
    public UILabel partyBonusMp;

    /// <summary>
    /// 라벨 페이지(기본, MP, 몬스터 카드, 룬)
    /// </summary>
    int CurrentLabelPage = 1;

    /// <summary>
    /// 파티 정보 데이터 출력
    /// </summary>
    public void PartyDataListIs(PartyListData data)
    {
        StopCoroutine("CardGenerator");
        if (partyMember.Count > 0)
        {
            ClearCards();
        }

        StartCoroutine("CardGenerator", data);
    }

    /// <summary>
    /// 존재하는 라벨 제거
    /// </summary>
    void ClearCards()
    {
        for (int i = 0; i < partyMember.Count; i++)
        {
            Destroy(partyMember[i]);
        }
        partyMember.Clear();
    }

    /// <summary>
    /// 다음 라벨 변경
    /// </summary>
    public void NextLabelPage()
    {
        CurrentLabelPage++;
        if (CurrentLabelPage > 4)
        {
            CurrentLabelPage = 1;
        }

        this.transform.root.BroadcastMessage("ChangeLabel", CurrentLabelPage, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 데이터 대입
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    IEnumerator CardGenerator(PartyListData data)
    {
        int n = 0;
        int i = 0;
		for (n = 0; n < data.PartyList.Count; n++)
        {
            for ( i = 0; i < data.PartyList[n].PartyMember.Count; i++)
            {
                partyMember.Add(Instantiate(PartyMemberPrefab) as GameObject);
                // The name is the slot index that the cards split back into party and position.
                partyMember[n * 5 + i].name = (n * 5 + i).ToString();

                if (data.PartyList[n].PartyMember[i] != null)
                {
					partyMember[n * 5 + i].SendMessage("PrintLabel", data.PartyList[n].PartyMember[i]);
                }
                else
                {
                    partyMember[n * 5 + i].SendMessage("DataIsNull");
                }

                partyMember[n * 5 + i].transform.parent = partyPage[n].transform;
                partyMember[n * 5 + i].transform.localScale = Vector3.one;
                // Five slots 175 apart centered at zero: i from 0 to 4 gives -350 to 350.
                partyMember[n * 5 + i].transform.localPosition = new Vector2(175 * i - 350, 0);     // 5등분 * 175 - 350

				yield return null;
            }
        }
    }
}
