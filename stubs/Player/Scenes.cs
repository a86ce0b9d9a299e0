// The start's scene and prefab tables: what the unwritten scenes and prefabs held that code finds by
// name or that a job needs. "Name+Script+Script" is a root object (or "Root/Child" a child) with its scripts;
// a scene's "{StageType}" is the stage type being loaded (the Stage scene holds that type's managers).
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
	// A card or pet slot's frame, border, attribute and job art.
	const string Textures = "+FrameList=f1,f2,f3,f4,f5+FrameBorderList=b1,b2,b3,b4,b5+AttributeList=a1,a2,a3,a4,a5+JobList=j2,j3,j4,j5,j6,j7,j8";

	// A stage background's layers that StageCamera scrolls.
	static readonly string[] Background = { "Near", "Ground", "Far", "Sky" };

	static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
	{
		{ "JalvedorLogo", new[] { "Logo+LogoScene" } },
		{ "Start", new[] { "UI Root/SceneRoot+SceneRoot", "LoadingPanel+SceneLoading", "NetLoadingPanel+NetLoadingPanel", "UI Root", "UI Root/SceneRoot/menus+BottomMenuScript",
			"GrayscaleAtlasContainer+GrayScaleAtlasContainer" } },
		{ "Login", new[] { "Login+LoginScene+LoginUIController", "Login/GameTip+UILabel+LoginTip" } },
		{ "Lobby", new[] { "Lobby+LobbyScene+LobbyManagement" } },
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
		{ "MonsterManagement", new[] { "MonsterManagement+MonsterManagementScene+MonsterListDataReceiver+MonsterDetailViewReceiver+MonsterUpgradePopupDataReceiver"
				+ "+UpgradePopup=@MonsterManagement/UpgradePopup+MonsterSellPopupDataReceiver",
			"MonsterManagement/MessageRoot/UI Root", "MonsterManagement/SellPopup+MonsterSellPopup+PopupEnableTween+inactive", "MonsterManagement/SellButton+UITexture+SellFunction_heroList",
			"MonsterManagement/MonsterCardListPanel+MonsterCardManagement+Cards=0-2", "MonsterManagement/MonsterCardListPanel/scrollbar+ScrollBarPositionReset",
			"MonsterManagement/MonsterCardListPanel/0-2+MonsterCardPrefab+Grade=Grade1-5+EqdByCardsGrade=Star1-5+WidgetEnableAnimation+HeroCardColorSelector+Labels=monsterCardName"
				+ "+MonsterCardTextureContainer" } },
		{ "MonsterDetailView", new[] { "MonsterDetailView+MonsterDetailViewManagement+Grade=Grade1-5+MonsterDetailViewForceClose",
			"MonsterDetailView/upgradeButton+SpriteGrayScaleChanger", "MonsterDetailView/sellButton+SpriteGrayScaleChanger" } },
		{ "RuneManagement", new[] { "RuneManagement+RuneManagementScene+RuneCardListDataReceiver+RuneUpgradePopupDataReceiver+LevelUpPanel=@RuneManagement/LevelUpPanel+RuneSellPopupDataReceiver",
			"RuneManagement/MessageRoot/UI Root", "RuneManagement/SellPopup+RuneSellPopup+PopupEnableTween+inactive", "RuneManagement/SellResultPopup+RuneSellResultPopup+inactive",
			"RuneManagement/RuneCardListPanel+RuneCardManagement+runeCardPrefab=@RuneManagement/RuneCard",
			"RuneManagement/Filter+RuneFilterButton", "RuneManagement/Filter/sellConfirmButton+RuneCardExecutioner", "RuneManagement/CardCount+UILabel+MyCardCount" } },
		{ "ItemList", new[] { "ItemList+ItemListScene+ItemDataReceiver", "ItemList/ItemListPanel+ItemListManager+itemCardPrefab=@ItemList/ItemCard", "ItemList/CardCount+UILabel+MyCardCount",
			"ItemList/targetCardPanel+UltimateBookTargetSelectPanel+Cards=0-2+inactive",
			"ItemList/targetCardPanel/0-2+ItemUseTarget+Grade=Grade1-5+Rune=Rune1-6+UITexture+CardTextureContainer+HeroCardColorSelector+Labels=CardName+WidgetEnableAnimation+inactive",
			"ItemList/targetCardPanel/0-2/Rune1-6+UITexture" } },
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
			"ScoutScene/ScoutPanel/Tabs/diamond", "ScoutScene/ScoutPanel/Tabs/rare", "ScoutScene/ScoutPanel/Tabs/gold", "ScoutScene/ScoutPanel/Tabs/0List", "ScoutScene/ScoutPanel/Tabs/1List",
			"ScoutScene/ScoutPanel/Tabs/2List", "ScoutScene/ScoutResultPanel+ScoutResultPopup+PopupEnableTween+inactive",
			"ScoutScene/ScoutResultPanel/popup1+ScoutResultSinglePanel+gradeStars=Star1-5+inactive",
			"ScoutScene/ScoutResultPanel/popup2+ScoutResultScrollViewManager+ScoutCandidateCardPrefab=@Scout/ScoutResultCard+inactive" } },
		{ "GemStore", new[] { "GemStore+GemStoreScene+GemStoreDataReceiver", "GemStore/storePanel+GemStoreManager+ItemPrefab=@GemStore/GemStoreItemPrefab",
			"GemStore/storePanel/FirstBonusPopup+PopupEnableTween+inactive" } },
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
			"Stage/MessageRoot/DamageLabelPool+SpawnPool", "Stage/MessageRoot/DropItemPool+SpawnPool", "Stage/MessageRoot/DropItemEffectPool+SpawnPool", "Stage/MessageRoot/MonsterHpBarPool+SpawnPool", "Stage/MessageRoot/UI/Drops+DropAnimationController",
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
		{ "UI/Prefab/CommonPopup", new[] { "+CommonPopup+PopupEnableTween" } },
		{ "UI/Prefab/BottomMenuPanel", new[] { "+bottomMenu+PopupEnableTween" } },
		{ "UI/Prefab/UpgradePopupRoot_hero", new[] { "+UpgradeManager+PopupEnableTween", "AnimPanel+UpgradeAnim" } },
		{ "UI/Prefab/EvolutionPopup_hero", new[] { "+EvolutionManager+gradeStars=Star1-5+PopupEnableTween" } },
		{ "MonsterManagement/UpgradePopup", new[] { "+PopupEnableTween+MonsterUpgradeManager+AnimPanel=@MonsterManagement/AnimPanel" } },
		{ "MonsterManagement/AnimPanel", new[] { "+MonsterUpgradeAnim", "UpgradeFx+JewelScript" } },
		{ "RuneManagement/LevelUpPanel", new[] { "+PopupEnableTween+RuneUpgradeManager", "AnimPanel+RuneUpgradeAnim+inactive", "AnimPanel/UpgradeFx+JewelScript" } },
		{ "RuneManagement/RuneCard", new[] { "+RunePrefab+WidgetEnableAnimation" } },
		{ "ItemList/ItemCard", new[] { "+ItemPrefabScript", "useButton+inactive" } },
		{ "Scout/ScoutAnimPanel", new[] { "+ScoutResultAnimationManager" } },
		{ "Scout/ScoutResultCard", new[] { "+ScoutResultCard+stars=Star1-5", "newMark+inactive", "upMark+inactive", "arrow+inactive" } },
		{ "UI/Prefab/ScoutCardListPanel", new[] { "0-2+ScoutCandidateCard+gradeStar=Star1-5+WidgetEnableAnimation", "+ScoutScrollViewManager+RoasterCards=0-2+PopupEnableTween" } },
		{ "GemStore/GemStoreItemPrefab", new[] { "+GemStoreItemPrefab", "hotTag+inactive", "newTag+inactive" } },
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
			"PartyPageFrame/0-2+SelectPopupPartyScript+Members=MemberSlot0-4",
			"PartyPageFrame/0-2/MemberSlot0-4+UITexture+SelectPopupMemberScript+worldMapPartyCharacterFontColorChanger+textArray=lv,hp,atk" } },
		{ "UI/Prefab/GuildStuffDonateEffect", new[] { "fx_Guild_01+RenderQueueModifier", "+GuildFacilityDonateEffectDestroyCS" } },
		{ "UI/Prefab/LocalMap/ProvinceMap_1", Specs(Each(2, "Stage{0}/marker+inactive", "Stage{0}/effect+inactive", "Stage{0}/Road+inactive", "Stage{0}/starContainer+inactive"),
			Each(3, "Stage0/starContainer/Star{0}+inactive", "Stage1/starContainer/Star{0}+inactive"),
			Each(2, "Stage{0}+StageWorldMap+stars=" + List(3, "starContainer/Star{0}")),
			"+TweenScale+TweenAlpha+TweenPosition+ProvinceDataReceiver+stages=Stage0,Stage1") },
		{ "UI/Prefab/CharacterSelectPopup", Specs("+UIPanel+PopupEnableTween+CharacterSelectPopupScript", Each(3, "Indicator{0}"),
			Each(3, Each(5, "PartyPageFrame/{{0}}/MemberSlot{0}")),
			"PartyPageFrame+UICenterOnChild+SelectPopupPartyFrameScript+CharacterSelectPopup=..+Parties=0,1,2+PartyPageIndicator=../Indicator0,../Indicator1,../Indicator2",
			Each(3, "PartyPageFrame/{0}+SelectPopupPartyScript+Members=MemberSlot0,MemberSlot1,MemberSlot2,MemberSlot3,MemberSlot4"),
			Each(3, Each(5, "PartyPageFrame/{{0}}/MemberSlot{0}+UITexture+SelectPopupMemberScript+worldMapPartyCharacterFontColorChanger+textArray=lv,hp,atk"))) },
		{ "Stages/1_Greenfield/1_Meadow/4010101_1m", Background },
		{ "Stages/1_Greenfield/1_Meadow/4010102_1m", Background },
		{ "Stages/Guild/GuildStageBackground", Background },
		{ "MonsterHpBar", new[] { "+MonsterHpBar+AttributeList=a1,a2,a3,a4,a5" } },
		{ "UI/Prefab/StagePopupPanel", new[] { "+PausePopup" } },
		{ "UI/Prefab/ClearPopup", Specs("+UIPanel+PopupEnableTween+ClearDataReceiver", "ClearPopup/LevelUp", Each(2, "ClearPopup/Percent{0}+UILabel"),
			Each(5, "ClearPopup/Item{0}/icon", "ClearPopup/Item{0}/aura", "ClearPopup/Item{0}/image", "ClearPopup/Item{0}/count+UILabel"),
			Each(5, "FailedPopup/Item{0}/icon", "FailedPopup/Item{0}/image", "FailedPopup/Item{0}/count+UILabel"),
			"ClearPopup+NormalStageClearPopup+LevelUpObj=LevelUp+expPercentage=Percent0,Percent1+itemIcon=" + List(5, "Item{0}/icon")
				+ "+itemAura=" + List(5, "Item{0}/aura") + "+itemImage=" + List(5, "Item{0}/image") + "+itemCount=" + List(5, "Item{0}/count") + "+inactive",
			"FailedPopup+NormalStageFailedPopup+itemIcon=" + List(5, "Item{0}/icon") + "+itemImage=" + List(5, "Item{0}/image")
				+ "+itemLabel=" + List(5, "Item{0}/count") + "+inactive") },
		{ "UI/Prefab/ClearPopup_guildWar", new[] { "+UIPanel+PopupEnableTween+GuildBattleClearDataReceiver", "ClearPopup/LevelUp", "ClearPopup/Percent0-1+UILabel",
			"ClearPopup/Item0-4/icon", "ClearPopup/Item0-4/aura", "ClearPopup/Item0-4/image", "ClearPopup/Item0-4/count+UILabel",
			"FailedPopup/Item0-4/icon", "FailedPopup/Item0-4/image", "FailedPopup/Item0-4/count+UILabel",
			"ClearPopup+GuildBattleClearPopup+LevelUpObj=LevelUp+expPercentage=Percent0-1+itemIcon=Item0-4/icon+itemAura=Item0-4/aura+itemImage=Item0-4/image"
				+ "+itemCount=Item0-4/count+inactive",
			"FailedPopup+GuildBattleFailedPopup+itemIcon=Item0-4/icon+itemImage=Item0-4/image+itemLabel=Item0-4/count+inactive" } },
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
				Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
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

	// Builds "Path+Script+Script" under parent, or from a scene's roots: a prefab's own scripts have an empty path.
	// "Name*N" builds Name0..Name(N-1), "NameA-B" NameA..NameB, in any segment of the path; a part "member=value" sets a value, an object or an array of
	// objects (paths from the object, ".." its parent, "Row*N" for N rows, "@Path" the prefab at that Resources path), of art
	// (a blank asset named after the path), a position "x y z" or callbacks "path:Method" on the script just added, as the inspector did;
	// a part "inactive" leaves the object inactive, as it was saved. A script the object already carries is not added again:
	// its part sets more of its members.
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
		if (value.StartsWith("@"))
		{
			// A prefab, not the placeholder child the serialized-reference rule made for the member.
			converted = Reference(Resources.Load<GameObject>(value.Substring(1)), type);
			if (go.transform.FindChild(name) != null)
				UnityEngine.Object.DestroyImmediate(go.transform.FindChild(name).gameObject);
		}
		else if (type == typeof(List<EventDelegate>))
		{
			// Callbacks (onFinished): "path:Method" messages, the path from the object.
			List<EventDelegate> calls = new List<EventDelegate>();
			foreach (string call in value.Split(','))
			{
				GameObject target = Walk(go, call.Substring(0, call.IndexOf(':')));
				string method = call.Substring(call.IndexOf(':') + 1);
				calls.Add(new EventDelegate(() => target.SendMessage(method)));
			}
			converted = calls;
		}
		else if (type.IsArray || typeof(IList).IsAssignableFrom(type))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			// Objects by their paths from the object; art (textures and the like) blank, named after the path.
			bool art = element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element);
			List<object> rows = value.Split(',').SelectMany(Expand).Select(path => art ? Resources.Load(path, element) : Reference(Walk(go, path), element)).ToList();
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
		else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			converted = Reference(Walk(go, value), type);
		else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			converted = Resources.Load(value, type);
		else if (type == typeof(Vector3))
		{
			float[] xyz = value.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			converted = new Vector3(xyz[0], xyz[1], xyz[2]);
		}
		else
			converted = type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		if (field != null)
			field.SetValue(script, converted);
		else
			property.SetValue(script, converted);
	}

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
