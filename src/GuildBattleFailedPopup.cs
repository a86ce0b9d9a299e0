/*
 * Fills the guild battle failed popup's reward slots from a RootingData when SetData is called,
 * with no exp or level display. After Complete marks the popup's animation done, LoadAnotherScene
 * broadcasts the stage-fail message to every object under this object's root, loads the Guild
 * scene and stays disarmed until Complete runs again.
 */
using UnityEngine;

public class GuildBattleFailedPopup : MonoBehaviour {
	
	public GameObject[] itemIcon;
	public GameObject[] itemImage;
	public GameObject[] itemLabel;
	
	RootingData Data;
	bool animationComplete;
	
	public Texture goldTexture;
	public Texture guildMaterial;
	
	public void SetData(RootingData data) {
		Data = data;
		ApplyData();
	}
	
	void ApplyData(){
		// k is the next free slot index, filled in the order gold, pet card, rune, upgrade stones
		// with a nonzero index, then guild material; only the gold and material slots get count
		// text.
		int k = 0;
		if(Data.Gold > 0) {
			itemImage[k].AddComponent<UITexture>();
			itemImage[k].GetComponent<UITexture>().mainTexture = goldTexture;
			itemImage[k].GetComponent<UITexture>().depth = 3;
			itemLabel[k].GetComponent<UILabel>().text = Data.Gold.ToString();
			k++;
		}

		if(!Data.EarnMonsterCardId.Equals("0")){
			itemImage[k].AddComponent<UI2DSprite>();
			itemImage[k].GetComponent<UI2DSprite>().sprite2D = 
					Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small , Data.EarnMonsterCardId);
			itemImage[k].GetComponent<UI2DSprite>().depth = 3;
			// The pet slot shows no count, so its label is destroyed; the rune slot below does the
			// same.
			Destroy(itemLabel[k]);
			k++;
		}

		if(!Data.EarnRuneId.Equals("0")){
			itemImage[k].AddComponent<UITexture>();
			itemImage[k].GetComponent<UITexture>().mainTexture = 
					Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image , Data.EarnRuneId);
			itemImage[k].GetComponent<UITexture>().depth = 3;
			Destroy(itemLabel[k]);
			k++;
		}
		
		for(int i = 0; i < Data.EarnedUpgradeStone.Count ; i++) {
			if(!Data.EarnedUpgradeStone[i].upgradeStoneIndex.Equals("0")) {
				itemImage[k].AddComponent<UITexture>();
				itemImage[k].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image,
				                                                                                                    Data.EarnedUpgradeStone[i].upgradeStoneIndex);
				itemImage[k].GetComponent<UITexture>().depth = 3;
				k++;
			}
		}
		
		if(Data.guildMaterialCount > 0) {
			itemImage[k].AddComponent<UITexture>();
			itemImage[k].GetComponent<UITexture>().mainTexture = guildMaterial;
			itemImage[k].GetComponent<UITexture>().depth = 3;
			itemLabel[k].GetComponent<UILabel>().text = Data.guildMaterialCount.ToString();
			k++;
		}
		
		// Every slot from k to the fifth loses its icon, image and label, so each array needs at
		// least five entries.
		for(int i = k; i < 5; i++) {
			Destroy(itemIcon[i]);
			Destroy(itemImage[i]);
			Destroy(itemLabel[i]);
		}
	}
	
	public void Complete(){
		animationComplete = true;
	}

	public void LoadAnotherScene(){
		if(animationComplete){
			// The fail message is sent first, so receivers under the same root handle it before
			// the scene change starts.
			transform.root.BroadcastMessage(MessageID.StageMsg.NetSendStageFail.ToString());
			Singleton<SceneManager>.Instance.LoadScene("Guild");
			
			animationComplete = false;
		}
	}
}
