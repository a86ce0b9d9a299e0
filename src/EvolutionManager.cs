/*
 * Runs the card evolution popup. On Start it asks the UI root for its data, and EvolveDataIs fills
 * in the name, levels, grade stars, thumbnail and up to two required items. It enables the OK
 * button only when every item is in stock. Pressing OK flags the data as changed and broadcasts an
 * evolve-result request. EvolveSuccess shows the result animation, and CloseUpgradePopup asks for
 * a fresh card list before closing if evolution was requested.
 */
using UnityEngine;

public class EvolutionManager : MonoBehaviour
{
	private EvolveData Data;

	public UILabel CardName;
	
	/// <summary>
	/// Set once OK is pressed and cleared on close; it decides whether closing requests a refreshed
	/// card list.
	/// </summary>
	private bool _DataIsManipulated;

	public GameObject AnimPanel;

	//for thumnail
	public UITexture gradeFrame;
	public UI2DSprite characterCardIcon;

	public Transform GradeStarContainer;

	public GameObject[] gradeStars;

	public UILabel _name;
	public UILabel level;
	public UILabel needsLevel;
	
	public UITexture itemIcon0;
	public UILabel needsItemCount0;
	public UILabel holdItem0;
	public UILabel notEnoughItem0;
	
	public UITexture itemIcon1;
	public UILabel needsItemCount1;
	public UILabel holdItem1;
	public UILabel notEnoughItem1;

	public GameObject OKButton;
	public UITexture OkLabel;

	/// <summary>
	/// Entry point for the data; everything shown in the popup is drawn from it in one pass.
	/// </summary>
	public void EvolveDataIs(EvolveData data){
		Data = data;
		PrintLabels();
	}

	void Start ()
	{
		// EvolvePopupDataReceiver.GetEvolveData answers this broadcast by calling EvolveDataIs
		// with its stored data.
		transform.root.BroadcastMessage("GetEvolveData",gameObject);
	}
	
	void PrintLabels(){
		TextPrint();
		characterCardIcon.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square,Data.illustId);
		gradeFrame.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image,"thumbnail"+Data.Grade.ToString());
		// Sets the icon of each item that exists; TextPrint likewise reads only the items
		// present.
		if(Data.item.Count >0)
		{
			itemIcon0.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image,Data.item[0].itemId);
			itemIcon0.MakePixelPerfect();
			if(Data.item.Count > 1)
			{
				itemIcon1.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image,Data.item[1].itemId);
				itemIcon1.MakePixelPerfect();
			}
		}

		// Even grades shift the star row to x = 10, so grade 4 moves it while grade 3 leaves it
		// where it is.
		if(Data.Grade%2 != 1)
			GradeStarContainer.localPosition = new Vector3(10,0,0);
		
		// Stars are only switched on here, one per grade level, so Grade must not exceed the
		// length of gradeStars.
		for(int i=0;i<Data.Grade;i++)
		{
			gradeStars[i].SetActive(true);
		}

		// The button is greyed to 123/255 and its collider turned off when any item is short, so
		// it can't be pressed.
		if(Evolve_materialCheck())
		{
			OKButton.GetComponent<BoxCollider>().enabled = true;
			OKButton.GetComponent<UITexture>().color = new Color32( 255 ,255 ,255 ,255);
			OkLabel.color = new Color32(255 ,255 ,255 ,255);
		}else
		{
			OKButton.GetComponent<BoxCollider>().enabled = false;
			OKButton.GetComponent<UITexture>().color = new Color32( 123 ,123 ,123 ,255);
			OkLabel.color = new Color32(123 ,123 ,123 ,255);
		}
	}
	
	void TextPrint()
	{
		_name.text = Data.Name;
		level.text = "Lv." + Data.CurrentCardLevel.ToString();
		needsLevel.text = "(Need Lv." + Data.NeedsLevel.ToString() + ")";
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		if(Data.item.Count > 0)
		{
		sb.Append ("Need : ");
		sb.Append (Data.item[0].NeedsPiece.ToString());
		needsItemCount0.text = sb.ToString ();
		// The builder is cleared after each label so it can be reused for the next one.
		sb.Remove(0,sb.Length);
		sb.Append ("Have : ");
		sb.Append(Data.item[0].CurrentPiece.ToString());
		holdItem0.text = sb.ToString() ;
		sb.Remove(0,sb.Length);
		// The Lack label is written only when the item is short. For example, need 5 and have 3
		// gives "Lack : 2"; otherwise the label keeps its text.
		if(Data.item[0].NeedsPiece > Data.item[0].CurrentPiece)
		{
			sb.Append("Lack : ");
			sb.Append((Data.item[0].NeedsPiece - Data.item[0].CurrentPiece).ToString());
			notEnoughItem0.text = sb.ToString();
			sb.Remove(0,sb.Length);
		}
		}
		
		if(Data.item.Count > 1)
		{
		sb.Append ("Need : ");
		sb.Append(Data.item[1].NeedsPiece.ToString());
		needsItemCount1.text = sb.ToString();
		sb.Remove(0,sb.Length);
		sb.Append("Have : ");
		sb.Append (Data.item[1].CurrentPiece.ToString());
		holdItem1.text = sb.ToString() ;
		sb.Remove(0,sb.Length);
		if(Data.item[1].NeedsPiece > Data.item[1].CurrentPiece)
		{
			sb.Append("Lack : ");
			sb.Append((Data.item[1].NeedsPiece - Data.item[1].CurrentPiece).ToString());
			notEnoughItem1.text = sb.ToString();
			sb.Remove(0,sb.Length);
		}
		}
	}
	
	public void _Touched_OkButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		_DataIsManipulated = true;
		// DontRequireReceiver means no error is raised if nothing under the root handles the
		// request.
		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestEvolveResultInfo.ToString(),Data.uniqueId,SendMessageOptions.DontRequireReceiver);
		
	}
	
	public void EvolveSuccess( scoutResultData evolveSuccessData)
	{
		// A null result shows nothing; otherwise the result animation panel is created as a child
		// of this popup.
		if(evolveSuccessData != null)
		{
			GameObject popUp = Instantiate(Resources.Load<GameObject>("UI/Prefab/ScoutAnimPanel")) as GameObject;
			popUp.transform.parent = transform;
			popUp.transform.localScale = Vector3.one;

			popUp.GetComponent<ScoutResultAnimationManager>().SelectedAnimationListIs(evolveSuccessData);
		}
	}
	
	public void CloseUpgradePopup(){
		if(AnimPanel.activeInHierarchy){
			AnimPanel.SetActive(false);
		}

		// Only an evolve request triggers the card list reload; the flag is cleared afterwards so
		// a reopened popup starts clean.
		if(_DataIsManipulated)
		{
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCardListInfo.ToString());
		}
		gameObject.SendMessage("ClosePopup");
		_DataIsManipulated = false;
	}

	/// <summary>
	/// Returns true when every item has CurrentPiece at least NeedsPiece, and true for an empty
	/// list. For example, need 5 and have 3 gives false.
	/// </summary>
	private bool Evolve_materialCheck()
	{
		bool temp = true;

		for(int i = 0; i < Data.item.Count; i++)
		{
			if(Data.item[i].NeedsPiece > Data.item[i].CurrentPiece)
			{
				temp =false;
				break;
			}
		}

		return temp;
	}

	private void CloseEvolutionPopup()
	{
		Destroy (gameObject);
	}

	//relatedTween
	private void CloseTweenEnd()
	{
		Destroy(gameObject);		
	}
}
