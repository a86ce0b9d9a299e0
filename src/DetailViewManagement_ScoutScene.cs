/*
 * Fills the card detail panel with one card's data and passes the panel's buttons on as messages
 * to the rest of the scene. DetailInformationIs stores the card, draws every label and slot
 * through PrintLabel and clears the changed flag. The button handlers then broadcast requests
 * keyed by that stored card. When the information grid centers on a widget, the matching graph is
 * drawn from the same stored card. Closing hides the panel a frame later, then either asks for a
 * fresh card list, if DataManipulated was called in the meantime, or shows the old list again.
 */
using UnityEngine;
using System.Collections;

public class DetailViewManagement_ScoutScene : MonoBehaviour {
	
	private CardDetailInformation DetailViewData;
	
	public GameObject CardListPanel;
	
	public GameObject profileViewPanel;
	
	public UITexture CharacterIllust;
	
	public GameObject[] Grade;
	
	public UILabel Attribute;
	public UILabel Level;
	public UILabel GrowthType;
	public UILabel EvoLevel;
	public UILabel MpBonus;
	public UILabel Weapon;
	public UILabel Job;
	public UILabel MultipleAttack;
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
		
	public GameObject AttributeGraph;
	public UILabel MonsterName;
	public UI2DSprite MonsterIllust;
	public GameObject[] MonsterGrade;	
	public UILabel MonsterSize;
	
	public GameObject[] RuneSlot;
	Texture[] emptyRuneSlotTexture;
	
	public UICenterOnChild InformationGrid; 
	public GameObject StatusGraph;
	
	public GameObject monsterEquipPanel;
	
	/// <summary>
	/// Set by DataManipulated while the panel is open and cleared for each new card; it decides
	/// whether closing reloads the card list.
	/// </summary>
	bool DataIsManipulated = false;
	public void DetailInformationIs(CardDetailInformation data){
		DetailViewData = data;
		
		PrintLabel(data);
		DataIsManipulated = false;
	}
	public void Touched_RuneButton(){
		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestRuneEquipPage.ToString(),DetailViewData.uniqueId);
	}
	
	public void Touched_MonsterCardButton(){
		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCandidateMonster.ToString(),DetailViewData.uniqueId);	
	}
	
	void PrintLabel(CardDetailInformation data){
		CharacterIllust.mainTexture = ResourceManager.Instance.GetTexture(ResourceType.Texture.CardIllustration,data.IllustId);
		
		// Stars up to data.Grade are switched on and the rest off.
		for(int i=0; i<Grade.Length; i++){
			Grade[i].SetActive(i < data.Grade);
		}
		
		Attribute.text = data.Attribute.ToString();
		Level.text = data.Level.ToString();
		GrowthType.text = data.Growth.ToString();
		EvoLevel.text = data.ultimateEvoCount.ToString();
		MpBonus.text = data.BonusMP.ToString();
		Weapon.text = data.Weapon.ToString();
		Job.text = data.Job.ToString();
		MultipleAttack.text = data.MultipleAttack.ToString();
		HP.text = data.HP.ToString();
		Attack.text = data.Attack.ToString();
		AttackRate.text = data.AttackRate.ToString();
		MoveSpeed.text = data.MoveSpeed.ToString();
		Range.text = data.AttackReach.ToString();
		Toughness.text = data.Toughness.ToString();
		VersusFire.text = data.VersusFire.ToString();
		VersusWater.text = data.VersusWater.ToString();
		VersusWind.text = data.VersusWind.ToString();
		VersusLight.text = data.VersusLight.ToString();
		VersusDark.text = data.VersusDark.ToString();
		MonsterName.text = data.MonsterName_Equipped.ToString();
		// Same pattern as the card grade: with MonsterGrade 2, only the first two grade objects
		// stay on.
		for(int i=0;i<MonsterGrade.Length;i++){
			MonsterGrade[i].SetActive(i < data.MonsterGrade);
		}
		MonsterSize.text = data.MonsterSize.ToString();
		// Slots at or past MaxRuneSlot are hidden; with MaxRuneSlot 3 and five slots, slots 3 and
		// 4 are turned off.
		for(int i=0; i<RuneSlot.Length; i++){
			RuneSlot[i].SetActive(i < data.MaxRuneSlot);
		}
		// The slots' own textures are kept from the first call and put back on slots without a rune.
		if(emptyRuneSlotTexture == null){
			emptyRuneSlotTexture = new Texture[RuneSlot.Length];
			for(int i=0; i<RuneSlot.Length; i++){
				emptyRuneSlotTexture[i] = RuneSlot[i].GetComponent<UITexture>().mainTexture;
			}
		}
		// Each equipped rune id sets the texture of the slot at its own index, so the card must
		// not have more equipped runes than there are slots.
		for(int i=0; i<data.RuneId_Equipped.Count;i++){
			RuneSlot[i].GetComponent<UITexture>().mainTexture = ResourceManager.Instance.GetTexture(ResourceType.Texture.UI_Image, data.RuneId_Equipped[i]);
		}
		// The remaining slots get back the textures kept from the first call, so a rune shown for
		// an earlier card does not stay on them.
		for(int i=data.RuneId_Equipped.Count; i<RuneSlot.Length; i++){
			RuneSlot[i].GetComponent<UITexture>().mainTexture = emptyRuneSlotTexture[i];
		}
		
		
		// Assigning rather than adding means repeated PrintLabel calls still leave a single
		// handler.
		InformationGrid.onCenter = isCenteredObject;
	}
	
	/// <summary>
	/// Called by the grid when a widget is centered. The widget's object name picks which graph is
	/// drawn and which indicator index, 0 or 1, is shown; any other name does nothing.
	/// </summary>
	void isCenteredObject(GameObject centeredObject){
		if(centeredObject.name == "StatusWidget"){
			BroadcastMessage("PrintStatusGraph",DetailViewData);
			BroadcastMessage("IndicatorChange","0");
		}
		else if(centeredObject.name == "AttributeWidget"){
			BroadcastMessage("PrintAttributeGraph",DetailViewData);
			BroadcastMessage("IndicatorChange","1");
		}
	}
	
	
	public void CloseDetailView(){
		// The coroutine waits one frame before deactivating, so the rest of this method and the
		// current frame still run on an active object.
		StartCoroutine(DisableThisPanel());
		if(DataIsManipulated){
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCardListInfo.ToString(), SendMessageOptions.DontRequireReceiver);
		}
		else{
			CardListPanel.SetActive (true);
		}
	}
	
	public void Touched_Reinforcement(){
		// Unlike the rune and monster buttons, this request passes the card's IllustId rather than
		// its uniqueId.
		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestUpgradeDataInfo.ToString(),DetailViewData.IllustId, SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator DisableThisPanel(){
		yield return null;
		gameObject.SetActive(false);
	}
	public void Touched_ProfileView(){
		profileViewPanel.SetActive(true);
		profileViewPanel.SendMessage("ProfileDataIs",DetailViewData);
	}
	
	public void Touched_RunePanel(){
		transform.root.BroadcastMessage("RequestRuneEquipPageData",DetailViewData.uniqueId);
		// Unlike CloseDetailView, the panel is hidden at once and the card list is not shown
		// again.
		this.gameObject.SetActive(false);
	}
	public void DataManipulated(){
		DataIsManipulated = true;
	}
}
