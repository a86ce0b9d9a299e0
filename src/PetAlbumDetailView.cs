/*
 * Shows the detail screen for one monster. On Start it reparents its root under the "PetAlbum"
 * object and broadcasts GetMonsterDetailData. The reply arrives through
 * MonsterDetailInformationIs, which keeps the data and fills the labels. Centring a page of the
 * information grid draws that page's graph and moves the indicator. Closing destroys the root, and
 * OnDisable then broadcasts PetAlbumActive so the album panel is shown again.
 */
using UnityEngine;

public class PetAlbumDetailView : MonoBehaviour{
	
	private MonsterDetailInformation DetailViewData;
	
	public UITexture LockTag;
	public Texture lockTexture;
	public Texture unlockTexture;
	
	public GameObject CardListPanel;
	public GameObject profileViewPanel;
	
	public UITexture monsterIllust;
	public GameObject[] Grade;
	public UILabel Attribute;
	public UILabel skin;
	public UILabel summonMp;
	public UILabel coolTime;
	public UILabel multipleAttack;
	public UILabel size;
	public UILabel HP;
	public UILabel Attack;
	public UILabel MoveSpeed;
	public UILabel AttackRate;
	public UILabel Range;
	public UILabel Toughness;
	public UILabel VersusFire;
	public UILabel VersusWater;
	public UILabel VersusWind;
	public UILabel VersusLight;
	public UILabel VersusDark;
	public UILabel skillName;
	public UILabel skillDetail;
	
	public GameObject AttributeGraph;
	public GameObject StatusGraph;
	
	public UICenterOnChild InformationGrid;
	
	public GameObject upgradeButton; 
	public GameObject sellButton;
	
	public Texture fire;
	public Texture water;
	public Texture wind;
	public Texture _light;
	public Texture dark;
	
	private GameObject Root;
	private GameObject DetailViewRoot;
	
	// Use this for initialization
	void Start () {
		// GameObject.Find only sees active objects; if none has this name, the next line throws.
		DetailViewRoot = GameObject.Find("PetAlbumDetailView");
		DetailViewRoot.transform.parent = GameObject.Find("PetAlbum").transform;
		transform.root.BroadcastMessage("GetMonsterDetailData");
	}
	
	public void MonsterDetailInformationIs(MonsterDetailInformation data){
		DetailViewData = data;
		PrintLabel(data);
	}
	
	private void PrintLabel(MonsterDetailInformation data) {
		
		monsterIllust.mainTexture= Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.MonsterIllustration, data.monsterCardIllustId);
		
		// Grade needs at least data.grade entries; stars are only switched on here, never off.
		for(int i = 0; i < data.grade; i++) {
			Grade[i].SetActive(true);
		}
		
		Attribute.text = data.attribute.ToString();
		skin.text = data.skin;
		summonMp.text = data.summonMP.ToString();
		coolTime.text = data.coolTime.ToString();
		multipleAttack.text = data.multipleAttack.ToString();
		
		size.text = data.sizeText;
		HP.text = data.hp.ToString();
		Attack.text = data.attack.ToString();
		AttackRate.text = data.attackRate.ToString();
		MoveSpeed.text = data.moveSpeed.ToString();
		Range.text = data.attackRange.ToString();
		Toughness.text = data.toughness.ToString();
		VersusFire.text = data.versusFire.ToString();
		VersusWater.text = data.versusWater.ToString();
		VersusWind.text = data.versusWind.ToString();
		VersusLight.text = data.versusLight.ToString();
		VersusDark.text = data.versusDark.ToString();
		
		// With no skill, both skill labels keep their prefab text.
		if(data.skillName != null) {
			skillName.text = data.skillName;
			skillDetail.text = data.skillDetail;
		}
		
		// Assigned after DetailViewData is stored, so the callback always has data to pass.
		InformationGrid.onCenter = isCenteredObject;
	}
	
	private void isCenteredObject(GameObject centeredObject) {
		// Pages are matched by exact object name; other names do nothing. The indicator gets its
		// page as a string: "0", "1" or "2".
		if(centeredObject.name == "StatusWidget") {
			transform.root.BroadcastMessage("PrintStatusGraph", DetailViewData);
			BroadcastMessage("IndicatorChange", "0");
		}
		else if(centeredObject.name == "AttributeWidget") {
			transform.root.BroadcastMessage("PrintAttributeGraph", DetailViewData);
			BroadcastMessage("IndicatorChange", "1");
		}
		else if(centeredObject.name == "SkillPage") {
			BroadcastMessage("IndicatorChange", "2");
		}
	}
	
	public void Touched_ProfileView() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		GameObject petProfile = (GameObject)Instantiate(profileViewPanel) as GameObject;
		petProfile.transform.parent = gameObject.transform;
		petProfile.transform.localScale = Vector3.one;
		petProfile.SetActive(true);
		// SendMessage by default logs an error when nothing on the clone handles ProfileDataIs.
		petProfile.SendMessage("ProfileDataIs", DetailViewData);
	}
	
	public void CloseDetailView() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Destroying the root also disables this component, which triggers OnDisable below.
		Destroy(DetailViewRoot);
	}
	
	private void OnDisable(){
		// Fires on any deactivation, not only on close.
		transform.root.BroadcastMessage("PetAlbumActive");
	}
}
