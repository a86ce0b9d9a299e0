/*
 * Drives a row of list filter tabs. Each touch handler resets every tab to red and clickable, then
 * marks the chosen tab blue and disables its collider so it can't be pressed again. It then
 * broadcasts the new filter and a sell-selection reset from the root. The Sell tab swaps the Sell
 * button for a grey OK button, and the other tabs do the reverse.
 */
using UnityEngine;

public class FilterButton : MonoBehaviour {

	public UITexture DefaultButton;
	public UITexture LevelUpButton;
	public UITexture EvolveButton;

	public BoxCollider Default;
	public BoxCollider LevelUp;
	public BoxCollider Sell;
	public BoxCollider Evolve;

	public Texture ButtonBlue;
	public Texture ButtonRed;
	public Texture ButtonYellow;
	public Texture ButtonGray;

	public Texture defaultBlue;
	public Texture defaultRed;
	public Texture EnhanceBlue;
	public Texture EnhanceRed;
	public Texture EvolveBlue;
	public Texture EvolveRed;
	public Texture PartyBlue;
	public Texture PartyRed;
	public Texture SellBlue;
	public Texture SellRed;

	public Texture OKButtonGray;

	public UITexture all;
	public UITexture enhance;
	public UITexture sell;
	public UITexture evolve;

	public GameObject OkButton;
	public UITexture okbuttonLabel;

	public GameObject SellButton;

	/// <summary>
	/// Returns all tabs to unselected: red backgrounds and icons, with every collider re-enabled.
	/// </summary>
	void ResetButtonTexture()
	{
		DefaultButton.mainTexture = ButtonRed;
		LevelUpButton.mainTexture = ButtonRed;
		EvolveButton.mainTexture = ButtonRed;

		Default.enabled = true;
		LevelUp.enabled = true;
		Sell.enabled = true;
		Evolve.enabled = true;

		all.mainTexture = defaultRed;
		enhance.mainTexture = EnhanceRed;
		sell.mainTexture = SellRed;
		evolve.mainTexture = EvolveRed;
	}

	public void Touched_DefaultListButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		ResetButtonTexture();
		DefaultButton.mainTexture = ButtonBlue;

		all.mainTexture = defaultBlue;

		SetCurrentEnabledFilter(UI.EnabledFilter.Default);

		Default.enabled = false;

		OkButtonToggle(false);
	}

	public void Touched_LevelUpButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		ResetButtonTexture();
		LevelUpButton.mainTexture = ButtonBlue;

		enhance.mainTexture = EnhanceBlue;

		SetCurrentEnabledFilter(UI.EnabledFilter.LevelUp);

		LevelUp.enabled = false;

		OkButtonToggle(false);
	}

	/// <summary>
	/// Sell has no background texture of its own here, so only its icon turns blue.
	/// </summary>
	public void Touched_SellButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		ResetButtonTexture();

		sell.mainTexture  = SellBlue;

		SetCurrentEnabledFilter(UI.EnabledFilter.Sell);

		Sell.enabled = false;

		OkButtonToggle(true);
	}

	public void Touched_EvolveButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		ResetButtonTexture();
		EvolveButton.mainTexture = ButtonBlue;

		evolve.mainTexture  = EvolveBlue;

		SetCurrentEnabledFilter(UI.EnabledFilter.Evolve);
		
		Evolve.enabled = false;

		OkButtonToggle(false);
	}

	/// <summary>
	/// With false, any visible OK button is hidden and the Sell button is shown and made clickable.
	/// With true, the Sell button is hidden and the OK button is shown with grey textures.
	/// </summary>
	void OkButtonToggle(bool state)
	{
		switch(state)
		{
		case false :
			//okbutton off
			if(OkButton.activeInHierarchy)
			{
				OkButton.SetActive(false);
			}
			
			SellButton.SetActive(true);
			SellButton.GetComponent<BoxCollider>().enabled = true;

			break;
		case true:
			//SellButton hide
			if(SellButton.activeInHierarchy)
			{
				SellButton.SetActive(false);
			}

			OkButton.SetActive(true);

			OkButton.GetComponent<UITexture>().mainTexture = ButtonGray;
			okbuttonLabel.mainTexture = OKButtonGray;
			break;
		}
		


	}

	void SetCurrentEnabledFilter(UI.EnabledFilter filter)
	{
		// This message is sent without DontRequireReceiver, so Unity logs an error if nothing
		// under the root handles it; the reset message below may go unanswered.
		transform.root.BroadcastMessage("CurrentFilterIs",filter);
		transform.root.BroadcastMessage("ResetSellCardsArray",SendMessageOptions.DontRequireReceiver);
	}
}
