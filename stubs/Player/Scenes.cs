// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts.
// "Path.Field=A,B" sets the field of a script at Path to the placeholders at its child paths A and B (an
// array or list takes them all). A name ending in "1-5" stands for the names ending in 1 to 5.
using System;
using System.Collections;
using System.Collections.Generic;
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
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement" } },
		{ "HeroListManagement", new[] {
			"HeroListManagement+HeroListManagement+CardManagermentScene+HeroDataReceiver+PartyManagementScene+HeroListPartyDataReceiver+DetailViewDataReceiver+UI_PopupListManager",
			"HeroListManagement+UpgradePopupDataReceiver+EvolvePopupDataReceiver+ScoutResultPopupReceiver",
			"HeroListManagement/ResultPanel+ScoutResultPopup+EvolveResultPopupCloseReceiver+PopupEnableTween",
			"HeroListManagement/ResultPanel/popup1+ScoutResultSinglePanel", "HeroListManagement/ResultPanel/popup1.gradeStars=Star1-5",
			"HeroListManagement/SellButton/sellPopup+HeroSellPopup", "HeroListManagement/SellButton+SellFunction_heroList+UITexture+BoxCollider",
			"HeroListManagement+SellPopupDataReceiver", "HeroListManagement.SellPopup=SellButton/sellPopup",
			"HeroListManagement+ChangeMonsterCardReceiver+RunePageDataReceiver",
			"HeroListManagement.PartyPage=PartyGrid/0-2", "HeroListManagement.partyBonusMpLabel=PartyMp0-2",
			"HeroListManagement/HeroCardPanel/0-9+HeroCard+CardTextureContainer+HeroCardColorSelector+WidgetEnableAnimation",
			"HeroListManagement/HeroCardPanel/0-9.Grade=Grade1-5", "HeroListManagement/HeroCardPanel/0-9.MonsterGrade=MonsterGrade1-5",
			"HeroListManagement/HeroCardPanel/0-9.Rune=Rune1-6", "HeroListManagement/HeroCardPanel/0-9.Labels=CardName",
			"HeroListManagement/HeroCardPanel+HeroCandidateManager", "HeroListManagement/HeroCardPanel.Cards=0-9",
			"HeroListManagement/HeroCardPanel/scrollbar+UIScrollBar+ScrollBarPositionReset",
			"HeroListManagement/PartyGrid+PartyPageChanger+UICenterOnChild", "HeroListManagement/PartyGrid.PartyPage=0-2",
			"HeroListManagement/PartyGrid/0-2/Slot1-5+HeroListPartySlot+HeroListPartyRemoveScript+BoxCollider",
			"HeroListManagement/PartyGrid/0-2+HeroListParty", "HeroListManagement/PartyGrid/0-2.PartySlotList=Slot1-5",
			"HeroListManagement/PartyGrid/0-2/Slot1-5/HeroListCardThumbnail+HeroListCardThumbnail+UITexture",
			"HeroListManagement/PartyGrid/0-2/Slot1-5/HeroListCardThumbnail.ThumbnailList=Grade1-5",
			"HeroListManagement/PartyGrid/0-2/Slot1-5/HeroListCardThumbnail.AttributeList=Attribute1-5",
			"HeroListManagement/PartyGrid/0-2/Slot1-5/HeroListCardThumbnail.JobList=Job2-8",
			"HeroListManagement/HeroListManagementDetail" } },
		{ "HeroDetailView", new[] {
			"HeroDetailView+DetailViewManagement", "HeroDetailView.Grade=Grade1-5", "HeroDetailView.MonsterGrade=MonsterGrade1-5",
			"HeroDetailView.RuneSlot=RuneSlot1-6", "HeroDetailView.Rune=Rune1-6", "HeroDetailView/SetLeaderPopup+LeaderPopup", "HeroDetailView/CardDetailRoot",
			"HeroDetailView/StatusGraph+DetailViewGraphPrefab", "HeroDetailView/StatusGraph/Graph+DrawStatusGraph+MeshFilter",
			"HeroDetailView/StatusGraph/Graph.Positioner=Spoke1-6", "HeroDetailView/StatusGraph/Indicator+IndicatorController",
			"HeroDetailView/StatusGraph/Indicator.indicators=Page0-1" } },
		{ "HeroList_monsterCardEquip", new[] {
			"HeroList_monsterCardEquip+MonsterCandidate", "HeroList_monsterCardEquip.Cards=0-9",
			"HeroList_monsterCardEquip/0-9+MonsterCardPrefab_cardListscene+MonsterCardTextureContainer+CommonLabelColorChanger_grade+WidgetEnableAnimation",
			"HeroList_monsterCardEquip/0-9.Grade=Grade1-5", "HeroList_monsterCardEquip/0-9.EqdByCardsGrade=EqdByCardsGrade1-5",
			"HeroList_monsterCardEquip/0-9.labels=monsterCardName" } },
		{ "Hero_runeEquip", new[] {
			"Hero_runeEquip+RuneListManagement", "Hero_runeEquip.runeSlotIndex=Sockets/0-5", "Hero_runeEquip.runeIconIndex=Sockets/0-5/runeTexture",
			"Hero_runeEquip/Sockets/0-5+RuneSlot+BoxCollider", "Hero_runeEquip/Sockets+RuneSockets", "Hero_runeEquip/Sockets.slots=0-5",
			"Hero_runeEquip/RunePrefab+RuneContainer", "Hero_runeEquip/SortButton+RuneSortOrderButton" } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
		{ "UI/Prefab/BottomMenuPanel", new[] { "+bottomMenu+PopupEnableTween" } },
		{ "UI/Prefab/UpgradePopupRoot_hero", new[] { "+UpgradeManager+PopupEnableTween", "AnimPanel+UpgradeAnim" } },
		{ "UI/Prefab/EvolutionPopup_hero", new[] { "+EvolutionManager+PopupEnableTween", ".gradeStars=Star1-5" } },
	};

	// The root objects of the scene being built.
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		foreach (KeyValuePair<string, string[]> scene in scenes)
		{
			string[] objects = scene.Value;
			Host.Scenes[scene.Key] = () =>
			{
				roots.Clear();
				foreach (string spec in objects)
					foreach (string one in Expand(spec.Split('=')[0]))
						Build(null, one, spec);
			};
		}
		foreach (KeyValuePair<string, string[]> prefab in prefabs)
		{
			string[] objects = prefab.Value;
			Host.Prefabs[prefab.Key] = go =>
			{
				foreach (string spec in objects)
					foreach (string one in Expand(spec.Split('=')[0]))
						Build(go, one, spec);
			};
		}
	}

	// Builds "Path+Script+Script" or sets "Path.Field=..." under parent (or at the root): a prefab's own
	// scripts have an empty path.
	static void Build(GameObject parent, string path, string spec)
	{
		string field = null;
		int set = spec.IndexOf('=');
		if (set >= 0)
		{
			field = path.Substring(path.LastIndexOf('.') + 1);
			path = path.Substring(0, path.LastIndexOf('.'));
		}
		string[] parts = path.Split('+');
		GameObject go = parent;
		if (parts[0].Length > 0)
		{
			foreach (string name in parts[0].Split('/'))
			{
				Transform child = go == null ? roots.Find(root => root.name == name)?.transform : go.transform.FindChild(name);
				if (child == null)
				{
					GameObject created = new GameObject(name);
					if (go != null)
						created.transform.parent = go.transform;
					else
						roots.Add(created);
					child = created.transform;
				}
				go = child.gameObject;
			}
		}
		for (int i = 1; i < parts.Length; i++)
			go.AddComponent(parts[i]);
		if (field != null)
			Set(go, field, spec.Substring(set + 1).Split(','));
	}

	// The field's script is the first one at go that has it; each item is a placeholder child (or blank art).
	static void Set(GameObject go, string name, string[] items)
	{
		foreach (MonoBehaviour script in Array.FindAll(go.GetComponentsInChildren<MonoBehaviour>(true), own => own.gameObject == go))
		{
			FieldInfo field = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field == null)
				continue;
			Type type = field.FieldType;
			Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
			List<object> values = new List<object>();
			foreach (string item in items)
				foreach (string one in Expand(item))
				{
					if (element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element))
					{
						values.Add(Resources.Load(one, element));
						continue;
					}
					GameObject child = go;
					foreach (string step in one.Split('/'))
						child = Host.Placeholder(child.transform, step);
					values.Add(element == typeof(GameObject) ? child : (object)child.GetComponent(element));
				}
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(element, values.Count);
				for (int i = 0; i < values.Count; i++)
					array.SetValue(values[i], i);
				field.SetValue(script, array);
			}
			else if (type.IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object value in values)
					list.Add(value);
				field.SetValue(script, list);
			}
			else
				field.SetValue(script, values[0]);
			return;
		}
		Debug.LogError("Scenes: no script at " + go.name + " has a field " + name);
	}

	// "Name1-3" stands for Name1, Name2 and Name3, in any segment of a path.
	static List<string> Expand(string text)
	{
		List<string> all = new List<string>();
		Match range = Regex.Match(text, @"(?<=^|[/,=])([^/,=+.]*?)(\d+)-(\d+)(?=$|[/,+.=])");
		if (!range.Success)
		{
			all.Add(text);
			return all;
		}
		for (int i = int.Parse(range.Groups[2].Value); i <= int.Parse(range.Groups[3].Value); i++)
			all.AddRange(Expand(text.Substring(0, range.Index) + range.Groups[1].Value + i + text.Substring(range.Index + range.Length)));
		return all;
	}
}
