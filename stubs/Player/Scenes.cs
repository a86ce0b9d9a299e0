// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Scenes
{
	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "UI Root", "UI Root/SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel",
			"UI Root/SceneRoot/menus+BottomMenuScript" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement+CheckBpCharge", "Lobby/NotifyButton/GiftButton+GiftboxNewMarkScript", "Lobby/NotifyButton/SpringButton+SpringNewMarkScript",
			"Lobby/NotifyButton/MonthlyCardPanel+LobbyMonthlyCardPanel+PopupEnableTween+!", "Lobby/NotifyButton+NotifyButton" } },
		{ "PresentWindow", new[] { "PresentWindow/PresentWindowScene+PresentWindowScene", "PresentWindow/PresentPanel/List/0+UIWidget+PresentPrefab+WidgetEnableAnimation+!",
			"PresentWindow/PresentPanel/List/1+UIWidget+PresentPrefab+WidgetEnableAnimation+!", "PresentWindow/PresentPanel/List/2+UIWidget+PresentPrefab+WidgetEnableAnimation+!",
			"PresentWindow/PresentPanel/List/3+UIWidget+PresentPrefab+WidgetEnableAnimation+!", "PresentWindow/PresentPanel/List/4+UIWidget+PresentPrefab+WidgetEnableAnimation+!",
			"PresentWindow/PresentPanel+PresentManager+PresentList=List/0,List/1,List/2,List/3,List/4", "PresentWindow/EventPanel+PresentEventsPanel+!",
			"PresentWindow/TakeAllPopup+PresentMoneyPopup+PopupEnableTween+ReceivedDataPrefab=@UI/Prefab/ReceivedPresentPrefab+!", "PresentWindow+PresentTapManager+PresentReceiver" } },
		{ "MysterySpring", new[] { "MysterySpring/anim1+!", "MysterySpring/anim2+!", "MysterySpring+MysterySpringManager+RenderQueueModifierTargetChanger"
			+ "+rewardPopupPrefab=@UI/Prefab/MysterySpringRewardPopup+animBeen=@UI/Prefab/MysterySpringBeenAnim" } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
		{ "UI/Prefab/DailyLoginEventPopup", new[] { "+DailyLoginPopupManager+PopupEnableTween+ItemPrefab=@UI/Prefab/DailyItemPrefab+itemBox=Days/1,Days/2,Days/3,Days/4,Days/5,Days/6,Days/7" } },
		{ "UI/Prefab/DailyItemPrefab", new[] { "+DailyItemPrefab+Animator", "checkbox+!" } },
		{ "UI/Prefab/BottomMenuPanel", new[] { "+bottomMenu+PopupEnableTween+SubPopupClosedCheck", "Banner+UITexture+BottomMenuBannerScript+menuPanelRoot=/" } },
		{ "UI/Prefab/NoticePanel", new[] { "+NoticePanel+PopupEnableTween+SubPopupClosedCheck", "List+NoticeScrollView+Message=@UI/Prefab/NoticeMessage", "Banner+UITexture+NoticeBanner+NoticePanelRoot=/" } },
		{ "UI/Prefab/NoticeMessage", new[] { "Item+NoticeMessage" } },
		{ "UI/Prefab/NoticeView", new[] { "+LobbyNoticeViewer+PopupEnableTween" } },
		{ "UI/Prefab/AppraisalPopup", new[] { "+AppraisalPopup+PopupEnableTween" } },
		{ "UI/Prefab/ReceivedPresentPrefab", new[] { "+ReceivedPresentPrefab" } },
		{ "UI/Prefab/PresentLoadingBarContainer", new[] { "+PresentLoadingBar+PopupEnableTween+giftTexture=@UI/Image/gift_01,@UI/Image/gift_02" } },
		{ "UI/Prefab/MysterySpringRewardPopup", new[] { "+MysterySpringPopup+PopupEnableTween+ReceivedDataPrefab=@UI/Prefab/MysterySpringRewardPrefab" } },
		{ "UI/Prefab/MysterySpringRewardPrefab", new[] { "+MysterySpringRewardPrefab" } },
		{ "UI/Prefab/MysterySpringBeenAnim", new[] { "Anim+RenderQueueModifier" } },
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
					Build(go, spec);
			};
		}
	}

	// Builds "Path+Script+Script" under parent (or at the root): a prefab's own scripts have an empty path.
	// A part "field=Path,Path" sets that serialized field of the spec's scripts to the objects at those
	// paths under the object (a list or array takes them all); "/Path" is under the root, "@Path" the Resources asset at Path.
	// A part "!" leaves the object inactive, as the scene or prefab saved it.
	static GameObject Build(GameObject parent, string spec)
	{
		string[] parts = spec.Split('+');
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
		List<Component> scripts = new List<Component>();
		for (int i = 1; i < parts.Length; i++)
		{
			int mark = parts[i].IndexOf('=');
			if (parts[i] == "!")
				go.SetActive(false);
			else if (mark < 0)
				scripts.Add(go.AddComponent(parts[i]));
			else
				Set(go, scripts, parts[i].Substring(0, mark), parts[i].Substring(mark + 1).Split(','));
		}
		return go;
	}

	static void Set(GameObject go, List<Component> scripts, string name, string[] paths)
	{
		foreach (Component script in scripts)
		{
			FieldInfo field = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field == null)
				continue;
			Type type = field.FieldType;
			Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
			IList values = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
			foreach (string path in paths)
			{
				bool asObject = element.IsAssignableFrom(typeof(GameObject));
				if (path.StartsWith("@"))
				{
					values.Add(Resources.Load(path.Substring(1), asObject ? typeof(GameObject) : element));
					continue;
				}
				GameObject target = path.StartsWith("/") ? Build(go.transform.root.gameObject, path.Substring(1)) : Build(go, path);
				values.Add(asObject ? target : (object)target.GetComponent(element));
			}
			// The placeholder the serialized-reference rule made for the field gives way.
			Component made = field.GetValue(script) as Component;
			GameObject placeholder = made != null ? made.gameObject : field.GetValue(script) as GameObject;
			if (placeholder != null && placeholder.name == name && placeholder.transform.parent == go.transform && !paths.Contains(name))
				UnityEngine.Object.DestroyImmediate(placeholder);
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(element, values.Count);
				values.CopyTo(array, 0);
				field.SetValue(script, array);
			}
			else
				field.SetValue(script, type == element ? values[0] : values);
		}
	}
}
