/*
 * Per-member row logic for the guild member list. When authority is applied, it ranks the shown
 * member by comparing their unique id with the master and manager ids. It then shows the banish
 * and promote buttons only when the viewer outranks that member: a Master viewing a Manager or
 * normal member, or a Manager viewing a normal member. Tags and buttons are hidden first, so each
 * application starts from a cleared row.
 */
using UnityEngine;

public class AuthGuildMember : AuthorityBase {
	
	/// <summary>
	/// Keeps its previous value when no GuildMemberPrefab is found, because it is only set inside
	/// that branch.
	/// </summary>
	GuildAuthority.Type_UserGuildAuthority MemberAuth; //比較対象となるギルドメンバーの権限をとる
	public GameObject banishButton;
	public GameObject giveMasterButton;
	public GameObject giveManagerButton;
	public GameObject guildMemberName;
	public GameObject guildMemberLastLoginTime;
	public GameObject guildMasterTag;
	public GameObject guildManagerTag;

	
	public override void ApplyAuthority () {
		ResetButton ();

		GuildMemberPrefab mychara = GetComponent<GuildMemberPrefab>();
		
		if (mychara != null) {

			// uniqueId is a string, so it is converted to int before being compared with the int
			// ids; "12" matches a MasterId of 12.
			if (System.Convert.ToInt32 (mychara.mData.uniqueId) == MasterId) {
				MemberAuth = GuildAuthority.Type_UserGuildAuthority.Master;
			} else if (System.Convert.ToInt32 (mychara.mData.uniqueId) == ManagerId) {
				MemberAuth = GuildAuthority.Type_UserGuildAuthority.Manager;
			} else {
				MemberAuth = GuildAuthority.Type_UserGuildAuthority.NormalUser;
			}
		} 
		
		switch (UserAuthority) {
		case GuildAuthority.Type_UserGuildAuthority.Master:
			switch (MemberAuth) {
			case GuildAuthority.Type_UserGuildAuthority.Manager:
			case GuildAuthority.Type_UserGuildAuthority.NormalUser: 
				//BOXが長押し時にfirst ApplyAuthority()が非アクティブを反応せずどこでもボタンが出せる
				banishButton.SetActive(true);
				giveMasterButton.SetActive(true);
				giveManagerButton.SetActive(true);
				break;
			}
			break;

		case GuildAuthority.Type_UserGuildAuthority.Manager:
			switch (MemberAuth) {
			case GuildAuthority.Type_UserGuildAuthority.NormalUser: 
			//BOXが長押し時にfirst ApplyAuthority()が非アクティブを反応せずどこでもボタンが出せる
			banishButton.SetActive(true);
			giveMasterButton.SetActive(true);
			giveManagerButton.SetActive(true);
			break;
			}
			break;
		}
	}

	/// <summary>
	/// The master tag appears for the master's row unless the member name equals the local user's
	/// name; otherwise the manager tag appears when uniqueId equals ManagerId as text.
	/// </summary>
	void SetMemberTag() {
		//uniqueIdをintに合わせての比較じゃないと出るものじゃない
		if (System.Convert.ToInt32 (GetComponent<GuildMemberPrefab>().mData.uniqueId).Equals(MasterId) && !Singleton<UserManager>.Instance.UserData.Name.Equals(GetComponent<GuildMemberPrefab>().mData.name)) {
			guildMasterTag.SetActive(true);
		} else if (GetComponent<GuildMemberPrefab>().mData.uniqueId == ManagerId.ToString()) {
			guildManagerTag.SetActive(true);
		}
	}

	void ResetButton () {

		if(guildMasterTag.activeInHierarchy) guildMasterTag.SetActive(false);
		if(guildManagerTag.activeInHierarchy) guildManagerTag.SetActive(false);//一発目のボタン表示不可を防ぐ

		if (banishButton.activeInHierarchy) banishButton.SetActive (false);//BOX他者表示対応(ApplyAuthority())
		if (giveMasterButton.activeInHierarchy) giveMasterButton.SetActive (false);//BOX他者表示対応(ApplyAuthority())
		if (giveManagerButton.activeInHierarchy) giveManagerButton.SetActive (false);//BOX他者表示対応(ApplyAuthority())

	}

	/// <summary>
	/// Hides only the three action buttons and leaves both tags as they are.
	/// </summary>
	public void SetButtonOff() {
		if (banishButton.activeInHierarchy) banishButton.SetActive (false);//BOX他者表示対応
		if (giveMasterButton.activeInHierarchy) giveMasterButton.SetActive (false);//BOX他者表示対応
		if (giveManagerButton.activeInHierarchy) giveManagerButton.SetActive (false);//BOX他者表示対応
	}
}
