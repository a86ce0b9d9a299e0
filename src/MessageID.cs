/// <summary>
/// Groups integer message IDs into nested enums, one per screen or feature, and every enum gives
/// each member an explicit value starting at 0. Because numbering restarts in each enum, the same
/// number, and often the same member name, recurs across enums with different meanings. An ID is
/// therefore unambiguous only together with its enum type. Since values are written out, reordering
/// members keeps their numbers, but editing a number changes the ID for every user of that member.
/// </summary>
public class MessageID
{
	/// <summary>
	/// Runs from 0 to 30 with no gaps. Members 21 to 29 share their names with PartyManagementMsg 9
	/// to 17, so RequestChangeRune is 26 here but 14 there.
	/// </summary>
	public enum CardManagementMsg
	{
		RequestCardListInfo 					= 0,
		SetCardListData 						= 1,
		RequestDetailViewInfo 					= 2,
		SetDetailInformationData_card 			= 3,
		RequestDetailViewInfoDataOnly 			= 4,
		SetDetailInformationDataOnly			= 5,
		RequestToggleLock 						= 6,
		RequestSetLeader 						= 7,
		SetLeaderConfirm 						= 8,
		RequestUpgradeDataInfo 					= 9,
		SetUpgradeData							= 10,
		RequestUpgradeResultInfo				= 11,
		UpgradeSuccess 							= 12,
		/// <summary>
		/// The price, sell and gold steps reappear as 7 to 10 in MonsterCardManagementMsg, where
		/// EarnedGold is 10 rather than 16.
		/// </summary>
		RequestCardsPrice						= 13,
		SetCardsPrice							= 14,
		RequestCardsSell						= 15,
		EarnedGold								= 16,
		RequestEvolveDataInfo					= 17,
		SetEvolveData							= 18,
		RequestEvolveResultInfo					= 19,
		EvolveSuccess							= 20,
		RequestCandidateMonster					= 21,
		SetCandidateMonster						= 22,
		ChangeMonsterCard						= 23,
		RequestRuneEquipPage					= 24,
		SetRuneEquipPage						= 25,
		RequestChangeRune						= 26,
		RequestUnequipAllRunes					= 27,
		RequestRuneChangedApply					= 28,
		RequestRuneChangeCancel					= 29,
		/// <summary>
		/// A new member here would take 31, and the trailing comma lets it follow without editing
		/// this line.
		/// </summary>
		ChangeEquippedMonsterCard				= 30,

	}

	/// <summary>
	/// Holds two request and result pairs: list data at 0 and 1, and room change at 2 and 3.
	/// </summary>
	public enum ChatRoomMsg
	{
		RequestChatRoomListData			= 0,
		SetChatRoomListData				= 1,
		RequestChangeChatRoom			= 2,
		SuccessChangeRoom				= 3,
	}

	/// <summary>
	/// CommonMsg, CommonUiMsg, EffectMsg, QuestMsg and SceneMsg each hold one or two members
	/// starting at 0, so their values overlap with each other and with the larger enums.
	/// </summary>
	public enum CommonMsg
	{
		ResponseCommonPopup 		= 0,
		TouchedBottomMenuButton 	= 1,
	}

	public enum CommonUiMsg
	{
		ExitScene					= 0,
	}

	public enum DialogMsg
	{
		RequestSceneIndex			= 0,		// 씬 인덱스 요청
		SetDialogIndex				= 1,		// 대화 인덱스 송신
		RequestUserName				= 2,		// 유저 이름 요청
		SetUserName					= 3,		// 유저 이름 셋
		InputUserName				= 4,		// 유저 이름 입력
		DialogueSceneEnd			= 5,		// 대사 씬 종료
	}

	public enum EffectMsg
	{
		EndSkillAttack 				= 0,
	}

	/// <summary>
	/// RequestPurchaseItem is 2 here and 6 in MedalShopSceneMsg.
	/// </summary>
	public enum GemStoreMsg
	{
		RequestGemStoreData					= 0,
		SetGemStoreData						= 1,
		RequestPurchaseItem					= 2,
		GemStorePurchaseResult				= 3,
	}

