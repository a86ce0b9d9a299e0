/*
 * Shows the candidate monster cards that can be equipped, inside an additively loaded equip scene.
 * On Start it reparents that scene's root under HeroDetailView and asks the root for data, which
 * arrives through CandidateMonsterListIs. That method restores the saved sort type, sorts the
 * list, lays out the pooled Cards and starts a repeating position check. Equip and unequip
 * broadcast a ChangeMonsterCard request, and the back button, ClosePopup and OnDisable all destroy
 * the equip scene root.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterCandidate : MonoBehaviour {
	
	private CandidateMonster Data;
	public GameObject monsterCardListPanel;
	
	//for sort popup
	public GameObject SortPopup;
	
	//for list display
	public GameObject monsterCardListScrollView;
	private UI.EnabledSortType currentSortType;
	private int CurrentLabelPage = 1;

	public GameObject unequipCard;
	public GameObject detailviewpanel;

	public UIScrollBar scrollbar;
	
	public GameObject SceneRoot;

	public GameObject equipSceneRoot;

	public List<GameObject> Cards;

	public GameObject maxLengthObj;

	public UILabel SortText;

	/// <summary>
	/// Spacing in local units between neighbouring cards; it is passed to each card and also places
	/// the end marker.
	/// </summary>
	float cardToCardDistance = 185f;
	// Use this for initialization
	void Start () {	
		equipSceneRoot = GameObject.Find("HeroList_monsterCardEquip");
		
		SceneRoot = GameObject.Find ("HeroDetailView");
		// Reparenting comes before the broadcast, so if this object sits inside the equip scene
		// root, transform.root already reaches the HeroDetailView tree.
		equipSceneRoot.transform.parent = SceneRoot.transform;
		transform.root.BroadcastMessage("GetCandidateMonsterData",gameObject);
	}

	void OnDisable()
	{

		// Disabling this object tears down the equip scene through the same path as the back
		// button.
		Touched_BackButton();
	}

	public void CandidateMonsterListIs(CandidateMonster data)
	{
		Data = data;
		
		// The sort type chosen last time is restored from PlayerPrefs; on first use Grade is
		// stored and used.
		if(PlayerPrefs.HasKey("CandidatePetSortType"))
		{
			string sortType = PlayerPrefs.GetString("CandidatePetSortType");
			currentSortType = (UI.EnabledSortType)System.Enum.Parse(typeof(UI.EnabledSortType), sortType );
		}else{
				
			PlayerPrefs.SetString("CandidatePetSortType", UI.EnabledSortType.Grade.ToString());
			currentSortType = UI.EnabledSortType.Grade;
		}
		SetSortButtonText(currentSortType.ToString());
		CurrentSortTypeIs(currentSortType);
		
		gameObject.SetActive(true);

		if(Data.Monster !=null)
		{
			// maxLengthObj marks the far end of the row at x = (count − 1) × spacing, for example
			// 4 × 185 = 740 for 5 monsters.
			maxLengthObj.transform.localPosition = new Vector3((Data.Monster.Count-1) * cardToCardDistance
			                                                   ,maxLengthObj.transform.localPosition.y
			                                                   ,maxLengthObj.transform.localPosition.z);
		}
		
		// Cards is a fixed pool. Slots past the monster count are moved to the origin and hidden,
		// and the rest get the spacing and the whole data set.
		for(int i =0 ;i < Cards.Count;i++)
		{
			if(Data.Monster.Count <= i)
			{
				Cards[i].transform.localPosition = Vector3.zero;
				if(Cards[i].activeInHierarchy)
				{
					Cards[i].SetActive(false);
				}
			}
			else
			{
				Cards[i].GetComponent<MonsterCardPrefab_cardListscene>().cardToCardDistance = cardToCardDistance;
				Cards[i].GetComponent<MonsterCardPrefab_cardListscene>().SetData(Data);
			}
		}
		
		// Cancelling first keeps repeated calls from stacking a second CheckCardPosition running
		// every 0.1 s.
		CancelInvoke("CheckCardPosition");
		InvokeRepeating("CheckCardPosition", 0, 0.1f);
	}
	
	/// <summary>
	/// Maps enum names to display words: Grade shows as "Class" and size as "Size", while other
	/// names appear unchanged, as in "Sort by HP".
	/// </summary>
	void SetSortButtonText(string text){
		if(text.Equals("Grade"))
		{
			text = "Class";
		}

		if(text.Equals("size"))
		{
			text = "Size";
		}
		
		SortText.text = "Sort by " + text;
	}

	public void ListRefresh(string changedCardId)
	{
		for(int i = 0; i < Cards.Count; i++)
		{
			Cards[i].GetComponent<MonsterCardPrefab_cardListscene>().RefreshLabel(changedCardId);
		}
	}
	
	void CheckCardPosition(){
		
		for(int i = 0; i < Cards.Count; i++)
		{
			Cards[i].GetComponent<MonsterCardPrefab_cardListscene>().CheckPosition();
		}
	}

	/// <summary>
	/// Saves the choice, then sorts Data.Monster in place. Grade, size, attack and HP sort
	/// descending because the comparison is negated, and attribute sorts ascending by its integer
	/// value. Any other type leaves the order unchanged. Data must already be set.
	/// </summary>
	public void CurrentSortTypeIs(UI.EnabledSortType sorttype)
	{
		PlayerPrefs.SetString("CandidatePetSortType",sorttype.ToString());
		switch (sorttype) {
		case UI.EnabledSortType.Grade :
			Data.Monster.Sort(delegate(CardListMonster card1, CardListMonster card2)
			                  {
				return -1 * card1.grade.CompareTo(card2.grade);
			}
			                  );
			break;
		case UI.EnabledSortType.size :
			Data.Monster.Sort(delegate(CardListMonster card1, CardListMonster card2)
			                  {
				return -1 * card1.size.CompareTo(card2.size);
			}
			                  );
			break;
		case UI.EnabledSortType.Attack :
			Data.Monster.Sort(delegate(CardListMonster card1, CardListMonster card2)
			                  {
				return -1 * card1.attack.CompareTo(card2.attack);
			}
			                  );
			break;
		case UI.EnabledSortType.HP :
			Data.Monster.Sort(
				delegate(CardListMonster card1, CardListMonster card2)
				{
				return -1 * card1.hp.CompareTo(card2.hp);
			}
				);
			break;
		case UI.EnabledSortType.Attribute :
			Data.Monster.Sort(
				delegate (CardListMonster card1,CardListMonster card2)
				{
				return ((int)card1.attribute).CompareTo((int)card2.attribute);                
			}
				);
			break;
		}
		StartCoroutine("ChangeCardPosition");
	}

	void ChangeCardPosition(){

		for(int i = 0 ; i < Cards.Count;i++)
		{
			Cards[i].GetComponent<MonsterCardPrefab_cardListscene>().RefreshPosition();
		}
	}
	
	
	public void UnequipMonsterCard()
	{
		if(Data!=null)
		{
			
			ChangeMonsterCardData data = new ChangeMonsterCardData();
			data.TargetId = Data.currentUserCardUniqueId;
			// Unequipping is sent as the same change request with monster card id "0". Both equip
			// paths close the screen even when Data is null.
			data.MonsterCardId = "0";
			
			Debug.Log ("unequip " + data.TargetId + "'s monster card");
			
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.ChangeMonsterCard.ToString(),data);
			
		}

		Touched_BackButton();
	}
	
	public void EquipMonsterCard(string monsterCardId)
	{
		if(Data!=null)
		{
			ChangeMonsterCardData data = new ChangeMonsterCardData();
			data.TargetId = Data.currentUserCardUniqueId;
			data.MonsterCardId = monsterCardId;
		
			Debug.Log ("equip " + data.TargetId + "'s monster card : " + data.MonsterCardId);
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.ChangeMonsterCard.ToString(),data);
		}
		Touched_BackButton();
	}
	
	public void NextLabelPage()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		// Cycles the label page 1→2→3→4→1 and broadcasts it as ChangeLabel, with no receiver
		// required.
		CurrentLabelPage++;
		if(CurrentLabelPage > 4)
			CurrentLabelPage = 1;
		
		transform.root.BroadcastMessage("ChangeLabel",CurrentLabelPage,SendMessageOptions.DontRequireReceiver);
	}
	
	public void OpenSortPopup(){
		 Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		if(!SortPopup.activeInHierarchy){
			SortPopup.SetActive(true);
		}
	}

	public void Touched_BackButton(){
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// Destroying the equip scene root removes the whole additively loaded screen, including
		// this list.
		Destroy(equipSceneRoot);
	}
	
	void ClosePopup()
	{
		Touched_BackButton();
	}
}
