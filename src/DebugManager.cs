/*
 * Debug and analytics helper. It times operations with one stopwatch per Index, writes colored
 * lines to an on-screen DebugPanel when one is in the scene, posts error reports, and sends
 * step-tracking requests that carry the time since the previous step. Init finds the panel and
 * builds the stopwatch list. Begin and End call Init themselves, but the other log methods only
 * write once a panel has been found. TimeElapsedCheck is a separate timer that any caller can
 * create. Network sends depend on LoginTrackFlag and BugCollectFlag, while the Unity log lines are
 * written regardless.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics;

public class DebugManager : Singleton<DebugManager>
{
    /// <summary>
    /// Step codes sent as the step number in tracking requests. The values are integers from 1000
    /// upward.
    /// </summary>
    public enum JALVEDORLogStep
    {
        AppStart = 1000,			        // アプリが起動した時点（Unityのアプリ導入で）
        AppConfig = 1001,			        // アプリのダウンロードが完了した時点
        Tutorial_1 = 1002,			        // チュートリアル、ステップ１
        Tutorial_2 = 1003,			        // チュートリアル、ステップ２
        Tutorial_3 = 1004,			        // チュートリアル、ステップ３
        Tutorial_4_2 = 1005,		        // チュートリアル、ステップ４で２回目の戦闘＊最後の戦闘終了後 
        ResourceInfoConnect = 1006,	        // ReourceInfoServerへの接続完了
        DownloadResource = 1007,	        // リソースのダウンロード完了
        LoginServerConnect = 1008,	        // LoginServerへの接続完了
        GameServerConnect = 1009,	        // GameServerへの接続完了
        Home = 1010,				        // ホーム画面に遷移した時点
        Battle = 1011,				        // 戦闘画面に遷移した時点
        Guild = 1012,				        // ギルド画面に遷移した時点
        Hire = 1013,				        // ハイアー画面に遷移した時点
        Heroes = 1014,				        // ヒーローズ画面に遷移した時点
        Pets = 1015,				        // ペット画面に遷移した時点
        RuneList = 1016,			        // ルーン画面に遷移した時点
        ItemList = 1017,			        // アイテム画面に遷移した時点
        HeroAlbum = 1018,			        // ヒーローズアルバム画面に遷移した時点
        PetAlbum = 1019,			        // ペットアルバム画面に遷移した時点
        GemStore = 1020,			        // ジェムストア画面に遷移した時点
        Medal = 1021,				        // メダル画面に遷移した時点
        Story = 1022,				        // ストーリー画面に遷移した時点
        Profile = 1023,				        // プロフィール画面に遷移した時点
        ChatRoom = 1024,			        // チャットルーム画面に遷移した時点
        NormalStageStart = 1025,	        // 本線ステージ開始
        NormalStageFail = 1026,		        // 本線ステージ、結果Fail
        NormalStageClear = 1027,	        // 本線ステージ、結果Clear
        GuildStageStart = 1028,		        // ギルドステージ開始
        GuildStageFail = 1029,		        // ギルドステージ、結果Fail
        GuildStageClear = 1030,		        // ギルドステージ、結果Clear
        TutorialStageStart = 1031,	        // チュートリアルステージ開始
        TutorialStageClear = 1032,	        // チュートリアルステージ、結果Clear
        EventStageStart = 1033,		        // イベントステージ開始
        EventStageFail = 1034,		        // イベントステージ、結果Fail
        EventStageClear = 1035,		        // イベントステージ、結果Clear
        DailyStageStart = 1036,		        // デイリーステージ開始
        DailyStageFail = 1037,		        // デイリーステージ、結果Fail
        DailyStageClear = 1038,		        // デイリーステージ、結果Clear
    }

	/// <summary>
	/// Each value below Max selects one stopwatch in _check. Max sets how many stopwatches Init
	/// creates, so it must stay last.
	/// </summary>
	public enum Index
	{
		Scene = 0,
		Packet = 1,
		WWW = 2,
		WWW_Image = 3,
		WWW_Data = 4,
		Log = 5,
		Log_Box = 6,
		Log_Box_Create = 7,
		Log_Box_Info = 8,
		Log_Box_Test = 9,
		Max = 10,
	}

	/// <summary>
	/// Measures one span between Begin and End, tagged by an index so that End only counts when it
	/// matches the Begin. The stopwatch keeps running after End.
	/// </summary>
	public class TimeElapsedCheck
	{
		public enum Type
		{ 
			Sec				= 0,
			Millisecond,
		}

		int _checkIndex = 0;
		Type _checkType = 0;
		string _lastElapsedTime = string.Empty;
		Stopwatch _stopWatch = new Stopwatch();

		public TimeElapsedCheck(Type checkType = Type.Sec)
		{
			this._checkType = checkType;
			this.Begin(0);
		}

		public void Begin(int checkIndex = 0)
		{
			this._stopWatch.Reset();
			this._stopWatch.Start();
			this._checkIndex = checkIndex;
			_lastElapsedTime = string.Empty;
		}

		public int End(int checkIndex = 0)
		{
			int elapsedTime = -1;
			// A mismatched index returns -1. After a match _checkIndex becomes -1, so a repeated
			// End(0) also returns -1 until Begin is called again.
			if (_checkIndex == checkIndex)
			{
				elapsedTime = (int)_stopWatch.ElapsedMilliseconds;
				switch (_checkType)
				{
					case Type.Sec:
						// Whole minutes and seconds: 125300 ms gives sec 125, min 2 and _sec 5, so
						// the text is "2m 5s".
						int sec = elapsedTime / 1000;
						int min = sec / 60;
						int _sec = sec % 60;
						_lastElapsedTime = min + "m " + _sec + "s";
						break;
					case Type.Millisecond:
						// Seconds with fractions: 1234 ms gives "1.234s".
						_lastElapsedTime = _stopWatch.ElapsedMilliseconds / 1000d + "s";
						break;
				}
				_checkIndex = -1;
			}

			return elapsedTime;
		}

		public string GetLastElapsedTime()
        {
			return _lastElapsedTime;
		}
	}

	/// <summary>
	/// Created when the class loads, so it starts timing at once with index 0 and reports in
	/// fractional seconds.
	/// </summary>
	public static TimeElapsedCheck GlobalTimeElapsedCheck = new TimeElapsedCheck(TimeElapsedCheck.Type.Millisecond);

	public static TimeElapsedCheck TimeElapsedCheckStart(TimeElapsedCheck.Type checkType = TimeElapsedCheck.Type.Sec)
	{
		return new TimeElapsedCheck(checkType);
	}

	private List<Stopwatch> _check = new List<Stopwatch>();
	private DateTime _JALVEDORLogLastTime;
	private DebugPanel _debugPanel = null;
	private string _logText;
	private bool _init = false;
	private bool _debugLog = true;
	public bool LoginTrackFlag = false;
	public bool BugCollectFlag = false;
	
	public void Init()
	{
		if (_init)
		{
			return;
		}
		// The flag is set before the work so that repeated calls do nothing. The panel is looked
		// up only once, so a panel added later is not found.
		_init = true;

		var debugPanelObj = GameObject.Find("DebugPanel");
		if (null != debugPanelObj)
		{
			_debugPanel = debugPanelObj.GetComponent<DebugPanel>();
		}

		// One stopwatch per Index value below Max, which Begin and End index directly.
		for (int i = 0; i < (int)Index.Max; i++)
		{
			_check.Add(new Stopwatch());
		}

        _JALVEDORLogLastTime = DateTime.Now;
	}

	public void Begin(Index index, string log = null)
	{
		if (!_debugLog)
		{
			return;
		}

		Init();
		_check[(int)index].Reset();
		_check[(int)index].Start();

		if (null != log && _debugPanel != null)
		{
			// Bracketed hex color tags wrap the text, closed by [-].
			this._debugPanel.Add(Util.Timestamp.UtcTime() + " " + "[0099FF]"+log + "[-]");
		}
	}

	public void End(Index index, string log)
	{
		if (!_debugLog)
		{
			return;
		}

		Init();
		_check[(int)index].Stop();
		// Elapsed milliseconds are divided by 1000 and shown with four decimals, so 1234 ms
		// becomes "1.2340s". When a panel exists, the text is rebuilt inside a green tag.
		_logText = (log + " [" + (_check[(int)index].ElapsedMilliseconds / 1000.0f).ToString("F4") + "s]");
		
		if (null != _debugPanel)
		{
			_logText = (log + "[00FF00]" + " [" + (_check[(int)index].ElapsedMilliseconds / 1000.0f).ToString("F4") + "s][-]");
			this._debugPanel.Add(Util.Timestamp.UtcTime() + " " + "[6699FF]"+_logText + "[-]");
		}
	}

	public void Log(string log)
	{
		if (!_debugLog)
		{
			return;
		}

		if (null != _debugPanel)
		{
			this._debugPanel.Add(Util.Timestamp.UtcTime() + " " + log);
		}
	}

	public void LogError(string log)
	{
		if (!_debugLog)
		{
			return;
		}

		if (null != _debugPanel)
		{
			this._debugPanel.Add(Util.Timestamp.UtcTime() + " " + "[FF0000]" + log + "[-]");
		}
	}

	public void LogConnetInfo(string log)
	{
		if (!_debugLog)
		{
			return;
		}

		if (null != _debugPanel)
		{
			this._debugPanel.Add(Util.Timestamp.UtcTime() + " " + "[FF00FF]" + log + "[-]");
		}
	}

	public void SendBug(string Title, int index, string ex)
	{
		UnityEngine.Debug.Log("[error]:" + Title + ":" + index + ":" + ex);

		if (!BugCollectFlag)
        {
			return;
        }

		// No report is sent until the user has an Id.
		if (string.IsNullOrEmpty(Singleton<UserManager>.Instance.JALVEDORInfo.Id))
		{
			return;
		}
		var url = "http://bugcollect.example/bugcollect.php ";
		WWWForm form = new WWWForm();
		form.AddField("g_id", Singleton<UserManager>.Instance.JALVEDORInfo.GameId );
		// The index is appended to the title in parentheses: title "Load" and index 3 give
		// "Load(3)".
		form.AddField("b_title", Title+"("+index.ToString()+")");

        string bInfo = string.Empty;
        if (ex != null)
            bInfo = ex;

		form.AddField("b_info", bInfo);
        form.AddField("b_type", "error");
		form.AddField("b_device_mode", Singleton<UserManager>.Instance.JALVEDORInfo.DeviceType);
		form.AddField("b_version_name", PlayerSettingManager.Instance.BundleVersion);
		form.AddField("return_format", "json");

		StartCoroutine(this.WWWSendBug(url, form));
	}

	private IEnumerator WWWSendBug(string url, WWWForm form)
	{
		WWW w = new WWW(url, form);
		yield return w;

		if (!string.IsNullOrEmpty(w.error))
		{
		}
	}
	
	public void SendJALVEDORLog( JALVEDORLogStep step )
    {
		UnityEngine.Debug.Log("[step]:" + (int)step);
		if (!LoginTrackFlag)
		{
			return;
		}

		if (string.IsNullOrEmpty(Singleton<UserManager>.Instance.JALVEDORInfo.GameId))
		{
			return;
		}

		// newbie is 1 when no NewbieCheck time is stored or the stored time is under 24 hours old.
		// It is 0 when that time is older or cannot be parsed.
		bool newbieCheck = true;
		if (string.Empty != UnityEngine.PlayerPrefs.GetString("NewbieCheck", string.Empty))
		{
			newbieCheck = false;
			try
			{
				DateTime lastTime = DateTime.Parse(UnityEngine.PlayerPrefs.GetString("NewbieCheck", string.Empty));
				if (24 > (DateTime.Now - lastTime).TotalHours)
				{
					newbieCheck = true;
				}
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(ex);
			}
		}

		// 送るデータ作成
		string url = "http://userview.example:8088/?";
		StringBuilder urlBuilder = new StringBuilder();
		urlBuilder.Append(url);
		urlBuilder.Append("game_id=");
		urlBuilder.Append(Singleton<UserManager>.Instance.JALVEDORInfo.GameId);
		urlBuilder.Append("&cookie_id=");
		urlBuilder.Append(Singleton<UserManager>.Instance.JALVEDORInfo.AndroidId);
		urlBuilder.Append("&session_id=");
		urlBuilder.Append(PlayerPrefs.GetString("GameUUID", string.Empty));
		urlBuilder.Append("&newbie=");
		urlBuilder.Append((newbieCheck) ? "1" : "0");
		urlBuilder.Append("&step=");
		urlBuilder.Append((int)step);
		urlBuilder.Append("&timer=");
		// timer is the whole seconds since the previous send, or since Init set the time for the
		// first send, and 0 for AppStart. The time is reset on every send that gets this far.
		if (JALVEDORLogStep.AppStart == step)
		{
			urlBuilder.Append("0");
		}
		else
		{
			urlBuilder.Append((int)(DateTime.Now - _JALVEDORLogLastTime).TotalSeconds);
		}
		_JALVEDORLogLastTime = DateTime.Now;
		urlBuilder.Append("&account=");
		urlBuilder.Append(Singleton<UserManager>.Instance.JALVEDORInfo.Id);
		urlBuilder.Append("&client_type=");
		urlBuilder.Append("1");

		StartCoroutine(this.WWWSendJALVEDORLog(urlBuilder.ToString()));
	}

	private IEnumerator WWWSendJALVEDORLog(string url)
	{
		WWW w = new WWW(url);
		yield return w;
		if (!string.IsNullOrEmpty(w.error))
		{
		}
	}
}
