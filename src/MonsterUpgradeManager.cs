/*
 * Runs the pet upgrade popup. On Start it moves itself under the management UI root and broadcasts
 * GetUpgradeData with itself, and the data receiver answers with UpgradeInformationIs. Arrows,
 * which repeat while held, choose how many material items to use. Each change shows the matching
 * expected size from UpgradeTable and refreshes the arrow and level-up button states. Level up
 * sends the request and marks the data as changed. Success spawns the animation panel and asks for
 * the background panel's name, which decides what gets re-requested on close.
 */
using UnityEngine;
using System.Collections;

public class MonsterUpgradeManager : MonoBehaviour
{
	/// <summary>
	/// firstDelay is the pause after the first step of a held arrow; delay is the interval between
	/// repeats.
	/// </summary>
	private const float firstDelay = 0.7f;
	private const float delay = 0.1f;

	private MonsterUpgradeData Data;
	
	public UILabel CardName;
	public UITexture monsterAttributeFrame;
	public Texture grade1Texture;
	public Texture grade2Texture;
	public Texture grade3Texture;
	public Texture grade4Texture;
	public Texture grade5Texture;
	public UI2DSprite monsterIllustTexture;
	
	public UILabel currentSize;
	public UILabel currentSizeText;	
	
	public UILabel ExpectedSize;
	public UILabel ExpectedSizeText;
	
	public UITexture materialImage;
	public UILabel materialName;
	public UILabel currentMaterialItemCount;
	
	private int currentSizeIndex;
	/// <summary>
	/// The number of material items chosen, which is also the UpgradeTable index of the expected
	/// result; the arrow states keep it between 1 and Count - 1.
	/// </summary>
	private int useItemCountModifier;
	public UILabel useItemCount;
	
	/// <summary>
	/// Set once an upgrade request is sent, so closing the popup re-requests fresh data; cleared on
	/// every close.
	/// </summary>
	private bool _DataIsManipulated;
	
	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject LevelUpButton;
	
	public GameObject AnimPanel; 
	public GameObject CardListPanel;
	public GameObject DetailViewPanel;
	private GameObject tempObj;
	private string bgPanelName; // set at upgradepopupReceiver

	private GameObject Root, popup;
	public Shader normalShader;
	public Shader grayShader;

	private void Start ()
	{
		// Needs an active object named MonsterManagement; otherwise Find returns null and this
		// line throws.
		Root = GameObject.Find("MonsterManagement").transform.Find("MessageRoot/UI Root/").gameObject;
		popup = GameObject.Find (gameObject.name);
		popup.transform.parent = Root.transform;
		// Setting a parent keeps the world scale, so the local scale is forced back to one.
		popup.transform.localScale = Vector3.one;

		// Passes itself so the receiver can reply directly to this popup.
		transform.root.BroadcastMessage ("GetUpgradeData", gameObject);
	}
		
	public void UpgradeInformationIs (MonsterUpgradeData data)
	{
		Data = data;
		PrintLabels (Data);
	}
	
	private void PrintLabels (MonsterUpgradeData data)
	{
		currentSizeIndex = data.currentMonsterSizeIndex;
		// Every new set of data starts at one item.
		useItemCountModifier = 1;
		ChangeButtonActive ();

		
		// This reads UpgradeTable[1], so the table needs at least two entries.
		NextStatusCalculator();
		
		CardName.text = data.monsterName;

		// A grade outside 1 to 5 leaves the frame texture unchanged.
		switch (data.grade)
		{
			case 1:
				monsterAttributeFrame.mainTexture = grade1Texture;
				break;
			case 2:
				monsterAttributeFrame.mainTexture = grade2Texture;
				break;
			case 3:
				monsterAttributeFrame.mainTexture = grade3Texture;
				break;
			case 4:
				monsterAttributeFrame.mainTexture = grade4Texture;
				break;
			case 5:
				monsterAttributeFrame.mainTexture = grade5Texture;
				break;
		}
		
		monsterIllustTexture.sprite2D = Singleton<ResourceManager>.Instance.GetSprite( ResourceType.Sprite.MonsterIllustration_Square_Small, Data.monsterIllustId);
		
		materialImage.mainTexture = Singleton<ResourceManager>.Instance.GetTexture (ResourceType.Texture.UI_Image, Data.needItemIllust);
		materialImage.MakePixelPerfect ();
		currentMaterialItemCount.text = Data.itemCount.ToString ();
		
		// Entry 0 is the current size, and entry n is the size after using n items.
		currentSize.text = Data.UpgradeTable[0].Size.ToString ();
		currentSizeText.text = Data.UpgradeTable[0].SizeText;
		useItemCount.text = "1 pcs";
		materialName.text = Data.needItemName;
		
		NextStatusCalculator();
		ChangeButtonActive ();
	}
	
