/*
 * Fills the normal stage clear popup from a RootingData and then animates its exp gauge. SetData
 * lays out the exp text, the starting gauge fill, the percentage labels and up to five reward
 * slots. StartGaugeAnimation runs the gauge coroutine, which uses the level-up count and gauge
 * reference that ApplyData saved, so SetData must come first. Complete marks the popup done and
 * may offer the level 20 tutorial. LoadAnotherScene then closes the popup or moves to another
 * scene, depending on the current scene and the stage type.
 */
using UnityEngine;
using System.Collections;

public class NormalStageClearPopup : MonoBehaviour {
	
	public GameObject expLabel;
	public GameObject expGauge;
	public GameObject[] LevelUpObj;
	public GameObject[] expPercentage;
	public GameObject[] itemIcon;
	public GameObject[] itemAura;
	public GameObject[] itemImage;
	public GameObject[] itemCount;
	
	RootingData Data;
	bool animationComplete;

	public Texture goldTexture;
	public Texture guildMaterial;

	UITexture expGaugee;
	/// <summary>
	/// Level-ups still to play; GaugeAnimation counts this down by one for each full gauge.
	/// </summary>
	int levelUpCount;
	
	/// <summary>
	/// Used both as the fill added per step and as the wait between steps, so a full gauge takes 50
	/// steps of about 0.02 seconds, roughly one second.
	/// </summary>
	float animationTerm = 0.02f;

	public void SetData(RootingData data){
		
		Data = data;

		ApplyData();
	}

	public void Complete(){
		animationComplete = true;
		CheckLevel20Tutorial();
	}

	void ApplyData(){
		expLabel.GetComponent<UILabel>().text = Data.exp.ToString();

		expGaugee = expGauge.GetComponent<UITexture>();
		// The gauge starts at the pre-reward exp ratio, and GaugeAnimation later fills it up to
		// earnedPercentageExp.
		expGaugee.fillAmount = Data.currentExpPercentage;

		levelUpCount = Data.levelupCount;

		if(Data.levelupCount == 0){
			for(int i = 0; i < LevelUpObj.Length; i++){
				Destroy(LevelUpObj[i]);
			}
		}

		expPercentage[0].GetComponent<UILabel>().text = ((int)(Data.earnedPercentageExp * 100)).ToString() + "%";
		expPercentage[1].GetComponent<UILabel>().text = ((int)(Data.earnedPercentageExp * 100)).ToString() + "%";

		// j is the next free reward slot, filled in the order gold, pet card, rune, upgrade
		// stones, guild material. Each image is set to its pixel size and then scaled by a factor
		// that depends on the reward type.
		int j = 0;
		if(Data.Gold > 0) {
			itemImage[j].AddComponent<UITexture>();
			itemImage[j].GetComponent<UITexture>().mainTexture = goldTexture;
			itemImage[j].GetComponent<UITexture>().depth = 3;
			itemImage[j].GetComponent<UITexture>().MakePixelPerfect();
			itemImage[j].transform.localScale = new Vector2(1.5f, 1.5f);
			itemCount[j].GetComponent<UILabel>().text = "x" + Data.Gold.ToString();
			j++;
		}
		
		if(!Data.EarnMonsterCardId.Equals("0")){
			itemImage[j].AddComponent<UI2DSprite>();
			itemImage[j].GetComponent<UI2DSprite>().sprite2D = 
				Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small , Data.EarnMonsterCardId);
			itemImage[j].GetComponent<UI2DSprite>().depth = 3;
			j++;
		}
		
