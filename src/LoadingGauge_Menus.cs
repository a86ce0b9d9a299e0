/*
 * Shows a wait panel and fills a gauge texture with an async scene load's progress each frame,
 * then empties the gauge and hides the panel once the load is done.
 */
using UnityEngine;
using System.Collections;

public class LoadingGauge_Menus : MonoBehaviour {

    public GameObject waitPanel;

    public UITexture LoadingGauge;

	public void DrawLoadingGauge(AsyncOperation loadScene)
    {
        StartCoroutine("Draw", loadScene);
    }

    IEnumerator Draw(AsyncOperation loadScene)
    {
        waitPanel.SetActive(true);

        while (!loadScene.isDone)
        {
            LoadingGauge.fillAmount = loadScene.progress;
            yield return null;
        }

        LoadingGauge.fillAmount = 0;

        if (waitPanel.activeInHierarchy)
            waitPanel.SetActive(false);
        
    }

}
