/*
 * Runs the tool's main screen. It keeps an output folder path in a JSON settings file and switches
 * between the setting, main and battle panels. It can also load the Stage scene additively into
 * the tool. Confirming the setting panel exports each local data table to that folder and saves
 * the path. Opening the main panel then reloads local data from that folder.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using JsonFx.Json;

using System.IO;

public class ToolMainScene : MonoBehaviour
{
	public class SettingData
	{
		public string SavePath = string.Empty;

		/// <summary>
		/// This is resolved from the current working directory on every access. For example, a
		/// working directory of /work gives /work/tool.txt.
		/// </summary>
		private string _settingSavePath
		{
			get
			{
				string curPath = Directory.GetCurrentDirectory();
				return curPath + "/tool.txt";
			}
		}

		/// <summary>
		/// Writing replaces any existing settings file. Any I/O exception is logged and returns
		/// false, which keeps ClickSettingOk on the setting panel.
		/// </summary>
		public bool Save()
		{
			string jsonText = JsonWriter.Serialize(this);
			try
			{
				File.WriteAllText(_settingSavePath, jsonText);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only SavePath is copied from the file. A missing file, bad JSON or a null result all
		/// throw, are logged and return false, and SavePath is left unchanged.
		/// </summary>
		public bool Load()
		{
			try
			{
				string jsonText = File.ReadAllText(_settingSavePath);
				SettingData settingData = JsonReader.Deserialize<SettingData>(jsonText);
				SavePath = settingData.SavePath;
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			return true;
		}
	};
	
	private enum	Panel
	{
		None = 0,
		
		Setting,
		Main,
		Stage,		
	}

	public GameObject SettingPanel;
	public GameObject MainPanel;
	public GameObject BattlePanel;

	private GameObject UIRoot;

	/// <summary>
	/// ClickSettingOk fills and saves this object, and ActivePanel reads its SavePath when the main
	/// panel opens.
	/// </summary>
	SettingData _settingData = new SettingData();
	
	
	void Start()
	{
		StageInfoManager.Instance.CurrentStageType = StageInfoManager.StageType.Editor;
		
		// A failed load, such as on the first run with no tool.txt, opens the setting panel
		// instead of the main panel.
		if (false == _settingData.Load())
		{
			ShowPanel(Panel.Setting);
		}
		else
		{
			ShowPanel(Panel.Main);
		}
	}
	
	void Update()
	{
	
	}
	
	public void ClickBattle()
	{
		// The load and the panel switch run side by side. The battle panel turns on a frame later,
		// and LoadStage may still be waiting for the scene then.
		StartCoroutine(LoadStage());
		ShowPanel(Panel.Stage);
	}

	public void ClickSetting()
	{
		ShowPanel(Panel.Setting);
	}
	
	public void ClickSettingOk()
	{
		_settingData.SavePath = SettingPanel.GetComponent<ToolSettingPanel>().ResultText.text;
		
		// Order matters here. The tables are exported before RemoveAllData clears them, and the
		// path is saved before the main panel reloads data from it. A file-write exception leaves
		// this handler before Save runs.
		CopyData(_settingData.SavePath);
		LocalDataManager.Instance.RemoveAllData();
		
		//データが正しかったらメインへ
		if (true == _settingData.Save())
		{
			ShowPanel(Panel.Main);
		}
	}
	
	/// <summary>
	/// Loads the Stage scene additively, trims its UI and wires its objects into ToolBattleManager.
	/// If MessageRoot is not found, the wiring is skipped, but the background message is still
	/// sent.
	/// </summary>
	IEnumerator LoadStage()
	{
		AsyncOperation async = Application.LoadLevelAdditiveAsync("Stage");
		
		yield return async;

		GameObject stageMessageRoot = GameObject.Find("MessageRoot");
		if (null != stageMessageRoot)
		{
			UIRoot = stageMessageRoot.transform.FindChild("UI Root").gameObject;
			
			// Each named child of UI Root is destroyed if present. Missing names are skipped.
			List<string> removeList = new List<string>();
			removeList.Add("Top");
			removeList.Add("CardSlots");
			removeList.Add("MonsterSlots");
			removeList.Add("Bottom");
			removeList.Add("WaveDirection");
			removeList.Add("Result");
			for (int i = 0; i < removeList.Count; ++i)
			{
				Transform removeObject = UIRoot.transform.FindChild(removeList[i]);
				if (null != removeObject)
				{
					GameObject.Destroy(removeObject.gameObject);
				}
			}
			
			//おしりをマージ
			GameObject toolRoot = GameObject.Find("ToolRoot");
			stageMessageRoot.transform.parent = toolRoot.transform;
		
			//カメラはフォローしない
			Camera.main.GetComponent<CameraFollow>().Target = null;
		
			ToolBattleManager battleManager = BattlePanel.GetComponent<ToolBattleManager>();
			battleManager.Characters			= stageMessageRoot.transform.FindChild("Characters");
			battleManager.CardPostions			= stageMessageRoot.transform.FindChild("CardPostions");
			battleManager.MonsterPostions		= stageMessageRoot.transform.FindChild("MonsterPostions");
		
			//Stageの情報を取得して
			Transform stageScene = stageMessageRoot.transform.FindChild("StageManagers");
			battleManager.CharacterManager		= stageScene.GetComponent<CharacterManager>();

		}
			
		//一回待たないと、バックグラウンドがちらっと見える
		yield return null;
		
		//背景情報を再設定
		ToolBattleManager.Message_Background background = new ToolBattleManager.Message_Background();
		// Every background index is fixed at 1 with Morning. Nothing here is read from the loaded
		// stage.
		background.Local				= 1;
		background.Area					= 1;
		background.Stage				= 1;
		background.Difficulty			= 1;
		background.Wave					= 1;
		background.Time					= Type_StageTime.Morning;
		// BroadcastMessage calls the method named by this string on every MonoBehaviour under this
		// object's root.
		transform.root.BroadcastMessage(MessageID.ToolMsg.Background_ChangeBackground.ToString(), background);
	}
	
	/// <summary>
	/// Calling this twice in one frame starts two coroutines, and both chosen panels end up active.
	/// </summary>
	private void ShowPanel(Panel panel)
	{
		SettingPanel.SetActive(false);
		MainPanel.SetActive(false);
		BattlePanel.SetActive(false);
		
		StartCoroutine(ActivePanel(panel));
	}
	
	IEnumerator ActivePanel(Panel panel)
	{
		//全部非アクティブ化を一回待る
		yield return null;
		
		switch (panel)
		{
		case Panel.Setting:
			SettingPanel.SetActive(true);
			break;
		case Panel.Main:
			// Local data is reloaded from the saved folder each time the main panel opens.
			LocalDataManager.Instance.LoadLocalData(_settingData.SavePath);
			MainPanel.SetActive(true);
			break;
		case Panel.Stage:
			BattlePanel.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// This needs LoadStage to have found MessageRoot first. Otherwise UIRoot is null and the call
	/// throws.
	/// </summary>
	void ShowUIRoot(bool show)
	{
		UIRoot.SetActive(show);
	}

	/// <summary>
	/// Writes one file per table type from Card up to, but not including, Max, and skips types
	/// whose JSON is null. For example, Card with savePath /data writes /data/Card.json. The folder
	/// must already exist.
	/// </summary>
	void CopyData(string savePath)
	{
		LocalDataManager.Instance.LoadLocalData(null);
		string jsonText = null;
		
		for (LocalDataManager.Type i = LocalDataManager.Type.Card; i < LocalDataManager.Type.Max; ++i)
		{
			jsonText = LocalDataManager.Instance.GetJson(i);
			if (null != jsonText)
			{
				File.WriteAllText(savePath + "/" + i.ToString() + ".json", jsonText);
			}
		}
	}
}
