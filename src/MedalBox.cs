/*
 * Shows the user's medal count and refreshes the shop buttons after it arrives.
 */
using UnityEngine;

public class MedalBox: MonoBehaviour
{
	int medal;
	
	public int Medal
	{
		get { return medal;}
		// Setting the count also writes the label, so medalLable must be assigned.
		set {medal = value; medalLable.text = medal.ToString(); }
	}

	void Start()
	{
		transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.RequestMedalCount.ToString());
	}

	/// <summary>
	/// After 0.1 s, every component under the root rechecks its button against the new count.
	/// </summary>
	void SetMedalCount(int medalCount)
	{
		Medal = medalCount;
		Invoke("delayedCall", 0.1f);
	}

	void delayedCall()
	{
		transform.root.BroadcastMessage("RecheckButtonState", Medal);
	}
	
	public UILabel medalLable;
}
