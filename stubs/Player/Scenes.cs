// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts;
// "Script+field=value" also sets a field of that script (see Set); "!Path" starts inactive.
using System;
using System.Collections.Generic;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Scenes
{
	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel", "UI Root", "SceneRoot/menus+BottomMenuScript" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement" } },
		{ "Worldmap", new[] { "Worldmap/WorldmapScene+WorldmapScene", "Worldmap/FeverPanel+FeverPanel",
			"Worldmap/WorldMapFrame/WorldMap/Locker1", "Worldmap/WorldMapFrame/WorldMap/Board1", "Worldmap/WorldMapFrame/WorldMap/Anim1",
			"Worldmap/WorldMapFrame/WorldMap/1_Local+UIButtonMessage+target=../..+functionName=touched_Local",
			"Worldmap/WorldMapFrame+WorldMapManagement+Locker=WorldMap/Locker1+bulletinBoard=WorldMap/Board1+SpriteAnim=WorldMap/Anim1",
			"Worldmap/worldMapCenter+WorldMapDataReceiver" } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
		{ "UI/Prefab/LocalMap/ProvinceMap_1", Specs(Each(2, "!Stage{0}/marker", "!Stage{0}/effect", "!Stage{0}/Road", "!Stage{0}/starContainer"),
			Each(3, "!Stage0/starContainer/Star{0}", "!Stage1/starContainer/Star{0}"),
			Each(2, "Stage{0}+StageWorldMap+stars=" + List(3, "starContainer/Star{0}")),
			"+TweenScale+TweenAlpha+TweenPosition+ProvinceDataReceiver+stages=Stage0,Stage1") },
		{ "UI/Prefab/CharacterSelectPopup", Specs("+UIPanel+PopupEnableTween+CharacterSelectPopupScript", Each(3, "Indicator{0}"),
			Each(3, Each(5, "PartyPageFrame/{{0}}/MemberSlot{0}")),
			"PartyPageFrame+UICenterOnChild+SelectPopupPartyFrameScript+CharacterSelectPopup=..+Parties=0,1,2+PartyPageIndicator=../Indicator0,../Indicator1,../Indicator2",
			Each(3, "PartyPageFrame/{0}+SelectPopupPartyScript+Members=MemberSlot0,MemberSlot1,MemberSlot2,MemberSlot3,MemberSlot4"),
			Each(3, Each(5, "PartyPageFrame/{{0}}/MemberSlot{0}+UITexture+SelectPopupMemberScript+worldMapPartyCharacterFontColorChanger+textArray=lv,hp,atk"))) },
		{ "UI/Prefab/CommonPopup", new[] { "+UIPanel+PopupEnableTween+CommonPopup" } },
		{ "UI/Prefab/ClearPopup", Specs("+UIPanel+PopupEnableTween+ClearDataReceiver", "ClearPopup/LevelUp", Each(2, "ClearPopup/Percent{0}+UILabel"),
			Each(5, "ClearPopup/Item{0}/icon", "ClearPopup/Item{0}/aura", "ClearPopup/Item{0}/image", "ClearPopup/Item{0}/count+UILabel"),
			"ClearPopup+NormalStageClearPopup+LevelUpObj=LevelUp+expPercentage=Percent0,Percent1+itemIcon=" + List(5, "Item{0}/icon")
				+ "+itemAura=" + List(5, "Item{0}/aura") + "+itemImage=" + List(5, "Item{0}/image") + "+itemCount=" + List(5, "Item{0}/count")) },
		{ "UI/Prefab/RewardPageFrame", new[] { "+UIPanel+PopupEnableTween+rewardPopup" } },
		{ "UI/Prefab/rewardCardpage", Each(10, "Slot{0}/illust+UI2DSprite+reportName_CardIllust") },
		{ "UI/Prefab/rewardRunePage", Each(5, "Slot{0}/illust+UITexture+reportName_RuneIllust") },
		{ "UI/Prefab/rewardUpgradePage", Each(5, "Slot{0}/illust+UITexture+reportName_UpgradeIllust") },
	};

	public static void Register()
	{
		foreach (KeyValuePair<string, string[]> scene in scenes)
		{
			string[] objects = scene.Value;
			Host.Scenes[scene.Key] = () =>
			{
				foreach (string spec in objects)
					Build(null, spec);
			};
		}
		foreach (KeyValuePair<string, string[]> prefab in prefabs)
		{
			string[] objects = prefab.Value;
			Host.Prefabs[prefab.Key] = go =>
			{
				foreach (string spec in objects)
					Build(go, spec);
			};
		}
	}

	// Builds "Path+Script+Script" under parent (or at the root): a prefab's own scripts have an empty path.
	static void Build(GameObject parent, string spec)
	{
		string[] parts = spec.TrimStart('!').Split('+');
		GameObject go = parent;
		if (parts[0].Length > 0)
		{
			foreach (string name in parts[0].Split('/'))
			{
				GameObject root = go == null ? Array.FindLast(Host.Roots, r => r.name == name) : null;
				Transform child = go == null ? (root == null ? null : root.transform) : go.transform.FindChild(name);
				if (child == null)
				{
					GameObject created = new GameObject(name);
					if (go != null)
						created.transform.parent = go.transform;
					child = created.transform;
				}
				go = child.gameObject;
			}
		}
		Component script = null;
		for (int i = 1; i < parts.Length; i++)
		{
			int eq = parts[i].IndexOf('=');
			if (eq < 0)
				script = go.AddComponent(parts[i]);
			else
				Set(script, parts[i].Substring(0, eq), parts[i].Substring(eq + 1));
		}
		if (spec.StartsWith("!"))
			go.SetActive(false);
	}

	// "field=value" after a script sets that field, as the inspector did: a string to the value; a
	// reference to the object at that path (or its component of the field's type); an array to the
	// objects at the comma-separated paths.
	static void Set(Component script, string field, string value)
	{
		FieldInfo info = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Type type = info.FieldType;
		if (type == typeof(string))
		{
			info.SetValue(script, value);
			return;
		}
		if (!type.IsArray)
		{
			info.SetValue(script, Find(script, value, type));
			return;
		}
		string[] paths = value.Split(',');
		Array array = Array.CreateInstance(type.GetElementType(), paths.Length);
		for (int i = 0; i < paths.Length; i++)
			array.SetValue(Find(script, paths[i], type.GetElementType()), i);
		info.SetValue(script, array);
	}

	// A path from the script's object; ".." steps to the parent.
	static object Find(Component script, string path, Type type)
	{
		Transform t = script.transform;
		foreach (string part in path.Split('/'))
			t = part == ".." ? t.parent : t.Find(part);
		return type == typeof(GameObject) ? (object)t.gameObject : t.GetComponent(type);
	}

	// The specs repeated for 0..count-1 in place of {0}.
	static string[] Each(int count, params string[] specs)
	{
		List<string> list = new List<string>();
		for (int i = 0; i < count; i++)
			foreach (string spec in specs)
				list.Add(string.Format(spec, i));
		return list.ToArray();
	}

	static string List(int count, string path)
	{
		return string.Join(",", Each(count, path));
	}

	static string[] Specs(params object[] parts)
	{
		List<string> list = new List<string>();
		foreach (object part in parts)
		{
			if (part is string)
				list.Add((string)part);
			else
				list.AddRange((string[])part);
		}
		return list.ToArray();
	}
}
