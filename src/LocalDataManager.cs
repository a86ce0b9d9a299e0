/*
 * Loads the game's data tables into memory, keyed first by table type and then by each row's
 * index. There are three ways in. LoadLocalData reads bundled text assets or JSON files from a
 * folder. LoadWebZipData compares a server checksum against an encrypted local record, downloads
 * one archive when they differ, and reads each table's JSON entry from it. LoadWebData compares
 * checksums file by file, loads unchanged tables from encrypted per-table cache files, and
 * downloads changed ones one at a time through a queue; CheckWebDataUpdate and LoadedWeb call each
 * other until the queue is empty. All routes share _dataDics, and a table already present there is
 * never replaced, so the stored tables must be cleared before any reload.
 */
using DG.Tweening;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Util;

/// <summary>
/// Used through the static Instance field. The parsed tables and both checksum maps live on this
/// single object between calls.
/// </summary>
public class LocalDataManager
{
    /// <summary>
    /// 불러온 어떠한 파일도 메모리에서 놓아주지 않기로 했음(PERSISTANT가 맞을듯)
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// Member names double as file names ("Card.json" in the archive and bundled assets), and
        /// DataChecksum parses server file names back into members. Renaming a member therefore
        /// changes which file feeds it. The numeric value names the per-table cache file ("data"
        /// plus the number), so inserting members shifts which cache file each table reads. Begin
        /// is included in the archive scan but has no parser case, so it is ignored.
        /// </summary>
        Begin,
        Card,
        Monster,
        Rune,

        CardMaxLevelPerClass,                   // 클래스별 최대레벨
        CardIncreaseRatePerGrowthType,          // 날먹타입 증가율
        CardSummonCost,                         // 뽑기비용
        CardPricePerClass,                      // 클래스별 등급
        CardUpgradeNeedGold,                    // 유닛 강화비용

        MonsterSkill,                           // 몬스터 스킬
        MonsterSkillEffect,                     // 몬스터 스킬 효과
        UpgradeStone,                        // 강화 석

        CardMaxRuneSlot,                        // 카드 최대제련갯수
        StatusMaxValue,                         //  체 공 마 방 연  속 명 관 회

        RuneUpgrade,                            // 제련 효과
        RunePricePerClass,                      // 제련석 등급
        MonsterPricePerClass,                   // 몬스터 등급
        MonsterUpgrade,                        // 몬스터 강화 비용

        CardMaxUltimatePerClass,                // 각성카드
        Scout,                                  // 가차데이터
        MedalExchangeCardList,                  // 메달교환 카드갯수

        MedalExchangePrice,                     // 메달 교환비용
        UltimateBook,                           // 각성 비법서

        Stage,                                  // 스테이지 정보
        CardBonusMp,                            // 속성보너스

        OriginBonusMp,                          // 동족보너스
        CardBonusMpBaseValue,                   // 속성보너스 초기 수치

        StageMonsterGroup,                      // 스테이지 몬스터 그룹
        PopupText,                              // 팝업 텍스트

        LogText,                                // 로그 텍스트                       

        PotentialUpgrade,                       // 잠재력 강화

