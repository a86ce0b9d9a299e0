/*
 * Displays one party card thumbnail: Set fills the frame, attribute and job textures and the
 * square illustration from a card's values, and keeps those values so other slots can copy them.
 * Objects built with the constructor are handed to slots, which read only their value properties.
 * Party thumbnails fade in on enable and fade out through CloseTween. iTween drives both fades by
 * calling changeAlpha, and the parent's BoxCollider is off for the length of each fade.
 */
using UnityEngine;
using System.Collections;


public class HeroListCardThumbnail : MonoBehaviour
{
	public UITexture Thumbnail;
	public UITexture Attribute;
	public UITexture Job;
	public UI2DSprite Illustration;
	
	public Texture[] AttributeList;
	public Texture[] JobList;
	public Texture[] ThumbnailList;
	
	string _serial;
	string _illustId;
	int _cardClass;
	int _mpBonus;
	Type_Attribute _attribute;
	Type_Job _job;
	
	public bool isPartyThumbnail = false;
	
	public float alphaTweenTime = 0.3f;

	/// <summary>
	/// Stores the values only and touches no textures, so such an object serves as a data carrier
	/// for HeroListPartySlot.SetThumnail.
	/// </summary>
	public HeroListCardThumbnail(string illust, int grade, Type_Attribute attribute, Type_Job job, string serial, int mp)
	{
		_serial = serial;
		_illustId = illust;
		_cardClass = grade;
		_mpBonus = mp;
		_attribute = attribute;
		_job = job;
	}
	
	
	public string IllustIdValue
	{
		get
		{
			return _illustId;
		}
	}
	
	public int CardClassValue
	{
		get
		{
			return _cardClass;
		}
	}
	
	public Type_Attribute AttributeValue
	{
		get
		{
			return _attribute;
		}
	}
	
	public Type_Job JobValue
	{
		get
		{
			return _job;
		}
	}
	
	public string SerialValue
	{
		get
		{
			return _serial;
		}
	}
	
	public int MpBonusValue
	{
		get
		{
			return _mpBonus;
		}
	}
	
	void OnEnable()
	{
		if(isPartyThumbnail)
		{
			transform.parent.GetComponent<BoxCollider>().enabled = false;
			
			// Fades alpha from 0 to 1 over alphaTweenTime: iTween calls changeAlpha by name on
			// every update, and the Invoke turns the parent collider back on when the fade ends.
			Hashtable tableData = new Hashtable();
			tableData.Add("time", alphaTweenTime);
			tableData.Add("from", 0);
			tableData.Add("to", 1);
			tableData.Add("onupdate", "changeAlpha");
			iTween.ValueTo(this.gameObject, tableData);
			Invoke ("ParentBoxColliderOn",alphaTweenTime);
		}
	}
	
	void ParentBoxColliderOn()
	{
		transform.parent.GetComponent<BoxCollider>().enabled = true;
	}
	
	void disableThumbnail()
	{
		if(gameObject.activeInHierarchy == true){
			gameObject.SetActive(false);
		}	
	}
	
	void OnDisable()
	{
		if(isPartyThumbnail)
		{
			// Resets alpha to 0 so the next OnEnable fade starts from fully transparent.
			GetComponent<UITexture>().alpha = 0;
		}
	}
	
	public void CloseTween()
	{
		transform.parent.GetComponent<BoxCollider>().enabled = false;
		
		Hashtable tableData = new Hashtable();
		tableData.Add("time", alphaTweenTime);
		tableData.Add("from", 1);
		tableData.Add("to", 0);
		tableData.Add("onupdate", "changeAlpha");
		// After the fade reaches 0, disableThumbnail deactivates the object, which in turn runs
		// OnDisable.
		tableData.Add("oncomplete", "disableThumbnail");
		iTween.ValueTo(this.gameObject, tableData);
		Invoke ("ParentBoxColliderOn",alphaTweenTime);
	}
	
	void changeAlpha(float value)
	{
		GetComponent<UITexture>().alpha = value;
	}
	
	public void Set(string illustId, int cardClass, Type_Attribute attribute, Type_Job job, string serial, int mp)
	{
		// The id "0" marks an empty party place: nothing is drawn and the stored values stay as
		// they were.
		if(!illustId.Equals("0") == true){
			Illustration.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, illustId);
			// Each list is indexed by value minus an offset: class 1 and attribute value 1 pick
			// index 0, while job value 2 picks index 0, so values must be at least 1, 1 and 2.
			Thumbnail.mainTexture = ThumbnailList[cardClass - 1];
			Attribute.mainTexture = AttributeList[(int)attribute - 1];
			Job.mainTexture = JobList[(int)job - 2];
			
			_illustId = illustId;
			_cardClass = cardClass;
			_attribute = attribute;
			_job = job;
			_serial = serial;
			_mpBonus = mp;
		}
	}
}