		if(!Data.EarnRuneId.Equals("0")){
			itemImage[j].AddComponent<UITexture>();
			itemImage[j].GetComponent<UITexture>().mainTexture =
				Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image , Data.EarnRuneId);
			itemImage[j].GetComponent<UITexture>().depth = 3;
			itemImage[j].GetComponent<UITexture>().MakePixelPerfect();
			itemImage[j].transform.localScale = new Vector2(0.6f, 0.6f);
			j++;
		}
		
		for(int i = 0; i < Data.EarnedUpgradeStone.Count ; i++) {
			if(!Data.EarnedUpgradeStone[i].upgradeStoneIndex.Equals("0")) {
				itemImage[j].AddComponent<UITexture>();
				itemImage[j].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image,
				                                                                                                    Data.EarnedUpgradeStone[i].upgradeStoneIndex);
				itemImage[j].GetComponent<UITexture>().depth = 3;
				itemImage[j].GetComponent<UITexture>().MakePixelPerfect();
				itemImage[j].transform.localScale = new Vector2(0.9f, 0.9f);
				itemCount[j].GetComponent<UILabel>().text = "x" + Data.EarnedUpgradeStone[i].upgradeStoneCount.ToString();
				j++;
			}
		}
		
		if(Data.guildMaterialCount > 0) {
			itemImage[j].AddComponent<UITexture>();
			itemImage[j].GetComponent<UITexture>().mainTexture = guildMaterial;
			itemImage[j].GetComponent<UITexture>().depth = 3;
			itemImage[j].GetComponent<UITexture>().MakePixelPerfect();
			itemImage[j].transform.localScale = new Vector2(1.3f, 1.3f);
			itemCount[j].GetComponent<UILabel>().text = "x" + Data.guildMaterialCount.ToString();
			j++;
		}

		for(int i = j; i < 5; i++) {
			Destroy(itemIcon[i]);
			Destroy(itemImage[i]);
			Destroy(itemAura[i]);
			Destroy(itemCount[i]);
		}
	}
	
	/// <summary>
	/// If the level 20 sub-tutorial has not been played, checks whether the user is at level 20 now
	/// or passed it during this clear. If so, it shows a congratulation popup whose OK starts the
	/// tutorial.
	/// </summary>
	bool CheckLevel20Tutorial(bool force = false) {
		bool end = true;
		
		bool level20 = false;

		if(!Singleton<SceneManager>.Instance.IsPlayedTutorial(TutorialManager.Index.Tutorial_Sub_4_11_1)) {
			if(Singleton<UserManager>.Instance.UserData.Level == 20) {
				level20 = true;
			}else {
				int userLevel = Singleton<UserManager>.Instance.UserData.Level;
				// Walks the level back once per level-up from this clear; for example, level 22
				// with 3 level-ups checks 21 and then 20, so level 20 was reached.
				for(int i = Data.levelupCount ; i > 0 ; i--) {
					userLevel--;
					if(userLevel == 20){
						level20 = true;
						break;
					}
				}
			}

			// With force, the three level 20 sub-tutorials are reset and the popup shows even if
			// level 20 was not reached.
			if(force){
				Singleton<SceneManager>.Instance.ResetTutorial(TutorialManager.Index.Tutorial_Sub_4_11_1);
				Singleton<SceneManager>.Instance.ResetTutorial(TutorialManager.Index.Tutorial_Sub_4_11_2);
				Singleton<SceneManager>.Instance.ResetTutorial(TutorialManager.Index.Tutorial_Sub_4_11_3);
			}

			if(level20 || force) {
				Singleton<PopupManager>.Instance.ShowMessage("Congratulations! You've reached Lv 20, and unlocked Guild Battles!" ,
				                                             PopupTitle.None , PopupType.OK , (bool yes) => { this.PlayLevel20Tutorial(); });
			}
		}
		
		return level20 || end == force;
	}
	
	void PlayLevel20Tutorial() {
		// Checked again when OK is pressed, so the tutorial is started and reported to the server
		// only while it is still unplayed.
		if(!Singleton<SceneManager>.Instance.IsPlayedTutorial(TutorialManager.Index.Tutorial_Sub_4_11_1)) {
			Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_11_1);
			
			// 서버에 플레이한 튜토리얼 정보 보냄
			DataStorageManager.Instance.PushData(DataStorageManager.DataType.TutorialLevel20 , true);
		}
	}
	
	public void StartGaugeAnimation(){
		StartCoroutine("GaugeAnimation");
	}

	IEnumerator GaugeAnimation(){
		// Each step adds animationTerm. While level-ups remain, a full gauge uses one up and wraps
		// to zero; after the last one, the loop stops once the fill reaches earnedPercentageExp.
		// For example, from 0.5 with one level-up and a target of 0.3, the gauge runs to 1,
		// resets, then climbs to about 0.3.
		while(true){
			if(levelUpCount > 0){
				
				expGaugee.fillAmount += animationTerm;
				
				if(expGaugee.fillAmount >= 1){
					levelUpCount--;
					expGaugee.fillAmount = 0;
				}
				
			}
			else
				expGaugee.fillAmount += animationTerm;

			yield return new WaitForSeconds(animationTerm);

			if(levelUpCount == 0 && expGaugee.fillAmount >= Data.earnedPercentageExp)
				break;

		}
	}

	void ObjOnOff(GameObject obj) {
		obj.SetActive(false);
		obj.SetActive(true);
	}
	
	public void LoadAnotherScene() {
		if(animationComplete) {

			// In the Worldmap scene, the popup is only closed and its effect music stopped; no
			// scene is loaded.
			if(Singleton<SceneManager>.Instance.CurrentSceneName == "Worldmap"){
				Singleton<SoundManager>.Instance.StopFxBGM();
				GetComponentInParent<PopupEnableTween>().ClosePopup();
				return;
			}

			switch(StageInfoManager.Instance.CurrentStageType) {
			case StageInfoManager.StageType.Tutorial_1:
				transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.NextFunction.ToString());
				break;
			// 데이리 던전이나 이벤트 던전은 -> WorldmapScene에서 StageView를 필요로 하지 않는다.
			case StageInfoManager.StageType.DailyDungeon:
			case StageInfoManager.StageType.EventDungeon:
				// These dungeons return to the scene they were entered from, and StageView is set
				// only when that scene is Worldmap.
				if("Worldmap" == StageInfoManager.Instance.DungeonBeginScene) {
					// 월드맵씬에서 로딩되었을 경우를 대비해 필요.
					WorldmapScene.StageView = true;
				}
				Singleton<SceneManager>.Instance.LoadScene(StageInfoManager.Instance.DungeonBeginScene);
				break;
			default:
				WorldmapScene.StageView = true;
				
				// If the shown local is the last one in the cleared list, the world map moves on
				// to the local after the selected stage.
				if(WorldmapScene.LocalIndex.Equals(Singleton<UserManager>.Instance.UserData.ClearedLocalIndexList[Singleton<UserManager>.Instance.UserData.ClearedLocalIndexList.Count - 1])) {
					WorldmapScene.LocalIndex = StageInfoManager.Instance.GetNextLocal(StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
				                                                              StageInfoManager.Instance.StageNormal.SelectedAreaIndex, StageInfoManager.Instance.StageNormal.SelectedStageIndex);
				}
				Singleton<SceneManager>.Instance.LoadScene("Worldmap");
				
				animationComplete = false;
				break;
			}
		}
	}
}
