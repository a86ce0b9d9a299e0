/*
 * Fills the party pages from party list data. Start broadcasts a request for that data.
 * SetPartyListData writes each party's MP bonus label and passes one thumbnail value carrier per
 * member to that page's HeroListParty.ReadyCard; empty places get the id "0", so the slot draws
 * nothing. changeParty forwards a drop to the scene script.
 */
using UnityEngine;

public class HeroListPartyDataReceiver : MonoBehaviour {
	PartyListData Data;
	public GameObject[] PartyPage;
	public UILabel[] partyBonusMpLabel;
	
	public PartyPageChanger partyPageGrid;
	
	public PartyManagementScene partySceneScript;
	
	void Start()
	{
		transform.root.BroadcastMessage(MessageID.PartyManagementMsg.RequestPartyListData.ToString());
	}
	
	void SetPartyListData(PartyListData data)
	{
		Data = data;
		
		// partyBonusMpLabel and PartyPage need at least as many entries as PartyList, since party
		// i uses index i of each.
		for(int i = 0; i < Data.PartyList.Count; i++)
		{
			partyBonusMpLabel[i].text = Data.PartyMpBonus[i].ToString();
			
			for(int j = 0; j < Data.PartyList[i].PartyMember.Count; j++)
			{
				HeroListCardThumbnail temp;
			
				if(data.PartyList[i].PartyMember[j] == null){
					temp = new HeroListCardThumbnail("0", 0, Type_Attribute.Fire, Type_Job.Pierce, "0", 0);		
				}else{
					temp = new HeroListCardThumbnail(Data.PartyList[i].PartyMember[j].IllustId, Data.PartyList[i].PartyMember[j].Grade, Data.PartyList[i].PartyMember[j].Attribute, Data.PartyList[i].PartyMember[j].Job, Data.PartyList[i].PartyMember[j].uniqueId, Data.PartyList[i].PartyMember[j].BonusMP);
				}
				
				PartyPage[i].GetComponent<HeroListParty>().ReadyCard(j, temp);
				
			}
			
		}
		
	}
	
	public void MpBonusSet(System.Collections.Generic.List<int> mpBonusAndPartyNumber)
	{
		//값 = mpBonusAndPartyNumber[0] 이고, 어디에 저장하고 갱신할지 mpBonusAndPartyNumber[1]
		//{0] 보너스 값, [1] 파티 넘버.
		partyBonusMpLabel[mpBonusAndPartyNumber[1]].text = mpBonusAndPartyNumber[0].ToString();
	}
	
	public void changeParty(string[] serialAndPosition)
	{
		TargetPartyPosition tempTargetPosition = new TargetPartyPosition();
		//현재 페이지 값으로 보내기
		tempTargetPosition.PartyNumber = partyPageGrid.CurrentPageValue;
		
		//넣으려고 시도하는 곳에 몇번에 멤버 넣으려고 하는지.
		tempTargetPosition.Position = System.Convert.ToInt32(serialAndPosition[1]);
		// The target position is set before the member request, which is then sent with the serial
		// alone.
		partySceneScript.ChangePartyMemberPos(tempTargetPosition);
		
		partySceneScript.RequestChangePartyMember(serialAndPosition[0]);
				
	}
	

}
