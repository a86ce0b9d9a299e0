/*
 * Runs the loading screen between scenes. Start frees render textures and loaded resources,
 * preloads sound effects and, one frame later, adds the loading component for the current stage
 * type. When NextScene is called, StagePreLoad preloads each wave's background, sends a stage
 * start log and then sets _next. Update then waits out _checkTime on unscaled time and loads the
 * named scene once.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour 
{
	bool _next = false;
	float _checkTime = 1.5f;
	string _nextSceneName = string.Empty;
	
	void Start()
	{
		Singleton<DebugManager>.Instance.Log("LoadingScene !!");
		
		IllustRenderTextureManager.Instance.RemoveAll();
		
		Singleton<ResourceManager>.Instance.DestroyResources ();
		
		Singleton<SoundManager>.Instance.PreLoadFx();
		
		StartCoroutine(AddLoadingScene());
		
		transform.root.BroadcastMessage(MessageID.LoadingMsg.SetTipList.ToString());
	}
	
	IEnumerator AddLoadingScene()
	{
		// Waiting one frame lets Start finish, including the SetTipList broadcast, before the
		// stage-specific component is added.
		yield return null;
		
		Singleton<DebugManager>.Instance.Log("AddLoadingScene:"+StageInfoManager.Instance.CurrentStageType.ToString());
		
		switch(StageInfoManager.Instance.CurrentStageType)
		{
			case StageInfoManager.StageType.Normal:
			case StageInfoManager.StageType.Tutorial_2:
				gameObject.AddComponent<LoadingScene_Normal>();
				break;
			case StageInfoManager.StageType.Guild:
				gameObject.AddComponent<LoadingScene_Guild>();
				break;
			case StageInfoManager.StageType.Tutorial_1:
				gameObject.AddComponent<LoadingScene_Tutorial>();
				break;
			case StageInfoManager.StageType.EventDungeon:
				gameObject.AddComponent<LoadingScene_EventDungeon>();
				break;
			case StageInfoManager.StageType.DailyDungeon:
				gameObject.AddComponent<LoadingScene_DailyDungeon>();
				break;
			// Any other stage type adds no loading component.
			default:
				break;
		}
	}
	
	void Update()
	{
		if(_next)
		{
			// Unscaled time keeps the countdown running even when Time.timeScale is 0; the scene
			// loads once 1.5 seconds have passed.
			_checkTime -= Time.unscaledDeltaTime;
			if(0.0f > _checkTime)
			{
				Singleton<DebugManager>.Instance.Log("AddScene:"+_nextSceneName);
				
				Singleton<SceneManager>.Instance.LoadScene(_nextSceneName);
				
				// Cleared so LoadScene is called only once.
				_next = false;
			}
		}
	}
	
	void NextScene(string sceneName)
	{
		Singleton<DebugManager>.Instance.Log("NextScene:"+sceneName);
		
		_nextSceneName = sceneName;
		
		StartCoroutine(StagePreLoad());
	}
	
	IEnumerator StagePreLoad()
	{
		yield return new WaitForSeconds(0.3f);
		
		// 웨이브별 시간에 맞추어 배경을 불러온다.
		
		int count = StageInfoManager.Instance.WaveCount;
		
		StageInfoManager.WaveInfo waveInfo = null;
		for(int i = 0; i < count; ++i)
		{
			waveInfo = StageInfoManager.Instance.GetWaveInfo(i);
			
			// Afternoon maps to "a", Night to "n" and every other time to "m"; wave index 0 at
			// night gives the suffix "_1n".
			string dayTime =  Type_StageTime.Afternoon == waveInfo.Time ? "a" : Type_StageTime.Night == waveInfo.Time ? "n" : "m";
			
			string suffix = "_" + (i + 1) + dayTime;
			
			string fileName = string.Empty;
			
			switch(StageInfoManager.Instance.CurrentStageType)
			{
				case StageInfoManager.StageType.Normal:
				case StageInfoManager.StageType.Tutorial_1:
				case StageInfoManager.StageType.Tutorial_2:
					fileName = StageInfoManager.Instance.StageNormal.ResourceNumber.ToString();
					break;
				case StageInfoManager.StageType.Guild:
					fileName = StageInfoManager.Instance.StageGuild.BackgroundResourceName;
					break;
				case StageInfoManager.StageType.EventDungeon:
					fileName = StageInfoManager.Instance.StageEventDungeon.ResourceNumber.ToString();
					break;
				case StageInfoManager.StageType.DailyDungeon:
					fileName = StageInfoManager.Instance.StageDailyDungeon.ResourceNumber.ToString();
					break;
			}
			
			switch(StageInfoManager.Instance.CurrentStageType)
			{
				case StageInfoManager.StageType.Guild:
					// Guild stages use one background name for every wave, with no suffix.
					Singleton<ResourceManager>.Instance.PreloadGuildStageBackground(fileName);
					break;
				default:
					// Other stages add the wave suffix, so resource number 12 with suffix "_1n"
					// preloads "12_1n".
					Singleton<ResourceManager>.Instance.PreloadStageBackground(fileName + suffix);
					break;
			}
			
			// The start log is sent inside the loop, on the first wave only.
			if(0 == i)
			switch(StageInfoManager.Instance.CurrentStageType)
			{
				case StageInfoManager.StageType.Normal:
					Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.NormalStageStart);
					break;
				case StageInfoManager.StageType.Tutorial_1:
				case StageInfoManager.StageType.Tutorial_2:
					Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.TutorialStageStart);
					break;
				case StageInfoManager.StageType.Guild:
					Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.GuildStageStart);
					break;
				case StageInfoManager.StageType.EventDungeon:
					Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.EventStageStart);
					break;
				case StageInfoManager.StageType.DailyDungeon:
					Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.DailyStageStart);
					break;
			}
			
			// Yields a frame after each wave so the preloading is spread over several frames.
			yield return null;
		}
		
		// Update begins its countdown only after every wave is handled.
		_next = true;
	}
}
