/*
 * Lists the results of claiming presents. ReceivedPresents adds one row from ReceivedDataPrefab
 * under the scroll view's grid for each non-zero currency amount and each entry in every item
 * list. Enabling the popup resets the scroll position. Disabling it broadcasts RequestPresentData,
 * so the present list asks for fresh data after the popup goes away.
 */
using UnityEngine;

public class PresentMoneyPopup : MonoBehaviour
{
    /// <summary>
    /// Template row; it must carry a ReceivedPresentPrefab component.
    /// </summary>
    public GameObject ReceivedDataPrefab;
    public GameObject objForUiDesign;
    public GameObject ScrollViewGrid;
    public GameObject ScrollView;

    // Use this for initialization
    void Start()
    {
        //for ui resizing by designer
        if (objForUiDesign != null)
        {
            if (objForUiDesign.activeInHierarchy)
            {
                objForUiDesign.SetActive(false);
            }
        }
    }


    void OnEnable()
    {
        // Clip offset and position are reset together each time the popup opens, so a new result
        // list does not appear at the old scroll position.
        ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -120f);
        ScrollView.transform.localPosition = new Vector3(0f, 130f, 0f);
    }

    void OnDisable()
    {
        // Fires whenever this object is deactivated, whatever caused it.
        transform.root.BroadcastMessage(MessageID.PresentMsg.RequestPresentData.ToString());
    }


    void ReceivedPresents(ReceivedGiftData data)
    {
        // Rows follow the order of these checks: gold, medal, diamond, guild stuff, then cards,
        // pets, runes, stones and books. For example, gold 500 plus two cards gives three rows.
        // This method removes no earlier rows, so repeated calls while the popup stays open append
        // to the grid.
        if (data.gold > 0)
        {
            GameObject received_gold = Instantiate(ReceivedDataPrefab) as GameObject;
            // Reparenting keeps the world transform, so local position and scale are reset
            // afterwards to place the row in grid space at unit scale; every row below repeats
            // this.
            received_gold.transform.parent = ScrollViewGrid.transform;
            received_gold.transform.localPosition = Vector3.zero;
            received_gold.transform.localScale = Vector3.one;
            received_gold.GetComponent<ReceivedPresentPrefab>().PrintGold(data.gold);
        }

        if (data.medal > 0)
        {
            GameObject received_medal = Instantiate(ReceivedDataPrefab) as GameObject;
            received_medal.transform.parent = ScrollViewGrid.transform;
            received_medal.transform.localPosition = Vector3.zero;
            received_medal.transform.localScale = Vector3.one;
            received_medal.GetComponent<ReceivedPresentPrefab>().PrintMedal(data.medal);
        }


        if (data.diamond > 0)
        {
            GameObject received_diamond = Instantiate(ReceivedDataPrefab) as GameObject;
            received_diamond.transform.parent = ScrollViewGrid.transform;
            received_diamond.transform.localPosition = Vector3.zero;
            received_diamond.transform.localScale = Vector3.one;
            received_diamond.GetComponent<ReceivedPresentPrefab>().PrintDiamond(data.diamond);
        }

		
        if (data.guildStuff > 0)
        {
            GameObject received_guildMaterial = Instantiate(ReceivedDataPrefab) as GameObject;
            received_guildMaterial.transform.parent = ScrollViewGrid.transform;
            received_guildMaterial.transform.localPosition = Vector3.zero;
            received_guildMaterial.transform.localScale = Vector3.one;
            received_guildMaterial.GetComponent<ReceivedPresentPrefab>().PrintGuildStuff(data.guildStuff);
        }


        // The list fields are read through Count, so they must be non-null even when empty.
        if (data.card.Count > 0)
        {
            for (int i = 0; i < data.card.Count; i++)
            {
                GameObject received_card = Instantiate(ReceivedDataPrefab) as GameObject;
                received_card.transform.parent = ScrollViewGrid.transform;
                received_card.transform.localPosition = Vector3.zero;
                received_card.transform.localScale = Vector3.one;
                received_card.GetComponent<ReceivedPresentPrefab>().PrintCard(data.card[i]);
            }

        }

        if (data.pet.Count > 0)
        {
            for (int i = 0; i < data.pet.Count; i++)
            {
                GameObject received_pet = Instantiate(ReceivedDataPrefab) as GameObject;
                received_pet.transform.parent = ScrollViewGrid.transform;
                received_pet.transform.localPosition = Vector3.zero;
                received_pet.transform.localScale = Vector3.one;
                received_pet.GetComponent<ReceivedPresentPrefab>().PrintMonster(data.pet[i]);
            }

        }

        if (data.rune.Count > 0)
        {
            for (int i = 0; i < data.rune.Count; i++)
            {
                GameObject received_rune = Instantiate(ReceivedDataPrefab) as GameObject;
                received_rune.transform.parent = ScrollViewGrid.transform;
                received_rune.transform.localPosition = Vector3.zero;
                received_rune.transform.localScale = Vector3.one;
                received_rune.GetComponent<ReceivedPresentPrefab>().PrintRune(data.rune[i]);
            }

        }

        if (data.stone.Count > 0)
        {

            for (int i = 0; i < data.stone.Count; i++)
            {
                GameObject received_stone = Instantiate(ReceivedDataPrefab) as GameObject;
                received_stone.transform.parent = ScrollViewGrid.transform;
                received_stone.transform.localPosition = Vector3.zero;
                received_stone.transform.localScale = Vector3.one;
                received_stone.GetComponent<ReceivedPresentPrefab>().PrintStone(data.stone[i]);
            }

        }

        if (data.book.Count > 0)
        {

            for (int i = 0; i < data.book.Count; i++)
            {
                // bookGiftCount is read at the same index as book, so it must hold at least as
                // many entries.
                GameObject received_book = Instantiate(ReceivedDataPrefab) as GameObject;
                received_book.transform.parent = ScrollViewGrid.transform;
                received_book.transform.localPosition = Vector3.zero;
                received_book.transform.localScale = Vector3.one;
                received_book.GetComponent<ReceivedPresentPrefab>().PrintBook(data.book[i], data.bookGiftCount[i]);
            }

        }
    }


    public void Touched_XButton()
    {
        // Sends ClosePopup to the components on this same object; the actual closing is done
        // there.
        SendMessage("ClosePopup");
    }
    public void Touched_SubPopXButton(GameObject gameObject)
    {
        // The parameter hides the inherited gameObject property, so the object passed in is
        // hidden, not this popup.
        gameObject.SetActive(false);
    }
}
