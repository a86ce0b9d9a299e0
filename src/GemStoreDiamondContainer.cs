/*
 * Shows the user's gold and gem totals. Setting either property also rewrites its label, and
 * Refresh pulls both values from UserManager.
 */
using UnityEngine;

public class GemStoreDiamondContainer : MonoBehaviour
{
	public UILabel GoldText;		//所持金貨を表示させるラベル
	public UILabel GemText;			//所持ダイヤを表示させるラベル

	int gold;
	int gem;
	public int Gold
	{
		get { return gold; }
		set 
		{
			gold = value;
			GoldText.text = gold.ToString();
		}
	}
	public int Gem
	{
		get { return gem; }
		set 
		{ 
			gem = value;
			GemText.text = gem.ToString();
		}
	}

	/// <summary>
	/// Call after a purchase so the labels match the user data.
	/// </summary>
	public void Refresh()
	{
		Gold = (int)Singleton<UserManager>.Instance.UserData.Gold;
		Gem = Singleton<UserManager>.Instance.UserData.Diamond;
	}
}
