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

/// <summary>
/// Register turns the two tables into builders: each scene becomes an action in Host.Scenes and
/// each prefab an action in Host.Prefabs, and the action runs Build over its specs in table order.
/// Build cuts a spec at '+', expands its path through Expand and Name, finds or makes each object
/// with Walk, then adds scripts and hands each "member=value" to Assign, which picks a conversion
/// from the member's reflected type. A scene load keeps its roots in one dictionary, so a later
/// spec reaches objects an earlier spec made; prefab specs start from the object passed in.
/// </summary>
public static class Scenes
{
	// A card or pet slot's frame, border, attribute and job art.
	const string SlotArt = "+FrameList=f1-5+FrameBorderList=b1-5+AttributeList=a1-5+JobList=j2-8";

	// The tool's list: a scroll over its content, which stacks a button a row; a drop-down's box holds the list of its text rows.
	const string ToolList = "+ToolUI_Scroll+content=ListContent";
	const string ToolCombo = "+ToolUI_Scroll+content=Box/ListContent+ToolUI_ComboBox+ButtonObject=@Tool/ListItem_Text+ListContent=Box/ListContent";

	// A stage background's layers that StageCamera scrolls; every prefab under Stages/ is one.
	static readonly string[] Background = { "Near", "Ground", "Far", "Sky" };
	// A chat row: the leader's illustration and frame, the name, date and text.
	static readonly string[] UserMessageRow = { "+LogMessageUserInfo+WidgetEnableAnimation", "Illustration+UI2DSprite+LogMessageInfo+InfoType=Illustration",
		"Frame+UITexture+LogMessageInfo+InfoType=CardFrame", "Name+UILabel+LogMessageInfo+InfoType=Name", "Date+UILabel+LogMessageInfo+InfoType=Date",
		"Text+UILabel+LogMessageInfo+InfoType=Text" };

