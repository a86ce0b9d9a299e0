/*
 * Writes dialogue text into the label named SpeechBox, either all at once or one character at a
 * time. Both entry points first broadcast ClearEmotion and stop any typing still running. Slow
 * typing broadcasts TypingComplete false at the start and true once the last character is shown.
 */
using UnityEngine;
using System.Collections;

public class Typewriter : MonoBehaviour
{
	private float waitTime;
	public int charLength = 150;

	UILabel SpeechBox;
	
	public float TypingSpeed = 1.2f;	// 글 치는 시간
	
	void Awake()
	{
		SpeechBox = GameObject.Find("SpeechBox").GetComponent<UILabel>();
		// With the defaults, each character waits 1.2 / 150 = 0.008 s, so a full 150-character
		// line takes at least 1.2 s.
		waitTime = TypingSpeed / charLength;
	}
	
	public void TypeInstant(string text)
	{
		transform.root.BroadcastMessage("ClearEmotion");
		StopCoroutine("TypeSlow");
		SpeechBox.text = text;
		transform.root.BroadcastMessage("TypingComplete", true);
	}
	
	public void TypeText(string text)
	{
		transform.root.BroadcastMessage("ClearEmotion");
		StopCoroutine("TypeSlow");
		StartCoroutine("TypeSlow", text);
	}
	
	IEnumerator TypeSlow(string text)
	{
		char[] eachCharacter = new char[charLength];
		
		transform.root.BroadcastMessage("TypingComplete", false);
		
		
		// Text longer than charLength is cut to its first charLength characters.
		if(text.Length > charLength)
			text = text.Substring(0, charLength);
		
		eachCharacter = text.ToCharArray();
		
		SpeechBox.text = string.Empty;
		
		for(int charIndex = 0; charIndex < eachCharacter.Length; ++charIndex)
		{
			SpeechBox.text += eachCharacter[charIndex];
			yield return new WaitForSeconds(waitTime);
		}
		transform.root.BroadcastMessage("TypingComplete", true);
	}
}
