/*
 * Runs the rune upgrade popup: the player picks how many material items to spend, sees the power
 * that would give and sends the upgrade request. On enable, the popup moves itself under the rune
 * screen's UI root and broadcasts itself so that the data receiver replies with
 * UpgradeInformationIs, which fills the labels. The arrows change useItemCountModifier, which both
 * counts the items and indexes runeUpgradeTable, and each change redraws the expected power and
 * the button states. A successful upgrade starts the animation panel, and closing asks for a fresh
 * rune list when anything was changed.
 */
using UnityEngine;
using System.Collections;

public class RuneUpgradeManager : MonoBehaviour {
	
	private RuneUpgradeData Data;
	
	public UILabel CardName;
	public UITexture runeIllust;
	
	public UILabel currentPower;
	public UILabel currentPowerText;
	public UILabel ExpectedPower;
	public UILabel ExpectedPowerText;
	
	public UITexture materialImage;
	public UILabel materialName;
	public UILabel currentMaterialItemCount;
	/// <summary>
	/// Number of items to spend, and also the runeUpgradeTable index of the expected result; entry
	/// 0 holds the current power.
	/// </summary>
	private int useItemCountModifier;
	public UILabel useItemCount;
	
	private bool _DataIsManipulated;
	
	public GameObject LeftArrow;
	public GameObject RightArrow;
	
	public GameObject LevelUpButton;
	
	public GameObject AnimPanel;
	public GameObject CardListPanel;

	/// <summary>
	/// Hold-to-repeat timing in seconds: the first repeat comes 0.7 s after the press, then one
	/// every 0.1 s.
	/// </summary>
	const float firstDelay = 0.7f;
	const float delay = 0.1f;
	
	public Shader normalShader, grayShader;
	GameObject Root;
	GameObject Popup;
	
	public void UpgradeInformationIs(RuneUpgradeData data){
		Data = data;
		PrintLabels(Data);
	}
	
	void OnEnable(){//위치 조정을 위해서 꼼수를 씀
		useItemCount.text = "1 pcs";
		materialImage.alpha = 1;
		Root = GameObject.Find("RuneManagement").transform.Find("MessageRoot/UI Root/").gameObject;
		Popup = GameObject.Find(gameObject.name);
		Popup.transform.parent = Root.transform;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		// The reparenting above places this popup under the root this broadcast reaches; a
		// RuneUpgradePopupDataReceiver there replies with UpgradeInformationIs on this object.
		transform.root.BroadcastMessage("GetRuneDetailData",gameObject);
	}

	void PrintLabels(RuneUpgradeData data){
		// Each new rune starts at one item, so the table needs at least two entries or the lookup
		// of entry 1 fails.
		useItemCountModifier = 1;
		ChangeButtonActive();
		NextStatusCalculator();
		CardName.text = data.runeName;
		
		runeIllust.mainTexture = ResourceManager.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.runeIllustId);
		runeIllust.MakePixelPerfect();
		runeIllust.transform.localScale = Vector3.one;
		
