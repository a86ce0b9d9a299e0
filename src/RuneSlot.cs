/*
 * Represents one equip socket that the user selects by clicking and that takes a new rune only
 * while selected. Clicking hands selection to the parent RuneSockets. A ChangeRuneSlot message
 * then updates the selected slot's icon and reports the slot name and rune id up to the page.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneSlot : MonoBehaviour
{
	public GameObject runeTexture;
	public GameObject borderTexture;

	private string equippedRuneIllustId;
	private string equippedRuneUniqueId;

	private bool selected = false;
	public bool Selected
	{
		get
		{
			return selected;
		}
		set
		{
			selected = value;
			borderTexture.SetActive(selected);
		}
	}

	void OnClick()
	{
		// The parent must carry RuneSockets, and this object's name must be its index in that
		// component's slots array.
		transform.parent.GetComponent<RuneSockets>().ResetSelectedSlot(gameObject);
	}

	void ChangeRuneSlot(List<string> indexAndSerial)
	{
		// Unselected slots ignore the message, so broadcasting it to every slot changes only the
		// selected one.
		if (selected)
		{
			// Index 0 is the rune's illustration id and index 1 its unique id.
			equippedRuneIllustId = indexAndSerial[0];
			equippedRuneUniqueId = indexAndSerial[1];

			runeTexture.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, equippedRuneIllustId);

			if (runeTexture.activeInHierarchy == false)
			{
				runeTexture.SetActive(true);
			}

			ReportChangedRune();
		}
	}

	void ReportChangedRune()
	{
		string[] temp = new string[] { gameObject.name, equippedRuneUniqueId };
		transform.root.BroadcastMessage("RuneSlotChanged", temp);
	}
}
