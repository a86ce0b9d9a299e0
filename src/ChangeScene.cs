/*
 * Button handlers for leaving a stage: GoToLobby opens the Worldmap scene in stage view, on the
 * local after the selected one. SceneReload reloads the current level.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour {
    public ChangeScene() { }

    public void GoToLobby() {
        WorldmapScene.StageView = true;
        WorldmapScene.LocalIndex = StageInfoManager.Instance.GetNextLocal(StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
            StageInfoManager.Instance.StageNormal.SelectedAreaIndex,
            StageInfoManager.Instance.StageNormal.SelectedStageIndex);

        Singleton<SceneManager>.Instance.LoadScene("Worldmap", null, false);
    }

    public void SceneReload() {
        Application.LoadLevel(Application.loadedLevel);
    }
}
