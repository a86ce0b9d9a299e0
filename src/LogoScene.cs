/*
 * Prepares the app at launch. Awake applies the player, frame rate, touch and immersive-mode
 * settings. Start then waits two seconds and caps the screen height. On Android it makes sure the
 * main expansion file is present, fetching it if needed, and polls until it appears before loading
 * the Start scene. Off Android, an error popup quits the app.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Logo scene.
/// </summary>
public class LogoScene : MonoBehaviour
{
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// ㅎㅎㅎ JALVEDOR
		Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.AppStart);

		// Setting
		PlayerSettingManager.Instance.Setting();
		// vSync
		QualitySettings.vSyncCount = 0;
		// 30 fps
		Application.targetFrameRate = 30;
		// 멀티터치
		Input.multiTouchEnabled = false;
		// 몰입형 모드
		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
	}
	
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(2);

		// 화면 너비 설정
		Util.Screen.OriginWidth = Screen.width;
		// The original size is recorded before any resolution change.
		Util.Screen.OriginHeight = Screen.height;
		
		// Heights above 720 are scaled down with the aspect kept, so 1920x1080 becomes 1280x720.
		if(Screen.height > 720)
			Screen.SetResolution(Screen.width * 720 / Screen.height, 720, true);
		
		if (GooglePlayDownloader.RunningOnAndroid())
		{
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			if (expPath == null)
			{
				Debug.Log("External storage is not available!");

				Singleton<PopupManager>.Instance.ShowErrorMessage("Error : External storage is not available!", delegate(bool yes){
					Application.Quit();
				});
			}
			else
			{
				string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

				Debug.Log("Main = ..." + ((mainPath == null)?(" NOT AVAILABLE"):(mainPath.Substring(expPath.Length))));

				if (mainPath == null)
				{
					// With no main expansion file found, the path is cleared and a fetch starts,
					// and the poll below waits for it.
					GooglePlayDownloader.DeleteMainOBBPath(expPath);
					Debug.Log ("FetchOBB");
					GooglePlayDownloader.FetchOBB();
				}
			}
			// This also starts when the expansion path is null, alongside the error popup.
			StartCoroutine(CheckOBBFile());
		}
		else
		{
			Singleton<PopupManager>.Instance.ShowErrorMessage("Error : Failed RunningOnAndroid!", delegate(bool yes){
				Application.Quit();
			});
		}
	}

	private IEnumerator CheckOBBFile() {
		Debug.Log("CheckOBBFile 1");
		do
		{	
			Debug.Log("CheckOBBFile 2");
			
			// Checks every 0.1 seconds, with no limit, until the main expansion path resolves.
			yield return(new WaitForSeconds(0.1f));
		} while (GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()) == null);

		Debug.Log("LoadLevel Start");

		Application.LoadLevel("Start");
	}

	void Update()
	{	        
        // Unity reports the Android back key as Escape, so pressing back on this screen quits the
        // app.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}
}
