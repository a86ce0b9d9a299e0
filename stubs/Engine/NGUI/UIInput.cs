// Stand-in for NGUI (UIInput): a text field; the text typed into it, at most characterLimit long.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mValue = "";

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
		}
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
