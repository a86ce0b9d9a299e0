/*
 * Shows the player's gold and diamond counts and slides itself between two positions. Setting Gold
 * or Diamond updates the matching label at once, and enabling the object reloads both from the
 * user data so the labels show the latest values.
 */
using UnityEngine;

public class DiamondContainer : MonoBehaviour {
	public Vector2 normalPos;
	public Vector2 cardListPos;
	public UILabel goldLabel;
	public UILabel diamondLabel;
	public int DiamondScoutPrice {get; set;}
	public int RareScoutPrice {get; set;}
	public int GoldScoutPrice {get; set;}
	
	private long gold;
	
	private int diamond;
	
	public long Gold{
		get{return gold;}
		set{
			gold = value;
			goldLabel.text = gold.ToString();
		}
	}
	public int Diamond{
		get{return diamond;}
		set{
			diamond = value;
			diamondLabel.text = diamond.ToString();
		}
	}
	void Start () {
	}
	void OnEnable () {
		Gold = Singleton<UserManager>.Instance.UserData.Gold;
		Diamond = Singleton<UserManager>.Instance.UserData.Diamond;
	}
	/// <summary>
	/// true jumps to normalPos and tweens over 0.5 s toward cardListPos scaled by 0.01; false does
	/// the reverse.
	/// </summary>
	public void moveScardListPos(bool pos){
		if(pos){
			this.gameObject.transform.localPosition = normalPos;
			iTween.MoveTo(gameObject, cardListPos*0.01f,0.5f);
		}
		else{
			this.gameObject.transform.localPosition = cardListPos;
			iTween.MoveTo(gameObject, normalPos*0.01f,0.5f);
		}
		return;
	}
}
