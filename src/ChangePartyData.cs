/*
 * Plain data holder for a party index, a slot position and a card unique id.
 */
using UnityEngine;

public class ChangePartyData {

	public int party;
	public int position;
	public string cardUniqueId;
	
}