	/// <summary>
	/// Forms one running sequence from 0 to 62 across the blank-line groups. Inserting a member
	/// inside a group means renumbering every later value, while appending takes 63.
	/// </summary>
	public enum GuildUIMsg
	{
		RequestUserAuthority = 0,					// 유저 권한 요청
		SetUserAuthority = 1,						// 유저 권한 셋

		RequestGuildMainData = 2,					// 길드 메인 데이터 요청
		SetGuildMainData = 3,						// 길드 메인 데이터 셋
		SetGuildBattleData = 4,
		SetGilldBattleNonOpen = 5,

		RequestGuildBattlePointData = 6,
		SetGuildBattlePointData = 7,

		RequestPray = 8,							// 기도하기
		SuccessPray = 9,							// 기도성공
		RequestSupport = 10,						// 지원하기
		SuccessSupport = 11,						// 지원성공

		RequestGuildAttack = 12,					// 길드전 공격하기
		EnemyGuildAttack = 13,						// 길드전 적대길드 공격
		EnemyGuildIdIs = 14,

		RequestSelectPartyDataRefresh = 15,
		SelectPopupDataRefresh = 16,

		RequestGuildSettingData = 17,
		SetGuildSettingData = 18,
		ChangeGuildStance = 19,
		ChangeGuildDescription = 20,
		ChangeGuildMemo = 21,
		RequestLeaveGuild  = 22,
		SuccessLeaveGuild = 23,

		RequestGuildBattleDayData = 24,				// 선택한 요일의 길드전 대진표 데이터 요청
		SetGuildBattleDayData = 25,					// 선택한 요일의 길드전 대진표 데이터 셋

		ChangeGuildBattleDay = 26,					// 길드전 요일 변경하기

		RequestGuildCreate = 27,					// 길드 생성 요청
		CreateGuildSuccess = 28,					// 길드 생성 성공

		RequestSearchGuild = 29,					// 길드를 검색합니다.
		RequestRecommendGuild = 30,					// 추천 길드를 검색합니다.
		SetGuildListData = 31,						// 검색한 길드 리스트 데이터 셋

		SignUpGuild = 32,							// 길드 가입 요청

		RequestApplicantList = 33,					// 현재 길드 가입 신청자 리스트 요청
		SetApplicantList = 34,						// 가입 신청자 리스트 데이터 셋

		ConfirmApplicant = 35,						// 가입 신청 승인
		CancelApplicant = 36,						// 가입 신청 거절

		RequestDefenceMonsterPageData = 37,			// 변경 페이지 요청
		SetSharedMonsterList = 38,					// 보유 몬스터 리스트 셋
		SetDefenceMonsterList = 39,					// 변경 몬스터 리스트 셋
		ApplyChangeDefenceMonster = 40,				// 변경 몬스터 적용 요청
		RequestMyMonstersList = 41,					// 현제 보유 몬스터 리스트 요청
		SetMyMonstersList = 42,						// 현제 보유 몬스터 리스트 셋
		
		SelectDefenceMonster = 43,					// 몬스터 선택 통보

		RequestGuildMonsterData = 44,				// 몬스터 데이터 요청
		SetGuildMonsterDataList = 45,				// Monster 데이터 리스트 셋

		SetGuildMonsterParty = 46,					// 방어 파티 텀블링 셋
		/// <summary>
		/// StartThumbnailDrag is 47 here but 3 in HeroManagement, whose matching member is
		/// StopThumbnailDrag rather than EndThumbnailDrag.
		/// </summary>
		StartThumbnailDrag = 47,					// 썸네일 드래그 시작 통보
		EndThumbnailDrag = 48,						// 썸네일 드래그 종료 통보
		ChangeDefenceMonster = 49,					// 몬스터 변경 통보
		ReleaseDefenceMonster = 50,					// 해제 통보

		RequestGuildMemberData = 51,				// 길드 멤버 리스트 요청
		SetGuildMemberData = 52,					// 길드 멤버 리스트 셋
		RequestDelegateMaster = 53,					// 길드 마스터 위임 요청
		RequestDelegateManager = 54,				// 길드 부마스터 위임 요청
		RequestKickMember = 55,						// 길드 멤버 추방 요청
		SuccessGuildMemberTransaction = 56,			// 길드 위임 성공

