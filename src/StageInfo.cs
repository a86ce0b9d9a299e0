/*
 * Shows stage gains, difficulty, wave progress, chat text and elapsed play time. The timer runs
 * between StartGame and StopTime, and OpenPausePopup broadcasts the wave and time values for the
 * pause popup.
 */
using UnityEngine;

public class StageInfo : MonoBehaviour
{
    public UILabel Monster;    
    public UILabel Rune;
    public UILabel Upgrade;
    public UILabel Guild;
    public UILabel Gold;

    public GameObject[] DifficultyLevel;
    public UILabel WaveValue;
    public UILabel TimeValue;
    public UILabel ChatValue;
    
    private bool _isTimeUpdate;
    private float _sec;
    private int _time;

    private int _curWave;
    private int _maxWave;

    void Awake()
    {
        for (int i = 0; i < DifficultyLevel.Length; ++i)
        {
            DifficultyLevel[i].gameObject.SetActive(false);
        }
    }

    public void SetGainMonster(int value)
    {        
        Monster.text = value.ToString();
    }

    public void SetGainRune(int value)
    {        
        Rune.text = value.ToString();
    }

    public void SetGainUpgrade(int value)
    {        
        Upgrade.text = value.ToString();
    }

    public void SetGainGuildStuff(int value)
    {        
        Guild.text = value.ToString();
    }

    public void SetGainCoin(int value)
    {
        Gold.text = value.ToString();
    }

    /// <summary>
    /// Only the marker for the given level is shown; level value 1 maps to element 0.
    /// </summary>
    void SetDifficultyLevel(Type_StageDifficultyLevelIndex level)
    {        
        for(int i = 0; i < DifficultyLevel.Length; ++i)
        {
            DifficultyLevel[i].gameObject.SetActive(false);
        }
        
        DifficultyLevel[(int)level - 1].SetActive(true);
    }
    
    /// <summary>
    /// Either wave setter rewrites the whole label, for example 3/10, using the other value as last
    /// set, which is 0 before any set.
    /// </summary>
    void SetCurWave(int value)
    {
        _curWave = value;
        WaveValue.text = _curWave.ToString() + "/" + _maxWave.ToString();
    }
    
    void SetMaxWave(int value)
    {
        _maxWave = value;
        WaveValue.text = _curWave.ToString() + "/" + _maxWave.ToString();
    }

    void SetChat(string value)
    {
        ChatValue.text = value;
    }

    void StartGame(int wave)
    {
        _isTimeUpdate = true;
    }
    
    void StopTime()
    {
        _isTimeUpdate = false;
    }

    /// <summary>
    /// Counts whole seconds on unscaled time, so the clock keeps counting while timeScale is 0.
    /// Resetting _sec to 0 drops any fraction past one second.
    /// </summary>
    private void Update() 
    {        
        if (_isTimeUpdate) {
            _sec += Time.unscaledDeltaTime;
            if (1 <= _sec) {
                _time++;

                TimeValue.text = GetStringTime(_time);
                
                _sec = 0;
            }
        }
    }

    private void OpenPausePopup() {
        // 팝업 안으로 정보 다시 보냄
        PausePopupData data = new PausePopupData();        
        data.GameInfoValue = new PausePopupData.GameInfo() { CurrentWave = _curWave, MaxWave = _maxWave, TimeValue = GetStringTime(_time) };        
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPausePopupInfo.ToString(), data);
    }

    /// <summary>
    /// 3725 seconds gives 01:02:05; hours do not wrap.
    /// </summary>
    private string GetStringTime(int time) {
        int hour = time / 3600;
        int min = (time / 60) % 60;
        int sec = time % 60;
        return hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
    }
}
