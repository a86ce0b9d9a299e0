// Stand-in for NGUI (UIInput): a text field; the text typed into it, at most characterLimit long, shown in
// its label (the UILabel on it or under it when none is set).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mValue = "";

	public UILabel label;

	public int characterLimit { get; set; }

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (characterLimit > 0 && mValue.Length > characterLimit)
			{
				mValue = mValue.Substring(0, characterLimit);
			}
			if (label == null)
			{
				label = GetComponentInChildren<UILabel>();
			}
			if (label != null)
			{
				label.text = mValue;
			}
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