		RequestGuildFacilityData = 57,				// 길드 건물 데이터 요청
		SetGuildFacilityData = 58,					// 길드 건물 데이터 셋
		DonateFacility = 59,
		DonateResult1 = 60,
		DonateResult2 = 61,
		GuildFacilityUpgraded = 62,
	}

	/// <summary>
	/// RequestDetailViewInformation is 1 both here and in PetAlbumMsg, so the two albums' messages
	/// differ only by enum type.
	/// </summary>
	public enum HeroAlbumMsg
	{
		SetHeroAlbumList				= 0,
		RequestDetailViewInformation	= 1,
		RefreshDetailViewInformation	= 2,
		SetDetailInformationData		= 3,
		RequestStoreCard				= 4,
		RequestRestoreCard				= 5,
		RefreshAlbumList				= 6,
	}

	public enum HeroManagement
	{
		// 메시지 송신
		RequestHeroListData				= 0,
		// 메시지 수신
		SetHeroListData					= 1,
		// 히어로 카드 데이터 리프레쉬
		HeroCardDataRefresh            	= 2,
		/// <summary>
		/// The values stay contiguous from 0 to 7 despite the comment lines between the first
		/// members.
		/// </summary>
		StartThumbnailDrag				= 3,
		StopThumbnailDrag				= 4,
		SetHeroCardPartyTag				= 5,
		RequestChangedCardData			= 6,
		SetChangedCardData				= 7,

	}

	/// <summary>
	/// Holds three request and set pairs, at 0 and 1, 2 and 3, and 4 and 5.
	/// </summary>
	public enum ItemListSceneMsg
	{
		RequestItemData				= 0,
		SetItemDataList				= 1,
		RequestTargetListData		= 2,		// 몬스터/히어로 리스트 데이터 요청
		SetTargetListData			= 3,		// 몬스터/히어로 리스트 데이터 설정
		RequestAwakeCard			= 4,
		SetAwakeSuccess				= 5,
	}

	/// <summary>
	/// SetTipList is 2 here and 9 in LoginMsg, and LoadingStage is 0 here and 62 in StageMsg.
	/// </summary>
	public enum LoadingMsg
	{
		LoadingStage			= 0,
		NextScene				= 1,
		SetTipList				= 2,
	}

	/// <summary>
	/// Members 5 to 10 reuse names from CardManagementMsg with other values; for example
	/// RequestSetLeader is 8 here and 7 there.
	/// </summary>
	public enum LobbyMsg
	{
		// 메시지 송신
		SetData							= 0,
		SetBigBanner					= 1,
		AddSmallBanner					= 2,
		SetMenuBanner					= 3,
		RemoveSmallBanner				= 4,
		RequestToggleLock 				= 5,
		RequestCandidateMonster 		= 6,
		RequestRuneEquipPage 			= 7,
		RequestSetLeader 				= 8,
		SetNewMarks						= 9,
		ChangeEquippedMonsterCard		= 10,

		// New Event
		RequestDailyLoginData			= 11,
		SetDailyLoginData				= 12,
		/// <summary>
		/// The dungeon members from 13 to 22 also exist in WorldmapMsg under different numbers,
		/// such as RequestDailyDungeon at 13 here and 14 there, and StartEventDungeon at 22 here
		/// and 24 there.
		/// </summary>
		RequestDailyDungeon 			= 13,
		SetDailyDungeonData 			= 14,
		RequestEventDungeon 			= 15,
		SetEventDungeonData 			= 16,
		RequestDailyDungeonStageData 	= 17,
		RequestEventDungeonStageData 	= 18,
		setCharacterSelectPage_eventDungeon = 19,
		SetRewardPopupData				= 20,
		StartDailyDungeon				= 21,
		StartEventDungeon				= 22,
		UpdateMonthlyCardIcon = 23,
		CompletedGoogleAppraisal = 24,
		UpdateUserData = 25,
	}

