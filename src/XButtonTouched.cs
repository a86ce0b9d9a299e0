/*
 * Finds the CharacterSelectPopup object at Awake and hides it when the button is touched.
 */
using UnityEngine;

public class XButtonTouched : MonoBehaviour {

	GameObject SelectPopup;

	void Awake()
	{
		SelectPopup = GameObject.Find("CharacterSelectPopup");
	}
	
	public void buttonTouched()
	{
		SelectPopup.SetActive(false);
	}
}
