/*
 * Drives the three filter tabs of the monster list: the default list, level-up and sell tabs. Each
 * touch handler first resets every tab to its red, touchable state and then paints the chosen tab
 * blue. It then broadcasts the new filter from the root and disables the chosen tab's collider, so
 * only one tab looks selected and it cannot be pressed again. The sell tab swaps the sell button
 * for a gray OK button, and the other two tabs swap them back.
 */
using UnityEngine;

public class MonsterFilterButton : MonoBehaviour
{
	public UITexture DefaultButton;
	public UITexture LevelUpButton;
	public UITexture defaultSprite;
	public UITexture levelupSprite;
	public UITexture sellSprite;
	
	public BoxCollider Default;
	public BoxCollider LevelUp;
	public BoxCollider Sell;
	
	public Texture	ButtonBlue;
	public Texture	ButtonRed;
	public Texture ButtonYellow;
	public Texture ButtonGray;
	
	public Texture defaultBlue;
	public Texture defaultRed;
	public Texture EnhanceBlue;
	public Texture EnhanceRed;
	public Texture SellBlue;
	public Texture SellRed;
	public Texture OKButtonGray;

	public GameObject OkButton;
	public UITexture okbuttonLabel;			
	public GameObject SellButton;

	/// <summary>
	/// Must run before a tab is highlighted; without it the previously chosen tab would stay blue
	/// and untouchable.
	/// </summary>
	private void ResetButtonTexture ()
	{
		DefaultButton.mainTexture = ButtonRed;
		LevelUpButton.mainTexture = ButtonRed;
		
		Default.enabled = true;
		LevelUp.enabled = true;
		Sell.enabled = true;
		
		defaultSprite.mainTexture = defaultRed;
		levelupSprite.mainTexture = EnhanceRed;
		sellSprite.mainTexture = SellRed;
	}
	
	public void Touched_DefaultListButton ()
	{
		ResetButtonTexture ();
		
		DefaultButton.mainTexture = ButtonBlue;
		defaultSprite.mainTexture = defaultBlue;
		
		SetCurrentEnabledFilter (UI.EnabledFilter.Default);
		Default.enabled = false;
		
		OkButtonToggle (false);
	}
	public void Touched_LevelUpButton ()
	{
		ResetButtonTexture ();
		
		LevelUpButton.mainTexture = ButtonBlue;
		levelupSprite.mainTexture = EnhanceBlue;
		
		SetCurrentEnabledFilter (UI.EnabledFilter.LevelUp);
		LevelUp.enabled = false;
		
		OkButtonToggle (false);
	}
	public void Touched_SellButton ()
	{
		ResetButtonTexture ();
		
		// The sell tab changes only its sprite, because this class holds no separate background
		// texture for it.
		sellSprite.mainTexture = SellBlue;
		
		SetCurrentEnabledFilter (UI.EnabledFilter.Sell);
		Sell.enabled = false;

		OkButtonToggle (true);
	}

	private void OkButtonToggle (bool state)
	{
		// A switch case label must be a constant, so the true case is named through this const.
		const bool on = true;

		switch (state)
		{
		case false:
			if (OkButton.activeInHierarchy) 
			{ OkButton.SetActive(false); }
			SellButton.SetActive(true);			
			SellButton.GetComponent<BoxCollider>().enabled = true;
			break;
			
		case on:
			if (SellButton.activeInHierarchy) 
			{ SellButton.SetActive(false); }
			OkButton.SetActive(true);
			OkButton.GetComponent<UITexture>().mainTexture = ButtonGray;
			okbuttonLabel.mainTexture = OKButtonGray;
			break;
		}
	}

	private void SetCurrentEnabledFilter (UI.EnabledFilter filter)
	{
		// This call passes no options, so a missing receiver is reported; the reset message that
		// follows tolerates none.
		transform.root.BroadcastMessage ("CurrentFilterIs", filter);
		transform.root.BroadcastMessage ("ResetSellCardsArray", SendMessageOptions.DontRequireReceiver);
	}
}