	/// <summary>
	/// SendChatMessage is 6 here and 11 in PlayerProfileMsg.
	/// </summary>
	public enum LogMsg
	{
		OnLogTab					= 0,
		SetMessageBox				= 1,
		RequsetLogMessage			= 2,
		RequestLogMessageInfo		= 3,
		SetLogMessageInfo			= 4,
		SetLogMessageId				= 5,
		SendChatMessage				= 6,
		SetNoGuild					= 7,
		SetNoChatServer				= 8,
		ClosedLog					= 9,
		DestroyLog					= 10,
	}

	/// <summary>
	/// Contiguous from 0 to 13; the loading progress members at 2 to 6 sit between the login
	/// request and the server maintenance and update notices.
	/// </summary>
	public enum LoginMsg
	{
		StartLogin				= 0,
		RequestLogin			= 1,
		LoadingBegin			= 2,
		LoadingEnd				= 3,
		SetCurrentFileNumber	= 4,
		SetMaxFileNumber		= 5,
		SetProgress				= 6,
		ShowServerMaintain		= 7,
		ShowServerUpdate		= 8,
		SetTipList				= 9,
		ShowLoginTip			= 10,
		HideLoginTip			= 11,
		ShowSupportButton		= 12,
		RequestCDNData			= 13,
	}

	public enum MedalShopSceneMsg
	{
		RequestMedalCount				= 0,
		SetMedalCount					= 1,
		RequestShopItemList				= 2,
		SetEventCardList				= 3,
		SetShopItemList					= 4,
		SetRemainTime					= 5,
		RequestPurchaseItem				= 6,
		SetPurchasedCardAnimation		= 7,
		/// <summary>
		/// This last member has no trailing comma, so appending another member needs a comma added
		/// after it.
		/// </summary>
		SetPurchasedItemMessage			= 8
	}

	/// <summary>
	/// Blank lines split the detail, sell and upgrade groups, but values run on from 0 to 14
	/// without restarting.
	/// </summary>
	public enum MonsterCardManagementMsg
	{
		RequestMonsterListData		= 0,
		SetMonsterListData			= 1,
		RequestToggleLock			= 2,
		RequestMonsterDetailData	= 3,
		SetMonsterDetailData		= 4,
		RequestRefreshMonsterDetailData = 5,
		RefreshMonsterDetailData		= 6,

		RequestCardsPrice			= 7,
		SetCardsPrice				= 8,
		RequestCardsSell			= 9,
		EarnedGold					= 10,
		
		RequestMonsterUpgradeData	= 11,
		SetMonsterUpgradeData		= 12,
		RequestMonsterUpgrade		= 13,
		SuccessMonsterUpgrade		= 14,
	}

	public enum NoticeMsg
	{
		ShowNotice				= 0,
		AddNoticeMessage		= 1,
	}

	/// <summary>
	/// RequestDetailViewInfo is 7 here and 2 in CardManagementMsg; the detail setter here is
	/// SetDetailInformationData_party at 8.
	/// </summary>
	public enum PartyManagementMsg
	{
		RequestPartyListData			= 0,
		SetPartyListData				= 1,
		RequestPartyMemberCandidateList	= 2,
		SetCandidateListData			= 3,
		ChangePartyMemberPos			= 4,
		RequestChangePartyMember		= 5,
		RemovePartyMember				= 6,
		RequestDetailViewInfo			= 7,
		SetDetailInformationData_party	= 8,
		RequestCandidateMonster			= 9,
		SetCandidateMonster				= 10,
		ChangeMonsterCard				= 11,
		RequestRuneEquipPage			= 12,
		SetRuneEquipPage				= 13,
		RequestChangeRune				= 14,
		RequestUnequipAllRunes			= 15,
		RequestRuneChangedApply			= 16,
		RequestRuneChangeCancel			= 17,
	}

	public enum PetAlbumMsg
	{
		SetPetAlbumData				= 0,
		RequestDetailViewInformation= 1,
		SetDetailViewInformation	= 2,
	}

