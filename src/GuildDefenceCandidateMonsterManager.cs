/*
 * Drives a scrolling list of candidate monster cards. CandidateMonsterDataIs stores the list,
 * sorts it by the sort type saved in PlayerPrefs, gives this object to ten card slots, sizes the
 * scroll extent and starts a 0.1 s poll that asks each card to check its position.
 * CurrentSortTypeIs sorts the stored list in place in descending order, saves the choice and,
 * except on the first call after new data, refreshes the card labels. The back and escape paths
 * mark cards as printed and broadcast a request for the defence monster page data.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildDefenceCandidateMonsterManager : MonoBehaviour {

	private List<GuildDefenceMonster> monsterCardData;
	public List<GuildDefenceMonster> MonsterCardData {
		get {
			return monsterCardData;
		}
		set {
			monsterCardData = value;
		}
	}
	public GuildSharedMonsterCandidateCard[] targetObjs;

	public GameObject maxScrollLength;
	public GameObject MonsterSortPopup;						//슬롯 카드 정렬을 위한 팝업창
	public UILabel sortButtonLabel;

	int CurrentLabelPage = 1;

	/// <summary>
	/// Runs every 0.1 s once CandidateMonsterDataIs has started the repeating invoke; it visits
	/// every card in targetObjs, not only the first ten.
	/// </summary>
	private void PositionChecker() {							//포지션 체커 카드 스크롤을 위한 부분, Inspector뷰에서 설정된 소속된 카드들의 배열 크기와 배치된 카드들의 갯수를 체크한다.
		for (int i = 0; i < targetObjs.Length; i++) {
			targetObjs[i].PositionChecker();
		}
	}
	
	public void CandidateMonsterDataIs(List<GuildDefenceMonster> data) {				//스크롤카드를 만들 데이터를 던져주고, 카드 Set하기.
		MonsterCardData = data;
		UI.EnabledSortType sortType;
		if (PlayerPrefs.HasKey("GuildUserMonsterSortType")) {
			string sortTypeString = PlayerPrefs.GetString("GuildUserMonsterSortType");

			// The Grade branch of CurrentSortTypeIs saves the label "Class", so that stored value
			// is mapped back to "Grade" before Enum.Parse turns it into the enum.
			if (sortTypeString.Equals("Class")) {
				sortTypeString = "Grade";
			}

			sortType = (UI.EnabledSortType)System.Enum.Parse(typeof(UI.EnabledSortType), sortTypeString);
		} else {
			// On first use the saved key is created with the same "Class" label that the Grade
			// branch writes, and Grade is used.
			PlayerPrefs.SetString("GuildUserMonsterSortType", "Class");
			sortType = UI.EnabledSortType.Grade;
		}
		
		// Makes CurrentSortTypeIs skip ForceRefreshCards on this first sort, since the slots get
		// their data right after it.
		sortOnly = true;
		CurrentSortTypeIs(sortType);
		// Exactly ten slots are set, so targetObjs must hold at least ten cards.
		for (int i = 0; i < 10; i++) {
			targetObjs[i].SetData(gameObject);
		}
		// Places the scroll end marker 185 units per card after the first: 21 cards give x = 3700,
		// one card gives 0, an empty list gives -185.
		maxScrollLength.transform.localPosition = new Vector3((data.Count - 1) * 185, 0, 0);
		// Cancelling first keeps repeated data deliveries from stacking several position polls.
		CancelInvoke("PositionChecker");
		InvokeRepeating("PositionChecker", 0.0f, 0.1f);
	}

	public void Touched_backButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		gameObject.SetActive(false);
		for (int i = 0; i < 10; i++) {
			targetObjs[i].Printed = true;
		}

		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestDefenceMonsterPageData.ToString());
	}

	void EscapeSubScene() {
		for (int i = 0; i < 10; i++) {
			targetObjs[i].Printed = true;
		}
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestDefenceMonsterPageData.ToString());
	}

	void Touched_monsterCard() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestDefenceMonsterPageData.ToString());
		gameObject.SetActive(false);
	}

	public void NextLabelPage() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Cycles the label page 1, 2, 1, and sends it to every receiver under the root.
		CurrentLabelPage++;
		if (CurrentLabelPage > 2)
			CurrentLabelPage = 1;

		transform.root.BroadcastMessage("ChangeLabel", CurrentLabelPage, SendMessageOptions.DontRequireReceiver);
	}

	public void SortPopupOpen() {
		if (null != MonsterSortPopup && !MonsterSortPopup.activeInHierarchy) {
			MonsterSortPopup.SetActive(true);
		}
	}

	/// <summary>
	/// Each comparator negates CompareTo, so the list ends sorted from highest to lowest; an
	/// unlisted type leaves the order and label unchanged but still goes through the sortOnly
	/// check.
	/// </summary>
	public void CurrentSortTypeIs(UI.EnabledSortType type) {
		switch (type) {
		case UI.EnabledSortType.Grade:
			sortButtonLabel.text = "Sort By Class";
			PlayerPrefs.SetString("GuildUserMonsterSortType", "Class");
			monsterCardData.Sort(
				delegate(GuildDefenceMonster card1, GuildDefenceMonster card2) {
					return -1 * (card1.grade.CompareTo(card2.grade));
				}
			);
			break;
		case UI.EnabledSortType.Attack:
			sortButtonLabel.text = "Sort By Attack";
			PlayerPrefs.SetString("GuildUserMonsterSortType", "Attack");
			monsterCardData.Sort(
				delegate(GuildDefenceMonster card1, GuildDefenceMonster card2) {
					return -1 * (card1.attack.CompareTo(card2.attack));
				}
			);
			break;
		case UI.EnabledSortType.HP:
			sortButtonLabel.text = "Sort By HP";
			PlayerPrefs.SetString("GuildUserMonsterSortType", "HP");
			this.monsterCardData.Sort(
				delegate(GuildDefenceMonster card1, GuildDefenceMonster card2) {
					return -1 * (card1.hp.CompareTo(card2.hp));
				}
			);
			break;
		case UI.EnabledSortType.Attribute:
			sortButtonLabel.text = "Sort By Attribute";
			PlayerPrefs.SetString("GuildUserMonsterSortType", "Attribute");
			this.monsterCardData.Sort(
				delegate(GuildDefenceMonster card1, GuildDefenceMonster card2) {
					return -1 * (card1.attribute.CompareTo(card2.attribute));
				}
			);
			break;
		}

		// sortOnly is a one-shot flag: it suppresses exactly one refresh and is cleared here.
		if (sortOnly == true)
			sortOnly = false;
		else
			ForceRefreshCards();
	}

	/// <summary>
	/// Set to true only by CandidateMonsterDataIs and read and cleared only by CurrentSortTypeIs.
	/// </summary>
	bool sortOnly;
	private void ForceRefreshCards() {
		for (int i = 0; i < targetObjs.Length; i++) {
			targetObjs[i].ForceRefreshLabel();
		}
	}
}
