/*
 * Shows the stage clear or failed popup and hands it the RootingData; CloseTweenEnd destroys this
 * object.
 */
using UnityEngine;

public class ClearDataReceiver : MonoBehaviour {

    public GameObject ClearPopup;
    public GameObject FailedPopup;

    public void SetClearData(RootingData data) {
        ClearPopup.SetActive(true);
        ClearPopup.transform.localScale = Vector3.one;

        // Data is passed only if the popup is really active, which also needs its parents to be
        // active.
        if(ClearPopup.activeInHierarchy) {
            ClearPopup.GetComponent<NormalStageClearPopup>().SetData(data);
        }

    }

    public void SetFailedData(RootingData data) {
        FailedPopup.SetActive(true);
        FailedPopup.transform.localScale = Vector3.one;

        if(FailedPopup.activeInHierarchy) {
            FailedPopup.GetComponent<NormalStageFailedPopup>().SetData(data);
        }
    }


    void CloseTweenEnd() {
        Destroy(gameObject);
    }
	
	

}
