/*
 * Opens the stage pause popup, but only while IsEnable is true. Awake clears the flag,
 * FinishActionWaveNotice sets it, and ActionWaveClear and QuestClear clear it. Pause stops
 * StageTime, loads the popup prefab once under UIRoot, shows it and broadcasts OpenPausePopup;
 * tutorial stages skip all of this. EscapeScene acts as a toggle, and OnApplicationPause sends
 * system pauses through Pause.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    public bool IsEnable { get; set; }

    public Transform UIRoot;

    private GameObject _pausePopup;

    public void Awake()
    {
        IsEnable = false;
    }

    public void Pause()
    {
        // While disabled nothing happens, and that includes pauses that arrive through
        // OnApplicationPause.
        if( false == IsEnable )
            return;

        switch( StageInfoManager.Instance.CurrentStageType )
        {
        // Tutorial stages ignore pause entirely: time keeps running and no popup is created.
        case StageInfoManager.StageType.Tutorial_1:
        case StageInfoManager.StageType.Tutorial_2:
            break;

        default :
            StageTime.Stop();

            // The popup is built only on the first pause; later pauses reactivate the same object.
            if( null == _pausePopup )
            {
                _pausePopup = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, "StagePopupPanel");
                _pausePopup.transform.parent = UIRoot;
                _pausePopup.transform.localScale = Vector3.one;
            }
            _pausePopup.SetActive( true );
            _pausePopup.transform.localPosition = Vector3.zero;
            // BroadcastMessage calls a method with this name on every component in the whole
            // hierarchy under this object's root.
            transform.root.BroadcastMessage(MessageID.StageMsg.OpenPausePopup.ToString());
            break;
        }
    }

    void FinishActionWaveNotice()
    {
        IsEnable = true;
    }

    void ActionWaveClear()
    {
        IsEnable = false;
    }

    void QuestClear()
    {
        IsEnable = false;
    }

    void OnApplicationPause(bool pause)
    {
        // 게임 중 home버튼이나 파워 버튼을 누르면 호출 된다.
        if(pause)
            Pause();
    }

    void EscapeScene()
    {
        // 1포즈를 눌렀을 때
        if( null == _pausePopup )
        {
            Pause();
        }
        else
        {
            // The popup is hidden directly here rather than through PausePopup.Close, so
            // StageTime.Start must be called here to undo the Stop done in Pause.
            if( _pausePopup.activeSelf )
            {
                // 1포즈 상태
                StageTime.Start();
                _pausePopup.SetActive(false);
            }
            else
            {
                // 1포즈가 안된 상태
                Pause();
            }
        }
    }
}
