/*
 * Builds and manages the rune card list. RuneCardListDataIs discards the old cards, copies each
 * entry into a RuneCardWithGameObject and instantiates one card per entry. It then restores the
 * saved sort type from PlayerPrefs, which sorts the list and lays the cards out again. The
 * ActiveManager coroutine checks every 0.1 seconds and shows only the cards whose world y lies
 * near the view; the first and last cards are kept on. Filter changes from RuneFilterButton are
 * passed to every card, and the current filter is kept so that new cards start with it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RuneCardManagement : MonoBehaviour
{
    public GameObject runeListPanel;
    public GameObject runeCardPrefab;
    public GameObject SortPopup;
    public GameObject runeListScrollView;

    private List<RuneCardWithGameObject> runeListWithObject = new List<RuneCardWithGameObject>(); // 메세지에서 가져온 카드리스트 + 그에 상응하는 게임오브젝트

    private UI.EnabledSortType currentSortType;
    private UI.EnabledFilter currentFilter;
    public UIScrollBar scrollbar;

    public GameObject forUImodify;
 
    /// <summary>
    /// Old card objects are destroyed before the list is replaced, because the list holds the only
    /// reference to them. The method ends by broadcasting ResetSellCardsArray to this object and
    /// its children.
    /// </summary>
    public void RuneCardListDataIs(List<Rune_RuneListScene> data)
    {
        garbageCardDestroy();
        runeListWithObject = ChangeDataType(data);
        cardGenerator();
        BroadcastMessage("ResetSellCardsArray", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Copies field by field into the subclass that pairs data with a card object. A field added to
    /// Rune_RuneListScene stays at its default value unless it is also copied here.
    /// </summary>
    List<RuneCardWithGameObject> ChangeDataType(List<Rune_RuneListScene> data)
    {
        
        List<RuneCardWithGameObject> returnData = new List<RuneCardWithGameObject>();
        
        for(int i = 0; i < data.Count; i++)
        {
            returnData.Add(new RuneCardWithGameObject() {
                Class = data[i].Class,
                EquippedCardAttribute = data[i].EquippedCardAttribute,
                EquippedCardIllust = data[i].EquippedCardIllust,
                isLockedRune = data[i].isLockedRune,
                runeDetail = data[i].runeDetail,
                runeIllustId = data[i].runeIllustId,
                runeName = data[i].runeName,
                RunePower = data[i].RunePower,
                runeUniqueId = data[i].runeUniqueId,
                upgradePossibility = data[i].upgradePossibility,
                sellPossibility = data[i].sellPossibility
            });
        }

        return returnData;
    }
	
	void Start ()
    {
        Destroy(forUImodify);
	}

    void OnEnable()
    {
		// Unity stops coroutines when the object is deactivated, so ActiveManager is restarted
		// here, but only after a list has been shown once (_init).
		if( _init )
			StartCoroutine( "ActiveManager" );
    }

    void garbageCardDestroy()
    {
        if (runeListWithObject.Count > 0)
        {
            for (int i = 0; i < runeListWithObject.Count; i++)
            {
                // Destroy takes effect at the end of the frame; clearing the list drops the stale
                // entries right away.
                Destroy(runeListWithObject[i].runeCardObject);
            }

            runeListWithObject.Clear();
        }
    }

    void cardGenerator()
    {
        for (int i = 0; i < runeListWithObject.Count; i++)
        {
            // Each entry keeps the card it spawned, which ties sort order to card position.
            runeListWithObject[i].runeCardObject = Instantiate(runeCardPrefab) as GameObject;
            GameObject card = runeListWithObject[i].runeCardObject;

            card.transform.parent = runeListScrollView.transform;
            card.transform.localScale = Vector3.one;            
            // Start positions step 150 down from x -330. ChangeCardPosition, run by the sort
            // below, replaces them with x 0 and steps of 180.
            card.transform.localPosition = new Vector3(-330f, (i * -150f), 0f);

            card.GetComponent<RunePrefab>().PrintRuneLabel(runeListWithObject[i]);

            card.GetComponent<RunePrefab>().ChangeFilter(currentFilter);
        }

        if (PlayerPrefs.HasKey("RuneListSortType"))
        {
            string type = PlayerPrefs.GetString("RuneListSortType");
            // Enum.Parse throws if the saved string is not an EnabledSortType name.
            currentSortType = (UI.EnabledSortType)System.Enum.Parse(typeof(UI.EnabledSortType), type);
        }
        else
        {
            // On the first run, power descending is saved and used.
            PlayerPrefs.SetString("RuneListSortType", UI.EnabledSortType.powerDsc.ToString());
            currentSortType = UI.EnabledSortType.powerDsc;
        }

        SetSortButtonText(currentSortType.ToString());

        // Sorting here also repositions the cards and restarts ActiveManager.
        CurrentSortTypeIs(currentSortType);

        StartCoroutine("ActiveManager");
    }

    IEnumerator ActiveManager()
    {
        // An empty list shows nothing, and _init stays unset in that case.
        if (runeListWithObject.Count == 0)
            yield break;

        // The first and last cards are turned on once. The loop below skips them, so they stay on.
        // With one card, both indices are 0.
        runeListWithObject[0].runeCardObject.SetActive(true);
        runeListWithObject[0].runeCardObject.GetComponent<WidgetEnableAnimation>().StartAnimation();

        runeListWithObject[runeListWithObject.Count - 1].runeCardObject.SetActive(true);
        runeListWithObject[runeListWithObject.Count - 1].runeCardObject.GetComponent<WidgetEnableAnimation>().StartAnimation();
        if( !_init ) _init = true;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            for (int i = 1; i < runeListWithObject.Count - 1; i++)
            {
                // Cards with world y strictly between -4 and 4 are turned on with an animation,
                // and all others are turned off; this is checked every 0.1 seconds.
                if (runeListWithObject[i].runeCardObject.transform.position.y < 4f && runeListWithObject[i].runeCardObject.transform.position.y > -4f)
                {
                    if (!runeListWithObject[i].runeCardObject.activeInHierarchy)
                    {
                        runeListWithObject[i].runeCardObject.SetActive(true);
                        runeListWithObject[i].runeCardObject.GetComponent<WidgetEnableAnimation>().StartAnimation();
                    }
                }
                else
                {
                    if (runeListWithObject[i].runeCardObject.activeInHierarchy)
                    {
                        runeListWithObject[i].runeCardObject.SetActive(false);
                    }
                }
            }
        }
    }
 
    void ChangeCardPosition()
    {
        for (int i = 0; i < runeListWithObject.Count; i++)
        {
            // Card colliders stay off while the cards move and are turned back on at the end.
            runeListWithObject[i].runeCardObject.GetComponent<RunePrefab>().colliderOnOff(false);
        }

        for (int i = 0; i < runeListWithObject.Count; i++)
        {
            // For example, the third card (i = 2) goes to y -360.
            runeListWithObject[i].runeCardObject.transform.localPosition = new Vector3(0f, (i * -180f), 0f);
            // Each assignment changes the scroll bar value, so its change handling runs after
            // every card move. The two steps net to no move.
            scrollbar.value += 0.001f;
            scrollbar.value -= 0.001f;
        }
        
        // The restart checks visibility against the new positions at once. MyCardCountIs then
        // tells the whole hierarchy how many cards exist.
        StopCoroutine("ActiveManager");
        StartCoroutine("ActiveManager");
        transform.root.BroadcastMessage("MyCardCountIs", runeListWithObject.Count);

        for (int i = 0; i < runeListWithObject.Count; i++)
        {
            runeListWithObject[i].runeCardObject.GetComponent<RunePrefab>().colliderOnOff(true);
        }
    }

    public UILabel SortText;
    void SetSortButtonText(string text)
    {
        // Only the two power sorts get display text; any other type, such as name, shows its enum
        // name.
        if (text.Equals("powerDsc"))
        {
            text = "Sort by Rune grade (Highest)";
        }

        if (text.Equals("powerAsc"))
        {
            text = "Sort by Rune grade (Lowest)";
		}

        SortText.text = text;
    }

    public bool _init;
    public void CurrentSortTypeIs(UI.EnabledSortType sorttype)
    {
        currentSortType = sorttype;
        // Saved on every call, so the choice carries over to later list loads.
        PlayerPrefs.SetString("RuneListSortType", sorttype.ToString());


        switch (sorttype)
        {
            case UI.EnabledSortType.name:
                // Name order uses string.CompareTo, which compares by the current culture.
                runeListWithObject.Sort(delegate (RuneCardWithGameObject rune1,
            RuneCardWithGameObject rune2) { return rune1.runeName.CompareTo(rune2.runeName); });
                break;

            case UI.EnabledSortType.powerDsc:
                // List.Sort is not stable, so runes of equal power may swap places. For example,
                // powers 1200, 3500 and 800 sorted powerDsc give 3500, 1200, 800.
                runeListWithObject.Sort(delegate (RuneCardWithGameObject rune1,
            RuneCardWithGameObject rune2) { return -1 * rune1.RunePower.CompareTo(rune2.RunePower); });
                break;

            case UI.EnabledSortType.powerAsc:
                runeListWithObject.Sort(delegate (RuneCardWithGameObject rune1,
            RuneCardWithGameObject rune2) { return rune1.RunePower.CompareTo(rune2.RunePower); });
                break;
        }

        ChangeCardPosition();
    }

    public void OpenSortPopup()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (!this.SortPopup.activeInHierarchy)
        {
            this.SortPopup.SetActive(true);
        }
    }

    public void CurrentFilterIs(UI.EnabledFilter filter)
    {
        // Stored so that cards made later by cardGenerator get the same filter.
        currentFilter = filter;

        for (int i = 0; i < runeListWithObject.Count; i++)
        {
            runeListWithObject[i].runeCardObject.GetComponent<RunePrefab>().ChangeFilter(filter);
        }
    }
}



/// <summary>
/// runeCardObject is set in cardGenerator and destroyed in garbageCardDestroy.
/// </summary>
public class RuneCardWithGameObject : Rune_RuneListScene
{
    public GameObject runeCardObject;
}
