// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts;
// "Script+field=value" also sets a field of that script (see Set); "!Path" starts inactive; a scene's
// "{StageType}" is the stage type being loaded (the Stage scene holds that type's managers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Scenes
{
	// A card or pet slot's frame, border, attribute and job art.
	const string Textures = "+FrameList=f1,f2,f3,f4,f5+FrameBorderList=b1,b2,b3,b4,b5+AttributeList=a1,a2,a3,a4,a5+JobList=j2,j3,j4,j5,j6,j7,j8";

	// A stage background's layers that StageCamera scrolls.
	static readonly string[] Background = { "Near", "Ground", "Far", "Sky" };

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
		{ "Loading", new[] { "Loading/Tip+LoadingTip", "Loading/Loader+LoadingScene" } },
		{ "Stage", Specs(Each(5, "Stage/MessageRoot/CardPostions/Pos{0}+Transform+localPosition={0} 0 0"),
			"Stage/MessageRoot/CardPostions/User+Transform+localPosition=-1 0 0", "Stage/MessageRoot/CardPostions/Back+Transform+localPosition=-3 0 0",
			"Stage/MessageRoot/CardPostions/Front+Transform+localPosition=2 0 0", Each(3, "Stage/MessageRoot/CardPostions/Drop{0}+Transform+localPosition={0} 1 0"),
			Each(6, "Stage/MessageRoot/MonsterPostions/Pos{0}+Transform+localPosition=1{0} 0 0"),
			"Stage/MessageRoot/CardPostions+CharacterPositon", "Stage/MessageRoot/Characters", "Stage/MessageRoot/Main Camera+Camera+CameraFollow",
			"Stage/MessageRoot/DamageLabelPool+SpawnPool", "Stage/MessageRoot/DropItemPool+SpawnPool", "Stage/MessageRoot/DropItemEffectPool+SpawnPool", "Stage/MessageRoot/UI/Drops+DropAnimationController",
			"Stage/MessageRoot/UI/Drops/Monster", "Stage/MessageRoot/UI/Drops/UpgradeStone", "Stage/MessageRoot/UI/Drops/Rune",
			"Stage/MessageRoot/UI/Drops/GuildStuff", "Stage/MessageRoot/UI/Drops/Coin", "Stage/MessageRoot/UI/Drops/Mp",
			Each(3, "Stage/MessageRoot/UI/Top/StageInfo/Difficulty{0}"),
			"Stage/MessageRoot/UI/Top/StageInfo+StageInfo+DifficultyLevel=" + List(3, "Difficulty{0}"),
			"Stage/MessageRoot/UI/Top/Pause+PauseButton+UIRoot=../..", "Stage/MessageRoot/UI/Top/Dash+DashButton",
			"Stage/MessageRoot/UI/Top/Log+StageLogButton", "Stage/MessageRoot/UI/StageUI+StageUI+TopUI=../Top",
			Each(5, "Stage/MessageRoot/UI/CardSlots/Slot{0}+SlotButton" + Textures, "Stage/MessageRoot/UI/MonsterSlots/Slot{0}+MonsterSlotButton" + Textures),
			"Stage/MessageRoot/UI/CardSlots+SlotButtons+SlotButtonList=" + List(5, "Slot{0}"),
			"Stage/MessageRoot/UI/MonsterSlots+UITexture+MonsterSlots+MonsterSlotButtonList=" + List(5, "Slot{0}"),
			"Stage/MessageRoot/UI/Bottom/Mp+MpMonsterInfo", "Stage/MessageRoot/UI/Bottom/Potential+PotentialButton",
			"Stage/MessageRoot/UI/Bottom/Support+SupportButton", "Stage/MessageRoot/UI/Bottom/CardAndSkill+CardAndSkillButton",
			"Stage/MessageRoot/UI/WaveDirection/WaveStart+TweenScale+onFinished=:FinishAction+StageWaveStart+NumberList=" + List(10, "n{0}"),
			"Stage/MessageRoot/UI/WaveDirection/WaveClear/ClearTween+StageWaveClearTween", "Stage/MessageRoot/UI/WaveDirection/WaveClear+StageWaveClear",
			"Stage/MessageRoot/UI/WaveDirection+StageWaveDirection", "Stage/MessageRoot/UI/DecisionTime+DirectionDecisionTime",
			"Stage/MessageRoot/UI/MainHpBar+MainCharacterHpBar", "Stage/MessageRoot/UI/Minimap+StageMinimap+UserObject=MinimapUser+HeroObject=MinimapHero+MonsterObject=MinimapMonster+SupporterObject=MinimapSupporter", "Stage/MessageRoot/UI/Result+ResultUI",
			"Stage/MessageRoot/StageManagers+CharacterManager_{StageType}+CharacterParent=../Characters+CardCharacterPositions=../CardPostions"
				+ "+MonsterCharacterPositions=../MonsterPostions+DropAnimationController=../UI/Drops+StageMinimap=../UI/Minimap",
			"Stage/MessageRoot/StageManagers+WaveManager_{StageType}+StageInfo=../UI/Top/StageInfo+DropAnimationController=../UI/Drops"
				+ "+SlotButton=" + List(5, "../UI/CardSlots/Slot{0}") + "+MonsterSlotButton=" + List(5, "../UI/MonsterSlots/Slot{0}"),
			"Stage/MessageRoot/UI/Drops+DropAnimationController+WaveManager=../../StageManagers") },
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
		{ "Stages/1_Greenfield/1_Meadow/4010101_1m", Background },
		{ "Stages/1_Greenfield/1_Meadow/4010102_1m", Background },
		{ "UI/Prefab/StagePopupPanel", new[] { "+PausePopup" } },
		{ "UI/Prefab/CommonPopup", new[] { "+UIPanel+PopupEnableTween+CommonPopup" } },
		{ "UI/Prefab/ClearPopup", Specs("+UIPanel+PopupEnableTween+ClearDataReceiver", "ClearPopup/LevelUp", Each(2, "ClearPopup/Percent{0}+UILabel"),
			Each(5, "ClearPopup/Item{0}/icon", "ClearPopup/Item{0}/aura", "ClearPopup/Item{0}/image", "ClearPopup/Item{0}/count+UILabel"),
			Each(5, "FailedPopup/Item{0}/icon", "FailedPopup/Item{0}/image", "FailedPopup/Item{0}/count+UILabel"),
			"!ClearPopup+NormalStageClearPopup+LevelUpObj=LevelUp+expPercentage=Percent0,Percent1+itemIcon=" + List(5, "Item{0}/icon")
				+ "+itemAura=" + List(5, "Item{0}/aura") + "+itemImage=" + List(5, "Item{0}/image") + "+itemCount=" + List(5, "Item{0}/count"),
			"!FailedPopup+NormalStageFailedPopup+itemIcon=" + List(5, "Item{0}/icon") + "+itemImage=" + List(5, "Item{0}/image")
				+ "+itemLabel=" + List(5, "Item{0}/count")) },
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
					Build(null, spec.Replace("{StageType}", StageInfoManager.Instance.CurrentStageType.ToString()));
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
				script = go.GetComponent(parts[i]) ?? go.AddComponent(parts[i]);
			else
				Set(script, parts[i].Substring(0, eq), parts[i].Substring(eq + 1));
		}
		if (spec.StartsWith("!"))
			go.SetActive(false);
	}

	// "field=value" after a script sets that field or property, as the inspector did: a string to the
	// value; a position to "x y z"; a reference to the object at that path (or its component of the field's
	// type); an array to the objects at the comma-separated paths; callbacks (onFinished) to "path:Method" messages.
	static void Set(Component script, string field, string value)
	{
		FieldInfo info = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		PropertyInfo property = info == null ? script.GetType().GetProperty(field) : null;
		Type type = info != null ? info.FieldType : property.PropertyType;
		object set;
		if (type == typeof(string))
		{
			set = value;
		}
		else if (type == typeof(Vector3))
		{
			string[] xyz = value.Split(' ');
			set = new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
		}
		else if (type == typeof(List<EventDelegate>))
		{
			List<EventDelegate> calls = new List<EventDelegate>();
			foreach (string call in value.Split(','))
			{
				GameObject target = (GameObject)Find(script, call.Substring(0, call.IndexOf(':')), typeof(GameObject));
				string method = call.Substring(call.IndexOf(':') + 1);
				calls.Add(new EventDelegate(() => target.SendMessage(method)));
			}
			set = calls;
		}
		else if (!type.IsArray)
		{
			set = Find(script, value, type);
		}
		else
		{
			string[] paths = value.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), paths.Length);
			for (int i = 0; i < paths.Length; i++)
				array.SetValue(Find(script, paths[i], type.GetElementType()), i);
			set = array;
		}
		if (info != null)
			info.SetValue(script, set);
		else
			property.SetValue(script, set);
	}

	// A path from the script's object (".." steps to the parent), or for art (a texture...) a blank asset of that name.
	static object Find(Component script, string path, Type type)
	{
		if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
			return Resources.Load(path, type);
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
