/*
 * Shows a mail count badge. The stored count can be any value, but the readable count is capped at
 * 99.
 */
using UnityEngine;

public class Mail : MonoBehaviour {
	public GameObject mailCountText;
	int mailCount;

	void Start () {
		mailCountText.SetActive(false);
	}

	/// <summary>
	/// Getter caps at 99: a stored 150 reads back, and is displayed, as 99.
	/// </summary>
	public int MailCount {
		get {
			if(mailCount > 99)
				return 99;
			else
				return mailCount;
		}

		// A positive value writes the capped count into the text and shows the badge. Zero or a
		// negative value hides it.
		set {
			mailCount = value;
			if(mailCount > 0){
				mailCountText.guiText.text = MailCount.ToString();
				mailCountText.SetActive(true);
				
			}
			else if(mailCount <= 0)
				mailCountText.SetActive(false);
		}
	}

}