        SkinDamageRate,                         // 스킨데미지 보너스
        ScoutPricePerCount,                     // 소환 횟수 별 가격
        GuildBattleStage,                       // 길드 공성전 스테이지
        GuildFacilitiesStuffPerLevel,           // 길드 시설물 종류 & 레벨별 제공 아이템
        StageContinueBonus,                     // 스테이지 보상 배율
        ChatFilter,                             // 채팅 필터링 단어   
        GameTip,                                // 로딩화면 텍스트
        PlayerInitData,                         // 계정 생성시 기본 제공 자원들
        CashShopItem,                           // 충전소 아이템들
        CashShopBonus,                          // 충전소 보너스 배율
        AttendReward,                           // 출석 보상
        Pet,                                    // 펫 데이터
        MailboxText,                            // 우편함 텍스트
        UserGrowth,                             // 유저 성장패키지 데이터
        EventStage,                             // 이벤트 스테이지 정보
        DailyEventStage,                        // 이벤트 스테이지 일일정보
        GuildAltarEffectPerLevel,               // 길드 제단 레벨별 버프효과
        GuildClinicEffectPerLevel,              // 길드 의무실 레벨별 버프효과
        GuildGymEffectPerLevel,                 // 길드 교련장 레벨별 버프효과
        GuildCanteenEffectPerLevel,             // 길드 구내식당 레벨별 버프효과
        StoryInfo,                              // 스토리 정보
        ChatRoomList,                           // 채팅방 정보(채팅채널 타입이랑 매칭될 값들)
        GuildBattleActionPoint,                 // 길드 공성전 행동력
        StageWeaponRate,                        // 스테이지별 무기 비율
        /// <summary>
        /// Upper bound for the type loop in LoadZipData; it is not a table.
        /// </summary>
        Max,
    }

    /// <summary>
    /// Called when a web load finishes: after the archive is parsed, or once the download queue is
    /// empty.
    /// </summary>
    public delegate     void    LoadWebDataDelegate();

    /// <summary>
    /// Null means tables come from bundled text assets. Otherwise it is a folder holding
    /// "&lt;Type&gt;.json" files.
    /// </summary>
    private string  _loadPath = null;
    /// <summary>
    /// Table type to (row Index to row object). Once a type has an entry here, LoadData skips it,
    /// so a later load never overwrites it.
    /// </summary>
    private Dictionary< Type, Dictionary< int, BaseData >>  _dataDics = new Dictionary< Type, Dictionary< int, BaseData >>();
    public  static readonly LocalDataManager    Instance = new LocalDataManager();

    /// <summary>
    /// The entry being downloaded. LoadedWeb reads it, and the next entry is dequeued only after
    /// LoadedWeb runs, so only one download is in flight at a time.
    /// </summary>
    private DataChecksum                        _currentLoadData;
    private LoadWebDataDelegate                 _loadWebDataDelegate;

    /// <summary>
    /// Server's map of file path to checksum, as received by the latest web load.
    /// </summary>
    private Dictionary< string, string >        _checkSum       = new Dictionary<string, string>();
    /// <summary>
    /// Checksums of what is already stored on the device. It is persisted AES-encrypted at
    /// _filePath and compared against _checkSum to decide what to download.
    /// </summary>
    private Dictionary< string, string >        _loadCheckSum   = new Dictionary<string, string>();
    private Queue< DataChecksum >               _webUpdateQueue = new Queue<DataChecksum>();                   // 다운로드할 파일목록
    
    /// <summary>
    /// Every server entry from the latest LoadWebData, keyed by server path, including entries
    /// whose name is not a table type.
    /// </summary>
    private Dictionary< string, DataChecksum >  _dataUpdateList = new Dictionary< string, DataChecksum>();    // 실제 다운로드 목록

    /// <summary>
    /// Location of the encrypted checksum record in the app's persistent storage.
    /// </summary>
    private string  _filePath
    {
        get
        {
            return Application.persistentDataPath + "/data_check";
        }
    }

    /// <summary>
    /// Used both as the key looked up in the server checksum map and as the path passed to the byte
    /// download.
    /// </summary>
    private string  _zipPath
    {
        get
        {
            return "/data/data.z";
        }
    }

    /// <summary>
    /// Returns at once if any table is loaded, so RemoveAllData must run first for a reload. When
    /// path is null, LoadJson reads bundled text assets.
    /// </summary>
    public  void    LoadLocalData( string path = null )
    {
        if ( 0 < _dataDics.Count )
            return;

        _loadPath = path;

        _dataDics.Clear();
        LoadData();
    }


    /// <summary>
    /// Archive mode. It does not clear _dataDics, so tables already loaded keep their old rows
    /// unless RemoveAllData ran first.
    /// </summary>
    public	void	LoadWebZipData( string json, LoadWebDataDelegate loadWebDataDelegate )
	{
        _loadWebDataDelegate = loadWebDataDelegate;

		try
		{
			// On failure, for example when no record has been written yet, the error is only
			// logged and _loadCheckSum keeps whatever it held before.
			var load = System.IO.File.ReadAllBytes( _filePath );
			var data = AES256Cipher.AES_decrypt( load, CryptographyKey.Data );

			_loadCheckSum = JsonReader.Deserialize< Dictionary< string, string>>( data );
		}
		catch ( Exception e )
		{
			Debug.LogError( e );
		}

		_checkSum = JsonReader.Deserialize< Dictionary< string, string >>( json );

        bool    isUpdate    = false;

        // Without an archive entry in the server map nothing can be loaded, so the else branch
        // shows an error popup that quits the app.
        if ( _checkSum.TryGetValue( _zipPath, out string checksum ) == true )
        {
            if ( _loadCheckSum != null )
            {
                if ( _loadCheckSum.TryGetValue( _zipPath, out string loadChecksum ) == true )
                {
                    // A download is needed when the stored checksum differs or the cached archive,
                    // named by the stored checksum, is missing. Example: the server says "abc",
                    // the record says "abc", and persistentDataPath/abc exists, so the archive is
                    // parsed straight from disk.
                    if ( loadChecksum != checksum || System.IO.File.Exists( Application.persistentDataPath + "/" + loadChecksum ) == false )
                        isUpdate    = true;
                }
                else
                    isUpdate    = true;
            }
            else
            {
                // The record could not be read, so start a fresh one; LoadedZipData adds the
                // archive entry to it.
                _loadCheckSum   = new Dictionary< string, string >();
                isUpdate        = true;
            }

            if ( isUpdate == true )
                Singleton< NetworkManager >.Instance.WWW_Byte( _zipPath, CryptographyKey.Data, LoadedZipData, false );
            else
            {
                LoadZipData( checksum );
            }
        }
        else
        {
            Singleton< PopupManager >.Instance.ShowErrorMessage( "error - load data", ( yes ) =>
            {
                Application.Quit();
            });               
        }
    }

    /// <summary>
    /// Download callback for the archive. It saves the bytes under a name equal to the server
    /// checksum, records that checksum, then parses the archive.
    /// </summary>
    private void LoadedZipData( byte[] data )
    {
        // A null result shows an error popup that quits the app; no parsing happens.
        if ( data == null )
        {
            Singleton<PopupManager>.Instance.ShowErrorMessage( "error - empty data", ( yes ) =>
            {
                Application.Quit();
            } );

            return;
        }

        // The key exists, because LoadWebZipData only starts the download after finding it.
        string  checksum    = _checkSum[ _zipPath ];

        // The archive is written before the record is updated. If the write fails, the record
        // still holds the old checksum, so the next run downloads again.
        try
        {
            System.IO.File.WriteAllBytes( Application.persistentDataPath + "/" + checksum, data );
        }
        catch ( Exception e )
        {
            Singleton< PopupManager >.Instance.ShowErrorMessage( e.ToString(), ( yes ) =>
            {
                Application.Quit();
            } );

            return;
        }

        // Adds the key if absent, then assigns; together these amount to an upsert.
        if ( _loadCheckSum.ContainsKey( _zipPath ) == false )
            _loadCheckSum.Add( _zipPath, string.Empty );

        _loadCheckSum[ _zipPath ]   = checksum;

        // The record is persisted only after the archive file exists, so a stored checksum always
        // names an archive that was written.
        try
        {
            var load    = JsonWriter.Serialize( _loadCheckSum );
            var data2   = AES256Cipher.AES_encrypt( load, CryptographyKey.Data );

            File.WriteAllBytes( _filePath, data2 );
        }
        catch ( Exception e )
        {
            Singleton<PopupManager>.Instance.ShowErrorMessage( e.ToString(), ( yes ) =>
            {
                Application.Quit();
            } );

            return;
        }

        LoadZipData( checksum );
    }

    /// <summary>
    /// An empty name returns without calling the completion delegate.
    /// </summary>
    private void LoadZipData( string fileName )
    {
		if ( string.IsNullOrEmpty( fileName ) == true )
            return;

		List< Type >    dataTypes   = new List< Type >();
		// Collects every type from Begin up to Max, except Card, Monster and Rune, which are
		// appended afterwards so they are parsed last.
		for ( Type type = Type.Begin; type < Type.Max; ++type )
		{
			if ( type == Type.Card || type == Type.Monster || type == Type.Rune )
				continue;
			else
				dataTypes.Add( type );
		}

        dataTypes.Add( Type.Card );
        dataTypes.Add( Type.Monster );
        dataTypes.Add( Type.Rune );

		ZipFile zip = new ZipFile( Application.persistentDataPath + "/" + fileName );

		try
		{
			for ( int i = 0; i < dataTypes.Count; ++i )
			{
				// Case-sensitive lookup of "<Type>.json". A type with no entry in the archive is
				// skipped and stays unloaded.
				int index = zip.FindEntry( dataTypes[i].ToString() + ".json", false );
				if ( 0 <= index )
				{
					var stream          = zip.GetInputStream( index );
				    MemoryStream output = new MemoryStream();

				    // Copies the entry fully into memory using a 4096-byte buffer, then decodes it
				    // as UTF-8 for the JSON parser.
				    StreamUtils.Copy( stream, output, new byte[4096] );

					LoadData_Json( dataTypes[i], Encoding.UTF8.GetString( output.ToArray() ) );
				}
			}

			// The finally block disposes the archive even if parsing throws. In that case the
			// exception propagates and the delegate is not called.
			zip.Close();
		}
		finally
		{
			if ( zip != null )
				( ( IDisposable )zip ).Dispose();
		}

		if ( _loadWebDataDelegate != null )
            _loadWebDataDelegate();
    }

    /// <summary>
    /// Per-file mode. Unlike archive mode, it clears _dataDics, so every table is rebuilt from the
    /// cache or a download.
    /// </summary>
    public void LoadWebData( string json, LoadWebDataDelegate loadWebDataDelegate )
    {
		_dataUpdateList.Clear();
		_webUpdateQueue.Clear();

        _loadWebDataDelegate = loadWebDataDelegate;

        try
        {
            // A read or decrypt failure is only logged, and the previous _loadCheckSum is kept.
            var load    = System.IO.File.ReadAllBytes( _filePath );
            var data    = AES256Cipher.AES_decrypt( load, CryptographyKey.Data );

            _loadCheckSum = JsonReader.Deserialize<Dictionary<string, string>>( data );
        }
        catch ( Exception e )
        {
            Debug.LogError( e );
        }

        _webUpdateQueue.Clear();
        _dataDics.Clear();

        _checkSum = JsonReader.Deserialize<Dictionary<string, string>>( json );

        List< DataChecksum >    webList     = new List< DataChecksum >();
        List< DataChecksum >    localList   = new List< DataChecksum >();
        List< DataChecksum >    localList2  = new List< DataChecksum >();

        // Each server entry is either queued for download or loaded from cache. Entries whose file
        // name is not a table type are recorded but otherwise skipped.
        foreach ( var element in _checkSum )
        {
            var data        = new DataChecksum();

            var key         = element.Key;
            var url         = element.Value;

            string  fileName;
            var     lastIndex = key.LastIndexOf( "/" );

            if ( lastIndex >= 0 )
                fileName    = key.Substring( lastIndex, key.Length - lastIndex );
            else
                fileName    = key;

			// Setting FilePath also derives FileType and IsEnable from the file name.
			data.FilePath   = element.Key;
			data.Checksum   = url;

            _dataUpdateList.Add( key, data );

			if ( data.IsEnable == true )
            {
                bool    isPlayerData = false;
                // Card, Monster and Rune are collected in separate lists so they come after all
                // other tables, both when loading from cache and in the download queue.
                switch ( data.FileType )
                {
                    case Type.Card:
                    case Type.Monster:
                    case Type.Rune:
                        isPlayerData    = true;
                        break;
                }

                bool    isUpdate                = false;

                // A table counts as changed when its stored checksum differs from the server's, or
                // when it has never been stored.
                if ( _loadCheckSum.TryGetValue( key, out string loadUrl ) == true )
                    isUpdate    = loadUrl != url;
                else
                    isUpdate    = true;

                if ( isUpdate == true ) // 웹데이타 파싱 해와야함.
                {
                    if ( isPlayerData == true )
                        webList.Add( data );
                    else
                        _webUpdateQueue.Enqueue( data );
                }
                else // local data.
                {
                    if ( isPlayerData == true )
                        localList2.Add( data );
                    else
                        localList.Add( data ); // local file load 후 갱신 체크
                }
			}
        }

        // Appends the unchanged player tables after the other unchanged tables, so they are read
        // from cache last.
        for ( int i = 0; i < localList2.Count; ++i )
            localList.Add( localList2[i] );

		for ( int i = 0; i < localList.Count; ++i )
		{
			try
			{
				// The cache file is "data" plus the enum number; for example, Card (value 1) reads
				// persistentDataPath/data1. A missing file, or a decrypt or parse failure, sends
				// the table to the download queue instead.
				var webData = System.IO.File.ReadAllBytes( Application.persistentDataPath + "/data" + ( int )localList[ i ].FileType );
				var data    = AES256Cipher.AES_decrypt( webData, CryptographyKey.Data );

				LoadData_Json( localList[ i ].FileType, data );
			}
			catch ( Exception e )
			{
				_webUpdateQueue.Enqueue( localList[ i ] );

				Debug.LogError( e );
			}
		}

		// Final queue order: changed non-player tables, then cache failures, then changed Card,
		// Monster and Rune.
		for ( int i = 0; i < webList.Count; ++i )
			_webUpdateQueue.Enqueue( webList[ i ] );

		// Starts the download chain. If nothing is queued, the delegate fires right away.
		CheckWebDataUpdate();
    }

    /// <summary>
    /// 다운로드가 완료된 차례대로 체크
    /// 서버에서 받은 파일들과 checksum 비교해서 파일을 다운로드해옴
    /// </summary>
    private void CheckWebDataUpdate()
    {
        // Dequeues exactly one entry. LoadedWeb calls back into this method, so the downloads run
        // one after another in queue order.
        if ( 0 < _webUpdateQueue.Count )
        {
            _currentLoadData = _webUpdateQueue.Dequeue();
            Singleton<NetworkManager>.Instance.WWW( _currentLoadData.FilePath, CryptographyKey.Data, LoadedWeb, false );
        }
        else
        {
            if ( _loadWebDataDelegate != null )
                _loadWebDataDelegate();
        }
    }


    /// <summary>
    /// Deletes the stored checksum record; any exception is ignored.
    /// </summary>
    public  void    RemoveChecksumFile()
    {
        try
        {
            System.IO.File.Delete( _filePath );
        }
        catch ( Exception e )
        {

        }
    }

    /// <summary>
    /// Maps each table type to its row class. Begin and Max have no case and are ignored. A new
    /// Type member needs a case here and a line in LoadData().
    /// </summary>
    private void LoadData_Json( Type type, string json )
    {
        switch ( type )
        {
            case Type.Card:         LoadData<CardData>( type, json );       break;
            case Type.Monster:      LoadData<MonsterData>( type, json );    break;
            case Type.Rune:         LoadData<RuneData>( type, json );       break;
            case Type.CardMaxLevelPerClass:             LoadData<CardMaxLevelPerClassData>( type, json );                   break;
            case Type.CardIncreaseRatePerGrowthType:    LoadData<CardIncreaseRatePerGrowthTypeData>( type, json );          break;
            case Type.CardSummonCost:                   LoadData<CardSummonCostData>( type, json );                         break;
            case Type.CardPricePerClass:                LoadData<CardPricePerClassData>( type, json );                      break;
            case Type.CardUpgradeNeedGold:              LoadData<CardUpgradeNeedGoldData>( type, json );                    break;
            case Type.MonsterSkill:                     LoadData<MonsterSkillData>( type, json );                           break;
            case Type.MonsterSkillEffect:               LoadData<MonsterSkillEffectData>( type, json );                     break;
            case Type.UpgradeStone:                  LoadData<UpgradeStoneData>( type, json );                        break;
            case Type.CardMaxRuneSlot:                  LoadData<CardMaxRuneSlotData>( type, json );                        break;
            case Type.StatusMaxValue:                   LoadData<StatusMaxValueData>( type, json );                         break;
            case Type.RuneUpgrade:                      LoadData<RuneUpgradeValueData>( type, json );                       break;
            case Type.RunePricePerClass:                LoadData<RunePricePerClassData>( type, json );                      break;
            case Type.MonsterPricePerClass:             LoadData<MonsterPricePerClassData>( type, json );                   break;
            case Type.MonsterUpgrade:                   LoadData<MonsterUpgradeValueData>( type, json );                     break;
            case Type.CardMaxUltimatePerClass:          LoadData<CardMaxUltimatePerClassData>( type, json );                break;
            case Type.Scout:                            LoadData<ScoutData>( type, json );                                  break;
            case Type.MedalExchangeCardList:            LoadData<MedalExchangeCardListData>( type, json );                  break;
            case Type.MedalExchangePrice:               LoadData<MedalExchangePriceData>( type, json );                     break;
            case Type.UltimateBook:                      LoadData<UltimateBookData>( type, json );                        break;
            case Type.Stage:                            LoadData<StageData>( type, json );                                  break;
            case Type.CardBonusMp:                      LoadData<CardBonusMpData>( type, json );                            break;
            case Type.OriginBonusMp:                    LoadData<OriginBonusMpData>( type, json );                          break;
            case Type.CardBonusMpBaseValue:             LoadData<CardBonusMpBaseValueData>( type, json );                   break;
            case Type.StageMonsterGroup:                LoadData<StageMonsterGroupData>( type, json );                      break;
            case Type.PopupText:                        LoadData<PopupTextData>( type, json );                              break;
            case Type.LogText:                          LoadData<LogTextData>( type, json );                                break;
            case Type.PotentialUpgrade:                 LoadData<PotentialUpgradeData>( type, json );                       break;
            case Type.SkinDamageRate:                   LoadData<SkinDamageRateData>( type, json );                         break;
            case Type.ScoutPricePerCount:               LoadData<ScoutPricePerCountData>( type, json );                     break;
            case Type.GuildBattleStage:                 LoadData<GuildBattleStageData>( type, json );                       break;
            case Type.GuildFacilitiesStuffPerLevel:     LoadData<GuildFacilitiesStuffPerLevelData>( type, json );           break;
            case Type.StageContinueBonus:               LoadData<StageContinueBonusData>( type, json );                     break;
            case Type.ChatFilter:                       LoadData<ChatFilterData>( type, json );                             break;
            case Type.GameTip:                          LoadData<GameTipData>( type, json );                                break;
            case Type.PlayerInitData:                   LoadData<PlayerInitData>( type, json );                             break;
            case Type.CashShopItem:                     LoadData<CashShopItemData>( type, json );                           break;
            case Type.CashShopBonus:                    LoadData<CashShopBonusData>( type, json );                          break;
            case Type.AttendReward:                     LoadData<AttendRewardData>( type, json );                           break;
            case Type.Pet:                              LoadData<PetData>( type, json );                                    break;
            case Type.MailboxText:                      LoadData<MailboxTextData>( type, json );                            break;
            case Type.UserGrowth:                       LoadData<UserGrowthData>( type, json );                             break;
            case Type.EventStage:                       LoadData<EventStageData>( type, json );                             break;
            case Type.DailyEventStage:                  LoadData<DailyEventStageData>( type, json );                        break;
            case Type.GuildAltarEffectPerLevel:         LoadData<GuildAltarEffectPerLevelData>( type, json );               break;
            case Type.GuildClinicEffectPerLevel:        LoadData<GuildClinicEffectPerLevelData>(type, json);                break;
            case Type.GuildGymEffectPerLevel:           LoadData<GuildGymEffectPerLevelData>(type, json);                   break;
            case Type.GuildCanteenEffectPerLevel:       LoadData<GuildCanteenEffectPerLevelData>(type, json);               break;
            case Type.StoryInfo:                        LoadData<StoryInfoData>(type, json);                                break;
            case Type.ChatRoomList:                     LoadData<ChatRoomListData>(type, json);                             break;
            case Type.GuildBattleActionPoint:           LoadData<GuildBattleActionPointData>( type, json );                 break;
            case Type.StageWeaponRate:                  LoadData<StageWeaponRateData>( type, json );                        break;
        }
    }


    /// <summary>
    /// 웹 서버로부터 파일을 로드하여 로드 후 로드 완료로 체크함
    /// </summary>
    private void LoadedWeb( string json )
    {
        // Parses before caching. An exception from parsing leaves this method before the cache or
        // record is touched and before the next download starts.
        LoadData_Json( _currentLoadData.FileType, json );

        try
        {
            // The record entry is updated in the same try as the cache write. If the write fails,
            // the checksum is not recorded, so the table is downloaded again next time.
            System.IO.File.WriteAllBytes( Application.persistentDataPath + "/data" + ( int )_currentLoadData.FileType, AES256Cipher.AES_encrypt( json, CryptographyKey.Data ) );

            if ( _loadCheckSum.ContainsKey( _currentLoadData.FilePath ) == true )
                _loadCheckSum[ _currentLoadData.FilePath ] = _checkSum[ _currentLoadData.FilePath ];
            else
                _loadCheckSum.Add( _currentLoadData.FilePath, _checkSum[ _currentLoadData.FilePath ] );
        }
        catch ( Exception e )
        {
            Debug.LogError( e );
        }

        try
        {
            // Persists the whole record after each file. A failure here is ignored, and the queue
            // keeps going.
            string  data    = JsonWriter.Serialize( _loadCheckSum );

            System.IO.File.WriteAllBytes( _filePath, AES256Cipher.AES_encrypt( data, CryptographyKey.Data ) );
        }
        catch ( Exception e )
        {

        }

        CheckWebDataUpdate();
    }

    // Bytes -> Json -> Data
    private void LoadData<T>( Type type, string json ) where T : new()
    {
        if ( _dataDics.ContainsKey( type ) == true )
            return;

        var jsonDic = LoadJson( json );
        if ( jsonDic != null )
        {
            T   data;
            var dic = new Dictionary<int, BaseData>();
            for ( int i = 0; i < jsonDic.Length; ++i )
            {
                BaseData    baseData;

                data = new T();

                baseData    = data as BaseData;
                baseData.SetJson( jsonDic[ i ] );

                dic.Add( baseData.Index, baseData );
            }

            _dataDics.Add( type, dic );
        }
    }

    /// <summary>
    /// Same as the overload above, but the text comes from LoadJson(type): a bundled asset or a
    /// file under _loadPath.
    /// </summary>
    private void LoadData<T>( Type type ) where T : new()
    {
        if ( _dataDics.ContainsKey( type ) == true )
            return;

        var jsonDic = LoadJson( type );
        if (jsonDic != null)
        {
            T data;
            var dic = new Dictionary<int, BaseData>();
            for ( int i = 0; i < jsonDic.Length; ++i )
            {
                BaseData baseData;

                data = new T();

                baseData = data as BaseData;
                baseData.SetJson( jsonDic[ i ] );

                dic.Add( baseData.Index, baseData );
            }

            _dataDics.Add( type, dic );
        }
    }

    /// <summary>
    /// Expects a top-level object with a "data" array of objects. A missing key or a different
    /// shape throws from the indexer or the cast. Null input returns null.
    /// </summary>
    private Dictionary< string, object >[] LoadJson( string jsonText )
    {
        if ( jsonText != null )
        {
            JsonReader  jsonReader      = new JsonReader( jsonText );
            var         jsonDic         = ( Dictionary<string, object> ) jsonReader.Deserialize();

            return ( Dictionary<string, object>[] ) jsonDic["data"];	
        }

        return null;
    }

    private Dictionary< string, object>[] LoadJson( Type type )
    {
        string  jsonData    = null;

        if ( _loadPath == null )
        {
            // Bundled assets are looked up by the type's name.
            var textAsset   = Singleton< ResourceManager >.Instance.GetTextAsset( ResourceType.TextAsset.Data, type.ToString() );
            jsonData        = textAsset.text;
        }
        else
        {
            // Only IOException is caught. A missing file then leaves jsonData null, and the table
            // is skipped; other exception types propagate.
            try
            {
                // 로컬 파일 읽어서 json으로 파싱시
                jsonData        = File.ReadAllText( _loadPath + "/" + type.ToString() + ".json" );
            }
            catch ( IOException ex )
            {
            }
        }

        return LoadJson( jsonData );
    }

    /// <summary>
    /// Loads the local source in a fixed order, with Card, Pet, Monster, Rune and
    /// GuildBattleActionPoint placed last.
    /// </summary>
    private void LoadData()
    {
        LoadData<CardMaxLevelPerClassData>( Type.CardMaxLevelPerClass );
        LoadData<CardIncreaseRatePerGrowthTypeData>( Type.CardIncreaseRatePerGrowthType );
        LoadData<CardSummonCostData>( Type.CardSummonCost );
        LoadData<CardPricePerClassData>( Type.CardPricePerClass );
        LoadData<CardUpgradeNeedGoldData>( Type.CardUpgradeNeedGold );
        LoadData<MonsterSkillData>( Type.MonsterSkill );
        LoadData<MonsterSkillEffectData>( Type.MonsterSkillEffect );
        LoadData<UpgradeStoneData>( Type.UpgradeStone );
        LoadData<CardMaxRuneSlotData>( Type.CardMaxRuneSlot );
        LoadData<StatusMaxValueData>( Type.StatusMaxValue );
        LoadData<RuneUpgradeValueData>( Type.RuneUpgrade );
        LoadData<RunePricePerClassData>( Type.RunePricePerClass );
        LoadData<MonsterPricePerClassData>( Type.MonsterPricePerClass );
        LoadData<MonsterUpgradeValueData>( Type.MonsterUpgrade );
        LoadData<CardMaxUltimatePerClassData>( Type.CardMaxUltimatePerClass );
        LoadData<ScoutData>( Type.Scout );
        LoadData<MedalExchangeCardListData>( Type.MedalExchangeCardList );
        LoadData<MedalExchangePriceData>( Type.MedalExchangePrice );
        LoadData<UltimateBookData>( Type.UltimateBook );
        LoadData<StageData>( Type.Stage );
        LoadData<CardBonusMpData>( Type.CardBonusMp );
        LoadData<OriginBonusMpData>( Type.OriginBonusMp );
        LoadData<CardBonusMpBaseValueData>( Type.CardBonusMpBaseValue );
        LoadData<StageMonsterGroupData>( Type.StageMonsterGroup );
        LoadData<PopupTextData>( Type.PopupText );
        LoadData<LogTextData>( Type.LogText );
        LoadData<PotentialUpgradeData>( Type.PotentialUpgrade );
        LoadData<SkinDamageRateData>( Type.SkinDamageRate );
        LoadData<ScoutPricePerCountData>( Type.ScoutPricePerCount );
        LoadData<GuildBattleStageData>( Type.GuildBattleStage );
        LoadData<GuildFacilitiesStuffPerLevelData>( Type.GuildFacilitiesStuffPerLevel );
        LoadData<StageContinueBonusData>( Type.StageContinueBonus );
        LoadData<ChatFilterData>( Type.ChatFilter );
        LoadData<GameTipData>( Type.GameTip );
        LoadData<PlayerInitData>( Type.PlayerInitData );
        LoadData<CashShopItemData>( Type.CashShopItem );
        LoadData<CashShopBonusData>( Type.CashShopBonus );
        LoadData<AttendRewardData>( Type.AttendReward );
        LoadData<MailboxTextData>( Type.MailboxText );
        LoadData<UserGrowthData>( Type.UserGrowth );
        LoadData<EventStageData>( Type.EventStage );
        LoadData<DailyEventStageData>( Type.DailyEventStage );
        LoadData<GuildAltarEffectPerLevelData>( Type.GuildAltarEffectPerLevel );
        LoadData<GuildClinicEffectPerLevelData>( Type.GuildClinicEffectPerLevel );
        LoadData<GuildGymEffectPerLevelData>( Type.GuildGymEffectPerLevel );
        LoadData<GuildCanteenEffectPerLevelData>( Type.GuildCanteenEffectPerLevel );
        LoadData<StoryInfoData>( Type.StoryInfo );
        LoadData<ChatRoomListData>( Type.ChatRoomList );
        LoadData<StageWeaponRateData>( Type.StageWeaponRate );
		
		LoadData<CardData>( Type.Card );
        LoadData<PetData>( Type.Pet );
		LoadData<MonsterData>( Type.Monster );
        LoadData<RuneData>( Type.Rune );
        LoadData<GuildBattleActionPointData>( Type.GuildBattleActionPoint );
	}

    /// <summary>
    /// Returns null when the table is not loaded, the index is absent, or the row is not a T.
    /// </summary>
    public T TryGetData<T>( Type type, int index ) where T : class
    {
        BaseData    data    = null;
		if ( _dataDics.TryGetValue( type, out var dic ) == true )
		{
			dic.TryGetValue( index, out data );
		}

        return data as T;
    }

    /// <summary>
    /// Returns the live inner dictionary rather than a copy, so changes made by a caller alter the
    /// shared table.
    /// </summary>
    public Dictionary< int, BaseData >                TryGetDic( Type type )
    {
        if ( _dataDics.TryGetValue( type, out var dic ) == true )
            return dic;

        return null;
    }

    /// <summary>
    /// Always returns a new list, which is empty if the table is not loaded. Rows that are not a T
    /// are added as null entries, and the order follows dictionary enumeration.
    /// </summary>
    public List< T > TryGetList<T>( Type type ) where T : class
    {
		List< T >   list    = new List< T >();
		if ( _dataDics.TryGetValue( type, out var dic ) == true )
		{
			foreach ( var element in dic )
				list.Add( element.Value as T );
		}

        return list;
    }

    /// <summary>
    /// Rebuilds the {"data": [...]} shape that LoadJson reads. Returns null if the table is not
    /// loaded or if any row's GetJsonData returns null.
    /// </summary>
    public string   GetJson( Type type )
    {
        string  json    = null;

        if ( _dataDics.TryGetValue( type, out var dic ) == true )
        {
            var parserData  = new Dictionary< string, object>();

            var jsonDatas   = new Dictionary< string, object>[ dic.Count ];
            parserData.Add("data", jsonDatas );

            int index = 0;
            foreach ( var element in dic )
            {
                jsonDatas[ index ] = element.Value.GetJsonData();

				if ( jsonDatas[ index ] == null )
					return null;

                ++index;
            }

            json = JsonWriter.Serialize(parserData);
        }

        return json;
    }

    /// <summary>
    /// Needed before LoadLocalData or archive mode can replace tables, because both skip or return
    /// when data is already present.
    /// </summary>
    public void RemoveAllData()
    {
        _dataDics.Clear();
    }

	/// <summary>
	/// One server file entry. Setting FilePath fills in FileName, FileType and IsEnable.
	/// </summary>
	private class DataChecksum
	{
		public Type FileType;
		public bool IsEnable;

		private string _fileName = string.Empty;
		private string _filePath = string.Empty;

		/// <summary>
		/// The server's checksum string for this file.
		/// </summary>
		public string Checksum = string.Empty;

		public string FileName
		{
			get
			{
				return _fileName;
			}
		}

		public string FilePath
		{
			get
			{
				return _filePath;
			}

			// Example: "a/Stage.json" gives i = 2 and _fileName "Stage.json". Stripping from the
			// last "." leaves "Stage", which parses to Type.Stage with IsEnable true. A path with
			// no "/" gives i = 0 and keeps the whole string.
			set
			{
				_filePath = value;

				int i = value.LastIndexOf( "/" ) + 1;

				if ( 0 <= i )
					_fileName = value.Substring( i, value.Length - i );

				string  fileName = _fileName;
				i = fileName.LastIndexOf( "." );
				// The check uses 0 < i, so a name that starts with "." keeps its extension and
				// will not match a type.
				if ( 0 < i )
					fileName = fileName.Substring( 0, i );

				try
				{
					FileType = ( Type )Enum.Parse( typeof( Type ), fileName );
					IsEnable = true;
				}
				catch
				{
					FileType = Type.Begin;
					IsEnable = false;
				}
			}
		}
	}

    /// <summary>
    /// Re-reads one row from the local source (a bundled asset or _loadPath, never the web cache)
    /// and applies it to the existing object in place, so references held elsewhere see the new
    /// values. It does nothing if the row is not loaded.
    /// </summary>
    public  void    Reload<T>( Type type, int index ) where T : class
    {
        var data    = TryGetData<T>( type, index );

        if ( data != null )
        {
            var jsons   = LoadJson( type );
            // The key column defaults to "index". CardMaxLevelPerClass and CardBonusMp match on
            // "class", and CardMaxRuneSlot on "ultimate_count".
            string  idxName = "index";

            switch ( type )
            {
                case Type.CardMaxLevelPerClass:
                case Type.CardBonusMp:
                    idxName = "class";
                    break;
                case Type.CardMaxRuneSlot:
                    idxName = "ultimate_count";
                    break;
            }

            for ( int i = 0; i < jsons.Length; ++i )
            {
                // Every source row whose key equals the index is applied in turn, so with
                // duplicates the last match wins.
                if ( index == Convert.ToInt32( jsons[ i ][ idxName ] ) )
                {
                    BaseData    baseData    = data as BaseData;
                    baseData.SetJson( jsons[ i ] );
                }
            }
        }
    }

}
