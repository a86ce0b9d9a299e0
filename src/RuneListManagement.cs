/*
 * Drives the rune equip page for one hero card: it receives the card's rune data, draws the card
 * frame, illustration and rune slots, and builds a sorted, scrollable list of rune items. On Start
 * it attaches the page root to the host scene and broadcasts a data request, and the answer comes
 * back through RuneDataIs, which rebuilds the page in a fixed order. User actions such as sorting,
 * unequipping all, applying, cancelling and changing a slot go up to transform.root as messages
 * carrying the card's unique id. Leaving the page refreshes the card's stats and slots before the
 * page root is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RuneListManagement : MonoBehaviour
{
	public GameObject RunePrefab;
	public Transform scrollViewPosition;
	public GameObject RuneSortPopup;
	public UITexture userCardFrame;
	public UI2DSprite userCardIllust;
	public Texture grade1Texture;
	public Texture grade2Texture;
	public Texture grade3Texture;
	public Texture grade4Texture;
	public Texture grade5Texture;
	public Texture chainTexture;
	/// <summary>
	/// Parallel to runeSlotIndex by slot position, so both arrays need the same length and at least
	/// MaxRuneSlot entries.
	/// </summary>
	public GameObject[] runeSlotIndex;
	public GameObject[] runeIconIndex;

	/// <summary>
	/// One entry per rune in the current page data, each holding its spawned list item; rebuilt on
	/// every RuneDataIs.
	/// </summary>
	private List<UI.RuneObjectData> _runeObjectData = new List<UI.RuneObjectData>();
	/// <summary>
	/// Last page data received; OnDisable and the button handlers read CardUniqueId from it, so
	/// they expect RuneDataIs to have run first.
	/// </summary>
	private RuneChangePageData originalData;

	public GameObject forUIDesign;

	private GameObject SceneRoot;
	private GameObject RuneEquipSceneRoot;

	/// <summary>
	/// Set by the ChangeRuneAlertOn message and cleared after unequip-all or a confirmed apply; it
	/// decides whether applying asks for confirmation first.
	/// </summary>
	bool ChangeRuneAlert;

	// Use this for initialization
	void Start()
	{
		if (forUIDesign.activeInHierarchy)
		{
			forUIDesign.SetActive(false);
		}

		SceneRoot = GameObject.Find("HeroListManagement");
		if(SceneRoot == null) {
			SceneRoot = GameObject.Find("Lobby");
		}

		RuneEquipSceneRoot = GameObject.Find("Hero_runeEquip");
		// Reparenting comes before the data request so the request is sent from the page's new
		// root.
		RuneEquipSceneRoot.transform.parent = SceneRoot.transform;
		
		// The receiver answers by broadcasting RuneDataIs back into this object.
		transform.root.BroadcastMessage("GetRuneChangePageData", gameObject);

		SceneRoot.BroadcastMessage("SetRuneChangePageObj", RuneEquipSceneRoot);
	}

	void OnDisable()
	{
		// Also runs when Touched_CancelAndBack deactivates this object, so cancelling refreshes
		// the card view too.
		transform.root.BroadcastMessage("RefreshCardStat", originalData.CardUniqueId);
		transform.root.BroadcastMessage("RefreshRuneSlot", originalData.CardUniqueId);

		Destroy(RuneEquipSceneRoot);
	}

	public void RuneDataIs(RuneChangePageData runePageData)
	{
		originalData = runePageData;

		// Old items are destroyed and the list cleared before changeDataType appends, otherwise
		// entries from earlier data would pile up; slots are hidden before printCardlabel turns
		// the needed ones back on.
		garbageRuneDestroyer();
		ResetRuneSlot();
		printCardlabel(runePageData);
		changeDataType(runePageData);
		runeGenerator();
	}

	void ResetRuneSlot()
	{
		for (int i = 0; i < runeSlotIndex.Length; i++)
		{
			if (runeIconIndex[i].activeInHierarchy)
			{
				runeIconIndex[i].SetActive(false);
				// Clearing the texture keeps a stale rune icon from reappearing when the slot is
				// shown again.
				runeIconIndex[i].GetComponent<UITexture>().mainTexture = null;
			}
			if (runeSlotIndex[i].activeInHierarchy)
			{
				runeSlotIndex[i].SetActive(false);
			}
		}
	}

	void garbageRuneDestroyer()
	{
		if (_runeObjectData.Count > 0)
		{
			for (int i = 0; i < _runeObjectData.Count; i++)
			{
				Destroy(_runeObjectData[i].RuneObject);
			}
			_runeObjectData.Clear();
		}
	}

	void printCardlabel(RuneChangePageData data)
	{
		// A grade outside 1 to 5 keeps whatever frame texture was set before.
		switch (data.grade)
		{
			case 1:
				userCardFrame.mainTexture = grade1Texture;
				break;
			case 2:
				userCardFrame.mainTexture = grade2Texture;
				break;
			case 3:
				userCardFrame.mainTexture = grade3Texture;
				break;
			case 4:
				userCardFrame.mainTexture = grade4Texture;
				break;
			case 5:
				userCardFrame.mainTexture = grade5Texture;
				break;
		}

		userCardIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, data.cardIllust);
		int pos = 0;
		// With UnlockedRuneSlot 2 and MaxRuneSlot 4, slots 0 and 1 are open, slots 2 and 3 get the
		// chain texture, and slots beyond 3 stay hidden from ResetRuneSlot.
		for (pos = 0; pos < data.UnlockedRuneSlot; pos++)
		{
			runeSlotIndex[pos].SetActive(true);
			runeIconIndex[pos].SetActive(true);
			// For an empty unlocked slot the collider is left as it was and the icon shows with
			// the texture cleared by ResetRuneSlot.
			if (data.EquippedRunesIllustId[pos] != null)
			{
				runeSlotIndex[pos].GetComponent<BoxCollider>().enabled = true;
				runeIconIndex[pos].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, data.EquippedRunesIllustId[pos].ToString());
				runeIconIndex[pos].GetComponent<UITexture>().MakePixelPerfect();
				// Set after MakePixelPerfect, so icons appear at half their native pixel size.
				runeIconIndex[pos].transform.localScale = new Vector3(0.5f, 0.5f, 1);
			}
		}
		// Continues from the first locked position; locked slots take no clicks because their
		// collider is disabled.
		for (; pos < data.MaxRuneSlot; pos++)
		{
			runeSlotIndex[pos].SetActive(true);
			runeSlotIndex[pos].GetComponent<BoxCollider>().enabled = false;
			runeIconIndex[pos].SetActive(true);
			runeIconIndex[pos].GetComponent<UITexture>().mainTexture = chainTexture;
		}
	}

	// RuneChangePageData 타입의 데이터를
	// RuneObjectData 타입으로 변환.
	void changeDataType(RuneChangePageData data)
	{
		for (int i = 0; i < data.RuneList.Count; i++)
		{
			// RuneObject stays null here and is filled in by runeGenerator.
			UI.RuneObjectData temp = new UI.RuneObjectData { Class = data.RuneList[i].Class,
															 EquippedCardAttribute = data.RuneList[i].EquippedCardAttribute,
															 EquippedCardIllust = data.RuneList[i].EquippedCardIllust,
															 EquippedSameRune = data.RuneList[i].EquippedSameRune,
															 RuneIllustId = data.RuneList[i].RuneIllustId,
															 RuneName = data.RuneList[i].RuneName,
															 RunePower = data.RuneList[i].RunePower,
															 runeUniqueId = data.RuneList[i].runeUniqueId,
			};
			_runeObjectData.Add(temp);
		}
	}

	// 아이템(룬) 생성
	// 정렬 설정을 확인하여 정렬 타입에 따른 정렬 실행, 라벨 변경
	void runeGenerator()
	{
		// With no runes nothing happens, so the sort label and the stored sort type stay
		// unchanged.
		if (_runeObjectData.Count > 0)
		{
			for (int i = 0; i < _runeObjectData.Count; i++)
			{
				_runeObjectData[i].RuneObject = Instantiate(RunePrefab) as GameObject;
				_runeObjectData[i].RuneObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				// Assigning parent keeps the world transform, so the 0.01 scale holds in world
				// terms.
				_runeObjectData[i].RuneObject.transform.parent = scrollViewPosition;
				// Each item first gets the card's equipped rune ids, then its own rune data to
				// display.
				_runeObjectData[i].RuneObject.SendMessage("SetEquippedRunesUniqueId", originalData.EquippedRunesUniqueId);
				_runeObjectData[i].RuneObject.SendMessage("printRuneLabel", _runeObjectData[i]);
			}

			// 정렬 라벨 변경
			UI.EnabledSortType sortChange;
			string sortLabel = "Sort by Name";
			if (PlayerPrefs.HasKey("RuneEquipListSortType"))
			{
				string tempOrderType = PlayerPrefs.GetString("RuneEquipListSortType");
				// Enum parsing throws on a string that names no value; a stored value other than
				// the three rune sorts keeps the "Sort by Name" label.
				sortChange = (UI.EnabledSortType)UI.EnabledSortType.Parse(typeof(UI.EnabledSortType), tempOrderType);
				switch (sortChange)
				{
					case UI.EnabledSortType.name:
						sortLabel = "Sort by Name";
						break;
					case UI.EnabledSortType.powerAsc:
						sortLabel = "Sort by Low Power";
						break;
					case UI.EnabledSortType.powerDsc:
						sortLabel = "Sort by High Power";
						break;
					default:
						break;
				}
			}
			else
			{
				// On first use the name sort is stored so later visits find a saved value.
				PlayerPrefs.SetString("RuneEquipListSortType", UI.EnabledSortType.name.ToString());
				sortChange = UI.EnabledSortType.name;
				sortLabel = "Sort by Name";
			}

			BroadcastMessage("ChangeSortText", sortLabel);
			
			SetRunePosition(sortChange);
		}
	}

	void EquippedRunesListSetter()
	{
	}

	// 타입에 따른 정렬 실행
	void SetRunePosition(UI.EnabledSortType sortOrder)
	{
		// Every sort, including one picked from the popup, is saved as the choice for the next
		// visit.
		PlayerPrefs.SetString("RuneEquipListSortType", sortOrder.ToString());
		switch (sortOrder)
		{
			case UI.EnabledSortType.name:
				{
					_runeObjectData.Sort((UI.RuneObjectData rune1, UI.RuneObjectData rune2) =>
					{
						// String CompareTo is culture-sensitive, so the order follows the current
						// culture.
						return rune1.RuneName.CompareTo(rune2.RuneName);
					});
					break;
				}
			case UI.EnabledSortType.powerAsc:
				{
					_runeObjectData.Sort((UI.RuneObjectData rune1, UI.RuneObjectData rune2) =>
					{
						return rune1.RunePower.CompareTo(rune2.RunePower);
					});
					break;
				}
			case UI.EnabledSortType.powerDsc:
				{
					_runeObjectData.Sort((UI.RuneObjectData rune1, UI.RuneObjectData rune2) =>
					{
						// Negating the comparison gives highest power first; List.Sort is not
						// stable, so runes with equal power may come in any order.
						return -1 * rune1.RunePower.CompareTo(rune2.RunePower);
					});
					break;
				}
		}

		for (int i = 0; i < _runeObjectData.Count; i++)
		{
			// Items stack down 115 units each in sorted order: index 0 at y 0, index 2 at y -230.
			_runeObjectData[i].RuneObject.transform.localPosition = new Vector3(0, i * -115, 0);
		}
	}

	// 정렬 팝업에서 정렬 타입 선택 시 호출.
	public void RuneListSortOrderIs(GameObject orderObj)
	{
		// The clicked object's name is both the label text and the sort key; a name matching none
		// of the three changes only the label.
		BroadcastMessage("ChangeSortText", orderObj.name);

		if (orderObj.name == "Sort by Name")
		{
			SetRunePosition(UI.EnabledSortType.name);
		}
		else if (orderObj.name == "Sort by Low Power")
		{
			SetRunePosition(UI.EnabledSortType.powerAsc);
		}
		else if (orderObj.name == "Sort by High Power")
		{
			SetRunePosition(UI.EnabledSortType.powerDsc);
		}

		if (RuneSortPopup.activeInHierarchy)
		{
			RuneSortPopup.SendMessage("ClosePopup");
		}
	}

	// 장착 해제 이후 또는 다른 룬 장착 시 다른 카드가 장착하고 있는 룬을 장착해제할 것인지에 대한 팝업 처리
	void ChangeRuneAlertOn()
	{
		ChangeRuneAlert = true;
	}

	// 룬 전체 장착해제 버튼 클릭
	public void Touched_UnequipAllRunes()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestUnequipAllRunes.ToString(), originalData.CardUniqueId);
		Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Hero_RuneClear, null);
		ChangeRuneAlert = false;
	}

	// 장착 버튼 클릭(룬 장착 설정 완료) 시 
	// 이전에 다른 카드가 장착해제된 룬을 장착하는 경우 확인절차(Yes or No 팝업) 실행
	// 선택이 Yes 일 경우 장착해제 + 서버 업데이트 요청
	// 선택이 No 일 경우 실행하지 않음
	public void Touched_EquipRuneApply()
	{		
		if (ChangeRuneAlert)
		{
			// changeRuneApply is the callback and gets the user's Yes or No.
			Singleton<PopupManager>.Instance.ShowMessage("Runes equipped by other hero. Do you want to release?", PopupTitle.None, PopupType.YesOrNo, changeRuneApply, null);
		}
		else
		{
				changeRuneApply(true);
		}

	}

	void changeRuneApply(bool yes)
	{
		// On No nothing is sent and ChangeRuneAlert stays set, so the next apply asks again.
		if(yes)
		{
		
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestRuneChangedApply.ToString(), originalData.CardUniqueId);
		
		Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Hero_RuneApply, null);
			ChangeRuneAlert = false;
		}
	}

	// 취소하고 뒤로 가기 버튼
	public void Touched_CancelAndBack()
	{

		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestRuneChangeCancel.ToString(), originalData.CardUniqueId);		
		// Deactivating triggers OnDisable, which refreshes stats and slots and destroys the page
		// root.
		gameObject.SetActive(false);
	}

	void ClosePopup()
	{
		// Lets a ClosePopup message act like the back button.
		TouchedBackButton();
	}

	// 각각의 장착슬롯에서 전해오는 SlotNumber / RuneUniqeId 
	public void RuneSlotChanged(string[] data)
	{
		// data[0] is the slot object's name, parsed as the slot number, and data[1] is the rune's
		// unique id, as sent by RuneSlot.ReportChangedRune.
		ChangeRune changedRune = new ChangeRune()
		{
			CardUniqueId = originalData.CardUniqueId,
			TargetRuneSlot = Convert.ToInt32(data[0]),
			EquipRuneUniqueId = data[1],
		};

		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestChangeRune.ToString(), changedRune);
	}

	public void TouchedBackButton()
	{
		
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// Only the slot view is refreshed here; stat refresh comes from OnDisable.
		transform.root.BroadcastMessage("RefreshRuneSlot", originalData.CardUniqueId);

		Destroy(RuneEquipSceneRoot);
	}
}
