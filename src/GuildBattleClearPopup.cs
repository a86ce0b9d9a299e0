/*
 * Fills the guild battle clear popup from a RootingData: the exp label, exp gauge and percentage,
 * level-up marks, up to five reward slots and the combat power label. SetData stores the data and
 * lays everything out at once. Complete, called when the popup's animation ends, arms
 * LoadAnotherScene, which then loads the Guild scene once and disarms itself.
 */
using UnityEngine;

public class GuildBattleClearPopup : MonoBehaviour {
	
	public GameObject expLabel;
	public GameObject expGauge;
	public GameObject[] LevelUpObj;
	public GameObject[] expPercentage;
	public GameObject[] itemIcon;
	public GameObject[] itemAura;
	public GameObject[] itemImage;
	public GameObject[] itemCount;
	public GameObject cp;
	
	RootingData Data;
	/// <summary>
	/// Set by Complete and cleared after the scene load, so LoadAnotherScene acts at most once per
	/// Complete.
	/// </summary>
	bool animationComplete;

	public Texture goldTexture;
	public Texture guildMaterial;

	public void SetData(RootingData data){
		Data = data;
		ApplyData();
	}

	public void Complete(){
		animationComplete = true;
	}

	void ApplyData(){
		expLabel.GetComponent<UILabel>().text = Data.exp.ToString();

		// 처음부터 애니메이션 시작했으나 해상도별 레이아웃에 변동이 생겨 중간에 보정해줌.
		expGauge.GetComponent<UITexture>().fillAmount = Data.earnedPercentageExp;

		// With no level-up, the level-up objects are destroyed rather than hidden, so they cannot
		// show again in this popup.
		if(Data.levelupCount == 0){
			for(int i = 0; i < LevelUpObj.Length; i++){
				Destroy(LevelUpObj[i]);
			}
		}
		
		// The ratio is scaled to percent and truncated; for example, 0.876 gives 87%.
		expPercentage[0].GetComponent<UILabel>().text = ((int)(Data.earnedPercentageExp * 100)).ToString() + "%";
		expPercentage[1].GetComponent<UILabel>().text = ((int)(Data.earnedPercentageExp * 100)).ToString() + "%";

		// j is the next free reward slot. Each reward found fills slot j and moves it on, in the
		// order gold, pet card, rune, upgrade stones, guild material.
		int j = 0;
		if(Data.Gold > 0) {
			itemImage[j].AddComponent<UITexture>();
			itemImage[j].GetComponent<UITexture>().mainTexture = goldTexture;
			itemImage[j].GetComponent<UITexture>().depth = 3;
			itemCount[j].GetComponent<UILabel>().text = Data.Gold.ToString();
			j++;
		}
		
		if(!Data.EarnMonsterCardId.Equals("0")){
			itemImage[j].AddComponent<UI2DSprite>();
			itemImage[j].GetComponent<UI2DSprite>().sprite2D = 
				Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small , Data.EarnMonsterCardId);
			itemImage[j].GetComponent<UI2DSprite>().depth = 3;
			// Pet and rune slots show no count, so their count label is destroyed.
			Destroy(itemCount[j]);
			j++;
		}
		
		if(!Data.EarnRuneId.Equals("0")){
			itemImage[j].AddComponent<UITexture>();
			itemImage[j].GetComponent<UITexture>().mainTexture =
				Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image , Data.EarnRuneId);
			itemImage[j].GetComponent<UITexture>().depth = 3;
			Destroy(itemCount[j]);
			j++;
		}

		if(Data.EarnedUpgradeStone != null) {
			for(int i = 0; i < Data.EarnedUpgradeStone.Count ; i++) {
				// An upgrade stone index of "0" marks an empty entry and takes no slot.
				if(!Data.EarnedUpgradeStone[i].upgradeStoneIndex.Equals("0")) {
					itemImage[j].AddComponent<UITexture>();
					itemImage[j].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image,
						Data.EarnedUpgradeStone[i].upgradeStoneIndex);
					itemImage[j].GetComponent<UITexture>().depth = 3;
					j++;
				}
			}
		}
		
		if(Data.guildMaterialCount > 0) {
			itemImage[j].AddComponent<UITexture>();
			itemImage[j].GetComponent<UITexture>().mainTexture = guildMaterial;
			itemImage[j].GetComponent<UITexture>().depth = 3;
			itemCount[j].GetComponent<UILabel>().text = Data.guildMaterialCount.ToString();
			j++;
		}

		// Slots from j up to the fifth stay empty and lose all their objects; with only gold and a
		// rune, j is 2 and slots 2 to 4 are removed.
		for(int i = j; i < 5; i++) {
			Destroy(itemIcon[i]);
			Destroy(itemImage[i]);
			Destroy(itemAura[i]);
			Destroy(itemCount[i]);
		}
		
		// 전투력 표현 관련 코드
		if(Data.cp != 0) {
			// 전투력 표시
			cp.GetComponent<UILabel>().text = Data.cp.ToString();
		}
	}
	
	void ObjOnOff(GameObject obj) {
		obj.SetActive(false);
		obj.SetActive(true);
	}
	
	public void LoadAnotherScene() {
		if(animationComplete) {
			
			Singleton<SceneManager>.Instance.LoadScene("Guild");
			
			animationComplete = false;
		}
	}

	public void StartGaugeAnimation(){
		
	}
}
