/*
 * Fills one party-slot card from a PartyMember: illustration, level, HP, attack, attribute and job
 * icons, grade frame and stars. The slot index is the 11th character of the GameObject name, and
 * it indexes the parent SelectPopupPartyScript's PartyMemberList. Start loads and prints the card.
 * SelectPopupDataRefresh reloads the slot and also runs PrintNullData, so an emptied slot is
 * cleared.
 */
using UnityEngine;

public class SelectPopupMemberScript : MonoBehaviour
{
	public PartyMember Data;

	public GameObject container;
	public UI2DSprite illust;
	public UILabel lv;
	public UILabel hp;
	public UILabel atk;
	public UITexture attribute;
	public UITexture jobIcon;
	public GameObject[] stars;
	public GameObject noneLabel;

	public Texture grade1;
	public Texture grade2;
	public Texture grade3;
	public Texture grade4;
	public Texture grade5;
	public Texture gradeNone;

	public Texture Job_assault;
	public Texture Job_blow;
	public Texture Job_bow;
	public Texture Job_cure;
	public Texture Job_magic;
	public Texture Job_gun;
	public Texture Job_slash;

	public	Texture fire;
	public	Texture water;
	public	Texture wind;
	public	Texture _light;
	public	Texture dark;

	private void SelectPopupDataRefresh()
	{
		// Substring(10,1) reads a single digit, so a name whose 11th character is '2' shows
		// PartyMemberList[2]; only slots 0 to 9 can be addressed. A non-digit there makes
		// Convert.ToInt32 throw.
		Data = transform.parent.GetComponent<SelectPopupPartyScript>().data.PartyMemberList[System.Convert.ToInt32(gameObject.name.Substring(10,1))];
		PrintNullData();
		printCard();
	}

	private void PrintNullData()
	{
		// An empty slot shows the gradeNone frame and the none label and hides the container;
		// non-null data is left to printCard.
		if(Data == null)
		{
			GetComponent<UITexture>().mainTexture = gradeNone;

			noneLabel.SetActive(true);
			
			if(container.activeInHierarchy) container.SetActive(false);
		}
	}

	private void Start ()
	{
		// PrintNullData is not called here, so a slot that is null at start keeps the prefab's
		// initial look.
		Data = transform.parent.GetComponent<SelectPopupPartyScript>().data.PartyMemberList[System.Convert.ToInt32(gameObject.name.Substring(10,1))];
		printCard();
	}
	
	private void printCard()
	{
		// With no data it returns early, so earlier text and icons stay as they were.
		if(Data == null) return;

		// The none label is hidden only when it is active, for slots that PrintNullData cleared
		// earlier.
		if(noneLabel.activeInHierarchy) 
		{
			noneLabel.SetActive(false);
		}
		
		container.SetActive(true);
		
		illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square,Data.illustId);
		lv.text = Data.level.ToString();
		hp.text = Data.hp.ToString();
		atk.text = Data.attack.ToString();

		// An attribute outside the five cases keeps the icon's previous texture.
		switch (Data.attribute)
		{
		case Type_Attribute.Fire:
			attribute.mainTexture = fire;
			break;
		case Type_Attribute.Water:
			attribute.mainTexture = water;
			break;
		case Type_Attribute.Wind:
			attribute.mainTexture = wind;
			break;
		case Type_Attribute.Light:
			attribute.mainTexture = _light;
			break;
		case Type_Attribute.Dark:
			attribute.mainTexture = dark;
			break;
		}

		// Job values map to textures with other names: Pierce uses Job_assault and Impact uses
		// Job_blow. An unlisted job keeps the previous icon.
		switch (Data.job)
		{
		case Type_Job.Pierce:
			jobIcon.mainTexture = Job_assault;
			break;
		case Type_Job.Impact:
			jobIcon.mainTexture = Job_blow;
			break;
		case Type_Job.Bow:
			jobIcon.mainTexture = Job_bow;
			break;
		case Type_Job.Healer:
			jobIcon.mainTexture = Job_cure;
			break;
		case Type_Job.Gun:
			jobIcon.mainTexture = Job_gun;
			break;
		case Type_Job.Magic:
			jobIcon.mainTexture = Job_magic;
			break;
		case Type_Job.Slash:
			jobIcon.mainTexture = Job_slash;
			break;
		}

		// A grade outside 1 to 5 keeps the frame's previous texture.
		switch (Data.grade)
		{
		case 1:
			GetComponent<UITexture>().mainTexture = grade1;
			break;
		case 2:
			GetComponent<UITexture>().mainTexture = grade2;
			break;
		case 3:
			GetComponent<UITexture>().mainTexture = grade3;
			break;
		case 4:
			GetComponent<UITexture>().mainTexture = grade4;
			break;
		case 5:
			GetComponent<UITexture>().mainTexture = grade5;
			break;
		}

		// Grade must not exceed stars.Length; stars beyond the grade are switched off, so a lower
		// grade on refresh clears earlier ones.
		for(int i = 0; i < Data.grade; i++)
		{
			stars[i].SetActive(true);
		}
		for(int i = Data.grade; i < stars.Length; i++)
		{
			stars[i].SetActive(false);
		}
		
		// The grade also drives the text colours through the font colour changer on this object.
		GetComponent<worldMapPartyCharacterFontColorChanger>().ApplyColor(Data.grade);
	}
}
