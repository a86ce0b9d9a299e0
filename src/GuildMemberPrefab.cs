/*
 * Fills one guild member row. PrintLabel stores the member, picks the frame texture from the
 * leader card grade, toggles the master and manager tags, loads the leader illustration, writes
 * last logon as relative time, and fills the level, streak, gathered points and rank labels. The
 * three authority buttons each open a popup on the GuildMemberPanel of the parent panel object,
 * which arrives through SetParent, passing the stored member and an order type.
 */
using UnityEngine;
using System.Text;

public class GuildMemberPrefab : MonoBehaviour {
	private GuildMember Data;
	private GameObject GuildMainPanel;

	//레이블 조정을 위한 변수들. 하나의 테이블에 6명이 소속될 수 있음.
	public float topTolerancePositionY;		//가장 위에 있는 얼굴 그림의 y좌표
	public float bottomTolerancePositionY;	//가장 아래에 있는 얼굴 그림의 y좌표
	public float cardToCardDistance;		//1번자리와 2번자 사이의 여백

	public UITexture attributeFrame;
	public UI2DSprite leaderCardIllust;
	public GameObject Name;
	public UILabel lastLogonTime;
	public UILabel level;
	public UILabel continuousDays;
	public UILabel gatheredGP;
	public UILabel memberRank;
	public GameObject MasterTag;
	public GameObject ManagerTag;

	public Texture grade1FrameTexture;
	public Texture grade2FrameTexture;
	public Texture grade3FrameTexture;
	public Texture grade4FrameTexture;
	public Texture grade5FrameTexture;

	public GuildMember mData { get { return Data; } }

	void PrintLabel(GuildMember data) {													//Label의 데이터를 출력시켜주는 함수.
		Data = data;

		StringBuilder strBuilder;
		// Grades outside 1 to 5 keep whatever texture the frame already had.
		switch (Data.LeaderCardsGrade) {
		case 1:
			attributeFrame.mainTexture = grade1FrameTexture;
			break;
		case 2:
			attributeFrame.mainTexture = grade2FrameTexture;
			break;
		case 3:
			attributeFrame.mainTexture = grade3FrameTexture;
			break;
		case 4:
			attributeFrame.mainTexture = grade4FrameTexture;
			break;
		case 5:
			attributeFrame.mainTexture = grade5FrameTexture;
			break;
		}

		// Master and Manager rows move the name to y = 5; normal member rows keep the name where
		// it is.
		if (data.memberPosition == GuildMember.Position.Master) {												//마스터의 경우
			MasterTag.SetActive(true);
			if (ManagerTag.activeInHierarchy) {
				ManagerTag.SetActive(false);
			}
			Name.transform.localPosition = new Vector3(Name.transform.localPosition.x, 5f, Name.transform.localPosition.z);
		} else if (data.memberPosition == GuildMember.Position.Manager) {										//매니저의 경우
			ManagerTag.SetActive(true);
			if (MasterTag.activeInHierarchy) {
				MasterTag.SetActive(false);
			}
			Name.transform.localPosition = new Vector3(Name.transform.localPosition.x, 5f, Name.transform.localPosition.z);
		} else {																								//일반 멤버의 경우
			if (MasterTag.activeInHierarchy) {
				MasterTag.SetActive(false);
			}
			if (ManagerTag.activeInHierarchy) {
				ManagerTag.SetActive(false);
			}
		}

		leaderCardIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, Data.LeaderCardsIllustId.ToString());
		// MakePixelPerfect is followed by a fixed 86 by 86 size, so the sprite's own size never
		// shows.
		leaderCardIllust.MakePixelPerfect();
		leaderCardIllust.width = 86;
		leaderCardIllust.height = 86;


		strBuilder = new StringBuilder(Data.name);													//이름
		Name.GetComponent<UILabel>().text = strBuilder.ToString();
		strBuilder.Remove(0, strBuilder.Length);


