/*
 * One rune card in the list. PrintRuneLabel stores the entry and fills the labels. ChangeFilter
 * sets the overlays for the current mode and clears any sell pick. Touched_Card then acts by mode:
 * in level-up mode it asks for upgrade data, and in sell mode it toggles the rune in and out of
 * the sell pick, announced by AddSellArray and RemoveSellArray broadcasts. Lock results arrive by
 * broadcast at LockState, and each card checks them against its own id.
 */
using UnityEngine;

public class RunePrefab : MonoBehaviour
{
    RuneCardWithGameObject Data;
    UI.EnabledFilter CurrentFilter;
    /// <summary>
    /// True while this card is picked for selling; ChangeFilter clears it.
    /// </summary>
    bool _SellStack;

    public UITexture lockTag;
    public GameObject CannotTouch;
    public UILabel CannotTouchLabel;
    public GameObject SelectedTag;

    public GameObject cantSellRune;

    public GameObject SelectedRune;

    public UITexture runeIllust;
    public UILabel runeName;
    public UILabel runeDetail;
    public UILabel runePower;
    public UILabel runeGrade;

    public GameObject userCardIllustTextureMask;    // 카드 일러스트가 있는 경우에 텍스쳐-마스크를 킨다.

    public Texture frameFire;
    public Texture frameWater;
    public Texture frameWind;
    public Texture frameLight;
    public Texture frameDark;

    public Texture lockTexture;
    public Texture unlockTexture;

    public BoxCollider TemporaryBoxCollider;
    public void PrintRuneLabel(RuneCardWithGameObject data)
    {
        Data = data;

        runeIllust.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.runeIllustId);
        // The texture is sized pixel-perfect first, then scaled to 70 percent of that size.
        runeIllust.MakePixelPerfect();
        runeIllust.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

        runeName.text = Data.runeName;
        runeDetail.text = Data.runeDetail;

        // Power is shown in thousands with one decimal, so 3456 gives "Power : 3.5".
        runePower.text = "Power : " + (Data.RunePower / 1000f).ToString("N1");

        runeGrade.text = Data.Class.ToString();

        // The mask is only switched on here. A card with no equipped illust leaves it as the
        // prefab set it.
        if (Data.EquippedCardIllust != null)
        {
            userCardIllustTextureMask.SetActive(true);
        }

    }

    public void ChangeFilter(UI.EnabledFilter filter)
    {
        // Restores the overlay alpha to 200, since a sell pick lowers it to 123.
        CannotTouch.GetComponent<UITexture>().color = new Color32(255, 255, 255, 200);

        if (!CannotTouch)
        {
            CannotTouch.SetActive(false);
        }
        if (SelectedTag.activeInHierarchy)
        {
            SelectedTag.SetActive(false);
        }
        if (SelectedRune.activeInHierarchy)
        {
            SelectedRune.SetActive(false);
        }

        CurrentFilter = filter;
        // Any mode change drops this card's sell pick.
        _SellStack = false;

		switch (filter)
		{
			case UI.EnabledFilter.Default:
				CannotTouch.SetActive(false);
				cantSellRune.SetActive(false);
				break;

			case UI.EnabledFilter.LevelUp:
				CannotTouch.SetActive(false);
				CannotTouchLabel.text = "Can't upgrade this card";

				// Runes that can't be upgraded get the overlay with its collider on.
				if (!Data.upgradePossibility)
				{
					CannotTouch.SetActive(true);
					CannotTouch.GetComponent<BoxCollider>().enabled = true;
				}
				break;

			case UI.EnabledFilter.Sell:
				CannotTouch.SetActive(false);
				CannotTouchLabel.text = "";

				// Unsellable runes also show cantSellRune.
				if (!Data.sellPossibility)
				{
					CannotTouch.SetActive(true);
					cantSellRune.SetActive(true);
					CannotTouch.GetComponent<BoxCollider>().enabled = true;
				}
				break;
		}
	}



    public void Touched_lockTag()
    {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // A null lock state sends no request.
        if (Data.isLockedRune != null)
        {
            transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestToggleLock.ToString(), Data.runeUniqueId);
        }
    }
    void LockState(LockedRuneData lockedRune)
    {
        // The broadcast reaches every card; only the card with the matching id updates and shows
        // the popup.
        if (lockedRune.id == Data.runeUniqueId)
        {
            Data.isLockedRune = lockedRune.locked;

            if (lockedRune.locked)
            {
                Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Hero_Lock);
            }
            else
            {
                Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Hero_Unlock);
            }
        }
    }

    public void Touched_Card()
    {
        switch (CurrentFilter)
        {
            // Default mode ignores touches.
            case UI.EnabledFilter.Default:
                break;

            case UI.EnabledFilter.LevelUp:
				Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
                transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestRuneUpgradeData.ToString(), Data.runeUniqueId, SendMessageOptions.DontRequireReceiver);
                break;

            case UI.EnabledFilter.Sell:
                if(Data != null)                
                {
                    // Locked runes can't be picked for selling, and the touch is ignored without a
                    // sound.
                    if(Data.isLockedRune == true)
                    {
                        return;
                    }
                }
				Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
                if (_SellStack)
                {
                    
                    // A second touch undoes the pick and turns the overlay collider back on for
                    // its blocking use.
                    _SellStack = false;
                    CannotTouch.GetComponent<BoxCollider>().enabled = true;
                    CannotTouch.SetActive(false);
                    SelectedTag.SetActive(false);
                    SelectedRune.SetActive(false);

                    transform.root.BroadcastMessage("RemoveSellArray", Data.runeUniqueId);
                }
                else
                {
                    _SellStack = true;
                    CannotTouch.SetActive(true);
                    // The shown overlay has its collider off, so the card can be touched again to
                    // undo the pick; alpha 123 marks it as picked.
                    CannotTouch.GetComponent<BoxCollider>().enabled = false;
                    CannotTouch.GetComponent<UITexture>().color = new Color32(255, 255, 255, 123);
                    CannotTouchLabel.text = "";
                    SelectedTag.SetActive(true);
                    SelectedRune.SetActive(true);

                    transform.root.BroadcastMessage("AddSellArray", Data.runeUniqueId);
                }
                break;
        }
    }

    /// <summary>
    /// RuneCardManagement turns this off while moving cards and back on afterwards.
    /// </summary>
    public void colliderOnOff(bool onoff)
    {
        if (onoff)
        {
            TemporaryBoxCollider.enabled = true;
        }
        else
        {
            TemporaryBoxCollider.enabled = false;
        }
    }

    public class LockedRuneData
    {
        /// <summary>
        /// Matched against runeUniqueId in LockState.
        /// </summary>
        public string id;
        public bool locked;
    }
}