	/// <summary>
	/// Values run from 0 to 42 across the grouped blocks. From 23 to 30, Request and Result members
	/// alternate, so each request's result is its value plus one.
	/// </summary>
	public enum PlayerProfileMsg
	{
		RequestProfileInfo						= 0,
		SetPlayerProfileInfo					= 1,
		ShowChat								= 2,			// 쪽지 보내기	

		RequsetMessageList						= 3,
		SetMessageList							= 4,
		SetNoMessage							= 5,
		RequsetMessageTargetUser				= 6,
		RequsetSendMessage						= 7,
		RequsetMessage							= 8,
		AddMessage								= 9,
		SetMessageInfo							= 10,
		SendChatMessage							= 11,
		RemoveMessage							= 12,

		RequsetFriendList						= 13,
		SetFriendList							= 14,
		RequsetBlockList						= 15,
		SetBlockList							= 16,
		RequestEditComment						= 17,
		SetEditComment							= 18,

		// 플레이어 찾기
		RequestUserSearch						= 19,
		SetUserSearchResult						= 20,
		RequestPlayerInfo						= 21,			// 서버로 리스트 아이템 정보 요청
		SetPlayerListItemInfo					= 22,

		RequestAddFriend						= 23,			// 친구추가
		ResultAddFriend							= 24,			// 친구추가 결과	
		RequestAddBlock							= 25,			// 차단하기
		ResultAddBlock							= 26,			// 차단하기 결과
		RequestRemoveFriend						= 27,			// 친구삭제
		ResultRemoveFriend						= 28,			// 친구삭제 결과
		RequestRemoveBlock						= 29,			// 차단한 사용자 삭제			
		ResultRemoveBlock						= 30,			// 차단한 사용자 삭제 결과

		AddFriendListItem						= 31,			// 리스트 아이템 추가
		AddBlockListItem						= 32,			// 리스트 아이템 추가 

		RequestGuildDetailInfo					= 33,
		SetGuildDetailInfo						= 34,

		RequestOtherUserInfo					= 35,
		SetOtherUserInfo						= 36,

		OpenGuildDetailInfo						= 37,
		OpenGuildSignUpDetailInfo				= 38,
		SetPlayerListItemId						= 39,		// 리스트 아이템 클릭시 아이디 세팅

		CloseProfilePopup						= 40,		// 프로파일 팝업 닫기
		ClosedProfilePopup						= 41,		// 프로파일 팝업이 닫혔을 때

		CloseProfile							= 42,		// 프로파일 팝업 내에 프로파일 팝업 닫기
	}

	public enum PopupMsg
	{
		ShowSubPopup			= 0,
		HideSubPopup			= 1,
	}

	/// <summary>
	/// Contiguous from 0 to 10, with request, receive and refresh members mixed in one sequence.
	/// </summary>
	public enum PresentMsg
	{
		RequestPresentIdList		= 0,
		ReceiveGiftIdList			= 1,
		RequestPresentData			= 2,
		SetPresentData				= 3,
		RequestPresent				= 4,
		ShowPresent					= 5,
		ReceiveGift					= 6,
		ReceiveAll					= 7,
		SetReceivedMaterial			= 8,
		RefreshGiftList				= 9,
		SelectTapButton				= 10,
	}

	public enum QuestMsg
	{
		QuestDataReceiver			= 0,
	}

	public enum ReplayStoryMsg
	{
		RequestStoryListData 					= 0,
		SetStoryListData						= 1,
		PlayStory								= 2,
	}

	/// <summary>
	/// Its sell group at 7 to 10 ends in EarnedGold at 10, the same value as in
	/// MonsterCardManagementMsg but not the 16 used in CardManagementMsg.
	/// </summary>
	public enum RuneListManagementMsg
	{
		RequestRuneListData			= 0,
		SetRuneListData				= 1,
		RequestToggleLock			= 2,
		 
		RequestRuneUpgradeData		= 3,
		SetRuneUpgradeData			= 4,
		RequestRuneUpgrade			= 5,
		SuccessRuneUpgrade			= 6,

		RequestRuneCardsPrice		= 7, 
		SetRunePrice				= 8,
		RequestRuneSell				= 9,
		EarnedGold					= 10,
	}

	public enum SceneMsg
	{
		EscapeScene					= 0,
	}