		materialImage.mainTexture = ResourceManager.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.needItemIllustId);
		materialImage.MakePixelPerfect();
		materialImage.transform.localScale = Vector3.one;

		currentMaterialItemCount.text = Data.currentItemCount.ToString();
		
		
		currentPower.text = Data.runeUpgradeTable[0].runePower.ToString();
		currentPowerText.text = Data.runeUpgradeTable[0].runePowerText;
		
		materialName.text = Data.needItemName;
		
		NextStatusCalculator();
		ChangeButtonActive();
	}
	
	public void _Touched_LevelUpButton(){
		// The collider stays off until ChangeButtonActive runs again, so a double tap sends only
		// one request.
		LevelUpButton.GetComponent<BoxCollider>().enabled=false;
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		_DataIsManipulated = true;
		RuneUpgradeRequestData data = new RuneUpgradeRequestData();
		data.runeUniqueId = Data.runeUniqueId;
		data.materialItemCount = useItemCountModifier;
		transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestRuneUpgrade.ToString() ,data, SendMessageOptions.DontRequireReceiver);
	}
	public void SuccessRuneUpgrade(bool success){
		if(success)
		{
			// The panel is activated before the broadcast so that the animation under it can
			// receive SetUpgradeAnimation; a false result changes nothing.
			AnimPanel.SetActive(true);
			transform.root.BroadcastMessage("SetUpgradeAnimation",Data);
			transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestRuneListData.ToString());
		}
	}
	IEnumerator restoreMaterialIllust(){
		yield return new WaitForSeconds(2.0f);
		materialImage.alpha = 1.0f;
	}
	public void PressIncrement(){
		// Started by name so that ReleaseIncrement can stop it by name; StopCoroutine with a
		// string only stops coroutines that were started with a string.
		StartCoroutine("PressedIncrement");
    }
	public void ReleaseIncrement(){
		StopCoroutine("PressedIncrement");
	}
	IEnumerator PressedIncrement(){
		_Touched_Increment();
		
		yield return new WaitForSeconds(firstDelay);
		
		// The loop keeps running at the limit but only steps while the arrow's collider is on, so
		// holding the arrow stops at the last usable table entry.
		while(true){
			if (RightArrow.GetComponent<BoxCollider>().enabled)
				_Touched_Increment();
			yield return new WaitForSeconds(delay);
		}
	}
	public void PressDecrement(){
		StartCoroutine("PressedDecrement");
    }
	public void ReleaseDecrement(){
		StopCoroutine("PressedDecrement");
	}
	IEnumerator PressedDecrement(){
		_Touched_Decrement();
		
		yield return new WaitForSeconds(firstDelay);
		
		while(true){
			if (LeftArrow.GetComponent<BoxCollider>().enabled)
				_Touched_Decrement();
			yield return new WaitForSeconds(delay);
		}
	}
	public void _Touched_Increment(){
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		useItemCountModifier++;
		useItemCount.text =useItemCountModifier.ToString()+" pcs";
		
		NextStatusCalculator();
		ChangeButtonActive();
	}
	public void _Touched_Decrement(){
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		useItemCountModifier--;
		useItemCount.text = useItemCountModifier.ToString()+" pcs";
		
		NextStatusCalculator();
		ChangeButtonActive();
	}
	
	public void _ClosePopup(){
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// When a level-up was sent or DataManipulated was called, the rune list is reloaded before
		// the popup closes.
		if(_DataIsManipulated){
			transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestRuneListData.ToString(),SendMessageOptions.DontRequireReceiver);
			transform.root.BroadcastMessage("ClosePopup");
		}
		else{
			transform.root.BroadcastMessage("ClosePopup");
		}
		if(AnimPanel.activeInHierarchy){
			AnimPanel.SetActive(false);
		}
		_DataIsManipulated = false;
		
	}
	
	void ChangeButtonActive(){
		Color32 disableColor = new Color32(123,123,123,255);
		Color32 normalColor = new Color32(255,255,255,255);
		
		RightArrow.GetComponent<BoxCollider>().enabled = true;
		RightArrow.GetComponent<UITexture>().color = normalColor;
		
		LeftArrow.GetComponent<BoxCollider>().enabled = true;
		LeftArrow.GetComponent<UITexture>().color = normalColor;
		
		// The arrows keep the count within 1 to runeUpgradeTable.Count - 1; with a five-entry
		// table, the right arrow turns off at 4 and the left at 1.
		if(useItemCountModifier >= Data.runeUpgradeTable.Count-1){
			RightArrow.GetComponent<BoxCollider>().enabled = false;
			RightArrow.GetComponent<UITexture>().color = disableColor;
		}
		if(useItemCountModifier <= 1){
			LeftArrow.GetComponent<BoxCollider>().enabled = false;
			LeftArrow.GetComponent<UITexture>().color = disableColor;
		}
		
		// The level-up button is grayed out when more items are chosen than are owned, for example
		// 3 chosen with 2 held.
		if(useItemCountModifier > Data.currentItemCount){
			LevelUpButton.GetComponent<BoxCollider>().enabled = false;
			LevelUpButton.GetComponent<UITexture>().shader = grayShader;
		}
		else if(useItemCountModifier <= Data.currentItemCount){
			LevelUpButton.GetComponent<BoxCollider>().enabled = true;
			LevelUpButton.GetComponent<UITexture>().shader = normalShader;
		}
	}
	
	public void CloseUpgradePopup(){
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Same close path as _ClosePopup, but ClosePopup goes to this object only and the
		// animation panel is left as it is.
		if(_DataIsManipulated){
			transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestRuneListData.ToString());
			gameObject.SendMessage("ClosePopup");
		}
		else{
			gameObject.SendMessage("ClosePopup");
		}
		_DataIsManipulated = false;
	}
	
	void NextStatusCalculator(){
		
		ExpectedPower.text = Data.runeUpgradeTable[useItemCountModifier].runePower.ToString();
		ExpectedPowerText.text = Data.runeUpgradeTable[useItemCountModifier].runePowerText;
    }
	
	public void DataManipulated(){
		_DataIsManipulated = true;
	}
	
	private void CloseTweenEnd()
	{
		// Removes this popup's object entirely rather than just hiding it.
		GameObject.Destroy (gameObject);
	}
}
