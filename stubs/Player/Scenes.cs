// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts;
// "+Field=Value" after a script sets what the inspector set: an enum, number or text, or a path (a child's,
// else one from the root, else a prefab's), comma-separated for an array. A leading "-" leaves the object inactive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Scenes
{
	// A chat row: the leader's illustration and frame, the name, date and text.
	static readonly string[] UserMessageRow = { "+LogMessageUserInfo+WidgetEnableAnimation", "Illustration+UI2DSprite+LogMessageInfo+InfoType=Illustration",
		"Frame+UITexture+LogMessageInfo+InfoType=CardFrame", "Name+UILabel+LogMessageInfo+InfoType=Name", "Date+UILabel+LogMessageInfo+InfoType=Date",
		"Text+UILabel+LogMessageInfo+InfoType=Text" };

	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel", "UI Root",
			"SceneRoot/menus+BottomMenuScript" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement" } },
		{ "ChatRoom", new[] { "ChatRoom/scrollViewObj+UIPanel", "ChatRoom/scrollViewObj/grid+CommonPageScrollScript",
			"ChatRoom+ChatRoomScene+ChatRoomManager+grid=scrollViewObj/grid+chatRoomPagePrefab=UI/Prefab/ChatRoomPage" } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
		{ "UI/Prefab/BottomMenuPanel", new[] { "+bottomMenu+PopupEnableTween" } },
		{ "UI/Prefab/CommonPopup", new[] { "+CommonPopup+PopupEnableTween" } },
		{ "UI/Prefab/ChatRoomPage", ChatRoomPage() },
		{ "UI/Prefab/Log", new[] { "Tabs/GuildLog+LogTabButton+Tab=GuildLog", "Tabs/GuildSupport+LogTabButton+Tab=GuildSupport",
			"Tabs/GuildBattle+LogTabButton+Tab=GuildBattle", "Tabs/ChatLog+LogTabButton+Tab=ChatLog", "Tabs/Support+LogTabButton+Tab=Support",
			"Tabs/Log+LogTabButton+Tab=Log", "Chat+LogChat", "Chat/On/Input+UIInput", "Chat/On/ChatRoomButton+LogChatRoomButton+UITextureButton+BoxCollider",
			"MessageBox/ScrollView+UIPanel+UIScrollView", "MessageBox/ScrollBar", "MessageBox/ScrollView/Grid+UIGrid+LogMessageContainer+ScrollView=MessageBox/ScrollView"
			+ "+ScrollBar=MessageBox/ScrollBar+MyMessage=UI/Prefab/LogMyMessage+YourMessage=UI/Prefab/LogYourMessage"
			+ "+SystemMessage=UI/Prefab/LogSystemMessage+SupportMessage=UI/Prefab/LogSupportMessage",
			"MessageBox+LogMessageBox", "MessageBox/NoGuild/JoinButton+LogGuildJoinButton+UITextureButton+BoxCollider",
			"Setting+LogSettingButton", "Setting/SettingPanel/GuildButton+LogSettingOnOffSwitch",
			"Setting/SettingPanel/ChatButton+LogSettingOnOffSwitch", "Setting/SettingPanel+LogSettingPanel+GuildButton=GuildButton+ChatButton=ChatButton+PopupEnableTween",
			"+LogScene+LogCloseButton+PopupEnableTween+SubPopupClosedCheck" } },
		{ "UI/Prefab/LogMyMessage", UserMessageRow },
		{ "UI/Prefab/LogYourMessage", UserMessageRow },
		{ "UI/Prefab/LogSystemMessage", new[] { "+LogMessageInfoAsync+WidgetEnableAnimation", "Date+UILabel+LogMessageInfo+InfoType=Date",
			"Text+UILabel+LogMessageInfo+InfoType=Text" } },
		{ "UI/Prefab/LogSupportMessage", new[] { "+LogMessageSupportInfo+LogMessageUserInfo+WidgetEnableAnimation", "Name+UILabel+LogMessageInfo+InfoType=Name",
			"Text+UILabel+LogMessageInfo+InfoType=Text", "SupportButton+UITextureButton+BoxCollider" } },
	};

	// A page of 12 room icons, switched on as rooms fill them; each gauge and the active tag start off.
	static string[] ChatRoomPage()
	{
		List<string> specs = new List<string>();
		string icons = "";
		for (int i = 1; i <= 12; i++)
		{
			string icon = "Icon" + i;
			specs.Add("-" + icon + "+ChatRoomIcon+BoxCollider");
			foreach (string off in new[] { "activeTag", "vacancyGreen", "vacancyBlue", "vacancyRed" })
				specs.Add("-" + icon + "/" + off);
			icons += (i > 1 ? "," : "") + icon;
		}
		specs.Add("+ChatRoomIconPage+Icons=" + icons);
		return specs.ToArray();
	}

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
		string[] parts = spec.TrimStart('-').Split('+');
		GameObject go = parent;
		if (parts[0].Length > 0)
		{
			foreach (string name in parts[0].Split('/'))
			{
				// A path's root is the one an earlier line of the table made.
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
		if (spec.StartsWith("-"))
			go.SetActive(false);
		Component script = null;
		for (int i = 1; i < parts.Length; i++)
		{
			int equals = parts[i].IndexOf('=');
			if (equals < 0)
				script = go.AddComponent(parts[i]);
			else
				Set(script, parts[i].Substring(0, equals), parts[i].Substring(equals + 1));
		}
	}

	// An inspector value; a placeholder the reference rule made for the field is dropped.
	static void Set(Component script, string name, string value)
	{
		FieldInfo field = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Type type = field.FieldType;
		object old = field.GetValue(script);
		if (type.IsArray)
		{
			string[] items = value.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++)
				array.SetValue(Value(script, type.GetElementType(), items[i]), i);
			field.SetValue(script, array);
		}
		else
			field.SetValue(script, Value(script, type, value));
		GameObject made = old is Component ? ((Component)old).gameObject : old as GameObject;
		object now = field.GetValue(script);
		if (made != null && made != (now is Component ? ((Component)now).gameObject : now as GameObject) && made.name == name && made.transform.parent == script.transform)
			UnityEngine.Object.DestroyImmediate(made);
	}

	static object Value(Component script, Type type, string value)
	{
		if (type.IsEnum)
			return Enum.Parse(type, value);
		if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		Transform child = script.transform.Find(value) ?? script.transform.root.Find(value);
		GameObject go = child != null ? child.gameObject : (GameObject)Resources.Load(value, typeof(GameObject));
		return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
	}
}
