/*
 * Loads the game's art, prefabs, text and sound, trying Unity's Resources folder first and falling
 * back to downloaded content stored under Application.persistentDataPath. GetAssetInfo reads the
 * saved list of url-to-checksum pairs and requests the server's list; RecvAssetInfo reports
 * whether anything must be fetched, and StartLoadAssetBundle then walks the server list one file
 * at a time, saving each download under its checksum name and registering it through LoadFile.
 * Plain asset bundles stay loaded in _assetBundle, while .data2 archives are only recorded in
 * _zipFile and opened per request. Each archive entry becomes a short-lived bundle that is
 * unloaded after one asset is taken from it. Pooled characters and effects go through
 * PathologicalGames spawn pools named after their type, and stage backgrounds can be instantiated
 * ahead of time and cached by file name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Util;

public class ResourceManager : Singleton<ResourceManager> {

	/// <summary>
	/// Each value's name is matched as a substring of a download url in LoadFile, or of a path in
	/// GetTextAssetFromAssetBundle. Begin and End are sentinels that bound the loops over the enum.
	/// </summary>
	public enum AssetType {
		Begin,
		card_sd_common,
		card_semi_object,
		monster_sd_common,
		character_effect_prefab,
		sound,
		stage_prefab,
		End,
	}
	// 일러스트 크기별 파일명 인덱스
	private enum IllustrationSize {
		All = 0,
		Square,
		Rectangle,
		Square_Small,
		Skill = 99,
	}
	
	/// <summary>
	/// Each value's name is matched as a substring of a ".data2" url in LoadFile to decide which
	/// archive slot the file fills. Begin and End bound the loop.
	/// </summary>
	public enum ZipType {
		Begin,
		card_object,
		monster_object,
		stage_object,
		ui_object,
		End,
	}
    
	public enum UI_Texture {
		thumbnail1,
		thumbnail2,
		thumbnail3,
		thumbnail4,
		thumbnail5,
		gem1
	}

	public enum UI_Prefab {
		Log,
		PlayerProfile,
		GuildDetailInformation,
		GuildSignConfirmPopup,
		TutorialDialogue,
		Prologue1,
		quest1preset,
		quest2item,
		quest3preset,
		quest4item,
		quest5item,
		quest6item,
		quest7preset,
		quest8item,
		Tutorial3,
		SkillEffect_1,
		SkillEffect_2,
		SkillEffect_3,
		SkillEffect_4,
		SkillEffect_5,
		SkillEffect_6,
		ExclamationMark,
		SettingPanel,
		BottomMenuPanel,
		DailyLoginEventPopup,
		NoticePanel,
		AppraisalPopup,
		NoticeView,
	}
	
	/// <summary>
	/// Receives true when at least one server entry needs downloading, that is, its url is new to
	/// the local list or the file named by its checksum is missing.
	/// </summary>
	public delegate void LoadedAssetBundleInfoDelegate(bool newUpdate);
	/// <summary>
	/// progress is the current file's WWW progress, from 0 to 1. currentNum is the 1-based position
	/// of that file in the server list, and totalNum is the size of the server list.
	/// </summary>
	public delegate void LoadingAssetBundleDelegate(float progress, int currentNum, int totalNum);
	public delegate void LoadedAssetBundleDelegate();
	public delegate void SpawnAsyncResult(Transform transform);

	private class SpriteInfo {
		public string TextureName = null;			// 이미지 파일
		public float RectLeft = 0f;					// 바운드 박스(Left)
		public float RectTop = 0f;					// 바운드 박스(Top)
		public float RectWidth = 0f;				// 바운드 박스(Width)
		public float RectHeight = 0f;				// 바운드 박스(Height)
		public float PivotX = 0f;					// 피봇값(X축)
		public float PivotY = 0f;					// 피봇값(Y축)
		public float PixelsToUnits = 0f;			// 픽셀당 유닛수
	}
	
	/// <summary>
	/// Callbacks stored between the asynchronous steps. The info callback is set by GetAssetInfo,
	/// and the other two are set by StartLoadAssetBundle.
	/// </summary>
	private LoadedAssetBundleInfoDelegate		_LoadedAssetBundleInfoDelegate			= null;
	private LoadingAssetBundleDelegate			_loadingAssetBundleDelegate				= null;
	private LoadedAssetBundleDelegate			_loadedAssetBundleDelegate				= null;

	/// <summary>
	/// Progress counters passed to the loading callback. _totalNum is set from the server list size
	/// in RecvAssetInfo, and _currentNum advances once per file in LoadNextAssetBundle.
	/// </summary>
	private int									_totalNum								= 0;
	private int									_currentNum								= 0;
	private bool								_hasLocalData							= false;			//로컬 데이터가없으면 사전에 웹에서 로드해온다.
	
	private Dictionary<string, string>			_loadListAndCheckSum					= new Dictionary<string, string>();
	/// <summary>
	/// _checkSum holds the server's list, mapping a relative url to the checksum that also names
	/// the saved file. _loadCheckSum holds what was last downloaded and saved locally, and is
	/// written back to disk after every successful file.
	/// </summary>
	private Dictionary<string, string>			_checkSum								= new Dictionary<string, string>();
	private Dictionary<string, string>			_loadCheckSum							= new Dictionary<string, string>();
	
	/// <summary>
	/// Bundles opened from downloaded files, kept loaded until replaced by a forced reload in
	/// LoadFile.
	/// </summary>
	private Dictionary<AssetType, AssetBundle>	_assetBundle							= new Dictionary<AssetType, AssetBundle>();
	/// <summary>
	/// Maps each archive kind to the checksum file name of its ".data2" archive in
	/// persistentDataPath. It is cleared when GetAssetInfo asks for a new list.
	/// </summary>
	private Dictionary<ZipType, string>			_zipFile								= new Dictionary<ZipType, string>();
	/// <summary>
	/// Inactive stage background instances keyed by the file name they were loaded from.
	/// </summary>
	private Dictionary<string, GameObject>		_preload_StageBackground				= new Dictionary<string, GameObject>();

	/// <summary>
	/// The local checksum list is stored encrypted in this file and read back in GetAssetInfo.
	/// </summary>
	private string _checksumFilePath {
		get { return Application.persistentDataPath + "/resourcelist"; }
	}

	void Awake() {
		_hasLocalData = true;
	}

	public bool HasLocalData() {
		return _hasLocalData;
	}

	public void GetAssetInfo(string assetUrl, LoadedAssetBundleInfoDelegate loadedAssetBundleDelegate) {
		try {
			// If reading or decrypting fails, the error is only logged. _loadCheckSum then keeps
			// its previous contents, so on a first run it stays empty and every server entry
			// counts as new.
			byte[] encrypted			= System.IO.File.ReadAllBytes(_checksumFilePath);

			var decrypted				= AES256Cipher.AES_decrypt(encrypted, CryptographyKey.Data);
			_loadCheckSum				= JsonFx.Json.JsonReader.Deserialize<Dictionary<string, string>>(decrypted);
		}
		catch(Exception e) {
			Debug.LogError(e);
		}
		
		// The callback is stored before the request so that RecvAssetInfo can reach it. With an
		// empty url nothing is requested and the callback is never invoked.
		_LoadedAssetBundleInfoDelegate	= loadedAssetBundleDelegate;
		if(string.Empty != assetUrl) {
			// Archive slots are cleared before a new list is fetched, so LoadFile must run again
			// for each archive before any zip-based lookup can succeed.
			_zipFile.Clear();
			Singleton<NetworkManager>.Instance.WWW(assetUrl, CryptographyKey.WebJson, RecvAssetInfo, false);
		}
	}

	private void RecvAssetInfo(string json) {
		if(string.Empty != json) {
			var newUpdate				= false;
			// The server's list replaces _checkSum here. StartLoadAssetBundle later enumerates
			// this dictionary, so it has to be in place before that call.
			_checkSum					= JsonFx.Json.JsonReader.Deserialize<Dictionary<string, string>>(json);
			if(null != _checkSum) {
				_currentNum				= 0;
				_totalNum				= _checkSum.Count;
				// The scan stops at the first entry that needs downloading. When no entry does,
				// newUpdate stays false and the caller may skip the download pass.
				foreach(var info in _checkSum) {
					if(_loadCheckSum.ContainsKey(info.Key)) {
						if(_checkSum[info.Key] != info.Value) {
							newUpdate	= true;
							break;
						}
						else {
							// A known url whose file is missing from disk still forces an update.
							// For example, if the checksum file for an entry was deleted,
							// File.Exists returns false and newUpdate becomes true.
							newUpdate	= !System.IO.File.Exists(Application.persistentDataPath + "/" + info.Value);
							if(newUpdate)	break;
						}
					}
					else {
						// A url missing from the saved list has never been downloaded, so an
						// update is required.
						newUpdate		= true;
						break;
					}
				}
			}
			
			if(null != _LoadedAssetBundleInfoDelegate) {
				_LoadedAssetBundleInfoDelegate(newUpdate);
			}
		}
		else {
			// An empty response is treated as fatal: the error popup quits the application once it
			// is dismissed.
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.CommonError, delegate(bool yes) {
				Application.Quit();
			}, "Empty AssetInfo");
		}
	}

	/// <summary>
	/// This restarts the walk from the first server entry each time it is called. The download
	/// retry path relies on this, and files that are already current simply pass through the cached
	/// branch.
	/// </summary>
	public void StartLoadAssetBundle(LoadingAssetBundleDelegate loadingAssetBundleDelegate, LoadedAssetBundleDelegate loadedAssetBundleDelegate) {
		_loadingAssetBundleDelegate		= loadingAssetBundleDelegate;
		_loadedAssetBundleDelegate		= loadedAssetBundleDelegate;
		_currentNum						= 0;
		// Before RecvAssetInfo runs, _checkSum is the empty initial dictionary, so the run
		// finishes at once with the completion callback.
		_downloadInfo					= _checkSum.Keys.GetEnumerator();
		StartCoroutine(LoadNextAssetBundle());
	}
	
	/// <summary>
	/// The key enumerator is kept in a field so that each coroutine step can advance it. Because
	/// the field is a mutable struct, MoveNext changes the stored enumerator itself.
	/// </summary>
	private Dictionary<string, string>.KeyCollection.Enumerator	_downloadInfo			= new Dictionary<string, string>.KeyCollection.Enumerator();
	private IEnumerator LoadNextAssetBundle() {
		// Waiting one frame before each file keeps the recursion between LoadAssetBundle and this
		// method spread across frames rather than nested.
		yield return null;
		if(_downloadInfo.MoveNext()) {
			_currentNum++;
			var url						= _downloadInfo.Current;
			var crc						= _checkSum[url];
			StartCoroutine(LoadAssetBundle(url, crc));
		}
		else {
			// The completion callback is cleared after use so it fires once per run, even if the
			// chain is walked again.
			if(null != _loadedAssetBundleDelegate) {
				_loadedAssetBundleDelegate();
				_loadedAssetBundleDelegate	= null;
			}
		}
	}

	private IEnumerator LoadAssetBundle(string url, string crc) {
		var checkCrc				= string.Empty;
		// checkCrc is the checksum saved from the last download of this url. TryGetValue sets it
		// to null when the url is unknown, which forces the download branch.
		_loadCheckSum.TryGetValue(url, out checkCrc);
		var next					= true;
		
		// A matching checksum with no file on disk is fetched again like a changed one.
		if(checkCrc == crc && System.IO.File.Exists(Application.persistentDataPath + "/" + crc)) {
			if(System.IO.File.Exists(Application.persistentDataPath + "/" + crc)) {
				// Cached files report full progress straight away, then are registered without
				// forcing a reload of an already loaded bundle.
				if(null != _loadingAssetBundleDelegate) {
					_loadingAssetBundleDelegate(1f, _currentNum, _totalNum);
				}
				
				yield return null;
				LoadFile(url, crc, false);
			}
		}
		else {
			try {
				// The file named by the old checksum is removed before the new one is fetched, so
				// stale versions do not pile up in persistentDataPath. A failed delete is only
				// logged.
				if(System.IO.File.Exists(Application.persistentDataPath + "/" + checkCrc)) {
					System.IO.File.Delete(Application.persistentDataPath + "/" + checkCrc);
				}
			}
			catch(System.Exception e) {
				Debug.LogError(e);
			}
			
			var requestUrl				= Singleton<NetworkManager>.Instance.WEB_URL + url;
			WWW www						= new WWW(requestUrl);
			// The loop polls every frame and reports progress until the request finishes or
			// reports an error.
			while(!www.isDone) {
				if(!string.IsNullOrEmpty(www.error))
					break;
				
				if(null != _loadingAssetBundleDelegate) {
					_loadingAssetBundleDelegate(www.progress, _currentNum, _totalNum);
				}
				
				yield return null;
			}
			
			if(null != _loadingAssetBundleDelegate) {
				_loadingAssetBundleDelegate(1f, _currentNum, _totalNum);
			}
			
			if(!string.IsNullOrEmpty(www.error)) {
				// On error the chain stops, because next is false. Confirming the popup stops
				// every coroutine and restarts the whole pass from the first entry.
				Singleton<PopupManager>.Instance.ShowMessage(www.error, PopupTitle.None, PopupType.OK, delegate(bool yes) {
					StopAllCoroutines();
					StartLoadAssetBundle(_loadingAssetBundleDelegate, _loadedAssetBundleDelegate);
				});
				
				www.Dispose();
				www						= null;
				next					= false;
			}
			else {
				bool writeSucceed = false;
				try {
					// The download is saved under its checksum, which is the name that LoadFile,
					// GetFileData and the cached branch all build their paths from.
					System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + crc, www.bytes);
					writeSucceed = true;
				}
				catch(System.Exception e) {
					Debug.LogError(e);
				}

				if(null != www.assetBundle) {
					// The WWW's own bundle is unloaded so that LoadFile can open the saved file as
					// a bundle of the same content.
					www.assetBundle.Unload(true);
				}
				www.Dispose();
				www						= null;
				if(writeSucceed) {
					yield return null;
					// force is true, so a bundle of the same AssetType that is already loaded is
					// unloaded and replaced by the new file.
					LoadFile(url, crc, true);

					// The saved list is updated and written back after every successful file. A
					// pass that is interrupted part way then keeps the files it has already
					// finished.
					if(_loadCheckSum.ContainsKey(url)) {
						_loadCheckSum[url]		= crc.ToString();
					}
					else {
						_loadCheckSum.Add(url, crc.ToString());
					}
				
					try {
						System.IO.File.WriteAllBytes(_checksumFilePath, AES256Cipher.AES_encrypt(JsonFx.Json.JsonWriter.Serialize(_loadCheckSum), CryptographyKey.Data));
					}
					catch(Exception e) {
						Debug.LogError(e);
					}
				}
			}
		}
		
		// Each file starts the next one only after it finishes, so downloads run strictly one
		// after another.
		if(next) {
			StartCoroutine(LoadNextAssetBundle());
		}
	}
	
	/// <summary>
	/// Registers a saved file by matching type names against its url; the first type whose name
	/// appears in the url wins. Urls containing ".data2" only record their checksum for later zip
	/// access. Other urls open the file as a bundle when none is loaded for that type, or when
	/// force is set.
	/// </summary>
	private void LoadFile(string url, string crc, bool force) {
		if(0 <= url.IndexOf(".data2")) {
			for(var zipType=ZipType.Begin; zipType<ZipType.End; zipType++) {
				if(0 <= url.IndexOf(zipType.ToString())) {
					if(_zipFile.ContainsKey(zipType)) {
						_zipFile[zipType]	= crc;
					}
					else {
						_zipFile.Add(zipType, crc);
					}
					break;
				}
			}
		}
		else {
			for(var assetType=AssetType.Begin; assetType<AssetType.End; assetType++) {
				if(0 <= url.IndexOf(assetType.ToString())) {
					var isEdited				= false;
					// With force false and a bundle already loaded, isEdited stays false and the
					// existing bundle is kept. This is the path taken for files found unchanged on
					// disk.
					if(_assetBundle.ContainsKey(assetType) && force) {
						_assetBundle[assetType].Unload(true);
						_assetBundle.Remove(assetType);
						isEdited				= true;
					}
					else if(!_assetBundle.ContainsKey(assetType)){
						isEdited				= true;
					}
					
					if(isEdited) {
						var newAssetBundle		= AssetBundle.CreateFromFile(Application.persistentDataPath + "/" + crc);
						// A file that does not open as a bundle leaves no entry for its type, so
						// later lookups for that type return null.
						if(null != newAssetBundle) {
							_assetBundle.Add(assetType, newAssetBundle);
						}
					}
					break;
				}
			}
		}
	}

	/// <summary> GuildBattle Background Prefab Load & Cached </summary>
	public void PreloadGuildStageBackground(string fileName) {
		// GetGameObject adds a GuildStageSetting component to guild backgrounds, which makes the
		// GetComponent call here succeed. Add throws if the same fileName is preloaded twice
		// before it is removed.
		GameObject stage						= Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.GuildStageBackground, fileName);
		stage.GetComponent<GuildStageSetting>().Load();
		stage.SetActive(false);
		_preload_StageBackground.Add(fileName, stage);
	}
	
	/// <summary> Background Prefab Load & Cached </summary>
	public void PreloadStageBackground(string fileName) {
		// GetGameObject adds a StageSetting component to StageBackground objects, which makes the
		// GetComponent call here succeed. The instance is kept inactive until
		// GetPreloadStageBackground hands it out.
		GameObject stage						= Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.StageBackground, fileName);
		stage.GetComponent<StageSetting>().Load();
		stage.SetActive(false);
		_preload_StageBackground.Add(fileName, stage);
	}

	/// <summary> File Name to --> Preload GameObject </summary>
	public GameObject GetPreloadStageBackground(string fileName) {
		// The cached instance is activated and returned but stays in the cache. Releasing it
		// therefore goes through RemovePreloadStageBackground or RemoveAllPreloadStageBackground.
		GameObject obj							= null;
		_preload_StageBackground.TryGetValue(fileName, out obj);
		obj.SetActive(true);
		return obj;
	}

	/// <summary> Remove Dictionary value GameObject & Object.Destroy </summary>
	public bool RemovePreloadStageBackground(GameObject stage) {
		bool result								= false;
		// Matching is by object reference. Removing the entry while the loop is running is allowed
		// only because the loop breaks straight after it.
		foreach(KeyValuePair<string, GameObject> p in _preload_StageBackground) {
			if(p.Value == stage) {
				UnityEngine.Object.Destroy(stage);
				_preload_StageBackground.Remove(p.Key);
				result							= true;
				break;
			}
		}
		return result;
	}

	public void RemoveAllPreloadStageBackground() {
		foreach(KeyValuePair<string, GameObject> p in _preload_StageBackground) {
			UnityEngine.Object.Destroy(p.Value);
		}
		_preload_StageBackground.Clear();
	}

	/// <summary>
	/// 텍스쳐 파일 로드
	/// </summary>
	public Texture GetTexture(ResourceType.Texture type, string name) {
		// Builds a Resources path and file name from the type. For example, CardIllustration with
		// name "c01" loads "Cards/c01/c01_il". Types not listed use the bare name at the Resources
		// root.
		Texture texture			= null;
		string textureName		= name;
		string path				= string.Empty;

		switch(type) {
		case ResourceType.Texture.CardIllustration:
			textureName			+= "_il";
			path				= "Cards/" + name + "/";
			break;
		case ResourceType.Texture.MonsterIllustration:
			textureName			+= "_il";
			path				= "Monster/" + name + "/";
			break;
		case ResourceType.Texture.Story_Illustration:
			textureName			+= "_si";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Illustration_Face_Normal:
			textureName			+= "_normal";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Illustration_Face_Shyness:
			textureName			+= "_shyness";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Illustration_Face_Sad:
			textureName			+= "_sad";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Illustration_Face_Angry:
			textureName			+= "_angry";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Illustration_Face_Happy:
			textureName			+= "_happy";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Illustration_Face_Surprise:
			textureName			+= "_surprise";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Illustration_Face_Curiosity:
			textureName			+= "_curiosity";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Illustration_Face_Pledge:
			textureName			+= "_pledge";
			path				= "Story/Illustration/";
			break;
		case ResourceType.Texture.Story_Background:
			textureName			+= "_Storybg";
			path				= "Story/Background/";
			break;
		case ResourceType.Texture.UI_Image:
			path				= "UI/Images/";
			break;
		default:
			break;
		}
		
		texture					= Resources.Load<Texture>(path + textureName);
		if(null == texture) {
			// The fallback receives the suffixed name, such as "c01_il", which is also the entry
			// name looked up in the archive.
			texture				= GetTextureFromAssetBundle(type, textureName);
		}

		return texture;
	}

	/// <summary>
	/// Pools are found or created by the type's name, as children of this object. A prefab already
	/// registered in the pool is spawned and returned at once. Otherwise it is loaded
	/// asynchronously, from Resources when _hasLocalData is set and from the archives when it is
	/// not, and the callback fires when that finishes.
	/// </summary>
	public void SpawnAsync(ResourceType.GameObjectPool type, string name, SpawnAsyncResult spawnAsyncResult) {
		string objectName		= name;
		string path				= string.Empty;
		switch(type) {
		case ResourceType.GameObjectPool.CardCharacter:
			path				= "Cards/" + name + "/";
			objectName			+= "_sd";
			break;
		case ResourceType.GameObjectPool.MonsterCharacter:
			path				= "Monster/" + name + "/";
			objectName			+= "_sd";
			break;
		case ResourceType.GameObjectPool.User:
			path				= "User/";	// prefab path
			objectName			+= "_sd";
			break;
		case ResourceType.GameObjectPool.CharacterDamageEffect:
			path				= "CharacterEffects/";
			break;
		case ResourceType.GameObjectPool.GutsUpEffect:
			path				= "CharacterEffects/";
			break;
		}

		PathologicalGames.SpawnPool spawnPool;
		// Pool names come from type.ToString(), which is the same key used by Despawn,
		// DestroyResource and DestroyResources.
		if(!PathologicalGames.PoolManager.Pools.TryGetValue(type.ToString(), out spawnPool)) {
			spawnPool			= PathologicalGames.PoolManager.Pools.Create(type.ToString(), gameObject);
		}
		
		if(!spawnPool.prefabs.ContainsKey(objectName)) {
			if(_hasLocalData)	StartCoroutine(ObjectLoadAsync(spawnPool, type, objectName, path, spawnAsyncResult));
			else				GetObjectFromAssetBundleAsync(spawnPool, type, objectName, spawnAsyncResult);
		}
		else {
			spawnAsyncResult(spawnPool.Spawn(objectName));
		}
	}

	/// <summary>
	/// Waits for Resources.LoadAsync, registers the prefab in the pool with cullDespawned set, then
	/// spawns the object by its file name and passes the result to the callback.
	/// </summary>
	private IEnumerator ObjectLoadAsync(PathologicalGames.SpawnPool spawnPool, ResourceType.GameObjectPool type, string fileName, string path, SpawnAsyncResult spawnAsyncResult) {
		ResourceRequest async		= Resources.LoadAsync<UnityEngine.Object>(path + fileName);
		yield return async;
		
		Transform gameObject		= null;
		if(async.isDone) {
			var prefab				= async.asset as UnityEngine.GameObject;
			if(null != prefab) {
				var prefabPool		= new PathologicalGames.PrefabPool(prefab.transform);
				prefabPool.cullDespawned	= true;
				spawnPool.CreatePrefabPool(prefabPool);
			}

			gameObject				= spawnPool.Spawn(fileName);
		}

		if(null != spawnAsyncResult)	spawnAsyncResult(gameObject);
	}

	/// <summary>
	/// Synchronous counterpart of SpawnAsync. The prefab is loaded from Resources, or from the
	/// archives for characters and from the effect bundle for effects, and then registered in the
	/// pool before it is spawned.
	/// </summary>
	public Transform Spawn(ResourceType.GameObjectPool type, string name) {
		Transform folder		= null;
		string objectName		= name;
		string path				= string.Empty;
		switch(type) {
		case ResourceType.GameObjectPool.CardCharacter:
			path				= "Cards/" + name + "/";
			objectName			+= "_sd";
			break;
		case ResourceType.GameObjectPool.MonsterCharacter:
			path				= "Monster/" + name + "/";
			objectName			+= "_sd";
			break;
		case ResourceType.GameObjectPool.User:
			path				= "User/";	// prefab path
			objectName			+= "_sd";
			break;
		case ResourceType.GameObjectPool.CharacterDamageEffect:
			path				= "CharacterEffects/";
			break;
		case ResourceType.GameObjectPool.GutsUpEffect:
			path				= "CharacterEffects/";
			break;
		}
		
		PathologicalGames.SpawnPool spawnPool;
		if(!PathologicalGames.PoolManager.Pools.TryGetValue(type.ToString(), out spawnPool)) {
			spawnPool			= PathologicalGames.PoolManager.Pools.Create(type.ToString(), gameObject);
		}
		
		if(!spawnPool.prefabs.ContainsKey(objectName)) {
			var gameObject		= Resources.Load<UnityEngine.Object>(path + objectName) as UnityEngine.GameObject;
			
			if(null == gameObject) {
				gameObject		= GetObjectFromAssetBundle(type, objectName) as UnityEngine.GameObject;
			}
			
			if(null != gameObject) {
				var prefabPool	= new PathologicalGames.PrefabPool(gameObject.transform);
				prefabPool.cullDespawned	= true;
				spawnPool.CreatePrefabPool(prefabPool);
			}
		}

		folder					= spawnPool.Spawn(objectName);
		return folder;
	}
	
	/// <summary>
	/// Returns obj to its pool after the given delay. If no pool of that type exists, nothing
	/// happens.
	/// </summary>
	public void Despawn(ResourceType.GameObjectPool type, Transform obj, float seconds=0) {
		PathologicalGames.SpawnPool spawnPool;
		if(PathologicalGames.PoolManager.Pools.TryGetValue(type.ToString(), out spawnPool)) {
			spawnPool.Despawn(obj, seconds);
		}
	}

	/// <summary>
	/// Instantiates a prefab chosen by type, looking in Resources first and then in downloaded
	/// content. Stage backgrounds get StageCamera and a settings component added, which the preload
	/// methods rely on.
	/// </summary>
	public GameObject GetGameObject(ResourceType.GameObject type, string name) {
		GameObject result		= null;
		string objectName		= name;
		string path				= string.Empty;
		switch(type) {
		case ResourceType.GameObject.User:
			path				= "User/";	// prefab path
			objectName			+= "_sd";
			break;
		case ResourceType.GameObject.CardCharacter:
			path				= "Cards/" + name + "/";
			objectName			+= "_sd";
			break;
		case ResourceType.GameObject.MonsterCharacter:
			path				= "Monster/" + name + "/";
			objectName			+= "_sd";
			break;
		case ResourceType.GameObject.StageBackground:
			path				= "Stages/_Prefabs/";
			// The stage name encodes two two-digit numbers. For example, if characters 1 to 4 of
			// the name are "0203", localNumber is 2 and areaNumber is 3. The loop then looks for
			// the stage data with that Local and Area to build the folder path.
			int localNumber		= System.Convert.ToInt32(name.Substring(1, 2));
			int areaNumber		= System.Convert.ToInt32(name.Substring(3, 2));

			Dictionary<int, BaseData>.ValueCollection.Enumerator enumerator	= LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Stage).Values.GetEnumerator();
			StageData stageData		= null;
			while(enumerator.MoveNext()) {
				stageData			= enumerator.Current as StageData;
				// The loop stops at the first stage data whose Local and Area both match.
				if(stageData.Local == localNumber && stageData.Area == areaNumber)
					break;
			}
			if(stageData != null)
				path				= "Stages/" + stageData.Local + "_" + stageData.LocalName + "/" + stageData.Area + "_" + stageData.AreaName + "/";
			break;
		case ResourceType.GameObject.GuildStageBackground:
			path				= "Stages/Guild/";	// prefab path
			break;
		case ResourceType.GameObject.CardIllustration_Animation:
			path				= "Cards/" + name + "/";
			break;
		case ResourceType.GameObject.Story_Emoticon:
			path				= "Story/Emoticon/";
			break;
		case ResourceType.GameObject.UI_Prefab:
			path				= "UI/Prefab/";
			break;
		case ResourceType.GameObject.Story:
			path				= "Story/Prefab/";
			break;
		default:
			break;
		}
		
		// The Resources path is tried first. When nothing is found there, the same objectName is
		// looked up in the downloaded content for that type.
		UnityEngine.Object original	= Resources.Load<UnityEngine.Object>(path + objectName);
		if(null == original) {
			original			= GetObjectFromAssetBundle(type, objectName);
		}
		
		if(null != original)	result	= Instantiate(original) as GameObject;
		if(null != result) {
			switch(type) {
			case ResourceType.GameObject.StageBackground:
				result.AddComponent<StageCamera>();
				result.AddComponent<StageSetting>();
				break;
			case ResourceType.GameObject.GuildStageBackground:
				result.AddComponent<StageCamera>();
				result.AddComponent<GuildStageSetting>();
				break;
			default:
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// 스프라이트 파일 로드
	/// </summary>
	public Sprite GetSprite(ResourceType.Sprite type, string name) {
		Sprite sprite			= null;
		string spriteName		= name;
		string path				= string.Empty;
		switch(type) {
		case ResourceType.Sprite.CardIllustration_Skill:
			// Illustration sizes are turned into a numeric index and resolved by the private
			// overload. Only StageImage and UI_Image use a flat folder. Any other type returns
			// null.
			sprite				= GetSprite(type, "Cards", name, (int)IllustrationSize.Skill);
			break;
		case ResourceType.Sprite.CardIllustration_Square:
			sprite				= GetSprite(type, "Cards", name, (int)IllustrationSize.Square);
			break;
		case ResourceType.Sprite.CardIllustration_Rectangle:
			sprite				= GetSprite(type, "Cards", name, (int)IllustrationSize.Rectangle);
			break;
		case ResourceType.Sprite.CardIllustration_Square_Small:
			sprite				= GetSprite(type, "Cards", name, (int)IllustrationSize.Square_Small);
			break;
			
		case ResourceType.Sprite.MonsterIllustration_Skill:
			sprite				= GetSprite(type, "Monster", name, (int)IllustrationSize.Skill);
			break;
		case ResourceType.Sprite.MonsterIllustration_Square:
			sprite				= GetSprite(type, "Monster", name, (int)IllustrationSize.Square);
			break;
		case ResourceType.Sprite.MonsterIllustration_Rectangle:
			sprite				= GetSprite(type, "Monster", name, (int)IllustrationSize.Rectangle);
			break;
		case ResourceType.Sprite.MonsterIllustration_Square_Small:
			sprite				= GetSprite(type, "Monster", name, (int)IllustrationSize.Square_Small);
			break;

		case ResourceType.Sprite.StageImage:
			path				= "Stages/ImageResources/";
			sprite				= Resources.Load<Sprite>(path + spriteName);
			
			if(null == sprite) {
				sprite			= GetSpriteFromAssetBundle(type, spriteName);
			}
			break;

		case ResourceType.Sprite.UI_Image:
			path				= "UI/Images/";
			sprite				= Resources.Load<Sprite>(path + spriteName);
			
			if(null == sprite) {
				sprite			= GetSpriteFromAssetBundle(type, spriteName);
			}
			break;
		}
		
		return sprite;
	}

	/// <summary>
	/// 스프라이트 파일 로드
	/// </summary>
	public void GetSpriteList(ResourceType.Sprite type, List<string> nameList, out Dictionary<string, Sprite> outSpriteList) {
		// Only StageImage is handled. For any other type outSpriteList stays null.
		outSpriteList			= null;
		string path				= string.Empty;
		switch(type) {
		case ResourceType.Sprite.StageImage:
			path				= "Stages/ImageResources/";

			if(_hasLocalData) {
				outSpriteList	= new Dictionary<string, Sprite>();
				for(int i=0; i<nameList.Count; i++) {
					// With local data, a name that is not found still gets an entry with a null
					// value. Repeating a name throws, because Add rejects duplicate keys.
					outSpriteList.Add(nameList[i], Resources.Load<Sprite>(path + nameList[i]));
				}
			}
			else {
				GetSpriteListFromAssetBundle(type, nameList, out outSpriteList);
			}
			break;
		}
		
		return;
	}

	/// <summary>
	/// Tries four sources in order, stopping at the first that returns a sprite. First the indexed
	/// Resources sprite, for example "Cards/c01/c01_il1" for Square, then the archive entry
	/// "c01_il1", then the unindexed Resources sprite "Cards/c01/c01_il", and finally the archive
	/// entry "c01_il".
	/// </summary>
	private Sprite GetSprite(ResourceType.Sprite type, string folderName, string illustName, int spriteIndex) {
		Sprite sprite			= null;
		sprite					= Resources.Load<Sprite>(folderName + "/" + illustName + "/" + illustName + "_il" + spriteIndex);

		if(null == sprite) {
			sprite				= GetSpriteFromAssetBundle(type, illustName + "_il", spriteIndex.ToString());
		}
		
		// images
		if(null == sprite) {
			sprite				= Resources.Load<Sprite>(folderName + "/" + illustName + "/" + illustName + "_il");
			if(null == sprite) {
				sprite			= GetSpriteFromAssetBundle(type, illustName + "_il", string.Empty);
			}
		}
		
		return sprite;
	}

	public TextAsset GetTextAsset(ResourceType.TextAsset type, string name) {
		TextAsset tAsset		= null;
		string textAssetName	= name;
		string path				= string.Empty;
		
		switch(type) {
		case ResourceType.TextAsset.QuestStory:
			path				= "Story/Script/";
			break;
		case ResourceType.TextAsset.Story_Script:
			path				= "Story/Script/";
			break;
		case ResourceType.TextAsset.Data:
			path				= "Data/";
			break;
		case ResourceType.TextAsset.StageData:
			path				= "Stages/StageData/";
			break;
		case ResourceType.TextAsset.SoundList:
			path				= "Sounds/";
			break;
		}

		// The fallback passes the folder path, not the type, so the asset-bundle lookup chooses
		// its bundle by matching AssetType names inside that path.
		tAsset					= Resources.Load<TextAsset>(path + textAssetName);
		if(null == tAsset)
			tAsset				= GetTextAssetFromAssetBundle(path, textAssetName);
		
		return tAsset;
	}

	#region GetAudioClip

	/// <summary>
	/// Only the Audio type sets a folder; others load from the Resources root. The fallback always
	/// looks in the sound bundle.
	/// </summary>
	public AudioClip GetAudioClip(ResourceType.AudioClip type, string name) {
		AudioClip result		= null;
		string audioName		= name;
		string path				= string.Empty;
		switch(type) {
		case ResourceType.AudioClip.Audio:
			path				= "Sounds/";
			break;
		}
		
		result					= Resources.Load<AudioClip>(path + audioName);
		if(null == result)
			result				= GetAudioFromAssetBundle(audioName);

		return result;
	}
	
	#endregion

	#region GetObject

	/// <summary>
	/// Loads only from Resources, with no downloaded-content fallback, so it returns null when the
	/// asset is not bundled with the app.
	/// </summary>
	public UnityEngine.Object GetObject(ResourceType.Object type, string name) {
		UnityEngine.Object result	= null;
		string objName			= name;
		string path				= string.Empty;
		switch(type) {
		case ResourceType.Object.SoundClip:
			path				= "Sounds/";
			break;
		}
		
		result					= Resources.Load<UnityEngine.Object>(path + objName);
		
		return result;
	}
	#endregion

	/// <summary>
	/// Each call opens a fresh bundle from an archive entry and unloads it with false after one
	/// load, so the sprite stays usable while the bundle's memory is released. Illustration entries
	/// are named by name plus spriteName, for example "c01_il" plus "1".
	/// </summary>
	public Sprite GetSpriteFromAssetBundle(ResourceType.Sprite type, string name, string spriteName="") {
		Sprite sprite			= null;
		AssetBundle assetBundle	= null;
		switch(type) {
		case ResourceType.Sprite.CardIllustration_Skill:
		case ResourceType.Sprite.CardIllustration_Square:
		case ResourceType.Sprite.CardIllustration_Rectangle:
		case ResourceType.Sprite.CardIllustration_Square_Small:
			assetBundle			= GetFileData(ZipType.card_object, name + spriteName);
			break;
			
		case ResourceType.Sprite.MonsterIllustration_Skill:
		case ResourceType.Sprite.MonsterIllustration_Square:
		case ResourceType.Sprite.MonsterIllustration_Rectangle:
		case ResourceType.Sprite.MonsterIllustration_Square_Small:
			assetBundle			= GetFileData(ZipType.monster_object, name + spriteName);
			break;

		case ResourceType.Sprite.UI_Image:
			assetBundle			= GetFileData(ZipType.ui_object, name);
			break;

		case ResourceType.Sprite.StageImage:
			string objName		= name;
			string timeString	= string.Empty;
			// For stage images, the archive entry name gets a time-of-day prefix chosen from the
			// full path, while the asset inside is loaded by the last path segment. For example,
			// "x/night/tree" opens entry "n_tree" and loads sprite "tree". Names containing "goal"
			// get no prefix.
			objName				= name.Substring(name.LastIndexOf("/")+1);
			if(0 <= name.IndexOf("night")) {
				timeString		= "n_";
			}
			else if(0 <= name.IndexOf("afternoon")) {
				timeString		= "a_";
			}
			else if(0 <= name.IndexOf("morning")) {
				timeString		= "m_";
			}
			if(0 <= objName.IndexOf("goal")) {
				timeString		= string.Empty;
			}
			assetBundle			= GetFileData(ZipType.stage_object, timeString + objName);
			name				= objName;
			break;
		}
		
		if(null != assetBundle) {
			sprite				= assetBundle.Load(name + spriteName, typeof(Sprite)) as Sprite;
			assetBundle.Unload(false);
		}

		return sprite;
	}

	/// <summary>
	/// Batch form of the stage-image branch of GetSpriteFromAssetBundle, which opens the stage
	/// archive once for the whole list. The result is keyed by the caller's original names, and
	/// names whose entries are missing are left out.
	/// </summary>
	public void GetSpriteListFromAssetBundle(ResourceType.Sprite type, List<string> nameList, out Dictionary<string, Sprite> outList) {
		outList							= null;

		List<string> objNameList		= new List<string>();
		Dictionary<string, string> objNameDic	= new Dictionary<string, string>();
		Dictionary<string, string> objNameDic2	= new Dictionary<string, string>();

		switch(type) {
		case ResourceType.Sprite.StageImage:
			for(int i=0; i<nameList.Count; i++) {
				string name					= nameList[i];
				string timeString			= string.Empty;
				name						= name.Substring(name.LastIndexOf("/")+1);
				if(0 <= nameList[i].IndexOf("night")) {
					timeString				= "n_";
				}
				else if(0 <= nameList[i].IndexOf("afternoon")) {
					timeString				= "a_";
				}
				else if(0 <= nameList[i].IndexOf("morning")) {
					timeString				= "m_";
				}
				if(0 <= name.IndexOf("goal")) {
					timeString				= string.Empty;
				}
				objNameList.Add(timeString + name);
				// objNameDic maps an archive entry to the sprite name inside it, and objNameDic2
				// maps it back to the caller's original name. Two inputs that reduce to the same
				// entry name make Add throw.
				objNameDic.Add(timeString + name, name);
				objNameDic2.Add(timeString + name, nameList[i]);
			}

			Dictionary<string, AssetBundle> abList	= null;
			GetFileDataList(ZipType.stage_object, objNameList, out abList);
			
			if(null != abList) {
				outList							= new Dictionary<string, Sprite>();
				
				string spriteName				= string.Empty;
				string keyName					= string.Empty;
				foreach(KeyValuePair<string, AssetBundle> p in abList) {
					spriteName					= objNameDic[p.Key];
					keyName						= objNameDic2[p.Key];
					
					outList.Add(keyName, p.Value.Load(spriteName, typeof(Sprite)) as Sprite);
					// Each bundle is unloaded with false right after its sprite is loaded, which
					// keeps the sprite and frees the bundle.
					p.Value.Unload(false);
				}
			}
			break;
		}

		return;
	}


	public Texture GetTextureFromAssetBundle(ResourceType.Texture type, string name) {
		Texture texture			= null;
		AssetBundle assetBundle	= null;
		switch(type) {
		case ResourceType.Texture.CardIllustration:
			assetBundle			= GetFileData(ZipType.card_object, name);
			break;
		case ResourceType.Texture.MonsterIllustration:
			assetBundle			= GetFileData(ZipType.monster_object, name);
			break;
		case ResourceType.Texture.UI_Image:
			// World map names may arrive with a folder part, which is stripped so that only the
			// last segment is used as the archive entry and asset name.
			if(0 <= name.IndexOf("WorldMap")) {
				name	= name.Substring(name.LastIndexOf("/")+1);
			}
			assetBundle			= GetFileData(ZipType.ui_object, name);
			break;
		}
		
		if(null != assetBundle) {
			texture				= assetBundle.Load(name, typeof(Texture2D)) as Texture;
			assetBundle.Unload(false);
		}
		
		return texture;
	}
	
	/// <summary>
	/// Scans AssetType names in enum order and uses the first whose name appears in path and whose
	/// bundle is loaded. These bundles are long-lived, so this method does not unload them. It
	/// returns null when no type matches.
	/// </summary>
	public TextAsset GetTextAssetFromAssetBundle(string path, string name) {
		TextAsset textAsset		= null;
		AssetBundle assetBundle	= null;
		
		for(var assetType=AssetType.Begin; assetType<AssetType.End; ++assetType) {
			
			if(0 <= path.IndexOf(assetType.ToString())) {
				_assetBundle.TryGetValue(assetType, out assetBundle);
				if(null != assetBundle) {
					textAsset	= assetBundle.Load(name, typeof(TextAsset)) as TextAsset;
					break;
				}
			}
		}
		
		return textAsset;
	}

	/// <summary>
	/// Characters and card animations come from archive entries, each opened as a temporary bundle;
	/// stage backgrounds come from the loaded stage_prefab bundle. A temporary bundle's main asset
	/// is preferred, and the named asset is loaded only when the bundle has no main asset.
	/// </summary>
	public UnityEngine.Object GetObjectFromAssetBundle(ResourceType.GameObject type, string name) {
		UnityEngine.Object origin		= null;
		AssetBundle assetBundle	= null;
		switch(type) {
		case ResourceType.GameObject.CardCharacter:
			assetBundle			= GetFileData(ZipType.card_object, name);
			break;
		case ResourceType.GameObject.MonsterCharacter:
			assetBundle			= GetFileData(ZipType.monster_object, name);
			break;
		case ResourceType.GameObject.StageBackground:
			origin				= GetAssetBundleData<GameObject>(AssetType.stage_prefab, name);
			break;
		case ResourceType.GameObject.GuildStageBackground:
			origin				= GetAssetBundleData<GameObject>(AssetType.stage_prefab, name);
			break;
		case ResourceType.GameObject.CardIllustration_Animation:
			assetBundle			= GetFileData(ZipType.card_object, name);
			break;
		}

		if(null != assetBundle) {
			if(null == assetBundle.mainAsset) {
				origin			= assetBundle.Load(name);
			}
			else {
				origin			= assetBundle.mainAsset;
			}
			assetBundle.Unload(false);
		}
		
		return origin;
	}
	
	/// <summary>
	/// Only character types are handled; for other types no coroutine starts and the callback is
	/// never invoked.
	/// </summary>
	public void GetObjectFromAssetBundleAsync(PathologicalGames.SpawnPool spawnPool, ResourceType.GameObjectPool type, string name, SpawnAsyncResult spawnAsyncResult) {
		switch(type) {
		case ResourceType.GameObjectPool.CardCharacter:
			StartCoroutine(GetFileDataAsync(spawnPool, ZipType.card_object, name, spawnAsyncResult));
			break;
		case ResourceType.GameObjectPool.MonsterCharacter:
			StartCoroutine(GetFileDataAsync(spawnPool, ZipType.monster_object, name, spawnAsyncResult));
			break;
		}
	}

	/// <summary>
	/// Same steps as ObjectLoadAsync: an asynchronous Resources load, pool registration with
	/// cullDespawned set, then a spawn by file name passed to the callback.
	/// </summary>
	private IEnumerator FileDataLoadAsync(PathologicalGames.SpawnPool spawnPool, ResourceType.GameObjectPool type, string fileName, string path, SpawnAsyncResult spawnAsyncResult) {
		ResourceRequest async		= Resources.LoadAsync<UnityEngine.Object>(path + fileName);
		yield return async;
		
		Transform gameObject		= null;
		if(async.isDone) {
			var prefab				= async.asset as UnityEngine.GameObject;
			if(null != prefab) {
				var prefabPool		= new PathologicalGames.PrefabPool(prefab.transform);
				prefabPool.cullDespawned	= true;
				spawnPool.CreatePrefabPool(prefabPool);
			}
			
			gameObject				= spawnPool.Spawn(fileName);
		}
		
		if(null != spawnAsyncResult)	spawnAsyncResult(gameObject);
	}

	/// <summary>
	/// Pool-type counterpart of the GameObject overload. Characters come from archive entries, and
	/// damage and guts-up effects come from the loaded character_effect_prefab bundle.
	/// </summary>
	public UnityEngine.Object GetObjectFromAssetBundle(ResourceType.GameObjectPool type, string name) {
		UnityEngine.Object origin		= null;
		AssetBundle assetBundle	= null;
		switch(type) {
		case ResourceType.GameObjectPool.CardCharacter:
			assetBundle			= GetFileData(ZipType.card_object, name);
			break;
		case ResourceType.GameObjectPool.MonsterCharacter:
			assetBundle			= GetFileData(ZipType.monster_object, name);
			break;
		case ResourceType.GameObjectPool.CharacterDamageEffect:
			origin				= GetAssetBundleData<GameObject>(AssetType.character_effect_prefab, name);
			break;
		case ResourceType.GameObjectPool.GutsUpEffect:
			origin				= GetAssetBundleData<GameObject>(AssetType.character_effect_prefab, name);
			break;
		}
		
		if(null != assetBundle) {
			// Without a main asset, the entry's asset is loaded by the same name, restricted to
			// GameObject.
			if(null == assetBundle.mainAsset)		origin	= assetBundle.Load(name, typeof(GameObject));
			else									origin	= assetBundle.mainAsset;
			assetBundle.Unload(false);
		}
		
		return origin;
	}

	/// <summary>
	/// Looks only in the long-lived sound bundle, so it returns null until LoadFile has registered
	/// a sound file.
	/// </summary>
	public AudioClip GetAudioFromAssetBundle(string name) {
		AudioClip audio			= null;
		audio					= GetAssetBundleData<AudioClip>(AssetType.sound, name) as AudioClip;
		return audio;
	}

	/// <summary>
	/// Asynchronous form of GetFileData followed by a prefab load. The archive entry is copied into
	/// memory and opened with CreateFromMemory, the prefab is taken from the main asset or loaded
	/// asynchronously, and it is then registered in the pool and spawned by name.
	/// </summary>
	private IEnumerator GetFileDataAsync(PathologicalGames.SpawnPool spawnPool, ZipType zipType, string name, SpawnAsyncResult spawnAsyncResult) {
		AssetBundle assetBundle			= null;		
		string fileName					= string.Empty;
		if(_zipFile.TryGetValue(zipType, out fileName)) {
			using(var zipFile			= new ICSharpCode.SharpZipLib.Zip.ZipFile(Application.persistentDataPath + "/" + fileName)) {
				// Entry names are matched with ignoreCase set to false, so the requested name must
				// match the archive entry's case exactly.
				int index				= zipFile.FindEntry(name, false);
				if(0 <= index) {
					var entryStream		= zipFile.GetInputStream(index);
					
					System.IO.MemoryStream data	= new System.IO.MemoryStream();
					ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(entryStream, data, new byte[4096]);
					
					AssetBundleCreateRequest async	= AssetBundle.CreateFromMemory(data.ToArray());
					yield return async;
					
					if(async.isDone) {
						assetBundle				= async.assetBundle;
						data.Dispose();
						data					= null;
					}
				}
				
				zipFile.Close();
			}
		}
		
		GameObject gameObject			= null;
		
		if(null != assetBundle) {
			if(null == assetBundle.mainAsset) {
				AssetBundleRequest assetBundleRequest	= assetBundle.LoadAsync(name, typeof(GameObject));
				yield return assetBundleRequest;
				gameObject					= assetBundleRequest.asset as GameObject;
			}
			else {
				gameObject					= assetBundle.mainAsset as GameObject;
			}

			// Unloading with false releases the bundle but keeps the loaded prefab, which the pool
			// keeps referring to.
			assetBundle.Unload(false);
		}
		
		Transform resultGameObject			= null;
		if(null != gameObject) {
			var prefabPool					= new PathologicalGames.PrefabPool(gameObject.transform);
			prefabPool.cullDespawned		= true;
			spawnPool.CreatePrefabPool(prefabPool);
		}

		resultGameObject					= spawnPool.Spawn(name);

		if(null != spawnAsyncResult)	spawnAsyncResult(resultGameObject);
	}

	/// <summary>
	/// Opens the archive recorded for zipType, copies the named entry into memory in 4096-byte
	/// chunks, and creates a bundle from those bytes. It returns null when the archive is not
	/// recorded, the entry is missing, or any step throws. The caller must unload the returned
	/// bundle.
	/// </summary>
	private AssetBundle GetFileData(ZipType zipType, string name) {
		AssetBundle assetBundle			= null;
		
		try {
			string fileName				= string.Empty;
			if(_zipFile.TryGetValue(zipType, out fileName)) {
				using(var zipFile		= new ICSharpCode.SharpZipLib.Zip.ZipFile(Application.persistentDataPath + "/" + fileName)) {
					int index			= zipFile.FindEntry(name, false);
					if(0 <= index) {
						var entryStream	= zipFile.GetInputStream(index);
						
						System.IO.MemoryStream data	= new System.IO.MemoryStream();
						ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(entryStream, data, new byte[4096]);

						assetBundle			= AssetBundle.CreateFromMemoryImmediate(data.ToArray());
						data.Dispose();
						data				= null;
					}
					
					zipFile.Close();
				}
			}
		}
		catch(Exception e) {
			Debug.LogError(e);
		}
		
		return assetBundle;
	}

	/// <summary>
	/// Opens the archive once for all names and skips null or empty names. outList stays null if
	/// the archive is not recorded or fails to open. If an exception happens part way, the entries
	/// added so far are kept.
	/// </summary>
	private void GetFileDataList(ZipType zipType, List<string> nameList, out Dictionary<string, AssetBundle> outList) {
		outList							= null;
		AssetBundle assetBundle			= null;

		try {
			string fileName				= string.Empty;
			if(_zipFile.TryGetValue(zipType, out fileName)) {
				using(var zipFile		= new ICSharpCode.SharpZipLib.Zip.ZipFile(Application.persistentDataPath + "/" + fileName)) {
					outList				= new Dictionary<string, AssetBundle>();

					for(int i=0; i<nameList.Count; i++) {
						if(null == nameList[i] || string.Empty == nameList[i]) {
							continue;
						}

						int index		= zipFile.FindEntry(nameList[i], false);
						if(0 <= index) {
							var entryStream	= zipFile.GetInputStream(index);
							
							using(System.IO.MemoryStream data = new System.IO.MemoryStream()) {
								ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(entryStream, data, new byte[4096]);
								
								assetBundle	= AssetBundle.CreateFromMemoryImmediate(data.ToArray());
								outList.Add(nameList[i], assetBundle);
							}
						}
					}

					zipFile.Close();
				}
			}
		}
		catch(Exception e) {
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// T only sets the type filter passed to Load. The result is null when no bundle of that
	/// AssetType has been registered by LoadFile or when the load throws.
	/// </summary>
	private UnityEngine.Object GetAssetBundleData<T>(AssetType assetType, string name) {
		UnityEngine.Object result			= null;
		
		try {
			AssetBundle assetBundle			= null;
			if(_assetBundle.TryGetValue(assetType, out assetBundle)) {
				result							= assetBundle.Load(name, typeof(T));
			}
		}
		catch(Exception e) {
			Debug.LogError(e);
		}
		
		return result;
	}

	public void DestroyResource(ResourceType.GameObjectPool type) {
		// Destroying a pool also drops its registered prefabs, so the next Spawn or SpawnAsync of
		// that type creates the pool again and reloads them.
		if(PathologicalGames.PoolManager.Pools.ContainsKey(type.ToString()))
			PathologicalGames.PoolManager.Pools.Destroy(type.ToString());
	}

	/// <summary>
	/// Normal, 전투 화면에 사용 된 프리팹을 언로드한다.
	/// </summary>
	public void DestroyResources() {
		// Covers every GameObjectPool value from User through CharacterDamageEffect, so which
		// pools are destroyed depends on the order of that enum's declarations.
		for(ResourceType.GameObjectPool type=ResourceType.GameObjectPool.User; type<=ResourceType.GameObjectPool.CharacterDamageEffect; type++) {
			DestroyResource(type);
		}
	}
}
