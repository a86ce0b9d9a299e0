// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts;
// a part "Field=a,b" sets the last script's list or array field to its children a and b (made if missing),
// "Field=a" a single reference field to its child a ("Field=" to none),
// "Field=@Path" sets its prefab field to the prefab at that Resources path; a leading "-" leaves the object inactive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Scenes
{
	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel", "UI Root", "SceneRoot/menus+BottomMenuScript", "GrayscaleAtlasContainer+GrayScaleAtlasContainer" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement" } },
		{ "MonsterManagement", new[] { "MonsterManagement+MonsterManagementScene+MonsterListDataReceiver+MonsterDetailViewReceiver+MonsterUpgradePopupDataReceiver+UpgradePopup=@MonsterManagement/UpgradePopup+MonsterSellPopupDataReceiver",
			"MonsterManagement/MessageRoot/UI Root", "-MonsterManagement/SellPopup+MonsterSellPopup+PopupEnableTween", "MonsterManagement/SellButton+UITexture+SellFunction_heroList",
			"MonsterManagement/MonsterCardListPanel+MonsterCardManagement+Cards=0,1,2", "MonsterManagement/MonsterCardListPanel/scrollbar+ScrollBarPositionReset",
			"MonsterManagement/MonsterCardListPanel/0+MonsterCardPrefab+Grade=Grade1,Grade2,Grade3,Grade4,Grade5+EqdByCardsGrade=Star1,Star2,Star3,Star4,Star5+WidgetEnableAnimation+HeroCardColorSelector+Labels=+MonsterCardTextureContainer",
			"MonsterManagement/MonsterCardListPanel/1+MonsterCardPrefab+Grade=Grade1,Grade2,Grade3,Grade4,Grade5+EqdByCardsGrade=Star1,Star2,Star3,Star4,Star5+WidgetEnableAnimation+HeroCardColorSelector+Labels=+MonsterCardTextureContainer",
			"MonsterManagement/MonsterCardListPanel/2+MonsterCardPrefab+Grade=Grade1,Grade2,Grade3,Grade4,Grade5+EqdByCardsGrade=Star1,Star2,Star3,Star4,Star5+WidgetEnableAnimation+HeroCardColorSelector+Labels=+MonsterCardTextureContainer" } },
		{ "RuneManagement", new[] { "RuneManagement+RuneManagementScene+RuneCardListDataReceiver+RuneUpgradePopupDataReceiver+LevelUpPanel=@RuneManagement/LevelUpPanel+RuneSellPopupDataReceiver",
			"RuneManagement/MessageRoot/UI Root", "-RuneManagement/SellPopup+RuneSellPopup+PopupEnableTween", "-RuneManagement/SellResultPopup+RuneSellResultPopup",
			"RuneManagement/RuneCardListPanel+RuneCardManagement+runeCardPrefab=@RuneManagement/RuneCard",
			"RuneManagement/Filter+RuneFilterButton", "RuneManagement/Filter/sellConfirmButton+RuneCardExecutioner", "RuneManagement/CardCount+UILabel+MyCardCount" } },
		{ "ItemList", new[] { "ItemList+ItemListScene+ItemDataReceiver", "ItemList/ItemListPanel+ItemListManager+itemCardPrefab=@ItemList/ItemCard", "ItemList/CardCount+UILabel+MyCardCount",
			"-ItemList/targetCardPanel+UltimateBookTargetSelectPanel+Cards=0,1,2",
			"-ItemList/targetCardPanel/0+ItemUseTarget+Grade=Grade1,Grade2,Grade3,Grade4,Grade5+Rune=Rune1,Rune2,Rune3,Rune4,Rune5,Rune6+UITexture+CardTextureContainer+HeroCardColorSelector+Labels=+WidgetEnableAnimation",
			"-ItemList/targetCardPanel/1+ItemUseTarget+Grade=Grade1,Grade2,Grade3,Grade4,Grade5+Rune=Rune1,Rune2,Rune3,Rune4,Rune5,Rune6+UITexture+CardTextureContainer+HeroCardColorSelector+Labels=+WidgetEnableAnimation",
			"-ItemList/targetCardPanel/2+ItemUseTarget+Grade=Grade1,Grade2,Grade3,Grade4,Grade5+Rune=Rune1,Rune2,Rune3,Rune4,Rune5,Rune6+UITexture+CardTextureContainer+HeroCardColorSelector+Labels=+WidgetEnableAnimation" } },
		{ "MedalShop", new[] { "MedalShop+MedalShop+MedalShopDataReceiver+MedalShopPurchasePopupReceiver+MedalShopPurchasedResultReceriver+animPanelPrefab=@Scout/ScoutAnimPanel",
			"-MedalShop/purchasePopup+MedalShopPurchaseCheckPopup+PopupEnableTween", "MedalShop/MedalBox+MedalBox",
			"MedalShop/Tabs+MedalShopTabController+tabIcons=Icon1,Icon2,Icon3+casePositions=Case1,Case2,Case3+ScrollViewContainers=Tomes,Items,Heroes"
				+ "+MedalShopCardGenerator+tomePrefab=@MedalShop/TomeCard_forMedalShop+itemPrefab=@MedalShop/ItemCard_forMedalShop+heroPrefab=@MedalShop/HeroCard_forMedalShop+ScrollViewObjects=Tomes,Items,Heroes",
			"MedalShop/Tabs/Icon1+UITexture", "MedalShop/Tabs/Icon2+UITexture", "MedalShop/Tabs/Icon3+UITexture",
			"MedalShop/Tabs/Tomes+UIScrollView", "MedalShop/Tabs/Items+UIScrollView", "MedalShop/Tabs/Heroes+UIScrollView",
			"MedalShop/EventCards+EventCardController_forMedalShop+cardPositions=Slot1,Slot2+cardPrefab=@MedalShop/HeroCard_forMedalShop" } },
		{ "ScoutScene", new[] { "ScoutScene+ScoutScene+ScoutMenuDataReceiver+ScoutAnimReceiver+AnimPanelPrefab=@Scout/ScoutAnimPanel+ScoutMenuPanel=ScoutPanel"
				+ "+ScoutResultPopupReceiver+ResultPanel=ScoutResultPanel+ScoutCardListDataReceiver",
			"ScoutScene/ScoutPanel/Tabs+ScoutIconOnOff", "ScoutScene/ScoutPanel+ScoutBasicPanelManager", "-ScoutScene/ScoutPanel/RouletteConfirmPopup+ScoutRouletteConfirmPopup+PopupEnableTween",
			"ScoutScene/ScoutPanel/Tabs/diamond", "ScoutScene/ScoutPanel/Tabs/rare", "ScoutScene/ScoutPanel/Tabs/gold", "ScoutScene/ScoutPanel/Tabs/0List", "ScoutScene/ScoutPanel/Tabs/1List", "ScoutScene/ScoutPanel/Tabs/2List",
			"-ScoutScene/ScoutResultPanel+ScoutResultPopup+PopupEnableTween", "-ScoutScene/ScoutResultPanel/popup1+ScoutResultSinglePanel+gradeStars=Star1,Star2,Star3,Star4,Star5",
			"-ScoutScene/ScoutResultPanel/popup2+ScoutResultScrollViewManager+ScoutCandidateCardPrefab=@Scout/ScoutResultCard" } },
		{ "GemStore", new[] { "GemStore+GemStoreScene+GemStoreDataReceiver", "GemStore/storePanel+GemStoreManager+ItemPrefab=@GemStore/GemStoreItemPrefab",
			"-GemStore/storePanel/FirstBonusPopup+PopupEnableTween" } },
		{ "MonsterDetailView", new[] { "MonsterDetailView+MonsterDetailViewManagement+Grade=Grade1,Grade2,Grade3,Grade4,Grade5+MonsterDetailViewForceClose",
			"MonsterDetailView/upgradeButton+SpriteGrayScaleChanger", "MonsterDetailView/sellButton+SpriteGrayScaleChanger" } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
		{ "UI/Prefab/BottomMenuPanel", new[] { "+bottomMenu+PopupEnableTween" } },
		{ "UI/Prefab/CommonPopup", new[] { "+CommonPopup+PopupEnableTween" } },
		{ "MonsterManagement/UpgradePopup", new[] { "+PopupEnableTween+MonsterUpgradeManager+AnimPanel=@MonsterManagement/AnimPanel" } },
		{ "RuneManagement/LevelUpPanel", new[] { "+PopupEnableTween+RuneUpgradeManager", "-AnimPanel+RuneUpgradeAnim", "AnimPanel/UpgradeFx+JewelScript" } },
		{ "RuneManagement/RuneCard", new[] { "+RunePrefab+WidgetEnableAnimation" } },
		{ "ItemList/ItemCard", new[] { "+ItemPrefabScript", "-useButton" } },
		{ "GemStore/GemStoreItemPrefab", new[] { "+GemStoreItemPrefab+GemStoreManager=", "-hotTag", "-newTag" } },
		{ "Scout/ScoutAnimPanel", new[] { "+ScoutResultAnimationManager" } },
		{ "Scout/ScoutResultCard", new[] { "+ScoutResultCard+stars=Star1,Star2,Star3,Star4,Star5", "-newMark", "-upMark", "-arrow" } },
		{ "UI/Prefab/ScoutCardListPanel", new[] { "0+ScoutCandidateCard+gradeStar=Star1,Star2,Star3,Star4,Star5+WidgetEnableAnimation", "1+ScoutCandidateCard+gradeStar=Star1,Star2,Star3,Star4,Star5+WidgetEnableAnimation", "2+ScoutCandidateCard+gradeStar=Star1,Star2,Star3,Star4,Star5+WidgetEnableAnimation", "+ScoutScrollViewManager+RoasterCards=0,1,2+PopupEnableTween" } },
		{ "MonsterManagement/AnimPanel", new[] { "+MonsterUpgradeAnim", "UpgradeFx+JewelScript" } },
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
		bool inactive = spec.StartsWith("-");
		string[] parts = spec.TrimStart('-').Split('+');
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
			int equals = parts[i].IndexOf('=');
			if (equals < 0)
				script = go.AddComponent(parts[i]);
			else
				SetField(go, script, parts[i].Substring(0, equals), parts[i].Substring(equals + 1));
		}
		if (inactive)
			go.SetActive(false);
	}

	static void SetField(GameObject go, Component script, string fieldName, string value)
	{
		FieldInfo field = script.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// The placeholder the serialized-reference rule made for the field goes.
		Transform filled = go.transform.FindChild(fieldName);
		if (filled != null && value != fieldName)
			UnityEngine.Object.DestroyImmediate(filled.gameObject);
		if (value.StartsWith("@"))
		{
			GameObject prefab = Resources.Load<GameObject>(value.Substring(1));
			field.SetValue(script, field.FieldType == typeof(GameObject) ? (object)prefab : prefab.GetComponent(field.FieldType));
			return;
		}
		bool list = field.FieldType.IsArray || typeof(IList).IsAssignableFrom(field.FieldType);
		string[] names = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : list ? field.FieldType.GetGenericArguments()[0] : field.FieldType;
		IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
		foreach (string name in names)
		{
			Transform child = go.transform.FindChild(name);
			GameObject item = child != null ? child.gameObject : new GameObject(name);
			item.transform.parent = go.transform;
			items.Add(type == typeof(GameObject) ? (object)item : item.GetComponent(type) ?? item.AddComponent(type));
		}
		if (!list)
			field.SetValue(script, items.Count > 0 ? items[0] : null);
		else if (field.FieldType.IsArray)
		{
			Array array = Array.CreateInstance(type, items.Count);
			items.CopyTo(array, 0);
			field.SetValue(script, array);
		}
		else
			field.SetValue(script, items);
	}
}
