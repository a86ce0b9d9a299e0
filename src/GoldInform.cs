/*
 * Writes a gold amount into this object's UILabel with thousands separators. Start assigns a fixed
 * starting value through the Gold property.
 */
using UnityEngine;

public class GoldInform : MonoBehaviour {

	private UILabel GoldLabel;
	int GoldData;

	void Start () {
		GoldLabel = gameObject.GetComponent<UILabel>();
		Gold = 231557731;

	}

	public int Gold
	{
		get {return GoldData;}
		// Negative values are ignored, so both the stored value and the label stay unchanged. The
		// label must already be cached by Start.
		set	{
			if(value >= 0){
				GoldData = value;
				GoldLabel.text = Gold.ToString("N0"); 
				return;
			}
		}

	}
}