	public enum ScoutSceneMsg
	{
		RequestMenuData					= 0,
		SetMenuData						= 1,
		RequestScoutCardList			= 2,
		SetScoutCardList				= 3,
		RequestRouletteConfirmed		= 4,
		SetSelectedCardList				= 5,
	}

	/// <summary>
	/// The largest enum, contiguous from 0 to 91; appending takes 92 and leaves existing values as
	/// they are.
	/// </summary>
	public enum StageMsg
	{
		StageStart					= 0,
		OnSkill						= 1,
		OnCard						= 2,
		SetMonsterCount				= 3,
		SetGainMonster				= 4,
		SetGainRune					= 5,
		SetGainUpgrade				= 6,
		SetGainCoin					= 7,
		SetDifficultyLevel			= 8,
		SetCurWave					= 9,
		SetMaxWave					= 10,
		SetChat						= 11,
		StopTime					= 12,
		SetPotentialLevel			= 13,
		SetPotentialMp				= 14,
		SetPotentialCost			= 15,
		SetPotentialEanble			= 16,
		SetSlotButton				= 17,
		SetSlotButton_Data			= 18,
		SetMonsterSlotButton		= 19,
		UpdateMp					= 20,
		AllMonsterRemoved			= 21,
		ArrivedGoal					= 22,
		UserDied					= 23,
		MonsterDied					= 24,
		ShowCardSlot				= 25,
		ShowMonsterSlot				= 26,
		SetBossHpBar				= 27,
		SetMainCharacterHpBar		= 28,
		DisableMainCharacterHpBar	= 29,
		SlotMove					= 30,
		OnPotentialButton			= 31,
		StartGame					= 32,
		StartGame_LastWave			= 33,
		CreateUserCharacter			= 34,
		CreateCardCharacters		= 35,
		CreateMonsterCharacter		= 36,
		SummonCharacter				= 37,
		GutsUp						= 38,
		MonsterRemoved				= 39,
		EndCharacterSupport			= 40,
		SpendMp						= 41,
		UpgradePotential			= 42,
		ActivatedMonster			= 43,
		/// <summary>
		/// From 44 to 51 each Action member is followed by its Finish counterpart, so a Finish
		/// value is its Action value plus one. The pattern breaks at 52, where
		/// ActionSkillEffectAttack sits between ActionSkillAttack and FinishActionSkillAttack.
		/// </summary>
		ActionStageTime				= 44,
		FinishActionStageTime		= 45,
		ActionWaveNotice			= 46,
		FinishActionWaveNotice		= 47,
		ActionWaveClear				= 48,
		FinishActionWaveClear		= 49,
		ActionBossWarning			= 50,
		FinishActionBossWarning		= 51,
		ActionSkillAttack			= 52,
		ActionSkillEffectAttack		= 53,
		FinishActionSkillAttack		= 54,
		StartSkillCoolTime			= 55,
		FinishSkillCoolTime			= 56,
		AddSkillEffect				= 57,
		ApplySkillEffect			= 58,
		QuestClear					= 59,
		QuestFail					= 60,
		QuestCompensation			= 61,
		LoadingStage				= 62,
		NetSendStageFail			= 63,
		ResetStagePosition			= 64,
		ResetCardCharacterPosition	= 65,
		/// <summary>
		/// The Drop members at 66 to 71 cover monster, upgrade, rune, guild stuff, coin and mp,
		/// while the SetGain members at 4 to 7 cover only monster, rune, upgrade and coin.
		/// </summary>
		DropMonster					= 66,
		DropUpgrade					= 67,
		DropRune					= 68,
		DropGuildStuff				= 69,
		DropCoin					= 70,
		DropMp						= 71,
		SetSkillAttack				= 72,
		StartSkillAttack			= 73,
		SetSkillLink				= 74,
		SetMonsterSkillAttackDamage	= 75,
		OpenPausePopup				= 76,
		SetPausePopupInfo			= 77,
		StopSKillEffect				= 78,
		SetVisibleSkillIcon			= 79,
		AppearBigMonster			= 80,
		ContinueStage				= 81,
		OnSupportButton				= 82,
		SetSupportCost				= 83,
		SummonSupporter				= 84,
		SetSupporterCount			= 85,
		SetSupporterMaxCount		= 86,
		RemoveAllDefenceMonster		= 87,
		GuildAttackSuccess			= 88,
		GuildAttackCompensation		= 89,
		SetClearData				= 90,
		SetFailedData				= 91,
	}

