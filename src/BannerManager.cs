/*
 * Fetches a JSON list of event banners, gets each banner image from the web or a local cache, and
 * hands the images to a requested transform as broadcast messages. GetBannerInfo starts the fetch.
 * RecvBannerInfo parses the result and compares an MD5 of the JSON with the one saved last time to
 * decide whether images must be downloaded again. RequestBanner queues banner types, and
 * CheckRequestList takes one type at a time into a per-image queue, which RequestTexture,
 * WebLoadedImage and SendBannerMessage drain in a callback chain. The _waiting flag and the shared
 * current-request fields keep a single type in flight until its image queue is empty.
 */
using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;

public class BannerManager : Singleton<BannerManager>
{
	public enum BannerType
	{ 
		Lobby_Big = 1,	// ロビーのイベント画像を一つ
		Lobby_Small,	// ロビーのイベントのバナーを小
		Setting_Big,	// メニューのイベント画像を一つ
	}

	/// <summary>
	/// One banner entry from the JSON. SendBannerMessage casts type to Type_EventBanner, and value
	/// is read as a link, a scene name or a dungeon ID depending on that type.
	/// </summary>
	public class BannerInfo
	{
		public int type;
		public string image_url = string.Empty;
		public string value = string.Empty;
	}

	public class BannerInfos
	{
		public BannerInfo setting_big;
		public BannerInfo lobby_big;
		public BannerInfo[] lobby_small;
	}

	private bool _waiting = false;
	private BannerInfos _bannerInfos;
	/// <summary>
	/// The asynchronous download callback and the coroutine both read the type and entry being
	/// processed, so only one request may run at a time.
	/// </summary>
	private BannerType _currentRequestType;
	private BannerInfo _currentRequestInfo;
	/// <summary>
	/// Each RequestBanner call replaces this, so every queued request sends to the most recent
	/// target.
	/// </summary>
	private Transform _targetSendTransform;
	
	private string _bannerUrl;
	private MD5 _md5 = MD5.Create();
	/// <summary>
	/// Hex MD5 of the last JSON saved to disk. It stays empty when the file could not be read,
	/// which makes any fetched JSON count as changed.
	/// </summary>
	private string _JsonChecksum = string.Empty;

	Dictionary<string, Texture2D> _textureList = new Dictionary<string, Texture2D>();	// イメージの取得

	/// <summary>
	/// Maps a type to how many of its images must still come from the web instead of the local
	/// cache.
	/// </summary>
	Dictionary<BannerType, int> _updateTextureCountList = new Dictionary<BannerType, int>();	// 更新が必要なタイプを格納
	Queue<BannerType> _requestList = new Queue<BannerType>();							// リクエストした情報をキューで保持
	Queue<BannerInfo> _requestTextureInfo = new Queue<BannerInfo>();					// リクエストした情報をキューで保持

	private string _filePath
	{
		get
		{
			return Application.persistentDataPath + "/bannerInfo";
		}
	}