	/// <summary>
	/// Order inside a scene's array matters: a member set to a path makes that object empty if it
	/// is missing, and a later spec with the same path finds it and adds its scripts, as
	/// "Box/ListContent" in ToolCombo does.
	/// </summary>
	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "UI Root/SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel", "UI Root", "UI Root/SceneRoot/menus+BottomMenuScript",
			"GrayscaleAtlasContainer+GrayScaleAtlasContainer", "DebugPanel+DebugPanel" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement+CheckBpCharge+LobbyLeaderDetailView", "Lobby/HeroListManagementDetail", "Lobby/NotifyButton/GiftButton+GiftboxNewMarkScript", "Lobby/NotifyButton/SpringButton+SpringNewMarkScript",
			"Lobby/NotifyButton/MonthlyCardPanel+LobbyMonthlyCardPanel+PopupEnableTween+inactive", "Lobby/NotifyButton+NotifyButton" } },
		{ "PresentWindow", new[] { "PresentWindow/PresentWindowScene+PresentWindowScene", "PresentWindow/PresentPanel/List/0-4+UIWidget+PresentPrefab+WidgetEnableAnimation+inactive",
			"PresentWindow/PresentPanel+PresentManager+PresentList=List/0-4", "PresentWindow/EventPanel+PresentEventsPanel+inactive",
			"PresentWindow/TakeAllPopup+PresentMoneyPopup+ReceivedDataPrefab=@UI/Prefab/ReceivedPresentPrefab+PopupEnableTween+inactive", "PresentWindow+PresentTapManager+PresentPanel=PresentPanel+EventPanel=EventPanel+PresentReceiver" } },
		{ "MysterySpring", new[] { "MysterySpring/anim1+inactive", "MysterySpring/anim2+inactive",
			"MysterySpring+MysterySpringManager+rewardPopupPrefab=@UI/Prefab/MysterySpringRewardPopup+animBeen=@UI/Prefab/MysterySpringBeenAnim+RenderQueueModifierTargetChanger" } },
		{ "Worldmap", new[] { "Worldmap/WorldmapScene+WorldmapScene", "Worldmap/FeverPanel+FeverPanel",
			"Worldmap/WorldMapFrame/WorldMap/1_Local+UIButtonMessage+target=../..+functionName=touched_Local",
			"Worldmap/WorldMapFrame+WorldMapManagement+Locker=WorldMap/Locker1+bulletinBoard=WorldMap/Board1+SpriteAnim=WorldMap/Anim1",
			"Worldmap/WorldMapFrame/WorldMap/DailyDungeon+DailyDungeonStage", "Worldmap/worldMapCenter+WorldMapDataReceiver" } },
		{ "Loading", new[] { "Loading/Tip+LoadingTip", "Loading/Loader+LoadingScene" } },
		{ "Stage", new[] { "Stage/MessageRoot/CardPostions/Pos0-4+Transform+localPosition=0 0 0", "Stage/MessageRoot/CardPostions/User+Transform+localPosition=-1 0 0",
			"Stage/MessageRoot/CardPostions/Back+Transform+localPosition=-3 0 0", "Stage/MessageRoot/CardPostions/Front+Transform+localPosition=2 0 0",
			"Stage/MessageRoot/CardPostions/Drop0-2+Transform+localPosition=1 1 0", "Stage/MessageRoot/CardPostions+CharacterPositon",
			"Stage/MessageRoot/MonsterPostions/Pos0-5+Transform+localPosition=10 0 0", "Stage/MessageRoot/Characters", "Stage/MessageRoot/Main Camera+Camera+CameraFollow",
			"Stage/MessageRoot/DamageLabelPool+SpawnPool", "Stage/MessageRoot/DropItemPool+SpawnPool", "Stage/MessageRoot/DropItemEffectPool+SpawnPool", "Stage/MessageRoot/MonsterHpBarPool+SpawnPool",
			"Stage/MessageRoot/UserNameLabelPool+SpawnPool",
			"Stage/MessageRoot/UI/Drops/Monster", "Stage/MessageRoot/UI/Drops/UpgradeStone", "Stage/MessageRoot/UI/Drops/Rune", "Stage/MessageRoot/UI/Drops/GuildStuff",
			"Stage/MessageRoot/UI/Drops/Coin", "Stage/MessageRoot/UI/Drops/Mp", "Stage/MessageRoot/UI/Top/StageInfo+StageInfo+DifficultyLevel=Difficulty1-4",
			"Stage/MessageRoot/UI/Top/Pause+PauseButton+UIRoot=../..", "Stage/MessageRoot/UI/Top/Dash+DashButton", "Stage/MessageRoot/UI/Top/Log+StageLogButton",
			"Stage/MessageRoot/UI/StageUI+StageUI+TopUI=../Top", "Stage/MessageRoot/UI/CardSlots/Slot0-4+SlotButton" + SlotArt,
			"Stage/MessageRoot/UI/MonsterSlots/Slot0-4+MonsterSlotButton" + SlotArt, "Stage/MessageRoot/UI/CardSlots+SlotButtons+SlotButtonList=Slot0-4",
			"Stage/MessageRoot/UI/MonsterSlots+UITexture+MonsterSlots+MonsterSlotButtonList=Slot0-4", "Stage/MessageRoot/UI/Bottom/Mp+MpMonsterInfo",
			"Stage/MessageRoot/UI/Bottom/Potential+PotentialButton", "Stage/MessageRoot/UI/Bottom/Support+SupportButton", "Stage/MessageRoot/UI/Bottom/CardSkillToggleButton+CardAndSkillButton",
			"Stage/MessageRoot/UI/WaveDirection/WaveStart+TweenScale+onFinished=:FinishAction+StageWaveStart+NumberList=n0-9",
			"Stage/MessageRoot/UI/WaveDirection/WaveClear/ClearTween+StageWaveClearTween", "Stage/MessageRoot/UI/WaveDirection/WaveClear+StageWaveClear",
			"Stage/MessageRoot/UI/WaveDirection+StageWaveDirection", "Stage/MessageRoot/UI/DecisionTime+DirectionDecisionTime", "Stage/MessageRoot/UI/MainHpBar+MainCharacterHpBar",
			"Stage/MessageRoot/UI/Minimap+StageMinimap+UserObject=@MinimapUser+HeroObject=@MinimapHero+MonsterObject=@MinimapMonster+SupporterObject=@MinimapSupporter",
			"Stage/MessageRoot/UI/Result+ResultUI",
			"Stage/MessageRoot/StageManagers+CharacterManager_{StageType}+CharacterParent=../Characters+CardCharacterPositions=../CardPostions"
				+ "+MonsterCharacterPositions=../MonsterPostions+DropAnimationController=../UI/Drops+StageMinimap=../UI/Minimap",
			"Stage/MessageRoot/StageManagers+WaveManager_{StageType}+StageInfo=../UI/Top/StageInfo+DropAnimationController=../UI/Drops"
				+ "+SlotButton=../UI/CardSlots/Slot0-4+MonsterSlotButton=../UI/MonsterSlots/Slot0-4",
			"Stage/MessageRoot/UI/Drops+DropAnimationController+WaveManager=../../StageManagers", "Stage/MessageRoot/UI Root" } },
		{ "Guild", new[] { "Guild+GuildScene+altarBonusMpPerLevel=10+hospitalBonusHpPerLevel=0.5+gymBonusPerAttackLevel=0.5+restaurantBonusHeroHealthPerLevel=100", "Guild/GuildMain+GuildMainDataReceiver+inactive",
			"Guild/GuildMain/GuildMainPanel+GuildInformationPanel+GuildResourcePanel", "Guild/GuildMain/GuildMainPanel/Members+MembersButton_Guild",
			"Guild/GuildMain/GuildMainPanel/Applicants+ApplicantButton_Guild", "Guild/GuildMain/GuildMainPanel/Setting+GuildSetting_Guild",
			"Guild/DataReceiver+GuildPrefabManager+UIRoot=../UIRoot+GuildMain=../GuildMain", "Guild/GuildMain/GuildMainPanel/Facility+FacilityButton_Guild",
			"Guild/GuildMain/GuildMainPanel/MonsterSetting+MonsterSettingButton_Guild", "Guild/GuildMain+GuildBattleDataReceiver+root=../UIRoot+ReceiverObject=../DataReceiver",
			"Guild/GuildMain/GuildMainPanel/BattlePage/0-4+GuildBattleTeamTag+inactive", "Guild/GuildMain/GuildMainPanel/BattlePage/combo+GuildBattleComboMessage",
			"Guild/GuildMain/GuildMainPanel/BattlePage/effect+GuildSupportTrigger",
			"Guild/GuildMain/GuildMainPanel/BattlePage/popups/supportPopup+GuildBattleUtilityPopup+PopupEnableTween+inactive",
			"Guild/GuildMain/GuildMainPanel/BattlePage/popups/supportPopup/buttons/pray+UITexture+BoxCollider+GuildBattleFunctionButtonDisabler+buttonType=Pray",
			"Guild/GuildMain/GuildMainPanel/BattlePage/popups/supportPopup/buttons/support+UITexture+BoxCollider+GuildBattleFunctionButtonDisabler+buttonType=Support",
			"Guild/GuildMain/GuildMainPanel/BattlePage/popups/attackPopup+GuildBattleAttackPopup+PopupEnableTween+inactive",
			"Guild/GuildMain/GuildMainPanel/BattlePage/popups/attackPopup/buttons/attack+UITexture+BoxCollider+GuildBattleFunctionButtonDisabler+buttonType=Attack",
			"Guild/GuildMain/GuildMainPanel/BattlePage+GuildMainBattlePage+TeamTag=0-4+supportPopup=popups/supportPopup+attackPopup=popups/attackPopup" } },
		{ "Tool", new[] { "ToolRoot/SettingPanel/InputField/Text+Text", "ToolRoot/SettingPanel/InputField+InputField+textComponent=Text",
			"ToolRoot/SettingPanel+ToolSettingPanel+ResultText=InputField/Text+InputField=InputField", "ToolRoot/MainPanel", "ToolRoot/BattlePanel", "ToolRoot+ToolMainScene",
			"ToolRoot/BattlePanel+ToolBattleManager+ToolBattleBottomPanel=Bottom", "ToolRoot/BattlePanel/Bottom/Card0-4+ToolBattleSlot+ToolUI_CardInfo+FieldType=Name",
			"ToolRoot/BattlePanel/Bottom/Monster0-4+ToolUI_MonsterInfo+FieldType=Name", "ToolRoot/BattlePanel/Bottom+ToolBattleBottomPanel+CardSlotList=Card0-4+MonsterSlotList=Monster0-4",
			"ToolRoot/BattlePanel/Bottom/ToolCardDetailPanel/Name+ToolUI_CardInfo+FieldType=Name", "ToolRoot/BattlePanel/Bottom/ToolCardDetailPanel/GutsUpHp+ToolUI_CardInfo+FieldType=GutsUpHp",
			"ToolRoot/BattlePanel/Bottom/ToolCardDetailPanel/Hp+ToolUI_CardInfoEdit+FieldType=Hp", "ToolRoot/BattlePanel/Bottom/ToolCardDetailPanel/Hp/InputField+InputField+textComponent=Text",
			"ToolRoot/BattlePanel/Bottom/ToolCardDetailPanel/Att+ToolUI_CardInfoEdit+FieldType=Att", "ToolRoot/BattlePanel/Bottom/ToolCardDetailPanel/Att/InputField+InputField+textComponent=Text",
			"ToolRoot/BattlePanel/Bottom/ToolMonsterDetailPanel/Name+ToolUI_MonsterInfo+FieldType=Name",
			"ToolRoot/BattlePanel/Bottom/ToolMonsterDetailPanel/Hp_s+ToolUI_MonsterInfoEdit+FieldType=Hp_s", "ToolRoot/BattlePanel/Bottom/ToolMonsterDetailPanel/Hp_s/InputField+InputField+textComponent=Text",
			"ToolRoot/BattlePanel/Bottom/ToolMonsterDetailPanel/Att_s+ToolUI_MonsterInfoEdit+FieldType=Att_s", "ToolRoot/BattlePanel/Bottom/ToolMonsterDetailPanel/Att_s/InputField+InputField+textComponent=Text",
			"ToolRoot/BattlePanel/Top/Party/Slot0-4+ToolUI_Button+ToolUI_CardInfo+FieldType=Name", "ToolRoot/BattlePanel/Top+ToolBattleTopPanel+PartyPanel=Party",
			"ToolRoot/BattlePanel/Top/Party+ToolPartyPanel+_slotButtonList=Slot0-4", "ToolRoot/BattlePanel/Top/Party/CardList" + ToolList + "+ToolUI_CardList+ButtonObject=@Tool/ListItem_Card+ListContent=ListContent",
			"ToolRoot/BattlePanel/Top/MonsterPanel/Slot0-4+ToolUI_Button+ToolUI_MonsterInfo+FieldType=Name", "ToolRoot/BattlePanel/Top/MonsterPanel+ToolMonsterPanel+_slotButtonList=Slot0-4",
			"ToolRoot/BattlePanel/Top/MonsterPanel/MonsterList" + ToolList + "+ToolUI_MonsterList+ButtonObject=@Tool/ListItem_Monster+ListContent=ListContent",
			"ToolRoot/BattlePanel/Top/BackgroundPanel/Local" + ToolCombo, "ToolRoot/BattlePanel/Top/BackgroundPanel/Area" + ToolCombo, "ToolRoot/BattlePanel/Top/BackgroundPanel/Stage" + ToolCombo,
			"ToolRoot/BattlePanel/Top/BackgroundPanel/Difficulty" + ToolCombo, "ToolRoot/BattlePanel/Top/BackgroundPanel/Wave" + ToolCombo, "ToolRoot/BattlePanel/Top/BackgroundPanel/Time" + ToolCombo,
			"ToolRoot/BattlePanel/Top/BackgroundPanel+ToolBackgroundPanel+Local=Local+Area=Area+Stage=Stage+Difficulty=Difficulty+Wave=Wave+Time=Time" } },
		{ "HeroListManagement", new[] { "HeroListManagement+HeroListManagement+CardManagermentScene+PartyManagementScene+HeroDataReceiver+DetailViewDataReceiver+UI_PopupListManager",
			"HeroListManagement+HeroListPartyDataReceiver+PartyPage=PartyGrid/0-2+partyBonusMpLabel=PartyMp0-2",
			"HeroListManagement+UpgradePopupDataReceiver+EvolvePopupDataReceiver+ScoutResultPopupReceiver+ChangeMonsterCardReceiver+RunePageDataReceiver",
			"HeroListManagement+SellPopupDataReceiver+SellPopup=SellButton/sellPopup",
			"HeroListManagement/HeroCardPanel/0-9/Rune1-6+UITexture", "HeroListManagement/HeroCardPanel/0-9/MonsterGrade1-5+inactive",
			"HeroListManagement/HeroCardPanel/0-9+HeroCard+Grade=Grade1-5+MonsterGrade=MonsterGrade1-5+Rune=Rune1-6"
				+ "+CardTextureContainer+HeroCardColorSelector+Labels=CardName+WidgetEnableAnimation",
			"HeroListManagement/HeroCardPanel/scrollbar+UIScrollBar+ScrollBarPositionReset", "HeroListManagement/HeroCardPanel+HeroCandidateManager+Cards=0-9",
			"HeroListManagement/PartyGrid/0-2/Slot1-5/HeroListCardThumbnail+UITexture+HeroListCardThumbnail+ThumbnailList=Grade1-5+AttributeList=Attribute1-5+JobList=Job2-8"
				+ "+isPartyThumbnail=True+alphaTweenTime=0.3+inactive",
			"HeroListManagement/PartyGrid/0-2/Slot1-5+BoxCollider+HeroListPartySlot+HeroListPartyRemoveScript", "HeroListManagement/PartyGrid/0-2+HeroListParty+PartySlotList=Slot1-5",
			"HeroListManagement/PartyGrid+UICenterOnChild+PartyPageChanger+PartyPage=0-2+leftArrow=../LeftArrow+rightArrow=../RightArrow",
			"HeroListManagement/LeftArrow+UIButtonMessage+target=../PartyGrid+functionName=PartyPageScrolling",
			"HeroListManagement/RightArrow+UIButtonMessage+target=../PartyGrid+functionName=PartyPageScrolling", "HeroListManagement/HeroListManagementDetail",
			"HeroListManagement/ResultPanel/popup1+ScoutResultSinglePanel+gradeStars=Star1-5", "HeroListManagement/ResultPanel+ScoutResultPopup+EvolveResultPopupCloseReceiver+PopupEnableTween+inactive",
			"HeroListManagement/SellButton/sellPopup+HeroSellPopup+inactive", "HeroListManagement/SellButton+UITexture+BoxCollider+SellFunction_heroList" } },
		{ "HeroDetailView", new[] { "HeroDetailView+DetailViewManagement+Grade=Grade1-5+MonsterGrade=MonsterGrade1-5+RuneSlot=RuneSlot1-6+Rune=Rune1-6", "HeroDetailView/Rune1-6+UITexture",
			"HeroDetailView/Grade1-5+inactive", "HeroDetailView/SetLeaderPopup+LeaderPopup+inactive", "HeroDetailView/LeaderConfirmPopup+inactive", "HeroDetailView/CardDetailRoot",
			"HeroDetailView/StatusGraph+DetailViewGraphPrefab", "HeroDetailView/StatusGraph/Graph+MeshFilter+DrawStatusGraph+Positioner=Spoke1-6",
			"HeroDetailView/StatusGraph/Indicator+IndicatorController+indicators=Page0-1" } },
		{ "HeroList_monsterCardEquip", new[] { "HeroList_monsterCardEquip+MonsterCandidate+Cards=0-9",
			"HeroList_monsterCardEquip/0-9+MonsterCardTextureContainer+CommonLabelColorChanger_grade+labels=monsterCardName+WidgetEnableAnimation"
				+ "+MonsterCardPrefab_cardListscene+Grade=Grade1-5+EqdByCardsGrade=EqdByCardsGrade1-5" } },
		{ "Hero_runeEquip", new[] { "Hero_runeEquip+RuneListManagement+runeSlotIndex=Sockets/0-5+runeIconIndex=Sockets/0-5/runeTexture",
			"Hero_runeEquip/Sockets/0-5/runeTexture+UITexture", "Hero_runeEquip/Sockets/0-5+BoxCollider+RuneSlot", "Hero_runeEquip/Sockets+RuneSockets+slots=0-5",
			"Hero_runeEquip/RunePrefab+RuneContainer", "Hero_runeEquip/SortButton+RuneSortOrderButton" } },
		{ "MonsterManagement", new[] { "MonsterManagement+MonsterManagementScene+MonsterListDataReceiver+MonsterDetailViewReceiver+MonsterUpgradePopupDataReceiver"
				+ "+UpgradePopup=@MonsterManagement/UpgradePopup+MonsterSellPopupDataReceiver",
			"MonsterManagement/MessageRoot/UI Root", "MonsterManagement/SellPopup+MonsterSellPopup+PopupEnableTween+inactive", "MonsterManagement/SellButton+UITexture+SellFunction_heroList",
			"MonsterManagement/MonsterCardListPanel+MonsterCardManagement+Cards=0-2", "MonsterManagement/MonsterCardListPanel/scrollbar+ScrollBarPositionReset",
			"MonsterManagement/MonsterCardListPanel/0-2+MonsterCardPrefab+Grade=Grade1-5+EqdByCardsGrade=Star1-5+WidgetEnableAnimation+HeroCardColorSelector+Labels=monsterCardName"
				+ "+MonsterCardTextureContainer" } },
		{ "MonsterDetailView", new[] { "MonsterDetailView+MonsterDetailViewManagement+Grade=Grade1-5+MonsterDetailViewForceClose", "MonsterDetailView/Grade1-5+inactive",
			"MonsterDetailView/upgradeButton+SpriteGrayScaleChanger", "MonsterDetailView/sellButton+SpriteGrayScaleChanger" } },
		{ "RuneManagement", new[] { "RuneManagement+RuneManagementScene+RuneCardListDataReceiver+RuneUpgradePopupDataReceiver+LevelUpPanel=@RuneManagement/LevelUpPanel+RuneSellPopupDataReceiver",
			"RuneManagement/MessageRoot/UI Root", "RuneManagement/SellPopup+RuneSellPopup+PopupEnableTween+inactive", "RuneManagement/SellResultPopup+RuneSellResultPopup+inactive",
			"RuneManagement/RuneCardListPanel+RuneCardManagement+runeCardPrefab=@RuneManagement/RuneCard",
			"RuneManagement/Filter+RuneFilterButton", "RuneManagement/Filter/sellConfirmButton+RuneCardExecutioner", "RuneManagement/CardCount+UILabel+MyCardCount" } },
		{ "ItemList", new[] { "ItemList+ItemListScene+ItemDataReceiver", "ItemList/ItemListPanel+ItemListManager+itemCardPrefab=@ItemList/ItemCard", "ItemList/CardCount+UILabel+MyCardCount",
			"ItemList/targetCardPanel+UltimateBookTargetSelectPanel+Cards=0-2+inactive",
			"ItemList/targetCardPanel/0-2+ItemUseTarget+Grade=Grade1-5+MonsterGrade=MonsterGrade1-5+Rune=Rune1-6+UITexture+CardTextureContainer+HeroCardColorSelector+Labels=CardName+WidgetEnableAnimation+inactive",
			"ItemList/targetCardPanel/0-2/Rune1-6+UITexture", "ItemList/targetCardPanel/0-2/Grade1-5+inactive", "ItemList/targetCardPanel/0-2/MonsterGrade1-5+inactive" } },
		{ "MedalShop", new[] { "MedalShop+MedalShop+MedalShopDataReceiver+MedalShopPurchasePopupReceiver+MedalShopPurchasedResultReceriver+animPanelPrefab=@Scout/ScoutAnimPanel",
			"MedalShop/purchasePopup+MedalShopPurchaseCheckPopup+PopupEnableTween+inactive", "MedalShop/MedalBox+MedalBox",
			"MedalShop/Tabs/Icon1-3+UITexture", "MedalShop/Tabs/Tomes+UIScrollView", "MedalShop/Tabs/Items+UIScrollView", "MedalShop/Tabs/Heroes+UIScrollView",
			"MedalShop/Tabs+MedalShopTabController+tabIcons=Icon1-3+casePositions=Case1-3+ScrollViewContainers=Tomes,Items,Heroes+MedalShopCardGenerator"
				+ "+tomePrefab=@MedalShop/TomeCard_forMedalShop+itemPrefab=@MedalShop/ItemCard_forMedalShop+heroPrefab=@MedalShop/HeroCard_forMedalShop+ScrollViewObjects=Tomes,Items,Heroes",
			"MedalShop/EventCards+EventCardController_forMedalShop+cardPositions=Slot1-2+cardPrefab=@MedalShop/HeroCard_forMedalShop" } },
		{ "ScoutScene", new[] { "ScoutScene+ScoutScene+ScoutMenuDataReceiver+ScoutAnimReceiver+AnimPanelPrefab=@Scout/ScoutAnimPanel+ScoutMenuPanel=ScoutPanel"
				+ "+ScoutResultPopupReceiver+ResultPanel=ScoutResultPanel+ScoutCardListDataReceiver",
			"ScoutScene/ScoutPanel/Tabs+ScoutIconOnOff", "ScoutScene/ScoutPanel+ScoutBasicPanelManager",
			"ScoutScene/ScoutPanel/RouletteConfirmPopup+ScoutRouletteConfirmPopup+PopupEnableTween+inactive",
			"ScoutScene/ScoutPanel/Tabs/diamond", "ScoutScene/ScoutPanel/Tabs/rare", "ScoutScene/ScoutPanel/Tabs/gold", "ScoutScene/ScoutPanel/Tabs/medal", "ScoutScene/ScoutPanel/Tabs/0List", "ScoutScene/ScoutPanel/Tabs/1List",
			"ScoutScene/ScoutPanel/Tabs/2List", "ScoutScene/ScoutResultPanel+ScoutResultPopup+PopupEnableTween+inactive",
			"ScoutScene/ScoutResultPanel/popup1+ScoutResultSinglePanel+gradeStars=Star1-5+inactive",
			"ScoutScene/ScoutResultPanel/popup2+ScoutResultScrollViewManager+ScoutCandidateCardPrefab=@Scout/ScoutResultCard+inactive" } },
		{ "GemStore", new[] { "GemStore+GemStoreScene+GemStoreDataReceiver", "GemStore/storePanel+GemStoreManager+ItemPrefab=@GemStore/GemStoreItemPrefab",
			"GemStore/storePanel/FirstBonusPopup+PopupEnableTween+inactive" } },
		{ "ChatRoom", new[] { "ChatRoom/scrollViewObj+UIPanel", "ChatRoom/scrollViewObj/grid+CommonPageScrollScript",
			"ChatRoom+ChatRoomScene+ChatRoomManager+grid=scrollViewObj/grid+chatRoomPagePrefab=@UI/Prefab/ChatRoomPage" } },
		{ "PlayerProfile", new[] { "PlayerProfile/PlayerList/ListBox/ScrollView+UIPanel+UIScrollView", "PlayerProfile/PlayerList/ListBox/ScrollBar",
			"PlayerProfile/PlayerList/ListBox/ScrollView/Grid+UIGrid+PlayerProfilePlayerListContainer+ScrollView=..+ScrollBar=../../ScrollBar"
			+ "+PlayerListItem=@UI/Prefab/PlayerProfilePlayerListItem", "PlayerProfile/PlayerList/ListBox+PlayerProfilePlayerListBox",
			"PlayerProfile/PlayerList/PlayerCount+UILabel", "PlayerProfile/PlayerList+PlayerProfilePlayerList",
			"PlayerProfile/Chat/MessageBox/ScrollView+UIPanel+UIScrollView", "PlayerProfile/Chat/MessageBox/ScrollBar",
			"PlayerProfile/Chat/MessageBox/ScrollView/Grid+UIGrid+PlayerProfileMessageContainer+ScrollView=..+ScrollBar=../../ScrollBar"
			+ "+ChatMessage=@UI/Prefab/PlayerProfileMessage", "PlayerProfile/Chat/MessageBox+PlayerProfileMessageBox", "PlayerProfile/Chat/ChatInput+UIInput",
			"PlayerProfile/Chat+PlayerProfileChatPanel+PopupEnableTween", "PlayerProfile/MyPage/SearchPanel/InputText+UIInput",
			"PlayerProfile/MyPage/SearchPanel+PlayerProfileSearchPanel+PopupEnableTween", "PlayerProfile/MyPage/CommentEdit/Input+UIInput",
			"PlayerProfile/MyPage/CommentEdit+PlayerProfileCommentEditPanel", "PlayerProfile/MyPage/Illustration+PlayerProfileInfo+InfoType=Illustration",
			"PlayerProfile/MyPage/Name+UILabel+PlayerProfileInfo+InfoType=Name", "PlayerProfile/MyPage/Level+UILabel+PlayerProfileInfo+InfoType=Level",
			"PlayerProfile/MyPage/ChatName+UILabel+PlayerProfileInfo+InfoType=ChatName", "PlayerProfile/MyPage/GuildName+UILabel+PlayerProfileInfo+InfoType=GuildName",
			"PlayerProfile/MyPage/Comment+UILabel+PlayerProfileInfo+InfoType=Comment", "PlayerProfile/MyPage/LastLogin+UILabel+PlayerProfileInfo+InfoType=LastLogin",
			"PlayerProfile/MyPage+PlayerProfileMyPage", "PlayerProfile/OtherPage/Illustration+PlayerProfileInfo+InfoType=Illustration",
			"PlayerProfile/OtherPage/Name+UILabel+PlayerProfileInfo+InfoType=Name", "PlayerProfile/OtherPage/Level+UILabel+PlayerProfileInfo+InfoType=Level",
			"PlayerProfile/OtherPage/ChatName+UILabel+PlayerProfileInfo+InfoType=ChatName", "PlayerProfile/OtherPage/GuildName+UILabel+PlayerProfileInfo+InfoType=GuildName",
			"PlayerProfile/OtherPage/Comment+UILabel+PlayerProfileInfo+InfoType=Comment", "PlayerProfile/OtherPage/LastLogin+UILabel+PlayerProfileInfo+InfoType=LastLogin",
			"PlayerProfile/OtherPage+PlayerProfileOtherPage", "PlayerProfile+PlayerProfileScene+PlayerProfileController+PlayerProfileChatPanelController"
			+ "+PlayerProfileGuildDetailPanel+PlayerProfileGuildSignUpPanel" } },
		{ "Dialogue", new[] { "Dialogue+Character+DialogueManager+Typewriter+ScreenChanger+DialogueDataReceiver", "Dialogue/SpeechBox+UILabel", "Dialogue/CenterAnchor",
			"Dialogue/leftName+UILabel", "Dialogue/centerName+UILabel", "Dialogue/rightName+UILabel", "Dialogue/RenderCamera0-2", "Dialogue/SpineCloudCamera+FogMemory", "Dialogue/SpeechBG" } },
		{ "Tutorial3", new[] { "Tutorial3+Tutorial3+NamePopup=NamePopup+inputPanel=NamePopup/inputPanel+inputfield=NamePopup/inputPanel/inputfield"
				+ "+AlertNameIsInvalid=NamePopup/inputPanel/AlertNameIsInvalid+confirmPanel=NamePopup/confirmPanel+nameLabel=NamePopup/confirmPanel/nameLabel",
			"Tutorial3/NamePopup/inputPanel/inputfield+UILabel+UIInput", "Tutorial3/NamePopup/inputPanel/AlertNameIsInvalid+TweenScale",
			"Tutorial3/NamePopup/inputPanel/OkButton+UIEventTrigger+onClick=../../..:CheckNameAvailability", "Tutorial3/NamePopup/confirmPanel/nameLabel+UILabel",
			"Tutorial3/NamePopup/confirmPanel/YesButton+UIEventTrigger+onClick=../../..:namePanel_okButton",
			"Tutorial3/NamePopup/confirmPanel/NoButton+UIEventTrigger+onClick=../../..:namePanel_noButton", "Tutorial3/NamePopup/confirmPanel+inactive", "Tutorial3/NamePopup+inactive",
			"Tutorial3/Scout+ScoutAnimReceiver+AnimPanelPrefab=@Scout/ScoutAnimPanel" } },
		{ "HeroAlbum", new[] { "HeroAlbum/HeroAlbumScene+HeroAlbumScene", "HeroAlbum/albumPanel+HeroAlbumManager+grid=scrollViewObj/Grid",
			"HeroAlbum/albumPanel/scrollViewObj+UIPanel", "HeroAlbum/albumPanel/scrollViewObj/Grid+UICenterOnChild+CommonPageScrollScript",
			"HeroAlbum/albumPanel/defaultButton+UITexture+UIEventTrigger+onClick=..:Touched_Default", "HeroAlbum/albumPanel/reserveButton+UITexture+UIEventTrigger+onClick=..:Touched_Active",
			"HeroAlbum/albumPanel/activeButton+UITexture+UIEventTrigger+onClick=..:Touched_Reserve", "HeroAlbum/albumPanel/SortButton+UIEventTrigger+onClick=..:OpenSortPopup",
			"HeroAlbum/albumPanel/SortPopup/Number+UIEventTrigger+onClick=../..:SortByCardNumber:", "HeroAlbum/albumPanel/SortPopup/Grade+UIEventTrigger+onClick=../..:SortByClass:",
			"HeroAlbum/albumPanel/SortPopup/Element+UIEventTrigger+onClick=../..:SortByAttribute:", "HeroAlbum/albumPanel/SortPopup/Role+UIEventTrigger+onClick=../..:SortByJob:",
			"HeroAlbum/albumPanel/SortPopup+PopupEnableTween+inactive", "HeroAlbum/DataReceiver+HeroAlbumDataReceiver+albumPanel=../albumPanel" } },
		{ "HeroAlbumDetailView", new[] { "HeroAlbumDetailView+HeroAlbumDetailView+Grade=Grade1-5+MonsterGrade=MonsterGrade1-5+RuneSlot=RuneSlot1-6+Rune=Rune1-6",
			"HeroAlbumDetailView/Grade1-5+inactive", "HeroAlbumDetailView/MonsterGrade1-5+inactive", "HeroAlbumDetailView/RuneSlot1-6+UITexture+inactive",
			"HeroAlbumDetailView/Rune1-6+UITexture+inactive", "HeroAlbumDetailView/reserveButton+UITexture+BoxCollider+UIEventTrigger+onClick=..:Touched_reserveButton",
			"HeroAlbumDetailView/activeButton+UITexture+BoxCollider+UIEventTrigger+onClick=..:Touched_activeButton",
			"HeroAlbumDetailView/CloseButton+UIEventTrigger+onClick=..:CloseDetailView" } },
		{ "PetAlbum", new[] { "PetAlbum+PetAlbumScene", "PetAlbum/albumPanel+PetAlbumManager+grid=scrollViewObj/Grid", "PetAlbum/albumPanel/scrollViewObj+UIPanel",
			"PetAlbum/albumPanel/scrollViewObj/Grid+UICenterOnChild+CommonPageScrollScript", "PetAlbum/albumPanel/defaultButton+UITexture", "PetAlbum/albumPanel/reserveButton+UITexture",
			"PetAlbum/albumPanel/activeButton+UITexture", "PetAlbum/albumPanel/SortButton+UIEventTrigger+onClick=..:OpenSortPopup",
			"PetAlbum/albumPanel/SortPopup/Number+UIEventTrigger+onClick=../..:SortByNumber", "PetAlbum/albumPanel/SortPopup/Grade+UIEventTrigger+onClick=../..:SortByClass",
			"PetAlbum/albumPanel/SortPopup/Element+UIEventTrigger+onClick=../..:SortByAttribute", "PetAlbum/albumPanel/SortPopup+PopupEnableTween+inactive",
			"PetAlbum/Receiver+PetAlbumReceiver+albumPanel=../albumPanel" } },
		{ "PetAlbumDetailView", new[] { "PetAlbumDetailView+PetAlbumDetailView+Grade=Grade1-5", "PetAlbumDetailView/Grade1-5+inactive",
			"PetAlbumDetailView/CloseButton+UIEventTrigger+onClick=..:CloseDetailView" } },
		{ "ReplayStory", new[] { "ReplayStory+StoryReplayScene+StoryUIManager+cardPrefab=@UI/Prefab/StoryListItem" } },
	};

	static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>
	{
		{ "UI/Prefab/CommonPopup", new[] { "+CommonPopup+PopupEnableTween" } },
		{ "UI/Prefab/LocalMap/ProvinceMap_1", new[] { "Stage0-1/marker+inactive", "Stage0-1/effect+inactive", "Stage0-1/Road+inactive",
			"Stage0-1/starContainer/Star0-2+inactive", "Stage0-1/starContainer+inactive", "Stage0-1+StageWorldMap+stars=starContainer/Star0-2",
			"EventDungeon/starContainer/Star0-2+inactive", "EventDungeon+EventDungeonStage+localIndex=1+stars=starContainer/Star0-2+smallStage=../Stage0-1",
			"+TweenScale+TweenAlpha+TweenPosition+ProvinceDataReceiver+stages=Stage0-1" } },
		{ "UI/Prefab/CharacterSelectPopup", new[] { "+UIPanel+PopupEnableTween+CharacterSelectPopupScript", "Indicator0-2",
			"PartyPageFrame+UICenterOnChild+SelectPopupPartyFrameScript+CharacterSelectPopup=..+Parties=0-2+PartyPageIndicator=../Indicator0-2",
			"PartyPageFrame/0-2+SelectPopupPartyScript+Members=MemberSlot0-4", "PartyPageFrame/1+Transform+localPosition=500 0 0", "PartyPageFrame/2+Transform+localPosition=1000 0 0",
			"PartyPageFrame/0-2/MemberSlot0-4/Star1-5+inactive", "PartyPageFrame/0-2/MemberSlot0-4+UITexture+SelectPopupMemberScript+stars=Star1-5+worldMapPartyCharacterFontColorChanger+textArray=lv,hp,atk"
				+ "+WidgetEnableAnimation+Transform+localPosition=1 0 0" } },
		{ "UI/Prefab/CharacterSelectPopup_eventDungeon", new[] { "+UIPanel+PopupEnableTween+CharacterSelectPopupScript_EventDungeon", "Indicator0-2",
			"PartyPageFrame+UICenterOnChild+SelectPopupPartyFrameScript+CharacterSelectPopup=..+Parties=0-2+PartyPageIndicator=../Indicator0-2",
			"PartyPageFrame/0-2+SelectPopupPartyScript+Members=MemberSlot0-4", "PartyPageFrame/1+Transform+localPosition=500 0 0", "PartyPageFrame/2+Transform+localPosition=1000 0 0",
			"PartyPageFrame/0-2/MemberSlot0-4/Star1-5+inactive", "PartyPageFrame/0-2/MemberSlot0-4+UITexture+SelectPopupMemberScript+stars=Star1-5+worldMapPartyCharacterFontColorChanger+textArray=lv,hp,atk"
				+ "+WidgetEnableAnimation+Transform+localPosition=1 0 0" } },
		{ "UI/Prefab/RewardPageFrame", new[] { "+UIPanel+PopupEnableTween+rewardPopup" } },
		{ "UI/Prefab/rewardCardpage", new[] { "Slot0-9/illust+UI2DSprite+reportName_CardIllust" } },
		{ "UI/Prefab/rewardRunePage", new[] { "Slot0-4/illust+UITexture+reportName_RuneIllust" } },
		{ "UI/Prefab/rewardUpgradePage", new[] { "Slot0-4/illust+UITexture+reportName_UpgradeIllust" } },
		{ "UI/Prefab/ClearPopup", new[] { "+UIPanel+PopupEnableTween+ClearDataReceiver", "ClearPopup/Percent0-1+UILabel", "ClearPopup/Item0-4/count+UILabel",
			"ClearPopup+NormalStageClearPopup+LevelUpObj=LevelUp+expPercentage=Percent0-1+itemIcon=Item0-4/icon+itemAura=Item0-4/aura+itemImage=Item0-4/image"
				+ "+itemCount=Item0-4/count+inactive",
			"FailedPopup/Item0-4/count+UILabel", "FailedPopup+NormalStageFailedPopup+itemIcon=Item0-4/icon+itemImage=Item0-4/image+itemLabel=Item0-4/count+inactive" } },
		{ "UI/Prefab/StagePopupPanel", new[] { "+PausePopup" } },
		{ "Stages/*", Background },
		{ "UI/Prefab/BottomMenuPanel", new[] { "+bottomMenu+PopupEnableTween+SubPopupClosedCheck", "Banner+UITexture+BottomMenuBannerScript+menuPanelRoot=..", "SendMailPopup+inactive" } },
		{ "UI/Prefab/SettingPanel", new[] { "Sound+SettingOnOffSwitch", "SoundEffect+SettingOnOffSwitch", "Orientation+SettingOnOffSwitch", "TouchEffect+SettingOnOffSwitch",
			"Notification_FullAp+SettingOnOffSwitch", "+SettingPanel+Sound=Sound+SoundEffect=SoundEffect+Orientation=Orientation+TouchEffect=TouchEffect+Notification_FullAp=Notification_FullAp+PopupEnableTween" } },
		{ "UI/Prefab/UpgradePopupRoot_hero", new[] { "+UpgradeManager+PopupEnableTween", "AnimPanel+UpgradeAnim" } },
		{ "UI/Prefab/EvolutionPopup_hero", new[] { "+EvolutionManager+gradeStars=Star1-5+PopupEnableTween" } },
		{ "MonsterManagement/UpgradePopup", new[] { "+PopupEnableTween+MonsterUpgradeManager+AnimPanel=@MonsterManagement/AnimPanel" } },
		{ "MonsterManagement/AnimPanel", new[] { "+MonsterUpgradeAnim", "UpgradeFx+JewelScript" } },
		{ "RuneManagement/LevelUpPanel", new[] { "+PopupEnableTween+RuneUpgradeManager", "AnimPanel+RuneUpgradeAnim+inactive", "AnimPanel/UpgradeFx+JewelScript" } },
		{ "RuneManagement/RuneCard", new[] { "+RunePrefab+WidgetEnableAnimation", "cantSellRune+inactive" } },
		{ "ItemList/ItemCard", new[] { "+ItemPrefabScript", "useButton+inactive" } },
		{ "Scout/ScoutAnimPanel", new[] { "+ScoutResultAnimationManager" } },
		{ "Scout/ScoutResultCard", new[] { "+ScoutResultCard+stars=Star1-5", "newMark+inactive", "upMark+inactive", "arrow+inactive" } },
		{ "UI/Prefab/ScoutCardListPanel", new[] { "0-2+ScoutCandidateCard+gradeStar=Star1-5+WidgetEnableAnimation", "+ScoutScrollViewManager+RoasterCards=0-2+PopupEnableTween" } },
		{ "GemStore/GemStoreItemPrefab", new[] { "+GemStoreItemPrefab", "hotTag+inactive", "newTag+inactive" } },
		{ "UI/Prefab/ChatRoomPage", new[] { "Icon1-12+ChatRoomIcon+BoxCollider+inactive", "Icon1-12/activeTag+inactive", "Icon1-12/vacancyGreen+inactive",
			"Icon1-12/vacancyBlue+inactive", "Icon1-12/vacancyRed+inactive", "+ChatRoomIconPage+Icons=Icon1-12" } },
		{ "UI/Prefab/Log", new[] { "Tabs/GuildLog+LogTabButton+Tab=GuildLog", "Tabs/GuildSupport+LogTabButton+Tab=GuildSupport",
			"Tabs/GuildBattle+LogTabButton+Tab=GuildBattle", "Tabs/ChatLog+LogTabButton+Tab=ChatLog", "Tabs/Support+LogTabButton+Tab=Support",
			"Tabs/Log+LogTabButton+Tab=Log", "Chat+LogChat", "Chat/On/Input+UIInput", "Chat/On/ChatRoomButton+LogChatRoomButton+UITextureButton+BoxCollider",
			"MessageBox/ScrollView+UIPanel+UIScrollView", "MessageBox/ScrollBar", "MessageBox/ScrollView/Grid+UIGrid+LogMessageContainer+ScrollView=.."
			+ "+ScrollBar=../../ScrollBar+MyMessage=@UI/Prefab/LogMyMessage+YourMessage=@UI/Prefab/LogYourMessage"
			+ "+SystemMessage=@UI/Prefab/LogSystemMessage+SupportMessage=@UI/Prefab/LogSupportMessage",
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
		{ "UI/Prefab/PlayerProfilePlayerListItem", new[] { "Container/Illustration+UI2DSprite+PlayerProfilePlayerListItemInfo+InfoType=Illustration",
			"Container/Name+UILabel+PlayerProfilePlayerListItemInfo+InfoType=Name", "Container/Level+UILabel+PlayerProfilePlayerListItemInfo+InfoType=Level",
			"Container/LastLogin+UILabel+PlayerProfilePlayerListItemInfo+InfoType=LastLogin", "+PlayerProfilePlayerListItem+WidgetEnableAnimation" } },
		{ "UI/Prefab/PlayerProfileMessage", new[] { "MyMessage/Name+UILabel+PlayerProfileMessageInfo+InfoType=Name",
			"MyMessage/Date+UILabel+PlayerProfileMessageInfo+InfoType=Date", "MyMessage/Text+UILabel+PlayerProfileMessageInfo+InfoType=Text",
			"OtherMessage/Illustration+UI2DSprite+PlayerProfileMessageInfo+InfoType=Illustration", "OtherMessage/Name+UILabel+PlayerProfileMessageInfo+InfoType=Name",
			"OtherMessage/Date+UILabel+PlayerProfileMessageInfo+InfoType=Date", "OtherMessage/Text+UILabel+PlayerProfileMessageInfo+InfoType=Text",
			"+PlayerProfileMessage+WidgetEnableAnimation" } },
		{ "UI/Prefab/GuildDetailInformation", new[] { "+GuildDetailInformationPopup+UIPanel+PopupEnableTween" } },
		{ "UI/Prefab/GuildSignConfirmPopup", new[] { "+GuildSignConfirmPopup+UIPanel+PopupEnableTween" } },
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
			"settingPanel+GuildSettingPanel+AuthGuildSettingPopup+PopupEnableTween+inactive", "+GuildSettingDataReceiver" } },
		{ "Story/Prefab/Prologue1", new[] { "+Prologue1Manager" } },
		{ "UI/Prefab/TutorialDialogue", new[] { "SpeechBox+UILabel", "CenterAnchor", "leftName+UILabel", "centerName+UILabel", "rightName+UILabel", "RenderCamera0-2",
			"TutorialDataReceiver+TutorialDataReceiver", "TouchCollider", "+UIPanel+Character+DialogueManager+Typewriter+ScreenChanger+TutorialManager+TutorialColliders=Colliders/0-54",
			"DefaultCollider+UIEventTrigger+onClick=..:NextFunction", "SkipButton+UIEventTrigger+onClick=..:ClickSkip",
			"Colliders/0-54+UIEventTrigger+onClick=../..:ClickCollider:+inactive" } },
		{ "UI/Prefab/pageContainer", new[] { "+HeroAlbumPageContainer+PageObj=null" } },
		{ "UI/Prefab/page", new[] { "1-12/BlankTexture+UITexture+BoxCollider+WidgetEnableAnimation", "1-12+HeroAlbumCardContainer", "+HeroAlbumPage+Cards=1-12" } },
		{ "UI/Prefab/albumCard", new[] { "gradeStar1-5+inactive", "+HeroAlbumCardPrefab+gradeStar=gradeStar1-5" } },
		{ "UI/Prefab/petPageContainer", new[] { "+PetAlbumPageContainer+PageObj=null" } },
		{ "UI/Prefab/petPage", new[] { "1-12/BlankTexture+UITexture+BoxCollider+WidgetEnableAnimation", "1-12+PetAlbumCardContainer", "+PetAlbumPage+Cards=1-12" } },
		{ "UI/Prefab/petAlbumCard", new[] { "gradeStar1-5+inactive", "+PetAlbumCardPrefab+gradeStar=gradeStar1-5" } },
		{ "UI/Prefab/profileView_hero", new[] { "+PopupEnableTween+ProfilePage+motionButton=animPage/Wait,animPage/Attack,animPage/Run,animPage/Hit,animPage/Escape"
			+ "+motionButtonLabel=animPage/Wait/Label,animPage/Attack/Label,animPage/Run/Label,animPage/Hit/Label,animPage/Escape/Label" } },
		{ "UI/Prefab/StoryListItem", new[] { "+StoryListItem+BoxCollider" } },
		{ "UI/Prefab/GuildFacility", new[] { "donatePopup+GuildFacilityDonatePopup+donateButtons=100,500,1000,5000,10000,50000,100000+PopupEnableTween+inactive",
			"resourceContainer+GuildResourcePanel", "+GuildFacilityDataReceiver+GuildFacilityPanel+alterTextures=Altar*4+clinicTextures=Clinic*4+gymTextures=Gym*4+canteenTextures=Canteen*4" } },
		{ "UI/Prefab/GuildMonsterSettingContainer", new[] { "+GuildMonsterSettingReceiver", "GuildMonsterMainPanel/0-1+Guild_MyMonsterCard",
			"GuildMonsterMainPanel/Defence*5+UITexture+Guild_DefenceMonsterCard+Stars=*5",
			"GuildMonsterMainPanel+GuildDefenceMonsterPanel+leftMonsters=0,1+rightMonsters=Defence*5+AuthGuildDefenceMonster+inactive",
			"GuildMyMonsterListPanel/*10+UITexture+GuildSharedMonsterCandidateCard+stars=*5+CommonLabelColorChanger_grade+labels=_name+WidgetEnableAnimation",
			"GuildMyMonsterListPanel+GuildDefenceCandidateMonsterManager+targetObjs=*10+inactive",
			"GuildMonsterChangePanel/*10+UITexture+GuildMonsterCard+stars=*5+DefenceMonsterCardDrag+CommonLabelColorChanger_grade+labels=_name+WidgetEnableAnimation",
			"GuildMonsterChangePanel/party/*5/MonsterThumbnail+MonsterThumbnail+ThumbnailList=Grade*5+AttributeList=Attribute*5",
			"GuildMonsterChangePanel/party+DefenceMonsterParty+PartySlotList=*5", "GuildMonsterChangePanel/sortPopup/1Class", "GuildMonsterChangePanel/sortPopup/2Attack",
			"GuildMonsterChangePanel/sortPopup+GuildDefenceMonsterSettingSortPopup+inactive", "GuildMonsterChangePanel+GuildDefenceMonsterSettingPanel+targetObjs=*10+inactive" } },
		{ "UI/Prefab/CharacterSelectPopup_guildBattle", new[] { "+UIPanel+PopupEnableTween+CharacterSelectPopupScript_guildBattle", "Indicator0-2", "PartyPageFrame/0-2/MemberSlot0-4",
			"PartyPageFrame+UICenterOnChild+SelectPopupPartyFrameScript+CharacterSelectPopup=..+Parties=0-2+PartyPageIndicator=../Indicator0-2",
			"PartyPageFrame/0-2+SelectPopupPartyScript+Members=MemberSlot0-4", "PartyPageFrame/1+Transform+localPosition=500 0 0", "PartyPageFrame/2+Transform+localPosition=1000 0 0",
			"PartyPageFrame/0-2/MemberSlot0-4/Star1-5+inactive", "PartyPageFrame/0-2/MemberSlot0-4+UITexture+SelectPopupMemberScript+stars=Star1-5+worldMapPartyCharacterFontColorChanger+textArray=lv,hp,atk"
				+ "+WidgetEnableAnimation+Transform+localPosition=1 0 0" } },
		{ "UI/Prefab/GuildStuffDonateEffect", new[] { "fx_Guild_01+RenderQueueModifier", "+GuildFacilityDonateEffectDestroyCS" } },
		{ "UI/Prefab/ClearPopup_guildWar", new[] { "+UIPanel+PopupEnableTween+GuildBattleClearDataReceiver", "ClearPopup/Percent0-1+UILabel",
			"ClearPopup/Item0-4/count+UILabel", "FailedPopup/Item0-4/count+UILabel",
			"ClearPopup+GuildBattleClearPopup+LevelUpObj=LevelUp+expPercentage=Percent0-1+itemIcon=Item0-4/icon+itemAura=Item0-4/aura+itemImage=Item0-4/image"
				+ "+itemCount=Item0-4/count+inactive",
			"FailedPopup+GuildBattleFailedPopup+itemIcon=Item0-4/icon+itemImage=Item0-4/image+itemLabel=Item0-4/count+inactive" } },
		{ "Tool/ListItem_Card", new[] { "+Image+ToolUI_Button+ToolUI_ListItem_Card+ToolUI_CardInfo+FieldType=Name" } },
		{ "Tool/ListItem_Monster", new[] { "+Image+ToolUI_Button+ToolUI_ListItem_Monster+ToolUI_MonsterInfo+FieldType=Name" } },
		{ "Tool/ListItem_Text", new[] { "+Image+ToolUI_Button+ToolUI_ListItem_Text" } },
		{ "MonsterHpBar", new[] { "+MonsterHpBar+AttributeList=a1,a2,a3,a4,a5" } },
	};

	public static void Register()
	{
		foreach (KeyValuePair<string, string[]> scene in scenes)
		{
			string[] objects = scene.Value;
			Host.Scenes[scene.Key] = () =>
			{
				// Each load gets a fresh roots dictionary, so the specs "Lobby+..." and
				// "Lobby/..." reach one shared root, and nothing carries over from an earlier
				// load.
				Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
				foreach (string spec in objects)
					Build(null, StageType(spec), roots);
			};
		}
		// Every other scene of SceneIndex has at least its root, named after it, which SceneManager finds.
		foreach (FieldInfo field in typeof(SceneIndex).GetFields())
		{
			// Each public static field of SceneIndex is read as a scene name; a name already in
			// the table keeps its full builder.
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

	// A scene's "{StageType}" is the stage type being loaded (the Stage scene holds that type's managers); the tool's
	// Editor type has no managers of its own and takes the base ones.
	static string StageType(string spec)
	{
		// With a type named X, "CharacterManager_{StageType}" becomes "CharacterManager_X"; with
		// Editor it becomes "CharacterManager".
		StageInfoManager.StageType type = StageInfoManager.Instance.CurrentStageType;
		return type == StageInfoManager.StageType.Editor ? spec.Replace("_{StageType}", "") : spec.Replace("{StageType}", type.ToString());
	}

	// Builds "Path+Script+Script" under parent, or from a scene's roots: a prefab's own scripts have an empty path.
	// "Name*N" builds Name0..Name(N-1), "NameA-B" NameA..NameB, in any segment of the path; a part "member=value" sets a value, an object or an array of
	// objects (paths from the object, ".." its parent, "Row*N" for N rows, "@Path" the prefab at that Resources path) on the
	// script just added, as the inspector did, dropping the placeholder the reference rule made for the member;
	// a part "inactive" leaves the object inactive, as it was saved; a script the object has already is not added again;
	// "null" leaves a member unset.
	static void Build(GameObject parent, string spec, Dictionary<string, GameObject> roots)
	{
		string[] parts = spec.Split('+');
		foreach (string path in Expand(parts[0]))
		{
			GameObject go = Walk(parent, path, roots);
			Component last = null;
			for (int i = 1; i < parts.Length; i++)
			{
				// A "member=value" part goes to the last script part before it, so it must follow
				// one; "inactive" only switches the object off when its part is reached.
				if (parts[i] == "inactive")
					go.SetActive(false);
				else if (parts[i].Contains("="))
					Assign(last, go, parts[i]);
				else
					last = go.GetComponent(parts[i]) ?? go.AddComponent(parts[i]);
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
			// "Member*20" gives Member0 to Member19, and "*7" gives "0" to "6"; a star takes
			// precedence over a trailing range.
			return Enumerable.Range(0, int.Parse(path.Substring(star + 1))).Select(i => prefix + i);
		}
		Match range = Regex.Match(path, @"(\d+)-(\d+)$");
		if (!range.Success)
			return new[] { path };
		int first = int.Parse(range.Groups[1].Value);
		string head = path.Substring(0, range.Index);
		// The range must end the name: "Slot0-4" gives Slot0 to Slot4 and "Days/1-7" gives 1 to 7
		// in its last segment, while a name without a trailing "A-B" is kept as it is.
		return Enumerable.Range(first, int.Parse(range.Groups[2].Value) - first + 1).Select(i => head + i);
	}

	static GameObject Walk(GameObject go, string path, Dictionary<string, GameObject> roots = null)
	{
		// An empty path is the object itself, which is how "+Script" at the start of a prefab spec
		// lands on the prefab's root and "createPanel=" points at the object it is set on.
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
		// A GameObject or Object member gets the object itself; any other type gets that
		// component, added when the object lacks it.
		return type == typeof(GameObject) || type == typeof(UnityEngine.Object) ? go : (object)(go.GetComponent(type) ?? go.AddComponent(type));
	}

	// The script on target with the method, as the inspector wires it (so Instantiate remaps it), or a message to target when
	// none is there yet; "Path:Method:Path" passes the second object.
	static EventDelegate Call(GameObject target, string method, GameObject argument = null)
	{
		// GetComponentsInChildren with true also lists inactive objects; the filter keeps only
		// scripts on target itself that declare or inherit the method.
		MonoBehaviour script = Array.Find(target.GetComponentsInChildren<MonoBehaviour>(true), mb => mb.gameObject == target
			&& mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
		if (script != null)
			return argument != null ? new EventDelegate(script, method, argument) : new EventDelegate(script, method);
		// With no script found, the name is sent as a message when the callback fires, so a script
		// added later can still answer it.
		return new EventDelegate(() => target.SendMessage(method));
	}

	static object Asset(string path, Type type)
	{
		// The leading '@' is dropped; an Object member loads the prefab as a GameObject.
		return Resources.Load(path.Substring(1), type == typeof(UnityEngine.Object) ? typeof(GameObject) : type);
	}

	static void Assign(Component script, GameObject go, string part)
	{
		string name = part.Substring(0, part.IndexOf('='));
		string value = part.Substring(name.Length + 1);
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo field = null;
		PropertyInfo property = null;
		// The search climbs base types with DeclaredOnly, so private fields of a base class are
		// found; on each type a field wins over a property of the same name.
		for (Type t = script.GetType(); t != null && field == null && property == null; t = t.BaseType)
		{
			field = t.GetField(name, flags | BindingFlags.DeclaredOnly);
			property = field == null ? t.GetProperty(name, flags | BindingFlags.DeclaredOnly) : null;
		}
		Type type = field != null ? field.FieldType : property.PropertyType;
		object converted;
		if (value == "null")
		{
			// Unity's unassigned reference: an object that compares equal to null, which the reference rule leaves alone.
			GameObject gone = new GameObject(name);
			converted = Reference(gone, type);
			UnityEngine.Object.DestroyImmediate(gone);
		}
		else if (value.StartsWith("@"))
		{
			// A prefab, not the placeholder child the serialized-reference rule made for the member.
			converted = Reference(Resources.Load<GameObject>(value.Substring(1)), type);
			// The member's placeholder is the child named after it, and it is removed once the
			// prefab takes its place.
			if (go.transform.FindChild(name) != null)
				UnityEngine.Object.DestroyImmediate(go.transform.FindChild(name).gameObject);
		}
		else if (type == typeof(List<EventDelegate>))
		{
			// Callbacks ("Path:Method", the object itself when the path is empty; "Path:Method:Path" with that object as the argument), as the inspector wired them.
			converted = value.Split(',').Select(call => call.Split(':')).Select(call => Call(Walk(go, call[0]), call[1], call.Length > 2 ? Walk(go, call[2]) : null)).ToList();
		}
		else if (type == typeof(Vector3))
		{
			// "localPosition=-1 0 0" gives (-1, 0, 0); the invariant culture keeps '.' as the
			// decimal point.
			float[] xyz = value.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			converted = new Vector3(xyz[0], xyz[1], xyz[2]);
		}
		else if (type.IsArray || typeof(IList).IsAssignableFrom(type))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			// Objects by their paths from the object; art (textures and the like) blank, named after the path.
			bool art = element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element);
			// "tabIcons=Icon1-3" gives three component or object rows, walked from the object;
			// "giftTexture=gift_01,gift_02" with an element type that is neither GameObject nor
			// Component loads each row through Resources.Load by that name.
			List<object> rows = value.Split(',').SelectMany(Expand).Select(path => path.StartsWith("@") ? Asset(path, element) : art ? Resources.Load(path, element) : Reference(Walk(go, path), element)).ToList();
			// An array is sized to the row count; a list is created empty and filled with Add.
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
		object old = field != null ? field.GetValue(script) : null;
		if (field != null)
			field.SetValue(script, converted);
		else
			property.SetValue(script, converted);
		GameObject made = old is Component ? ((Component)old).gameObject : old as GameObject;
		GameObject now = converted is Component ? ((Component)converted).gameObject : converted as GameObject;
		// Only the value replaced here is removed, and only when it is a child of the object named
		// after the member and differs from the new value, so a reference set by another spec
		// stays.
		if (made != null && made != now && made.name == name && made.transform.parent == go.transform)
			UnityEngine.Object.DestroyImmediate(made);
	}
}
