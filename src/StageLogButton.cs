/*
 * Opens the log popup with stage time stopped, unless IsEnable is false or the stage is one of the
 * two tutorials. ClosedLog restarts stage time.
 */
using UnityEngine;

public class StageLogButton : MonoBehaviour {
    public bool IsEnable = true;

    public void ClickLog() {
        if (!IsEnable) {
            return;
        }

        switch (StageInfoManager.Instance.CurrentStageType) {
            case StageInfoManager.StageType.Tutorial_1:
            case StageInfoManager.StageType.Tutorial_2:
                break;

            default:
                StageTime.Stop();
                Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.Log, null);
                break;
        }
    }

    private void ClosedLog() {
        StageTime.Start();
    }
}