	// バナーの情報取得
	public void GetBannerInfo(string bannerUrl)
	{
		_bannerUrl = bannerUrl;

		// バナーのチェックを行う
		try
		{
			_JsonChecksum = System.IO.File.ReadAllText(_filePath);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
		

		if (string.Empty != bannerUrl)
		{
			Singleton<NetworkManager>.Instance.WWW(bannerUrl, CryptographyKey.WebJson, RecvBannerInfo, false);
		}
	}
	
	private void RecvBannerInfo(string json)
	{
		if (string.Empty != json)
		{
			try
			{
				// The checksum is taken over the JSON bytes in the platform default encoding and
				// written as lowercase hex, the same format as the saved value it is compared
				// with.
				byte[] hashBytes = System.Text.Encoding.Default.GetBytes(json);
				string checkSum = ToHex(_md5.ComputeHash(hashBytes), false);
				_bannerInfos = JsonFx.Json.JsonReader.Deserialize<BannerInfos>(json);
				if (null != _bannerInfos)
				{
					// On a change all three types are marked for download, and small banners once
					// per entry: three lobby_small entries put 3 under Lobby_Small.
					if (_JsonChecksum != checkSum)
					{
						// 画像を更新する
						_updateTextureCountList.Add(BannerType.Lobby_Big, 1);
						_updateTextureCountList.Add(BannerType.Setting_Big, 1);
						_updateTextureCountList.Add(BannerType.Lobby_Small, _bannerInfos.lobby_small.Length);
					}

					System.IO.File.WriteAllText(_filePath, checkSum);
				}
			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
			}

			CheckRequestList();
		}
		else
		{
			// An empty response retries the whole fetch after one second, including rereading the
			// saved checksum, and keeps retrying while responses stay empty.
			StartCoroutine(RequestUpdateNotice());
		}
	}

	IEnumerator RequestUpdateNotice()
	{
		yield return new WaitForSeconds(1f);
		GetBannerInfo(_bannerUrl);
	}

	public void RequestBanner(BannerType bannerType, Transform target)
	{
		_targetSendTransform = target;
		_requestList.Enqueue(bannerType);
		CheckRequestList();
	}

	private void CheckRequestList()
	{
		// Returns early when the queue is empty, when another type is still in progress, or when
		// the info has not arrived. A later RequestBanner, RecvBannerInfo or the end of the
		// current type calls this again.
		if (0 >= _requestList.Count)
		{
			return;
		}

		if (_waiting)
		{
			return;
		}

		if (null == _bannerInfos)
		{
			return;
		}

		_waiting = true;
		_currentRequestType = _requestList.Dequeue();
		
		_requestTextureInfo.Clear();
		switch (_currentRequestType)
		{
			case BannerType.Lobby_Big:
				// Expects the banner info to be loaded; a request made before that stays queued
				// until the info arrives.
				_requestTextureInfo.Enqueue(_bannerInfos.lobby_big);
				break;
			case BannerType.Lobby_Small:
				for (int i = 0; i < _bannerInfos.lobby_small.Length; i++)
				{
					_requestTextureInfo.Enqueue(_bannerInfos.lobby_small[i]);
				}
				break;
			case BannerType.Setting_Big:
				_requestTextureInfo.Enqueue(_bannerInfos.setting_big);
				break;
		}

		RequestTexture();
	}

	private void RequestTexture()
	{
		if (0 < _requestTextureInfo.Count)
		{
			_currentRequestInfo = _requestTextureInfo.Dequeue();

			// While the type still has a download count, its images skip the cache and come from
			// the web.
			if (_updateTextureCountList.ContainsKey(_currentRequestType))
			{
				// web から取得
				WebLoadImage(_currentRequestInfo.image_url);
			}
			else
			{
				// ファイルに保存してあるか？

				if (!LoadLocalImage(_currentRequestInfo.image_url))
				{
					// web から取得
					WebLoadImage(_currentRequestInfo.image_url);
				}
				else
				{
					// そのまま送信
					StartCoroutine(SendBannerMessage(_currentRequestType, _currentRequestInfo));
				}
			}
		}
		else
		{
			// This type is finished, so clearing the flag lets the next queued type start.
			_waiting = false;
			CheckRequestList();
		}
	}

	private void WebLoadImage(string url)
	{
		Singleton<NetworkManager>.Instance.WWW_Image(url, WebLoadedImage, false);
	}

	private void WebLoadedImage(string url, Texture2D texture)
	{
		// A failed download skips this image and continues with the next one.
		if (null == texture)
		{
			RequestTexture();
			return;
		}

		string fileName = GetFileName(url);

		if (_textureList.ContainsKey(fileName))
		{
			_textureList.Remove(fileName);
		}
		_textureList.Add(fileName, texture);
		
		try
		{
			byte[] bytes = texture.EncodeToPNG();
			// LoadLocalImage reads this PNG copy on later runs. A failed write is only logged, and
			// the banner is still sent from memory.
			System.IO.File.WriteAllBytes(Application.temporaryCachePath + "/" + fileName, bytes);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}

		StartCoroutine(SendBannerMessage(_currentRequestType, _currentRequestInfo));
	}

	private bool LoadLocalImage(string url)
	{
		// Returns true when the texture is already in memory or was read from the cache file.
		// Returns false only when reading or loading throws, for example when the file does not
		// exist.
		bool flag = true;
		string fileName = GetFileName(url);
		if (!_textureList.ContainsKey(fileName))
		{
			// ローカルキャッシュから読み出し
			try
			{
				byte[] bytes = System.IO.File.ReadAllBytes(Application.temporaryCachePath + "/" + fileName);
				Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
				texture.filterMode = FilterMode.Bilinear;
				texture.anisoLevel = 0; 
				texture.wrapMode = TextureWrapMode.Repeat;
				texture.LoadImage(bytes);

				_textureList.Add(fileName, texture);
			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
				flag = false;
			}
		}

		return flag;
	}

	private string GetFileName(string url)
	{
		// Takes the text after the last slash. For "img/ev/b1.png" the slash is at index 6, so the
		// result is "b1.png". A URL with no slash is returned whole.
		int name_count = url.LastIndexOf('/') + 1;
		return url.Substring(name_count, url.Length - name_count);
	}

	private IEnumerator SendBannerMessage(BannerType type, BannerInfo bannerInfo)
	{
		yield return null;	// 一フレーム待って、必ずビルボードが後に来るように

		// With no target or no texture nothing is sent, but the count and the queue below still
		// advance, so the chain continues.
		if (null != _targetSendTransform)
		{
			string imageName = GetFileName(bannerInfo.image_url);
			Texture2D texture = null;
			_textureList.TryGetValue(imageName, out texture);

			if (null != texture)
			{
				EventBannerData eventBannerData = new EventBannerData();
				eventBannerData.BannerType = (Type_EventBanner)bannerInfo.type;
				eventBannerData.ImageTexture = texture;
				bool addBanner = true;
				switch (eventBannerData.BannerType)
				{
					case Type_EventBanner.ImageOnly:	// 何もしない
						break;
					case Type_EventBanner.WebLink:	// URLリンク
						eventBannerData.URL = bannerInfo.value;
						break;
					case Type_EventBanner.SceneChange:	// シーン遷移
						eventBannerData.TargetScene = bannerInfo.value;
						break;
					case Type_EventBanner.EventDungeonLink:	// イベントページへ遷移
						eventBannerData.EventDungeonID = Convert.ToInt32(bannerInfo.value);
						break;

					case Type_EventBanner.GoogleAppraisal: // Google Play にて、評価をしてもらう
						// Shown only when no Appraisal flag is stored for this user and
						// JALVEDOR_RateShowFlag has been pushed into DataStorageManager.
						addBanner = (0 == PlayerPrefs.GetInt("Appraisal" + Singleton<UserManager>.Instance.UserId, 0) && !Singleton<UserManager>.Instance.UserData.GoogleAppraisal && null != DataStorageManager.Instance.GetData(DataStorageManager.DataType.JALVEDOR_RateShowFlag));
						break;
				}
				
				if (addBanner)
				{
					switch (type)
					{
						case BannerType.Lobby_Big:
							_targetSendTransform.BroadcastMessage(MessageID.LobbyMsg.SetBigBanner.ToString(), eventBannerData, SendMessageOptions.DontRequireReceiver);
							break;
						case BannerType.Lobby_Small:
							_targetSendTransform.BroadcastMessage(MessageID.LobbyMsg.AddSmallBanner.ToString(), eventBannerData, SendMessageOptions.DontRequireReceiver);
							break;
						case BannerType.Setting_Big:
							_targetSendTransform.BroadcastMessage(MessageID.LobbyMsg.SetMenuBanner.ToString(), eventBannerData, SendMessageOptions.DontRequireReceiver);
							break;
					}
				}
			}
		}

		// キューの処理
		int count = 0;
		// count is read before the decrement, so the entry is removed once it reaches zero. With 3
		// small banners the counts go 3, 2, 1, and the third image removes the type; later
		// requests for it then use the cache.
		if (_updateTextureCountList.TryGetValue(_currentRequestType, out count))
		{
			_updateTextureCountList[_currentRequestType]--;
			if (0 >= count - 1)
			{
				_updateTextureCountList.Remove(_currentRequestType);
			}
		}

		RequestTexture();
	}

	// HexStringに変換
    string ToHex(byte[] bytes, bool upperCase)
	{
		// Each byte becomes two hex digits, so 0x0A gives "0a" in lowercase or "0A" in uppercase.
		StringBuilder result = new StringBuilder(bytes.Length * 2);
 
		for (int i = 0; i < bytes.Length; i++)
			result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));
 
		return result.ToString();
	}
}
