// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;

public static class Scenes
{
	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "UI Root/SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel", "UI Root", "UI Root/SceneRoot/menus+BottomMenuScript" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement+CheckBpCharge", "Lobby/NotifyButton/GiftButton+GiftboxNewMarkScript", "Lobby/NotifyButton/SpringButton+SpringNewMarkScript",
			"Lobby/NotifyButton/MonthlyCardPanel+LobbyMonthlyCardPanel+PopupEnableTween+inactive", "Lobby/NotifyButton+NotifyButton" } },
		{ "PresentWindow", new[] { "PresentWindow/PresentWindowScene+PresentWindowScene", "PresentWindow/PresentPanel/List/0-4+UIWidget+PresentPrefab+WidgetEnableAnimation+inactive",
			"PresentWindow/PresentPanel+PresentManager+PresentList=List/0-4", "PresentWindow/EventPanel+PresentEventsPanel+inactive",
			"PresentWindow/TakeAllPopup+PresentMoneyPopup+ReceivedDataPrefab=@UI/Prefab/ReceivedPresentPrefab+PopupEnableTween+inactive", "PresentWindow+PresentTapManager+PresentPanel=PresentPanel+EventPanel=EventPanel+PresentReceiver" } },
		{ "MysterySpring", new[] { "MysterySpring/anim1+inactive", "MysterySpring/anim2+inactive",
			"MysterySpring+MysterySpringManager+rewardPopupPrefab=@UI/Prefab/MysterySpringRewardPopup+animBeen=@UI/Prefab/MysterySpringBeenAnim+RenderQueueModifierTargetChanger" } },
		{ "Guild", new[] { "Guild+GuildScene", "Guild/GuildMain+GuildMainDataReceiver+inactive",
			"Guild/GuildMain/GuildMainPanel+GuildInformationPanel+GuildResourcePanel", "Guild/GuildMain/GuildMainPanel/Members+MembersButton_Guild",
			"Guild/GuildMain/GuildMainPanel/Applicants+ApplicantButton_Guild", "Guild/GuildMain/GuildMainPanel/Setting+GuildSetting_Guild",
			"Guild+GuildPrefabManager" } },
		{ "HeroListManagement", new[] { "HeroListManagement+HeroListManagement+CardManagermentScene+PartyManagementScene+HeroDataReceiver+DetailViewDataReceiver+UI_PopupListManager",
			"HeroListManagement+HeroListPartyDataReceiver+PartyPage=PartyGrid/0-2+partyBonusMpLabel=PartyMp0-2",
			"HeroListManagement+UpgradePopupDataReceiver+EvolvePopupDataReceiver+ScoutResultPopupReceiver+ChangeMonsterCardReceiver+RunePageDataReceiver",
			"HeroListManagement+SellPopupDataReceiver+SellPopup=SellButton/sellPopup",
			"HeroListManagement/HeroCardPanel/0-9/Rune1-6+UITexture", "HeroListManagement/HeroCardPanel/0-9+HeroCard+Grade=Grade1-5+MonsterGrade=MonsterGrade1-5+Rune=Rune1-6"
				+ "+CardTextureContainer+HeroCardColorSelector+Labels=CardName+WidgetEnableAnimation",
			"HeroListManagement/HeroCardPanel/scrollbar+UIScrollBar+ScrollBarPositionReset", "HeroListManagement/HeroCardPanel+HeroCandidateManager+Cards=0-9",
			"HeroListManagement/PartyGrid/0-2/Slot1-5/HeroListCardThumbnail+UITexture+HeroListCardThumbnail+ThumbnailList=Grade1-5+AttributeList=Attribute1-5+JobList=Job2-8"
				+ "+isPartyThumbnail=True+alphaTweenTime=0.3+inactive",
			"HeroListManagement/PartyGrid/0-2/Slot1-5+BoxCollider+HeroListPartySlot+HeroListPartyRemoveScript", "HeroListManagement/PartyGrid/0-2+HeroListParty+PartySlotList=Slot1-5",
			"HeroListManagement/PartyGrid+UICenterOnChild+PartyPageChanger+PartyPage=0-2", "HeroListManagement/HeroListManagementDetail",
			"HeroListManagement/ResultPanel/popup1+ScoutResultSinglePanel+gradeStars=Star1-5", "HeroListManagement/ResultPanel+ScoutResultPopup+EvolveResultPopupCloseReceiver+PopupEnableTween+inactive",
			"HeroListManagement/SellButton/sellPopup+HeroSellPopup+inactive", "HeroListManagement/SellButton+UITexture+BoxCollider+SellFunction_heroList" } },
		{ "HeroDetailView", new[] { "HeroDetailView+DetailViewManagement+Grade=Grade1-5+MonsterGrade=MonsterGrade1-5+RuneSlot=RuneSlot1-6+Rune=Rune1-6", "HeroDetailView/Rune1-6+UITexture",
			"HeroDetailView/SetLeaderPopup+LeaderPopup+inactive", "HeroDetailView/LeaderConfirmPopup+inactive", "HeroDetailView/CardDetailRoot",
			"HeroDetailView/StatusGraph+DetailViewGraphPrefab", "HeroDetailView/StatusGraph/Graph+MeshFilter+DrawStatusGraph+Positioner=Spoke1-6",
			"HeroDetailView/StatusGraph/Indicator+IndicatorController+indicators=Page0-1" } },
		{ "HeroList_monsterCardEquip", new[] { "HeroList_monsterCardEquip+MonsterCandidate+Cards=0-9",
			"HeroList_monsterCardEquip/0-9+MonsterCardTextureContainer+CommonLabelColorChanger_grade+labels=monsterCardName+WidgetEnableAnimation"
				+ "+MonsterCardPrefab_cardListscene+Grade=Grade1-5+EqdByCardsGrade=EqdByCardsGrade1-5" } },
		{ "Hero_runeEquip", new[] { "Hero_runeEquip+RuneListManagement+runeSlotIndex=Sockets/0-5+runeIconIndex=Sockets/0-5/runeTexture",
			"Hero_runeEquip/Sockets/0-5/runeTexture+UITexture", "Hero_runeEquip/Sockets/0-5+BoxCollider+RuneSlot", "Hero_runeEquip/Sockets+RuneSockets+slots=0-5",
			"Hero_runeEquip/RunePrefab+RuneContainer", "Hero_runeEquip/SortButton+RuneSortOrderButton" } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
		{ "UI/Prefab/CommonPopup", new[] { "+CommonPopup+PopupEnableTween" } },
		{ "UI/Prefab/BottomMenuPanel", new[] { "+bottomMenu+PopupEnableTween+SubPopupClosedCheck", "Banner+UITexture+BottomMenuBannerScript+menuPanelRoot=.." } },
		{ "UI/Prefab/UpgradePopupRoot_hero", new[] { "+UpgradeManager+PopupEnableTween", "AnimPanel+UpgradeAnim" } },
		{ "UI/Prefab/EvolutionPopup_hero", new[] { "+EvolutionManager+gradeStars=Star1-5+PopupEnableTween" } },
		{ "UI/Prefab/DailyLoginEventPopup", new[] { "+DailyLoginPopupManager+ItemPrefab=@UI/Prefab/DailyItemPrefab+itemBox=Days/1-7+PopupEnableTween" } },
		{ "UI/Prefab/DailyItemPrefab", new[] { "+DailyItemPrefab+Animator", "checkbox+inactive" } },
		{ "UI/Prefab/NoticePanel", new[] { "+NoticePanel+PopupEnableTween+SubPopupClosedCheck", "List+NoticeScrollView+Message=@UI/Prefab/NoticeMessage", "Banner+UITexture+NoticeBanner+NoticePanelRoot=.." } },
		{ "UI/Prefab/NoticeMessage", new[] { "Item+NoticeMessage" } },
		{ "UI/Prefab/NoticeView", new[] { "+LobbyNoticeViewer+PopupEnableTween" } },
		{ "UI/Prefab/AppraisalPopup", new[] { "+AppraisalPopup+PopupEnableTween" } },
		{ "UI/Prefab/ReceivedPresentPrefab", new[] { "+ReceivedPresentPrefab" } },
		{ "UI/Prefab/PresentLoadingBarContainer", new[] { "+PresentLoadingBar+giftTexture=gift_01,gift_02+PopupEnableTween" } },
		{ "UI/Prefab/MysterySpringRewardPopup", new[] { "+MysterySpringPopup+ReceivedDataPrefab=@UI/Prefab/MysterySpringRewardPrefab+PopupEnableTween" } },
		{ "UI/Prefab/MysterySpringRewardPrefab", new[] { "+MysterySpringRewardPrefab" } },
		{ "UI/Prefab/MysterySpringBeenAnim", new[] { "Anim+RenderQueueModifier" } },
		{ "UI/Prefab/NewbieGuildContainer", new[] { "GuildMain_noGuildPanel/guildCreateButton+BoxCollider+enabled=False", "GuildMain_noGuildPanel+GuildMain_noGuild+inactive",
			"GuildCreatePanel/guildPolicy+UILabel+text=Casual", "GuildCreatePanel+GuildCreatePanel+noGuildMain=../GuildMain_noGuildPanel+createPanel=+inactive",
			"GuildSearchPanel+GuildSearchPanel+noGuildMain=../GuildMain_noGuildPanel+SearchPanel=+inactive",
			"GuildSearchResultPanel/*7+GuildTagPrefab", "GuildSearchResultPanel+GuildSearchResult+inactive", "+GuildSearchDataReceiver" } },
		{ "UI/Prefab/GuildMember", new[] { "Member*20+GuildMemberPrefab+AuthGuildMember+inactive", "executePopup+GuildMemberManagementPopup+PopupEnableTween+inactive",
			"+GuildMemberDataReceiver+GuildMemberPanel+GuildMembers=Member*20" } },
		{ "UI/Prefab/ApplicantsManagement", new[] { "Applicant*20+ApplicantPrefab+inactive", "+GuildApplicantDataReceiver+applicantPanel=+ApplicantsManagement+ApplicantCards=Applicant*20" } },
		{ "UI/Prefab/GuildSetting", new[] { "settingPanel/guildStancePopup/Casual", "settingPanel/guildStancePopup/Battle",
			"settingPanel/guildStancePopup+GuildStanceSelectPopup+stanceText=../guildStance+PopupEnableTween+inactive", "settingPanel/textPopup+GuildSettingTextPopup+PopupEnableTween+inactive",
			"settingPanel/BattleDaySettingPopup+GuildBattleDaySetPopup+checkIcon=*7+inactive", "settingPanel/LeaveExecutePopup+GuildLeaveExecutePopup+PopupEnableTween+inactive",
			"settingPanel+GuildSettingPanel+AuthGuildSettingPopup+inactive", "+GuildSettingDataReceiver" } },
	};

	public static void Register()
	{
		foreach (KeyValuePair<string, string[]> scene in scenes)
		{
			string[] objects = scene.Value;
			Host.Scenes[scene.Key] = () =>
			{
				Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
				foreach (string spec in objects)
					Build(null, spec, roots);
			};
		}
		// Every other scene of SceneIndex has at least its root, named after it, which SceneManager finds.
		foreach (FieldInfo field in typeof(SceneIndex).GetFields())
		{
			string name = (string)field.GetValue(null);
			if (!Host.Scenes.ContainsKey(name))
				Host.Scenes[name] = () => new GameObject(name);
		}
		foreach (KeyValuePair<string, string[]> prefab in prefabs)
		{
			string[] objects = prefab.Value;
			Host.Prefabs[prefab.Key] = go =>
			{
				foreach (string spec in objects)
					Build(go, spec, null);
			};
		}
	}

	// Builds "Path+Script+Script" under parent, or from a scene's roots: a prefab's own scripts have an empty path.
	// "Name*N" builds Name0..Name(N-1), "NameA-B" NameA..NameB, in any segment of the path; a part "member=value" sets a value, an object or an array of
	// objects (paths from the object, ".." its parent, "Row*N" for N rows, "@Path" the Resources asset at Path) on the script just added, as the inspector did;
	// a part "inactive" leaves the object inactive, as it was saved.
	static void Build(GameObject parent, string spec, Dictionary<string, GameObject> roots)
	{
		string[] parts = spec.Split('+');
		foreach (string path in Expand(parts[0]))
		{
			GameObject go = Walk(parent, path, roots);
			Component last = null;
			for (int i = 1; i < parts.Length; i++)
			{
				if (parts[i] == "inactive")
					go.SetActive(false);
				else if (parts[i].Contains("="))
					Assign(last, go, parts[i]);
				else
					last = go.AddComponent(parts[i]);
			}
		}
	}

	static IEnumerable<string> Expand(string path)
	{
		IEnumerable<string> all = Name(path.Split('/')[0]);
		foreach (string name in path.Split('/').Skip(1))
			all = all.SelectMany(head => Name(name).Select(one => head + "/" + one));
		return all;
	}

	static IEnumerable<string> Name(string path)
	{
		int star = path.LastIndexOf('*');
		if (star >= 0)
		{
			string prefix = path.Substring(0, star);
			return Enumerable.Range(0, int.Parse(path.Substring(star + 1))).Select(i => prefix + i);
		}
		Match range = Regex.Match(path, @"(\d+)-(\d+)$");
		if (!range.Success)
			return new[] { path };
		int first = int.Parse(range.Groups[1].Value);
		string head = path.Substring(0, range.Index);
		return Enumerable.Range(first, int.Parse(range.Groups[2].Value) - first + 1).Select(i => head + i);
	}

	static GameObject Walk(GameObject go, string path, Dictionary<string, GameObject> roots = null)
	{
		if (path.Length == 0)
			return go;
		foreach (string name in path.Split('/'))
		{
			GameObject child = null;
			if (go == null)
				roots.TryGetValue(name, out child);
			else if (name == "..")
				child = go.transform.parent.gameObject;
			else if (go.transform.FindChild(name) != null)
				child = go.transform.FindChild(name).gameObject;
			if (child == null)
			{
				child = new GameObject(name);
				if (go == null)
					roots[name] = child;
				else
					child.transform.parent = go.transform;
			}
			go = child;
		}
		return go;
	}

	static object Reference(GameObject go, Type type)
	{
		return type == typeof(GameObject) ? go : (object)(go.GetComponent(type) ?? go.AddComponent(type));
	}

	static object Asset(string path, Type type)
	{
		return Resources.Load(path.Substring(1), type == typeof(UnityEngine.Object) ? typeof(GameObject) : type);
	}

	static void Assign(Component script, GameObject go, string part)
	{
		string name = part.Substring(0, part.IndexOf('='));
		string value = part.Substring(name.Length + 1);
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo field = null;
		PropertyInfo property = null;
		for (Type t = script.GetType(); t != null && field == null && property == null; t = t.BaseType)
		{
			field = t.GetField(name, flags | BindingFlags.DeclaredOnly);
			property = field == null ? t.GetProperty(name, flags | BindingFlags.DeclaredOnly) : null;
		}
		Type type = field != null ? field.FieldType : property.PropertyType;
		object converted;
		if (type.IsArray || typeof(IList).IsAssignableFrom(type))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			// Objects by their paths from the object; art (textures and the like) blank, named after the path.
			bool art = element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element);
			List<object> rows = value.Split(',').SelectMany(Expand).Select(path => path.StartsWith("@") ? Asset(path, element) : art ? Resources.Load(path, element) : Reference(Walk(go, path), element)).ToList();
			IList list = type.IsArray ? Array.CreateInstance(element, rows.Count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < rows.Count; i++)
			{
				if (type.IsArray)
					list[i] = rows[i];
				else
					list.Add(rows[i]);
			}
			converted = list;
		}
		else if (value.StartsWith("@"))
			converted = Asset(value, type);
		else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			converted = Reference(Walk(go, value), type);
		else
			converted = type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		if (field != null)
			field.SetValue(script, converted);
		else
			property.SetValue(script, converted);
	}
}