		// Thresholds run under 60 seconds, under 60 minutes, under 24 hours, under 30 days, then
		// under 365 days; at 365 days or more no branch runs and the label gets the builder
		// emptied just above, so it shows nothing.
		if (Util.Timestamp.ToTimeSpanSeconds(Data.lastLogonTime) < 60) {									//마지막 로그인 시간
			int seconds = Util.Timestamp.ToTimeSpanSeconds(Data.lastLogonTime);								
			strBuilder = new StringBuilder(seconds.ToString());
			strBuilder.Append(" Second ago");																//~초전
		} else if (Util.Timestamp.ToTimeSpanMinutes(Data.lastLogonTime) < 60) {
			strBuilder = new StringBuilder(Util.Timestamp.ToTimeSpanMinutes(Data.lastLogonTime).ToString());
			strBuilder.Append(" Minute ago");

		} else if (Util.Timestamp.ToTimeSpanHours(Data.lastLogonTime) < 24) {
			strBuilder = new StringBuilder(Util.Timestamp.ToTimeSpanHours(Data.lastLogonTime).ToString());
			strBuilder.Append(" Hour ago");																		//~시간전

		} else if (Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) < 30) {
			strBuilder = new StringBuilder(Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime).ToString());
			strBuilder.Append(" Day ago");																		//~일간
		} else if (Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) < 365) {
			// Months are whole days divided by 30: 45 days show "1 Month ago", 359 days show "11
			// Month ago", and 360 to 364 days exceed 11 months and show "1 Year ago".
			if ((Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) / 30) > 11) {
				int Year = Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) / 360;							//~년간
				if (Year == 0)
					Year = 1;
				strBuilder = new StringBuilder(Year.ToString());
				strBuilder.Append(" Year ago");
			} else {
				strBuilder = new StringBuilder((Util.Timestamp.ToTimeSpanDays(Data.lastLogonTime) / 30).ToString());
				strBuilder.Append(" Month ago");																//~달간
			}
		}
		lastLogonTime.text = strBuilder.ToString();
		strBuilder = new StringBuilder("Level : ");																//레벨
		strBuilder.Append(Data.level.ToString());
		level.text = strBuilder.ToString();

		continuousDays.text = "Continuous Day : " + Data.continuousDay.ToString();									//연속 로그인
		gatheredGP.text = "Gathered CP : " + Data.gatheredGP.ToString();											//길드 기여도
		memberRank.text = "Rank : " + Data.memberRank.ToString();													//길드ㅊ내 랭킹

		// The row for the signed-in user has its authority buttons turned off through
		// AuthGuildMember.
		if (data.uniqueId.Equals(Singleton<UserManager>.Instance.UserId.ToString())) {
			GetComponent<AuthGuildMember>().SetButtonOff();
		}
		// Broadcast to the root after each row is printed.
		transform.root.BroadcastMessage("SetMemberTag");
	}

	public void Touched_GiveMasterAuthority() {									//마스터 권한 반납
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// The next line needs GuildMainPanel to be set by then, which happens only if a receiver
		// calls SetParent back during this synchronous broadcast.
		if (!GuildMainPanel) {
			transform.root.BroadcastMessage("SearchGuildMain", gameObject);
		}
		GuildMainPanel.GetComponent<GuildMemberPanel>().OpenPopup(GuildMember.OrderType.GiveMasterAuth, Data);
	}


	public void Touched_GiveManagerAuthority() {					//매니저 지정 권한
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if (!GuildMainPanel) {
			transform.root.BroadcastMessage("SearchGuildMain", gameObject);
		}
		GuildMainPanel.GetComponent<GuildMemberPanel>().OpenPopup(GuildMember.OrderType.GiveManagerAuth, Data);
	}

	public void Touched_KickButton() {								//멤버 추방 권한
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if (!GuildMainPanel) {
			transform.root.BroadcastMessage("SearchGuildMain", gameObject);
		}
		GuildMainPanel.GetComponent<GuildMemberPanel>().OpenPopup(GuildMember.OrderType.MemberKick, Data);
	}

	/// <summary>
	/// Receives the panel object that holds GuildMemberPanel, used by all three authority buttons.
	/// </summary>
	void SetParent(GameObject obj) {
		GuildMainPanel = obj;
	}
}
