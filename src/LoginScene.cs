/*
 * Drives the login screen from launch to the next scene through a chain of callbacks. Start resets
 * the managers and, after a short delay, asks the Android side for the app config. The config
 * handler either stops on an error, maintenance or update notice, or goes on to fetch the server
 * check JSON, then the web data, then the asset info and asset bundles. All UI changes go out as
 * BroadcastMessage calls from the root transform. Login and data-list completion only set flags,
 * and Update turns those flags into StartLogin and NextScene calls on a later frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;

public class LoginScene : MonoBehaviour
{
	/// <summary>
	/// Relative path handed to NetworkManager.WWW for the server check request in RequestCDNData.
	/// </summary>
	private const string CONNECT_JSON = "/connect.json";

	//test
	static bool test = false;

	/// <summary>
	/// Set by ResultRequsetDataList; Update calls NextScene once and then clears it.
	/// </summary>
	private bool _checkNextScene;

	/// <summary>
	/// Set by RequestLogin; Update turns it into a single StartLogin call on the next frame.
	/// </summary>
	private bool _checkStartLogin = false;

	/// <summary>
	/// Guard so the tutorial-or-lobby step in NextScene runs at most once, even if Update triggers
	/// NextScene again.
	/// </summary>
	private bool _nextScene;
	private bool _tutorialClear;

	/// <summary>
	/// Attempts left when the server check JSON fails to deserialize; Start resets it to 5.
	/// </summary>
	private int _checkCount = 5;
	
	/// <summary>
	/// Result of the latest server check, kept between callbacks because LoadedData later reads its
	/// resource field.
	/// </summary>
	private ServerCheck _serverCheck;

	// Use this for initialization
	void Start () {
	
		_nextScene = false;
		_tutorialClear = false;
		_checkCount = 5;
		_serverCheck = null;

		// Popup 제거
		Singleton<PopupManager>.Instance.CloseAllPopup();

		// BGM 출력
		Singleton<SoundManager>.Instance.PlayBGM(SoundManager.BGM.BGM_Title);

		// Android 초기화
		Singleton<AndroidManager>.Instance.Init();

		// tutorial index
		List<int> tutorialIndex = new List<int>();

		// LoadingAnimation Show
		Singleton<LoadingAnimationManager>.Instance.Show();

		// 유저매니저 리셋
		Singleton<UserManager>.Instance.Reset();
		
		// 필요한 key 값을 요청한다.
		RequestSignedKey();

		// Shows the support button at once if a key is already stored; the launch callback in
		// RequestSignedKey can broadcast it again when its reply carries a key.
		if (!string.IsNullOrEmpty(PlayerSettingManager.Instance.JALVEDORSignedKey)) {
			transform.root.BroadcastMessage(MessageID.LoginMsg.ShowSupportButton.ToString());
		}

		// The config request waits 0.1 seconds in a coroutine instead of running directly inside
		// Start.
		StartCoroutine(LoadingStart(0.1f));
	}

	/// <summary>
	/// 필요한 SignedKey를 요청한다.
	/// </summary>
	private void RequestSignedKey()
	{
		// CAS 요청
		AndroidCallLanunch androidCallLanunch = new AndroidCallLanunch();
		// Runs whenever the Android call answers, which may be after Start has returned.
		androidCallLanunch.ResponseDelegate = delegate(AndroidCallBase androidCall)
		{
			// JALVEDOR
			if (!string.IsNullOrEmpty(((AndroidCallLanunch)androidCall).Recv.SignedKey))
			{
				transform.root.BroadcastMessage(MessageID.LoginMsg.ShowSupportButton.ToString());
			}
		};
		Singleton<AndroidManager>.Instance.Call(androidCallLanunch);
	}

	private void Update()
	{
		// Work requested from callbacks is deferred to here so it runs from Update, and each flag
		// is cleared after its single call.
		if (_checkNextScene) {
			NextScene();
			_checkNextScene = false;
		}
		if (_checkStartLogin) {
			StartLogin();
			_checkStartLogin = false;
		}
	}

	/// <summary>
	/// Requests the app config after a delay.
	/// </summary>
	/// <param name="delay">Delay.</param>
	private IEnumerator LoadingStart(float delay)
	{
		// RecvWebServerCheck also restarts this coroutine with a 1 second delay, which repeats the
		// whole config step and not only the failed download.
		yield return new WaitForSeconds(delay);

		// ㅎㅎㅎ JALVEDOR
		Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.AppConfig);

		Singleton<DebugManager>.Instance.Log("AppConfig");
		
		AndroidCallGetAppConfig androidCallGetAppConfig = new AndroidCallGetAppConfig();
		androidCallGetAppConfig.ResponseDelegate = AndroidResponseAppConfig;	// response delegate
		// AppConfig 요청
		Singleton<AndroidManager>.Instance.Call(androidCallGetAppConfig);
	}

	private void RequestLogin() {
		_checkStartLogin = true;
	}

	/// <summary>
	/// Issues the usual config request, then also fills Recv from the given JSON and runs the
	/// handler at once, so the handler can run before the Android reply arrives.
	/// </summary>
	private void TempCallGetAppConfig(string data) {
		AndroidCallGetAppConfig androidCallGetAppConfig = new AndroidCallGetAppConfig();
		androidCallGetAppConfig.ResponseDelegate = AndroidResponseAppConfig;	// response delegate
		// AppConfig 요청
		Singleton<AndroidManager>.Instance.Call(androidCallGetAppConfig);

		androidCallGetAppConfig.Recv = JsonReader.Deserialize<AndroidCallGetAppConfig.RecvData>(data);
		AndroidResponseAppConfig(androidCallGetAppConfig);
	}

	/// <summary>
	/// Starts the login.
	/// </summary>
	private void StartLogin() {

		Debug.Log("StartLogin");

		// ㅎㅎㅎ JALVEDOR
		Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.LoginServerConnect);
		// 로그인 서버 연결
		Singleton<UserManager>.Instance.RequestLogin(ResultLogin);
	}

	/// <summary>
	/// Androids the response app config.
	/// </summary>
	/// <param name="androidCall">Android call.</param>
	private void AndroidResponseAppConfig(AndroidCallBase androidCall) {

		// Hides the animation shown in Start; only the final else branch shows it again, before
		// the CDN request.
		Singleton<LoadingAnimationManager>.Instance.Hide();

		AndroidCallGetAppConfig getAppConfig = androidCall as AndroidCallGetAppConfig;
		// A LoginUrl that is already set is kept; otherwise the first listed login server is used,
		// and an empty list ends in an error popup whose OK quits the app.
		if (string.IsNullOrEmpty(Singleton<NetworkManager>.Instance.LoginUrl)) {
			if (0 < getAppConfig.Recv.LoginServer.Length) {
				// LoginUrl
				Singleton<NetworkManager>.Instance.LoginUrl = getAppConfig.Recv.LoginServer[0].Url;
			} else {
				// 로그인 서버 연결 오류
				Singleton<PopupManager>.Instance.ShowMessage("Error", PopupTitle.None, PopupType.OK, delegate(bool yes) {
					Application.Quit();
				});
				return;
			}
		}


		// Config flags arrive as strings, and only the exact value "1" switches a feature on.
		if ("1" == getAppConfig.Recv.Update.RateShowFlag && !string.IsNullOrEmpty(getAppConfig.Recv.Update.Url)) {
			
			DataStorageManager.Instance.PushData(DataStorageManager.DataType.JALVEDOR_RateShowFlag, getAppConfig.Recv.Update.Url);
		}

		if ("1" == getAppConfig.Recv.Update.ShowNotice && !string.IsNullOrEmpty(getAppConfig.Recv.Update.NoticeContent)) {
			
			DataStorageManager.Instance.PushData(DataStorageManager.DataType.JALVEDOR_ShowNotice, getAppConfig.Recv.Update.NoticeContent);
		}
		
		// Each debug flag is reset to false first, so a config without "1" turns it off again.
		Singleton<DebugManager>.Instance.LoginTrackFlag = false;
		if ("1" == getAppConfig.Recv.Update.LoginTrackFlag) {
			Singleton<DebugManager>.Instance.LoginTrackFlag = true;
		}

		Singleton<DebugManager>.Instance.BugCollectFlag = false;
		if ("1" == getAppConfig.Recv.Update.BugCollectFlag) {
			Singleton<DebugManager>.Instance.BugCollectFlag = true;
		}

		// Maintenance needs both the flag and a non-empty message; it hides the tip and returns,
		// so no update check or download follows.
		if ("1" == getAppConfig.Recv.Update.isMaintain && !string.IsNullOrEmpty(getAppConfig.Recv.Update.MaintainContent)) {
			DateTime dateTime;
			
			try {
				// If EndTime cannot be parsed, the current local time is used instead and the
				// error is logged.
				dateTime = DateTime.Parse(getAppConfig.Recv.Update.EndTime);
			} catch (Exception e) {
				dateTime = DateTime.Now;
				Debug.LogError(e);
			}
			
			LoginServerMaintain.Data data = new LoginServerMaintain.Data();
			data.MaintainContent = getAppConfig.Recv.Update.MaintainContent;
			// For example, an end time of 12:00 with UtcNow at 16:30 gives 12:00 minus 11:30, so
			// RemainingSeconds is 1800.
			data.RemainingSeconds = (int)(dateTime - DateTime.UtcNow.AddHours(-5)).TotalSeconds;
			
			transform.root.BroadcastMessage(MessageID.LoginMsg.ShowServerMaintain.ToString(), data);
			
			HideTip();
			return;
		}

		// The forced update is checked before the optional prompt, and each needs a non-empty
		// version, an older bundle and a message; both branches end the flow without requesting
		// CDN data.
		if (!string.IsNullOrEmpty(getAppConfig.Recv.Update.VersionCompel) &&
		    GetVersionToNumber(PlayerSettingManager.Instance.BundleVersion) < GetVersionToNumber(getAppConfig.Recv.Update.VersionCompel) &&
		    !string.IsNullOrEmpty(getAppConfig.Recv.Update.CompelContent)) {
			
			LoginServerUpdate.Data data = new LoginServerUpdate.Data();
			data.UpdateURL = getAppConfig.Recv.Update.Url;
			data.CompelContent = getAppConfig.Recv.Update.CompelContent;
			data.Compel = true;
			
			transform.root.BroadcastMessage(MessageID.LoginMsg.ShowServerUpdate.ToString(), data);
			
			HideTip();
		} else if (!string.IsNullOrEmpty(getAppConfig.Recv.Update.VersionPrompt) &&
		           GetVersionToNumber(PlayerSettingManager.Instance.BundleVersion) < GetVersionToNumber(getAppConfig.Recv.Update.VersionPrompt) &&
		           !string.IsNullOrEmpty(getAppConfig.Recv.Update.Content)) {

			LoginServerUpdate.Data data = new LoginServerUpdate.Data();
			data.UpdateURL = getAppConfig.Recv.Update.Url;
			data.Content = getAppConfig.Recv.Update.Content;
			data.Compel = false;
			
			transform.root.BroadcastMessage(MessageID.LoginMsg.ShowServerUpdate.ToString(), data);
			
			HideTip();
		}
		else {
			// LoadingAnimation Show
			Singleton<LoadingAnimationManager>.Instance.Show();

			// Reached only when there is no maintenance and no update notice, so only this path
			// continues toward login.
			RequestCDNData();
		}
	}

	/// <summary>
	/// Requests the CDN data.
	/// </summary>
	private void RequestCDNData()
	{
		// ㅎㅎㅎ JALVEDOR
		Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.ResourceInfoConnect);

		// CDN 서버 역시 Login 서버 밑에 /connect.json이 있다고 가정하자.
		Singleton<NetworkManager>.Instance.WWW(CONNECT_JSON, CryptographyKey.WebJson, RecvWebServerCheck);
	}

	/// <summary>
	/// Gets the index of a Version.
	/// </summary>
	/// <returns>The version to number.</returns>
	/// <param name="version">Version.</param>
	private int GetVersionToNumber(string version)
	{
		// A missing version counts as 0, so an empty server version never triggers an update.
		if (string.IsNullOrEmpty(version)) {
			return 0;
		}
		
		string[] versionList = version.Split('.');
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < versionList.Length; i++)
		{
			// Each part is padded to three digits, so "1.2.3" becomes "001002003" and returns
			// 1002003; the results compare part by part only when both strings have the same
			// number of parts.
			sb.Append(string.Format("{0:000}", Convert.ToInt32(versionList[i])));
		}
		// A non-numeric part makes Convert.ToInt32 throw, and four or more parts can exceed the
		// Int32 range, which also throws.
		return Convert.ToInt32(sb.ToString());
	}

	/// <summary>
	/// Recvs the web server check.
	/// </summary>
	/// <param name="json">Json.</param>
	private void RecvWebServerCheck(string json)
	{
		// A null result counts as a failed check and falls through to the retry branch below.
		_serverCheck = JsonReader.Deserialize<ServerCheck>(json);

		if (_serverCheck != null) {
			// アプリケーションの最新バージョンに変更後、ログインしてください。
			if (GetVersionToNumber(PlayerSettingManager.Instance.BundleVersion) < GetVersionToNumber(_serverCheck.version)) {
				// Raised when the installed bundle is older than the server's version; closing the
				// popup quits the app.
				Singleton<PopupManager>.Instance.ShowMessage("This version of the application has been changed. Please log in after the update.", PopupTitle.Inbox, PopupType.OK, delegate(bool yes) {
					Application.Quit();
				});
			}
			else if (string.Empty != _serverCheck.server_notice) {
				// Any notice that differs from string.Empty, including null, shows this popup, and
				// loading continues only after the user confirms.
				Singleton<PopupManager>.Instance.ShowMessage(_serverCheck.server_notice, PopupTitle.None, PopupType.OK, delegate(bool yes) {
					if (yes) {
						Singleton<BannerManager>.Instance.GetBannerInfo(_serverCheck.banner);
						Singleton<NoticeManager>.Instance.GetNoticeInfo(_serverCheck.notice);
						Singleton<NetworkManager>.Instance.WWW(_serverCheck.data, CryptographyKey.WebJson, RecvWebData);
					} else {
						Application.Quit();
					}
				});
			}
			else {
				// BannerInfo
				Singleton<BannerManager>.Instance.GetBannerInfo(_serverCheck.banner);
				Singleton<NoticeManager>.Instance.GetNoticeInfo(_serverCheck.notice);

				// AssetBundleInfo.zip 및 루트에 있는 리소스를 서버에서 다운 받을 시에는 Progress 초기화를 해줘야한다.
				Singleton<NetworkManager>.Instance.WWW(_serverCheck.data, CryptographyKey.WebJson, RecvWebData);
			}
		}
		else {
			// With the count starting at 5, the first four failures retry after 1 second and the
			// fifth shows the reconnect popup.
			_checkCount--;

			if (0 >= _checkCount) {
				Singleton<PopupManager>.Instance.ShowMessage("You've disconnected. Please login again.", PopupTitle.Inbox, PopupType.YesOrNo, delegate(bool yes) {
					if (yes) {
						// Choosing yes reconnects to the game server, and declining quits the app.
						Singleton<NetworkManager>.Instance.Reconnect(NetworkManager.ServerType.Game);
					} else {
						Application.Quit();
					}
				});
			} else {
				StartCoroutine(LoadingStart(1.0f));
			}
		}
	}

	/// <summary>
	/// Recvs the web data.
	/// </summary>
	/// <param name="json">Json.</param>
	private void RecvWebData(string json)
	{
		// LoadWebZipData calls LoadedData when it finishes, which continues the chain.
		LocalDataManager.Instance.LoadWebZipData(json, LoadedData);
	}

	/// <summary>
	/// Loadeds the data.
	/// </summary>
	private void LoadedData()
	{
		ShowTip();

		// When local data already exists, loading ends here; otherwise the asset list is fetched
		// using the resource field of the stored server check.
		if (Singleton<ResourceManager>.Instance.HasLocalData()) {
			transform.root.BroadcastMessage(MessageID.LoginMsg.LoadingEnd.ToString());
		}
		else {
			// 다운로드 받을 List
			Singleton<ResourceManager>.Instance.GetAssetInfo(_serverCheck.resource, LoadedAssetInfo);
		}
	}

	/// <summary>
	/// Loadeds the asset info.
	/// </summary>
	/// <param name="newUpdate">If set to <c>true</c> new update.</param>
	private void LoadedAssetInfo(bool newUpdate)
	{
		// A new update needs the user's consent; declining quits the app, while no update starts
		// the bundle load without asking.
		if (newUpdate) {
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Download_New, delegate(bool yes) {
				if (yes) {
					// ㅎㅎㅎ JALVEDOR
					Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.DownloadResource);
					
					transform.root.BroadcastMessage(MessageID.LoginMsg.LoadingBegin.ToString());
					
					RequestLoadingAsset();
				} else {
					Application.Quit();
				}
			});
		} else {
			RequestLoadingAsset();
		}
	}

	/// <summary>
	/// Requests the loading asset.
	/// </summary>
	private void RequestLoadingAsset()
	{
		// The first callback reports progress while bundles load, and the second ends the loading
		// screen.
		Singleton<ResourceManager>.Instance.StartLoadAssetBundle(LoadingAssetBundle, LoadedAssetBundle);
	}

	/// <summary>
	/// Loads the asset bundle.
	/// </summary>
	/// <param name="progress">Progress.</param>
	/// <param name="currentNum">Current number.</param>
	/// <param name="totalNum">Total number.</param>
	private void LoadingAssetBundle(float progress, int currentNum, int totalNum)
	{
		transform.root.BroadcastMessage(MessageID.LoginMsg.SetCurrentFileNumber.ToString(), currentNum);
		transform.root.BroadcastMessage(MessageID.LoginMsg.SetMaxFileNumber.ToString(), totalNum);

		// File counts are always forwarded, but progress only within the range above 0 up to 1.
		if (0 < progress && 1 >= progress) {
			transform.root.BroadcastMessage(MessageID.LoginMsg.SetProgress.ToString(), progress);
		}
	}

	/// <summary>
	/// Loadeds the asset bundle.
	/// </summary>
	private void LoadedAssetBundle()
	{
		transform.root.BroadcastMessage(MessageID.LoginMsg.LoadingEnd.ToString());
	}

	/// <summary>
	/// Inits the data.
	/// </summary>
	private void InitData()
	{
	}

	/// <summary>
	/// 씬 이동
	/// </summary>
	private void NextScene()
	{
		Singleton<LoadingAnimationManager>.Instance.Hide();

		// If StartNextMainTutorial returns false, no tutorial is pending, so the chat rooms are
		// joined and the Lobby scene loads.
		if (!_nextScene) {

			// main tutorial start.
			if(!Singleton<SceneManager>.Instance.StartNextMainTutorial()) {
				// 유저 채팅
				LogManager.Instance.JoinChatRoom(LogManager.Instance.UserChatId);
				// 길드 채팅
				LogManager.Instance.JoinGuildChat();
				// scene 이동
				Singleton<SceneManager>.Instance.LoadScene("Lobby", null, false);
			}

			_nextScene = true;
		}
	}

	/// <summary>
	/// 로그인 결과
	/// </summary>
	private void ResultLogin(bool tutorialClear)
	{
		// 필요한 key 값을 요청한다.
		RequestSignedKey();

		_tutorialClear = tutorialClear;

		// 튜토리얼 클리어된 유저
		if (tutorialClear) {
			// LoadingAnimation Show
			Singleton<LoadingAnimationManager>.Instance.Show(-1, true);

			// 로그 매니져
			LogManager.Instance.Init();

			// A user who has already cleared the tutorial gets all three main tutorial steps
			// marked as cleared before the data list is requested; its callback later leads to
			// NextScene through Update.
			Singleton<SceneManager>.Instance.ClearTutorial(TutorialManager.Index.Tutorial_Main_1);
			Singleton<SceneManager>.Instance.ClearTutorial(TutorialManager.Index.Tutorial_Main_2);
			Singleton<SceneManager>.Instance.ClearTutorial(TutorialManager.Index.Tutorial_Main_3);

			// 데이터 초기화 및 로딩
			Singleton<UserManager>.Instance.RequsetDataList(ResultRequsetDataList);
		}
		else {
			// LoadingAnimation Hide
			Singleton<LoadingAnimationManager>.Instance.Hide(false);

			// A user who has not cleared the tutorial gets the three steps reset and the next main
			// tutorial started here, with no data list request and no NextScene.
			Singleton<SceneManager>.Instance.ResetTutorial(TutorialManager.Index.Tutorial_Main_1);
			Singleton<SceneManager>.Instance.ResetTutorial(TutorialManager.Index.Tutorial_Main_2);
			Singleton<SceneManager>.Instance.ResetTutorial(TutorialManager.Index.Tutorial_Main_3);

			// tutorial start.
			Singleton<SceneManager>.Instance.StartNextMainTutorial();
		}
	}

	/// <summary>
	/// Show Tip
	/// </summary>
	private void ShowTip() {
		// LoadingAnimation Show
		Singleton<LoadingAnimationManager>.Instance.OffCollider();

		// Reads tip entry 0, and the tip UI is shown only when that entry exists.
		GameTipData data = LocalDataManager.Instance.TryGetData<GameTipData>(LocalDataManager.Type.GameTip, 0);
		if (data != null) {
			transform.root.BroadcastMessage(MessageID.LoginMsg.ShowLoginTip.ToString());
			transform.root.BroadcastMessage(MessageID.LoginMsg.SetTipList.ToString(), data.TipList);
		}
	}

	/// <summary>
	/// Hide Tip
	/// </summary>
	private void HideTip() {
		transform.root.BroadcastMessage(MessageID.LoginMsg.HideLoginTip.ToString());
	}

	/// <summary>
	/// 데이터 로딩 완료
	/// </summary>
	private void ResultRequsetDataList()
	{
		Debug.Log("ResultRequsetDataList");
		// Only sets the flag; Update calls NextScene on its next frame.
		_checkNextScene = true;
	}
}