	public void _Touched_LevelUpButton ()
	{		
		// Disabled at once to block a second request; only ChangeButtonActive enables it again.
		LevelUpButton.GetComponent<BoxCollider> ().enabled = false;
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		_DataIsManipulated = true;
		transform.root.BroadcastMessage ("DataManipulated");
			
		
		MonsterUpgradeRequestData t = new MonsterUpgradeRequestData ();
		t.monsterUniqueId = Data.monsterUniqueId;
		t.usedMaterialItemCount = useItemCountModifier;
		
		transform.root.BroadcastMessage (MessageID.MonsterCardManagementMsg.RequestMonsterUpgrade.ToString (),t, SendMessageOptions.DontRequireReceiver);
	}
	
	public void SuccessMonsterUpgrade (bool success)
	{
		if (success)
		{
			// Kept in tempObj so that CloseUpgradePopup can destroy this instance.
			tempObj = Instantiate (AnimPanel) as GameObject;
			tempObj.transform.parent = GameObject.Find ("UI Root").transform;
			tempObj.transform.localScale = Vector3.one;
			tempObj.SendMessage("SetUpgradeAnimation", Data);

			// Detail data is refreshed only in the MonsterManagement scene.
			if(Singleton<SceneManager>.Instance.CurrentSceneName == "MonsterManagement")
			{transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.RequestRefreshMonsterDetailData.ToString(), Data.monsterUniqueId);}
		}
		// Sent whether or not the upgrade succeeded; the receiver replies through SetBgPanelName.
		transform.root.BroadcastMessage ("returnCurrentBGpanelName");
	}
	//is called by UpgradeReceiver when popup gets info.
	public void SetBgPanelName (string panelName)
	{
		bgPanelName = panelName;
	}
	
	private void OnEnable ()
	{
		// Only the label is reset here; the count itself is reset in PrintLabels.
		useItemCount.text = "1 pcs";
		monsterIllustTexture.alpha = 1.0f;

	}
		
	#region Arrow_count
	//arrow count

	public void PressIncrement ()
	{ StartCoroutine ("PressedIncrement"); }
	public void ReleaseIncrement ()
	{ StopCoroutine ("PressedIncrement"); }
	
	/// <summary>
	/// Steps once immediately, then after 0.7 s once every 0.1 s while the right arrow is
	/// touchable, so a 1 s hold gives about five steps. At the limit the collider turns off and the
	/// loop idles until ReleaseIncrement stops it by name.
	/// </summary>
	private IEnumerator PressedIncrement ()
	{
		_Touched_Increment ();
		yield return new WaitForSeconds (firstDelay);
		
		while (true)
		{
			if (RightArrow.GetComponent<BoxCollider>().enabled)
			{
				_Touched_Increment ();
			}
			
			yield return new WaitForSeconds (delay);
		}
	}
	
	public void PressDecrement ()
	{StartCoroutine ("PressedDecrement"); }
	public void ReleaseDecrement ()
	{ StopCoroutine ("PressedDecrement"); }
	
	/// <summary>
	/// Mirrors PressedIncrement, using the left arrow's collider as the lower limit.
	/// </summary>
	private IEnumerator PressedDecrement ()
	{
		_Touched_Decrement ();
		yield return new WaitForSeconds (firstDelay);
		
		while (true)
		{
			if (LeftArrow.GetComponent<BoxCollider>().enabled)
			{
				_Touched_Decrement ();
			}
			
			yield return new WaitForSeconds (delay);
		}
	}

	/// <summary>
	/// No bound check here: the limit relies on ChangeButtonActive disabling the arrow, because
	/// NextStatusCalculator indexes by this count.
	/// </summary>
	public void _Touched_Increment ()
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		useItemCountModifier++;
		useItemCount.text = useItemCountModifier.ToString () + " pcs";
		NextStatusCalculator();
		ChangeButtonActive ();
	}
	
	public void _Touched_Decrement ()  
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		useItemCountModifier--;
		useItemCount.text = useItemCountModifier.ToString () + " pcs";
		NextStatusCalculator();
		ChangeButtonActive ();
	}
	#endregion
	
	/// <summary>
	/// After an upgrade, re-requests list data and hides the detail view before closing; the flag
	/// is cleared either way.
	/// </summary>
	public void _ClosePopup ()
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		if (_DataIsManipulated)
		{
			transform.root.BroadcastMessage (MessageID.MonsterCardManagementMsg.RequestMonsterListData.ToString (),SendMessageOptions.DontRequireReceiver);
			
			if (DetailViewPanel.activeInHierarchy)
			{ DetailViewPanel.SetActive (false); }
			
			transform.root.BroadcastMessage ("ClosePopup");
			
		}
		else
		{
			transform.root.BroadcastMessage ("ClosePopup");
		}
		if (AnimPanel.activeInHierarchy)
		{ AnimPanel.SetActive (false); }
		_DataIsManipulated = false;

	}

	
	/// <summary>
	/// Worked example with a table of 4 entries and itemCount 2: at 1 the left arrow is off; at 3
	/// the right arrow is off and level up is grayed because 3 &gt; 2.
	/// </summary>
	private void ChangeButtonActive ()
	{
		Color32 off = new Color32 (123, 123, 123, 255);
		Color32 on = new Color32 (255, 255, 255, 255);
		
		//increment
		RightArrow.GetComponent<BoxCollider>().enabled = true;
		RightArrow.GetComponent<UITexture>().color = on;
		
		LeftArrow.GetComponent<BoxCollider>().enabled = true;
		LeftArrow.GetComponent<UITexture>().color = on;
		
		if (useItemCountModifier >= Data.UpgradeTable.Count -1)
		{
			RightArrow.GetComponent<BoxCollider>().enabled = false;
			RightArrow.GetComponent<UITexture>().color = off;
		}
		
		if (useItemCountModifier <= 1)
		{
			LeftArrow.GetComponent<BoxCollider>().enabled = false;
			LeftArrow.GetComponent<UITexture>().color = off;
		}
		
		if (useItemCountModifier > Data.itemCount)
		{
			LevelUpButton.GetComponent<BoxCollider>().enabled = false;
			LevelUpButton.GetComponent<UITexture>().shader = grayShader;
		}
		else if (useItemCountModifier <= Data.itemCount )
		{
			LevelUpButton.GetComponent<BoxCollider>().enabled = true;
			LevelUpButton.GetComponent<UITexture>().shader = normalShader;
		}		
	}

	/// <summary>
	/// Valid only while useItemCountModifier is less than UpgradeTable.Count.
	/// </summary>
	private void NextStatusCalculator ()
	{
		//expected size
		ExpectedSize.text = Data.UpgradeTable[useItemCountModifier].Size.ToString ();
		ExpectedSizeText.text = Data.UpgradeTable[useItemCountModifier].SizeText;
	}
	
	/// <summary>
	/// Destroys the animation instance, then after an upgrade re-requests list or detail data
	/// depending on bgPanelName; any other name requests nothing.
	/// </summary>
	public void CloseUpgradePopup ()
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		if (tempObj != null && tempObj.activeInHierarchy)
		{ Destroy (tempObj); }
		
		if (_DataIsManipulated)
		{

			if (bgPanelName == "MonsterListPanel"){
				transform.root.BroadcastMessage (MessageID.MonsterCardManagementMsg.RequestMonsterListData.ToString ());
			}else if(bgPanelName == "DetailViewPanel"){
				transform.root.BroadcastMessage (MessageID.MonsterCardManagementMsg.RequestMonsterDetailData.ToString (), Data.monsterUniqueId);
			}
			gameObject.SendMessage ("ClosePopup");
		}
		else
		{
			gameObject.SendMessage ("ClosePopup");
		}
		
		_DataIsManipulated = false;
	}
	private void OnDisable() {
		// Destroys AnimPanel only if it is active in the hierarchy when this popup is disabled.
		if (AnimPanel.activeInHierarchy)
		{ Destroy (AnimPanel.gameObject); }
	}
	private void CloseTweenEnd ()
	{
		// Removes the whole popup object together with this component.
		Destroy (gameObject);
	}
}
