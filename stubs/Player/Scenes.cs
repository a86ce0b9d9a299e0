// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts;
// "Path:Script.member=Value" is a member the inspector wired (see Build).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Scenes
{
	const string Slots = "Slot1|Slot2|Slot3|Slot4|Slot5";
	const string CardSlots = "Stage/CardSlots/Slot1,Stage/CardSlots/Slot2,Stage/CardSlots/Slot3,Stage/CardSlots/Slot4,Stage/CardSlots/Slot5";
	const string PetSlots = "Stage/MonsterSlots/Slot1,Stage/MonsterSlots/Slot2,Stage/MonsterSlots/Slot3,Stage/MonsterSlots/Slot4,Stage/MonsterSlots/Slot5";
	const string Frames = "UI/Images/Frame1,UI/Images/Frame2,UI/Images/Frame3,UI/Images/Frame4,UI/Images/Frame5";
	const string Attributes = "UI/Images/Fire,UI/Images/Water,UI/Images/Wind,UI/Images/Light,UI/Images/Dark";
	// TutorialManager's colliders by function number, up to 53; the last is its black screen.
	static readonly string Colliders = string.Join("|", Enumerable.Range(0, 55));
	static readonly string TutorialColliders = string.Join(",", Enumerable.Range(0, 55).Select(i => "Colliders/" + i));
	const string Items = "ClearPopup/Item1,ClearPopup/Item2,ClearPopup/Item3,ClearPopup/Item4,ClearPopup/Item5";
	const string AlbumSlots = "1|2|3|4|5|6|7|8|9|10|11|12";
	const string AlbumSlotList = "1,2,3,4,5,6,7,8,9,10,11,12";
	const string DetailGrades = "HeroAlbumDetailView/Grade1,HeroAlbumDetailView/Grade2,HeroAlbumDetailView/Grade3,HeroAlbumDetailView/Grade4,HeroAlbumDetailView/Grade5";
	const string DetailRunes = "HeroAlbumDetailView/Rune1,HeroAlbumDetailView/Rune2,HeroAlbumDetailView/Rune3,HeroAlbumDetailView/Rune4,HeroAlbumDetailView/Rune5,HeroAlbumDetailView/Rune6";
	const string Jobs = "UI/Images/Slash,UI/Images/Pierce,UI/Images/Impact,UI/Images/Bow,UI/Images/Gun,UI/Images/Magic,UI/Images/Healer";

	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel", "UI Root" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement" } },
		{ "Dialogue", new[] { "Dialogue+Character+DialogueManager+Typewriter+ScreenChanger+DialogueDataReceiver", "Dialogue/SpeechBox+UILabel", "Dialogue/CenterAnchor",
			"Dialogue/leftName+UILabel", "Dialogue/centerName+UILabel", "Dialogue/rightName+UILabel", "Dialogue/RenderCamera0", "Dialogue/RenderCamera1", "Dialogue/RenderCamera2",
			"Dialogue/SpineCloudCamera+FogMemory", "Dialogue/SpeechBG" } },
		{ "Tutorial3", new[] { "Tutorial3/NamePopup/inputPanel/inputfield+UILabel+UIInput", "Tutorial3/NamePopup/inputPanel/AlertNameIsInvalid+TweenScale",
			"Tutorial3/NamePopup/inputPanel/OkButton+UIEventTrigger", "Tutorial3/NamePopup/confirmPanel/YesButton|NoButton+UIEventTrigger", "Tutorial3/NamePopup/confirmPanel/nameLabel+UILabel",
			"Tutorial3/NamePopup/confirmPanel:GameObject.SetActive=False", "Tutorial3/NamePopup:GameObject.SetActive=False", "Tutorial3+Tutorial3",
			"Tutorial3:Tutorial3.inputPanel=Tutorial3/NamePopup/inputPanel", "Tutorial3:Tutorial3.inputfield=Tutorial3/NamePopup/inputPanel/inputfield",
			"Tutorial3:Tutorial3.AlertNameIsInvalid=Tutorial3/NamePopup/inputPanel/AlertNameIsInvalid", "Tutorial3:Tutorial3.confirmPanel=Tutorial3/NamePopup/confirmPanel",
			"Tutorial3:Tutorial3.nameLabel=Tutorial3/NamePopup/confirmPanel/nameLabel", "Tutorial3/NamePopup/inputPanel/OkButton:UIEventTrigger.onClick=Tutorial3@CheckNameAvailability",
			"Tutorial3/NamePopup/confirmPanel/YesButton:UIEventTrigger.onClick=Tutorial3@namePanel_okButton", "Tutorial3/NamePopup/confirmPanel/NoButton:UIEventTrigger.onClick=Tutorial3@namePanel_noButton",
			"Tutorial3/Scout+ScoutAnimReceiver", "Tutorial3/Scout:ScoutAnimReceiver.AnimPanelPrefab=~UI/Prefab/ScoutAnimPanel" } },
		{ "HeroAlbum", new[] { "HeroAlbum/HeroAlbumScene+HeroAlbumScene", "HeroAlbum/albumPanel/scrollViewObj+UIPanel", "HeroAlbum/albumPanel/scrollViewObj/Grid+UICenterOnChild+CommonPageScrollScript",
			"HeroAlbum/albumPanel/defaultButton|reserveButton|activeButton|SortButton+UITexture+UIEventTrigger", "HeroAlbum/albumPanel/SortPopup/Number|Grade|Element|Role+UIEventTrigger",
			"HeroAlbum/albumPanel/SortPopup+PopupEnableTween", "HeroAlbum/albumPanel/SortPopup:GameObject.SetActive=False", "HeroAlbum/albumPanel+HeroAlbumManager",
			"HeroAlbum/albumPanel:HeroAlbumManager.grid=HeroAlbum/albumPanel/scrollViewObj/Grid", "HeroAlbum/albumPanel/defaultButton:UIEventTrigger.onClick=HeroAlbum/albumPanel@Touched_Default",
			"HeroAlbum/albumPanel/reserveButton:UIEventTrigger.onClick=HeroAlbum/albumPanel@Touched_Active", "HeroAlbum/albumPanel/activeButton:UIEventTrigger.onClick=HeroAlbum/albumPanel@Touched_Reserve",
			"HeroAlbum/albumPanel/SortButton:UIEventTrigger.onClick=HeroAlbum/albumPanel@OpenSortPopup",
			"HeroAlbum/albumPanel/SortPopup/Number:UIEventTrigger.onClick=HeroAlbum/albumPanel@SortByCardNumber(HeroAlbum/albumPanel/SortPopup/Number)",
			"HeroAlbum/albumPanel/SortPopup/Grade:UIEventTrigger.onClick=HeroAlbum/albumPanel@SortByClass(HeroAlbum/albumPanel/SortPopup/Grade)",
			"HeroAlbum/albumPanel/SortPopup/Element:UIEventTrigger.onClick=HeroAlbum/albumPanel@SortByAttribute(HeroAlbum/albumPanel/SortPopup/Element)",
			"HeroAlbum/albumPanel/SortPopup/Role:UIEventTrigger.onClick=HeroAlbum/albumPanel@SortByJob(HeroAlbum/albumPanel/SortPopup/Role)",
			"HeroAlbum/DataReceiver+HeroAlbumDataReceiver", "HeroAlbum/DataReceiver:HeroAlbumDataReceiver.albumPanel=HeroAlbum/albumPanel" } },
		{ "HeroAlbumDetailView", new[] { "HeroAlbumDetailView/Grade1|Grade2|Grade3|Grade4|Grade5|MonsterGrade1|MonsterGrade2|MonsterGrade3|MonsterGrade4|MonsterGrade5",
			"HeroAlbumDetailView/RuneSlot1|RuneSlot2|RuneSlot3|RuneSlot4|RuneSlot5|RuneSlot6|Rune1|Rune2|Rune3|Rune4|Rune5|Rune6+UITexture",
			"HeroAlbumDetailView/Grade1|Grade2|Grade3|Grade4|Grade5|MonsterGrade1|MonsterGrade2|MonsterGrade3|MonsterGrade4|MonsterGrade5|RuneSlot1|RuneSlot2|RuneSlot3|RuneSlot4|RuneSlot5|RuneSlot6:GameObject.SetActive=False",
			"HeroAlbumDetailView/Rune1|Rune2|Rune3|Rune4|Rune5|Rune6:GameObject.SetActive=False", "HeroAlbumDetailView/reserveButton|activeButton|CloseButton+UITexture+BoxCollider+UIEventTrigger",
			"HeroAlbumDetailView+HeroAlbumDetailView", "HeroAlbumDetailView:HeroAlbumDetailView.Grade=" + DetailGrades, "HeroAlbumDetailView:HeroAlbumDetailView.MonsterGrade=" + DetailGrades.Replace("Grade", "MonsterGrade"),
			"HeroAlbumDetailView:HeroAlbumDetailView.RuneSlot=" + DetailRunes.Replace("Rune", "RuneSlot"), "HeroAlbumDetailView:HeroAlbumDetailView.Rune=" + DetailRunes,
			"HeroAlbumDetailView/reserveButton:UIEventTrigger.onClick=HeroAlbumDetailView@Touched_reserveButton", "HeroAlbumDetailView/activeButton:UIEventTrigger.onClick=HeroAlbumDetailView@Touched_activeButton",
			"HeroAlbumDetailView/CloseButton:UIEventTrigger.onClick=HeroAlbumDetailView@CloseDetailView" } },
		{ "PetAlbum", new[] { "PetAlbum+PetAlbumScene", "PetAlbum/albumPanel/scrollViewObj+UIPanel", "PetAlbum/albumPanel/scrollViewObj/Grid+UICenterOnChild+CommonPageScrollScript",
			"PetAlbum/albumPanel/defaultButton|reserveButton|activeButton|SortButton+UITexture+UIEventTrigger", "PetAlbum/albumPanel/SortPopup/Number|Grade|Element+UIEventTrigger",
			"PetAlbum/albumPanel/SortPopup+PopupEnableTween", "PetAlbum/albumPanel/SortPopup:GameObject.SetActive=False", "PetAlbum/albumPanel+PetAlbumManager",
			"PetAlbum/albumPanel:PetAlbumManager.grid=PetAlbum/albumPanel/scrollViewObj/Grid", "PetAlbum/albumPanel/SortButton:UIEventTrigger.onClick=PetAlbum/albumPanel@OpenSortPopup",
			"PetAlbum/albumPanel/SortPopup/Number:UIEventTrigger.onClick=PetAlbum/albumPanel@SortByNumber", "PetAlbum/albumPanel/SortPopup/Grade:UIEventTrigger.onClick=PetAlbum/albumPanel@SortByClass",
			"PetAlbum/albumPanel/SortPopup/Element:UIEventTrigger.onClick=PetAlbum/albumPanel@SortByAttribute",
			"PetAlbum/Receiver+PetAlbumReceiver", "PetAlbum/Receiver:PetAlbumReceiver.albumPanel=PetAlbum/albumPanel" } },
		{ "PetAlbumDetailView", new[] { "PetAlbumDetailView/Grade1|Grade2|Grade3|Grade4|Grade5:GameObject.SetActive=False", "PetAlbumDetailView/CloseButton+UIEventTrigger",
			"PetAlbumDetailView+PetAlbumDetailView", "PetAlbumDetailView:PetAlbumDetailView.Grade=" + DetailGrades.Replace("HeroAlbum", "PetAlbum"),
			"PetAlbumDetailView/CloseButton:UIEventTrigger.onClick=PetAlbumDetailView@CloseDetailView" } },
		{ "ReplayStory", new[] { "ReplayStory+StoryReplayScene+StoryUIManager", "ReplayStory:StoryUIManager.cardPrefab=~UI/Prefab/StoryListItem" } },
		{ "Loading", new[] { "Loading+LoadingTip+LoadingScene" } },
		{ "Stage", new[] { "Stage+StageUI+ResultUI+SkillManager", "Stage/Camera+Camera+CameraFollow+StageMainCamera", "Stage/Top+StageInfo",
			"Stage/Top:StageInfo.DifficultyLevel=Stage/Top/Easy,Stage/Top/Normal,Stage/Top/Hard,Stage/Top/VeryHard",
			"Stage/WaveDirection/WaveStart+TweenScale+StageWaveStart", "Stage/WaveDirection/WaveStart:TweenScale.onFinished=Stage/WaveDirection/WaveStart@FinishAction",
			"Stage/WaveDirection/WaveStart:StageWaveStart.NumberList=UI/Images/Number0,UI/Images/Number1,UI/Images/Number2,UI/Images/Number3",
			"Stage/WaveDirection/WaveClear/ClearTween+StageWaveClearTween", "Stage/WaveDirection/WaveClear+StageWaveClear", "Stage/WaveDirection+StageWaveDirection",
			"Stage/DirectionDecisionTime+DirectionDecisionTime", "Stage/CardSlots/" + Slots + "+SlotButton", "Stage/MonsterSlots/" + Slots + "+MonsterSlotButton",
			"Stage/CardSlots/" + Slots + ":SlotButton.FrameList=" + Frames, "Stage/CardSlots/" + Slots + ":SlotButton.FrameBorderList=" + Frames,
			"Stage/CardSlots/" + Slots + ":SlotButton.AttributeList=" + Attributes, "Stage/CardSlots/" + Slots + ":SlotButton.JobList=" + Jobs,
			"Stage/MonsterSlots/" + Slots + ":MonsterSlotButton.FrameList=" + Frames, "Stage/MonsterSlots/" + Slots + ":MonsterSlotButton.FrameBorderList=" + Frames,
			"Stage/MonsterSlots/" + Slots + ":MonsterSlotButton.AttributeList=" + Attributes, "Stage/MonsterSlots/" + Slots + ":MonsterSlotButton.JobList=" + Jobs,
			"Stage/CardSlots+SlotButtons", "Stage/CardSlots:SlotButtons.SlotButtonList=" + CardSlots, "Stage/MonsterSlots+UIWidget+MonsterSlots",
			"Stage/MonsterSlots:MonsterSlots.MonsterSlotButtonList=" + PetSlots, "Stage/CardSkillToggleButton+CardAndSkillButton", "Stage/DamageLabelPool|DropItemPool|DropItemEffectPool+SpawnPool",
			"Stage/StageManagers/DropAnimationController/Monster|UpgradeStone|Rune|GuildStuff|Coin|Mp",
			"Stage/StageManagers/CardCharacterPositions+CharacterPositon", "Stage/StageManagers/CardCharacterPositions/Pos1:Transform.localPosition=0 0 0",
			"Stage/StageManagers/CardCharacterPositions/Pos2:Transform.localPosition=-0.3 -0.3 0", "Stage/StageManagers/CardCharacterPositions/Pos3:Transform.localPosition=-0.6 -0.6 0",
			"Stage/StageManagers/CardCharacterPositions/Pos4:Transform.localPosition=-0.9 -0.9 0", "Stage/StageManagers/CardCharacterPositions/Pos5:Transform.localPosition=-1.2 -1.2 0",
			"Stage/StageManagers/CardCharacterPositions/User:Transform.localPosition=-2 -0.6 0", "Stage/StageManagers/CardCharacterPositions/Back:Transform.localPosition=-4 -0.6 0",
			"Stage/StageManagers/CardCharacterPositions/Front:Transform.localPosition=2 -0.6 0", "Stage/StageManagers/CardCharacterPositions/Drop1|Drop2|Drop3",
			"Stage/StageManagers/MonsterCharacterPositions/M1:Transform.localPosition=8 0 0", "Stage/StageManagers/MonsterCharacterPositions/M2:Transform.localPosition=9 -0.3 0",
			"Stage/StageManagers/MonsterCharacterPositions/M3:Transform.localPosition=10 -0.6 0", "Stage/StageManagers/MonsterCharacterPositions/M4:Transform.localPosition=11 -0.9 0",
			"Stage/StageManagers/MonsterCharacterPositions/M5:Transform.localPosition=12 -1.2 0", "Stage/StageManagers/StageMinimap+StageMinimap", "Stage/StageManagers/StageMinimap/Unit+UITexture",
			"Stage/StageManagers/StageMinimap:StageMinimap.UserObject=Stage/StageManagers/StageMinimap/Unit", "Stage/StageManagers/StageMinimap:StageMinimap.HeroObject=Stage/StageManagers/StageMinimap/Unit",
			"Stage/StageManagers/StageMinimap:StageMinimap.MonsterObject=Stage/StageManagers/StageMinimap/Unit", "Stage/StageManagers/StageMinimap:StageMinimap.SupporterObject=Stage/StageManagers/StageMinimap/Unit",
			"Stage/StageManagers+CharacterManager_{StageType}+WaveManager_{StageType}", "Stage/StageManagers:WaveManager_{StageType}.SlotButton=" + CardSlots,
			"Stage/StageManagers:WaveManager_{StageType}.MonsterSlotButton=" + PetSlots } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
		{ "Story/Prefab/Prologue1", new[] { "+Prologue1Manager" } },
		{ "Stages/1_Forest/1_Gate/4010101_1m", new[] { "Near", "Ground", "Far", "Sky" } },
		{ "Stages/1_Forest/1_Gate/4010101_2m", new[] { "Near", "Ground", "Far", "Sky" } },
		{ "UI/Prefab/ClearPopup", new[] { ":GameObject.SetActive=False", "+ClearDataReceiver", "ClearPopup/Item1|Item2|Item3|Item4|Item5", "ClearPopup/Item1|Item2|Item3|Item4|Item5/Count+UILabel",
			"ClearPopup/ExpPercent1|ExpPercent2+UILabel", "ClearPopup/NextButton+UIEventTrigger", "ClearPopup+TweenScale+NormalStageClearPopup", "ClearPopup:GameObject.SetActive=False",
			"ClearPopup:NormalStageClearPopup.itemIcon=" + Items, "ClearPopup:NormalStageClearPopup.itemAura=" + Items, "ClearPopup:NormalStageClearPopup.itemImage=" + Items,
			"ClearPopup:NormalStageClearPopup.itemCount=ClearPopup/Item1/Count,ClearPopup/Item2/Count,ClearPopup/Item3/Count,ClearPopup/Item4/Count,ClearPopup/Item5/Count",
			"ClearPopup:NormalStageClearPopup.expPercentage=ClearPopup/ExpPercent1,ClearPopup/ExpPercent2", "ClearPopup:TweenScale.onFinished=ClearPopup@Complete",
			"ClearPopup/NextButton:UIEventTrigger.onClick=ClearPopup@LoadAnotherScene" } },
		{ "UI/Prefab/ScoutAnimPanel", new[] { "touchCollider|skipButton+UIEventTrigger", "touchCollider|skipButton:GameObject.SetActive=False", "starsAnim/End1|End2|End3|End4|End5",
			"starsAnim+ScoutGradeStarAnim", "starsAnim:ScoutGradeStarAnim.endPos=starsAnim/End1,starsAnim/End2,starsAnim/End3,starsAnim/End4,starsAnim/End5", "+ScoutResultAnimationManager",
			":ScoutResultAnimationManager.BigbangEffect1_3=~UI/Prefab/BigbangEffect", ":ScoutResultAnimationManager.BigbangEffect4=~UI/Prefab/BigbangEffect",
			":ScoutResultAnimationManager.BigbangEffect5=~UI/Prefab/BigbangEffect", "touchCollider:UIEventTrigger.onClick=@OpenTheDoor", "skipButton:UIEventTrigger.onClick=@resultAnimationSkip" } },
		{ "UI/Prefab/BigbangEffect", new[] { "+characterAnimStarter+Animator", ":Animator.clipEvents=0.5@StartCharacterIllustTrigger" } },
		{ "UI/Prefab/pageContainer", new[] { "+HeroAlbumPageContainer", ":HeroAlbumPageContainer.PageObj=null" } },
		{ "UI/Prefab/page", new[] { AlbumSlots + "/BlankTexture+UITexture+BoxCollider+WidgetEnableAnimation", AlbumSlots + "+HeroAlbumCardContainer", "+HeroAlbumPage", ":HeroAlbumPage.Cards=" + AlbumSlotList } },
		{ "UI/Prefab/albumCard", new[] { "gradeStar1|gradeStar2|gradeStar3|gradeStar4|gradeStar5:GameObject.SetActive=False", "+HeroAlbumCardPrefab",
			":HeroAlbumCardPrefab.gradeStar=gradeStar1,gradeStar2,gradeStar3,gradeStar4,gradeStar5" } },
		{ "UI/Prefab/petPageContainer", new[] { "+PetAlbumPageContainer", ":PetAlbumPageContainer.PageObj=null" } },
		{ "UI/Prefab/petPage", new[] { AlbumSlots + "/BlankTexture+UITexture+BoxCollider+WidgetEnableAnimation", AlbumSlots + "+PetAlbumCardContainer", "+PetAlbumPage", ":PetAlbumPage.Cards=" + AlbumSlotList } },
		{ "UI/Prefab/petAlbumCard", new[] { "gradeStar1|gradeStar2|gradeStar3|gradeStar4|gradeStar5:GameObject.SetActive=False", "+PetAlbumCardPrefab",
			":PetAlbumCardPrefab.gradeStar=gradeStar1,gradeStar2,gradeStar3,gradeStar4,gradeStar5" } },
		{ "UI/Prefab/StoryListItem", new[] { "+StoryListItem+BoxCollider" } },
		{ "UI/Prefab/CommonPopup", new[] { "+CommonPopup+PopupEnableTween" } },
		{ "UI/Prefab/TutorialDialogue", new[] { "SpeechBox+UILabel", "CenterAnchor", "leftName|centerName|rightName+UILabel", "RenderCamera0|RenderCamera1|RenderCamera2",
			"TutorialDataReceiver+TutorialDataReceiver", "TouchCollider", "DefaultCollider|SkipButton+UIEventTrigger", "Colliders/" + Colliders + "+UIEventTrigger", "Colliders/" + Colliders + ":GameObject.SetActive=False",
			"+UIPanel+Character+DialogueManager+Typewriter+ScreenChanger+TutorialManager", ":TutorialManager.TutorialColliders=" + TutorialColliders,
			"DefaultCollider:UIEventTrigger.onClick=@NextFunction", "SkipButton:UIEventTrigger.onClick=@ClickSkip", "Colliders/" + Colliders + ":UIEventTrigger.onClick=@ClickCollider(Colliders/{})" } },
	};

	public static void Register()
	{
		foreach (KeyValuePair<string, string[]> scene in scenes)
		{
			string[] objects = scene.Value;
			Host.Scenes[scene.Key] = () =>
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (string spec in objects)
					Build(null, spec.Replace("{StageType}", StageInfoManager.Instance.CurrentStageType.ToString()), roots);
			};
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

	// Builds "Path+Script+Script" under parent (or at the root): a prefab's own scripts have an empty path;
	// "Folder/A|B/Child+Script" builds it under Folder/A and Folder/B ("{}" in the rest of the spec standing for each).
	// "Path:Script.member=Value,Value" sets a member the inspector held (or calls GameObject.SetActive and
	// the like): a path (from the scene's roots or the prefab) for an object or a component,
	// "~Path" for a prefab from Resources, "Path@Method" or "Path@Method(Path)" for an EventDelegate, "x y z" for a Vector3, a Resources path for art, "null" for a member left unset, or a plain value;
	// an array or a list takes them all. "{StageType}" in a scene spec is the stage type being loaded.
	static void Build(GameObject parent, string spec, List<GameObject> roots)
	{
		int end = spec.IndexOfAny(new[] { ':', '+' });
		string path = end < 0 ? spec : spec.Substring(0, end);
		if (path.Contains('|'))
		{
			string[] names = path.Split('/');
			int at = Array.FindIndex(names, name => name.Contains('|'));
			foreach (string one in names[at].Split('|'))
			{
				names[at] = one;
				Build(parent, string.Join("/", names) + spec.Substring(path.Length).Replace("{}", one), roots);
			}
			return;
		}
		int colon = spec.IndexOf(':');
		if (colon >= 0)
		{
			int equals = spec.IndexOf('=');
			string[] member = spec.Substring(colon + 1, equals - colon - 1).Split('.');
			GameObject target = Object(parent, spec.Substring(0, colon), roots);
			object script = member[0] == "GameObject" ? target : target.GetComponent(member[0]);
			string[] values = spec.Substring(equals + 1).Split(',');
			FieldInfo field = script.GetType().GetField(member[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo property = field == null ? script.GetType().GetProperty(member[1]) : null;
			if (field == null && property == null)
			{
				MethodInfo method = script.GetType().GetMethod(member[1]);
				method.Invoke(script, new[] { Value(parent, method.GetParameters()[0].ParameterType, values[0], roots) });
				return;
			}
			Type type = field != null ? field.FieldType : property.PropertyType;
			object value;
			if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList list = type.IsArray ? Array.CreateInstance(element, values.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < values.Length; i++)
				{
					if (type.IsArray)
						list[i] = Value(parent, element, values[i], roots);
					else
						list.Add(Value(parent, element, values[i], roots));
				}
				value = list;
			}
			else
				value = Value(parent, type, values[0], roots);
			object made = field != null ? field.GetValue(script) : null;
			if (field != null)
				field.SetValue(script, value);
			else
				property.SetValue(script, value);
			// The placeholder the serialized-reference rule made for the member goes.
			GameObject old = made is Component ? ((Component)made).gameObject : made as GameObject;
			if (old != null && old.name == member[1] && old.transform.parent == target.transform && old.transform.childCount == 0 && !ReferenceEquals(old, value) && !(value is Component && ((Component)value).gameObject == old))
				UnityEngine.Object.DestroyImmediate(old);
			return;
		}
		string[] parts = spec.Split('+');
		GameObject go = Object(parent, parts[0], roots);
		for (int i = 1; i < parts.Length; i++)
			go.AddComponent(parts[i]);
	}

	// The object at path under parent (or from the roots), made where missing.
	static GameObject Object(GameObject parent, string path, List<GameObject> roots)
	{
		GameObject go = parent;
		if (path.Length > 0)
		{
			foreach (string name in path.Split('/'))
			{
				Transform child = go != null ? go.transform.FindChild(name) : roots.Find(root => root.name == name)?.transform;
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
		return go;
	}

	static object Value(GameObject parent, Type type, string text, List<GameObject> roots)
	{
		if (text == "null")
			return null;
		if (type == typeof(EventDelegate))
		{
			string[] target = text.TrimEnd(')').Split('@', '(');
			GameObject go = Object(parent, target[0], roots);
			MonoBehaviour script = Array.Find(go.GetComponentsInChildren<MonoBehaviour>(true), mb => mb.gameObject == go && mb.GetType().GetMethod(target[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
			return target.Length > 2 ? new EventDelegate(script, target[1], Object(parent, target[2], roots)) : new EventDelegate(script, target[1]);
		}
		if ((type == typeof(GameObject) || type == typeof(UnityEngine.Object)) && text.StartsWith("~"))
			return Resources.Load<GameObject>(text.Substring(1));
		if (type == typeof(GameObject) || type == typeof(UnityEngine.Object))
			return Object(parent, text, roots);
		if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
			return Resources.Load(text, type);
		if (typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = Object(parent, text, roots);
			return go.GetComponent(type) ?? go.AddComponent(type);
		}
		if (type == typeof(Vector3))
		{
			float[] xyz = Array.ConvertAll(text.Split(' '), v => float.Parse(v, CultureInfo.InvariantCulture));
			return new Vector3(xyz[0], xyz[1], xyz[2]);
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
}
