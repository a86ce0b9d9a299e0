// Stand-in for NGUI (UITextList): a scrolling list of text paragraphs.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	readonly List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		mParagraphs.Add(text);
	}
}