	/// <summary>
	/// Toggle members take 0 to 4 and background members 5 and 6, and card and monster data members
	/// follow from 7 to 14.
	/// </summary>
	public enum ToolMsg
	{
		AddToggle							= 0,
		SetOnToggle							= 1,
		OnToggle							= 2,
		OffToggle							= 3,
		RemoveAllToggle						= 4,
		ChangeBackground					= 5,
		Background_ChangeBackground			= 6,
		SetCardData							= 7,
		ResetCardData						= 8,
		SetCardCharacter					= 9,
		SetMonsterData						= 10,
		ResetMonsterData					= 11,
		ApplyData							= 12,
		UpdateCardCharacterData				= 13,
		UpdateMonsterCharacterData			= 14,
	}

	/// <summary>
	/// Values continue from 0 to 18 across the commented groups rather than restarting at each
	/// group.
	/// </summary>
	public enum TutorialSceneMsg
	{
		// Tutorial_1
		StartTutorial				= 0,
		ResultNameCheck				= 1,
		LoadLevelAdditive			= 2,
		RequestTutorialFunction		= 3,
		ReceiveTutorialFunction		= 4,
		ResetTutorialTouch			= 5,
		BottomMenusOnOff			= 6,
		BlackScreenOnOff			= 7,
		ChatBoxToggle				= 8,

		SetEnableDefaultCollider	= 9,

		NextFunction				= 10,
		NextFunctionInstant			= 11,

		TutorialColliderSetFalse	= 12,

		// 스테이지 튜토리얼
		ResponseStageTutorial_1Check= 13,
		ResponseStageTutorial_2Check= 14,

		// 튜토리얼 미션 및 몬스터
		ActiveTutorialMonster		= 15,
		StartStageTime				= 16,
		StopStageTime				= 17,

		SetDisableSkillSlow			= 18,
	}

	public enum UpgradeStoneListSceneMsg
	{
		RequestUpgradeStoneListData			=0,
		SetUpgradeStoneListData				=1,
	}

	/// <summary>
	/// Values run from 0 to 25 despite the mixed tab and space indentation, and the Set*Index
	/// members from 5 to 9 form one consecutive block.
	/// </summary>
	public enum WorldmapMsg
	{
		RequestWorldMapClearIndex				= 0,	// (1) 월드맵 씬 갈때 클리어인덱스 요청
		SetClearIndex							= 1,	// (2) 클리어인덱스 셋

		// 유저 커스터마이징
		setWorldMapData							= 2,
		setCharacterSelectPage					= 3,
		dataReceiver							= 4,
        SetLocalIndex                           = 5,
        SetAreaIndex                            = 6,
        SetStageIndex                           = 7,
        SetStageDifficultyLevelIndex            = 8,
        SetUserCardGroupIndex                   = 9,

        StartStage                              = 10,

		RequestLocalInfo						= 11,
		RequestStageInfo						= 12,
		RestoreBattlePoint						= 13,

		/// <summary>
		/// The dungeon members from 14 to 24 match LobbyMsg names with other values. This enum also
		/// has SetStageDifficultyLevelIndex_eventDungeon at 18 and Sweep at 25, which LobbyMsg
		/// lacks.
		/// </summary>
		RequestDailyDungeon 					= 14,
		SetDailyDungeonData 					= 15,
		RequestDailyDungeonStageData 			= 16,
		setCharacterSelectPage_eventDungeon 	= 17,
		SetStageDifficultyLevelIndex_eventDungeon = 18,
		SetRewardPopupData						= 19,
		StartDailyDungeon						= 20,

		RequestEventDungeon 					= 21,
		SetEventDungeonData 					= 22,
		RequestEventDungeonStageData 			= 23,
		StartEventDungeon						= 24,
		Sweep									= 25,
	}
}
