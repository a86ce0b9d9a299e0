/*
 * Uses a pooled list row to show one gift from the shared PresentData. The row's slot is its
 * numeric object name plus a stride of 5 per recycle step. SetPresentPrefabData stores the data
 * and starts CustomUpdate, which polls every 0.1 seconds. CustomUpdate shifts the row one stride
 * forward or back when it scrolls past world y ±5, then either draws the slot through ShowPresent
 * or batches unloaded gift ids into a RequestPresent call. ShowPresent picks icon or framed art by
 * item type and calls the matching Print method, and Touched_GetButton broadcasts the claim for
 * the gift on show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// data 는 상위 매니저로부터 다른 게임 데이터를 받아서 가지고 있다.
// 0번 index 에 해당하는 Present Prefab
//개별 데이터 받아오는 id관리는 모두 알지트가 받은 전체 데이터의 index번 호임.

public class PresentPrefab : MonoBehaviour
{
    /// <summary>
    /// Number of 5-slot strides the row has moved; with the numeric name it gives currentIndex =
    /// indexModifier * 5 + name.
    /// </summary>
    private int indexModifier;
    /// <summary>
    /// Index into Data.Present of the gift this row shows.
    /// </summary>
    private int currentIndex;
    
    public float cardToCardDistance;

    private PresentData Data;
    private PresentWindowScene logicScript;
    /// <summary>
    /// Set once the current slot is drawn so the polling loop does not redraw it; it is cleared
    /// whenever the slot changes or a redraw is forced.
    /// </summary>
    private bool printed;

    public GameObject iconIllust;
    public GameObject frame;
    public UI2DSprite ilust;
    public GameObject presentName;
    public GameObject presentCount;
    public GameObject presentDescription;
    public GameObject CreatedData;

    public Texture diamondTexture;
    public Texture goldTexture;
    public Texture medalTexture;
    public Texture guildStuffTexture;

    public GameObject getButton;

    private bool packetThrow;
    /// <summary>
    /// Upper bound on the number of gift ids sent in one RequestPresent call.
    /// </summary>
    private int ThrowIdListMaxCount = 10;


    public void SetPresentPrefabData(PresentData data, PresentWindowScene script)
    {
        Data = data;
        logicScript = script;
        // The object name must parse as an integer, or Convert.ToInt32 throws; that number is the
        // row's base slot.
        currentIndex = System.Convert.ToInt32(gameObject.name);

        // An empty list hides the row and starts no loop.
        if (Data.Present.Count == 0)
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
            return;
        }

        // Rows whose base slot lies past the end are not activated. For example, with 3 presents,
        // row "3" stays as it was.
        if (Data.Present.Count > System.Convert.ToInt32(gameObject.name))
        {
            gameObject.SetActive(true);
        }

        if (gameObject.activeInHierarchy)
        {
            // Stopping by name before starting keeps a single CustomUpdate loop per row.
            StopCoroutine("CustomUpdate");
            StartCoroutine("CustomUpdate");
        }
    }

    //받자마자 강제로 갱신해야되는 경우에 쓰일 함수 - ConfirmPopup.cs, Touched_OkButton 요기 참조.
    private void ForcePresentRefresh()
    {
        // Applies the same visibility rules as SetPresentPrefabData, but instead of restarting the
        // loop it clears printed and redraws the current slot at once.
        if (Data.Present.Count == 0)
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
            return;
        }

        if (Data.Present.Count > System.Convert.ToInt32(gameObject.name))
        {
            gameObject.SetActive(true);
        }

        if (gameObject.activeInHierarchy)
        {
            printed = false;
            ShowPresent();
        }
    }

    private void ForcePresentRefresh_ReceiveAll()
    {
        // Hides the row once its slot no longer exists. Currency rows are left as they are. Card,
        // monster and rune rows are redrawn if their data is loaded, or else ask for up to ten
        // unloaded ids starting at this slot.
        if (Data.Present.Count == 0 || Data.Present.Count <= currentIndex)
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
            return;
        }

        if (Data.Present.Count > System.Convert.ToInt32(gameObject.name))
        {
            gameObject.SetActive(true);
        }



        switch (Data.Present[currentIndex].ItemType)
        {
            case Type_ItemType.Gold:
            case Type_ItemType.Diamond:
            case Type_ItemType.Medal:
            case Type_ItemType.GuildStuff:
                break;
            case Type_ItemType.Card:
            case Type_ItemType.Monster:
            case Type_ItemType.Rune:
                printed = false;
                if (Data.Present.Count > currentIndex)
                {
                    if (Data.Present[currentIndex].DataInputComplete)
                    {
                        ShowPresent();
                    }
                    else
                    {
                        int throwListCount = 0;
                        List<uint> idList = new List<uint>();

                        // Scans forward from currentIndex and skips loaded entries. For example,
                        // from slot 7 with slots 8 and 9 loaded, it collects 7, 10, 11 and so on
                        // until it has ten ids or reaches the end. Entries are not marked
                        // DataThrowed in this scan.
                        for (int indexMod = 0; ((indexMod + currentIndex) < Data.Present.Count); indexMod++)
                        {
                            if (throwListCount >= ThrowIdListMaxCount)
                            {
                                break;
                            }
                            if (!Data.Present[currentIndex + indexMod].DataInputComplete)
                            {
                                idList.Add(Data.Present[currentIndex + indexMod].GiftId);
                                throwListCount++;
                            }
                        }
                        packetThrow = true;
                        logicScript.RequestPresent(idList);
                    }
                }
                break;
        }
    }


    void OnEnable()
    {
        // Deactivating a GameObject stops its coroutines, so re-enabling the row restarts the
        // loop.
        StopCoroutine("CustomUpdate");
        StartCoroutine("CustomUpdate");
    }


    IEnumerator CustomUpdate()
    {
        while (true)
        {
            // Recycling step: above world y 5, with a slot one stride ahead, the row moves forward
            // five slots. For example, row "2" with cardToCardDistance 120 goes from indexModifier
            // 0 to 1, giving currentIndex 7 and local y 840. Alpha is zeroed until the new slot is
            // drawn. The continue skips the wait, so several strides can happen in one pass until
            // the row is back in range.
            if (transform.position.y > 5f && (indexModifier + 1) * 5 + System.Convert.ToInt32(gameObject.name) < Data.Present.Count)
            {
                indexModifier += 1;
                currentIndex = (indexModifier * 5) + System.Convert.ToInt32(gameObject.name);
                transform.localPosition = new Vector2(transform.localPosition.x, currentIndex * cardToCardDistance);
                GetComponent<UIWidget>().alpha = 0f;
                printed = false;
                continue;
            }
            else if (transform.position.y < -5f && indexModifier > 0)
            {
                // Mirror case: below world y −5 and past the first stride, the row steps back five
                // slots.
                indexModifier -= 1;
                currentIndex = (indexModifier * 5) + System.Convert.ToInt32(gameObject.name);
                transform.localPosition = new Vector2(transform.localPosition.x, currentIndex * cardToCardDistance);
                GetComponent<UIWidget>().alpha = 0f;
                printed = false;
                continue;
            }

            // A slot past the end of the list is neither drawn nor requested here.
            if (Data.Present.Count > currentIndex)
            {
                if (Data.Present[currentIndex].DataInputComplete)
                {
                    ShowPresent();
                }
                else if (!Data.Present[currentIndex].DataThrowed)
                {
                    int throwListCount = 0;
                    List<uint> idList = new List<uint>();

                    int indexMod = 0;
                    // Collects up to ThrowIdListMaxCount ids of unloaded entries from this slot
                    // onward and marks each as requested; loaded entries are skipped without
                    // counting.
                    while ((indexMod + currentIndex) < Data.Present.Count)
                    {
                        if (throwListCount >= ThrowIdListMaxCount)
                        {
                            break;
                        }

                        if (!Data.Present[currentIndex + indexMod].DataInputComplete)
                        {
                            idList.Add(Data.Present[currentIndex + indexMod].GiftId);
                            Data.Present[currentIndex + indexMod].DataThrowed = true;

                            throwListCount++;

                            if (throwListCount >= ThrowIdListMaxCount)
                            {
                                break;
                            }
                        }

                        indexMod++;
                    }
                    packetThrow = true;
                    logicScript.RequestPresent(idList);
                }
            }


            // Polls ten times a second rather than every frame.
            yield return new WaitForSeconds(0.1f);
        }
    }


    private void EstimatePacketReceived()
    {
        packetThrow = false;
    }

    public void ShowPresent()
    {
        // Draws the current slot once; it returns early if it has already drawn or before any data
        // has been set.
        if (printed || Data == null)
        {
            return;
        }

        if (Data.Present.Count <= currentIndex)
        {
            // If the list has shrunk below the slot, the row steps back one stride when that slot
            // exists and draws it instead. Otherwise it hides and marks itself drawn. For example,
            // with 10 presents, row "3" at indexModifier 2 (slot 13) steps back to slot 8.
            if (indexModifier > 0 && ((indexModifier - 1) * 5 + System.Convert.ToInt32(gameObject.name) < Data.Present.Count))
            {
                indexModifier -= 1;
                currentIndex = (indexModifier * 5) + System.Convert.ToInt32(gameObject.name);
                transform.localPosition = new Vector2(transform.localPosition.x, currentIndex * cardToCardDistance);
                GetComponent<UIWidget>().alpha = 0f;
            }
            else
            {
                if (gameObject.activeInHierarchy)
                {
                    gameObject.SetActive(false);
                    printed = true;
                    return;
                }
            }
        }
        
        // Re-enables the claim button that Touched_GetButton disabled.
        getButton.GetComponent<BoxCollider>().enabled = true;


        // Currencies, runes and upgrade stones show the plain icon; cards and monsters show the
        // illustration inside a grade frame.
        switch (Data.Present[currentIndex].ItemType)
        {
            case Type_ItemType.Gold:
            case Type_ItemType.Diamond:
            case Type_ItemType.Medal:
            case Type_ItemType.Rune:
            case Type_ItemType.UpgradeStone:
            case Type_ItemType.GuildStuff:
                
                if(frame.activeInHierarchy)
                {
                    frame.SetActive(false);
                }
                iconIllust.SetActive(true);                
                break;
            case Type_ItemType.Card:
            case Type_ItemType.Monster:
                if(iconIllust.activeInHierarchy)
                {
                    iconIllust.SetActive(false);
                }
                frame.SetActive(true);
                break;
        }


        switch (Data.Present[currentIndex].ItemType)
        {
            case Type_ItemType.Diamond:
                PrintDiamond();
                break;
            case Type_ItemType.Gold:
                PrintGold();
                break;
            case Type_ItemType.Medal:
                PrintMedal();
                break;

			case Type_ItemType.GuildStuff:
                PrintGuildStuff();
                break;


            case Type_ItemType.Card:
                PrintCard();
                break;
            case Type_ItemType.Monster:
                PrintMonster();
                break;
            case Type_ItemType.Rune:
                PrintRune();
                break;
            case Type_ItemType.UpgradeStone:
                PrintUpgradeStone();
                break;
        }

        // Runs after the Print method, so the MailboxText entry for the gift type replaces the
        // description the Print method set; an Error gift type keeps it.
        if (Data.Present[currentIndex].GiftType != Type_GiftType.Error)
        {
            presentDescription.GetComponent<UILabel>().text = LocalDataManager.Instance.TryGetData<MailboxTextData>(LocalDataManager.Type.MailboxText, (int)Data.Present[currentIndex].GiftType).Text;
        }
        printed = true;

        GetComponent<WidgetEnableAnimation>().StartAnimation(false);
    }

    void PrintDiamond()
    {
        // The four currency printers differ only in texture, icon scale and name. Each shows the
        // count as "x" plus ItemCount (e.g. "x500"), clears the description and formats Created
        // with Util.Timestamp.
        iconIllust.GetComponent<UITexture>().mainTexture = diamondTexture;
        iconIllust.GetComponent<UITexture>().depth = 3;
        iconIllust.GetComponent<UITexture>().MakePixelPerfect();
        iconIllust.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        presentName.GetComponent<UILabel>().text = "Gem";
        presentCount.GetComponent<UILabel>().text = "x" + Data.Present[currentIndex].ItemCount.ToString();
        presentDescription.GetComponent<UILabel>().text = string.Empty;
        CreatedData.GetComponent<UILabel>().text = Util.Timestamp.ToString(Data.Present[currentIndex].Created);
    }

    void PrintGold()
    {
        iconIllust.GetComponent<UITexture>().mainTexture = goldTexture;
        iconIllust.GetComponent<UITexture>().depth = 3;
        iconIllust.GetComponent<UITexture>().MakePixelPerfect();
        iconIllust.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        presentName.GetComponent<UILabel>().text = "Gold";
        presentCount.GetComponent<UILabel>().text = "x" + Data.Present[currentIndex].ItemCount.ToString();
        presentDescription.GetComponent<UILabel>().text = string.Empty;
        CreatedData.GetComponent<UILabel>().text = Util.Timestamp.ToString(Data.Present[currentIndex].Created);
    }

    void PrintMedal()
    {
        iconIllust.GetComponent<UITexture>().mainTexture = medalTexture;
        iconIllust.GetComponent<UITexture>().depth = 3;
        iconIllust.GetComponent<UITexture>().MakePixelPerfect();
        iconIllust.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        presentName.GetComponent<UILabel>().text = "Medal";
        presentCount.GetComponent<UILabel>().text = "x" + Data.Present[currentIndex].ItemCount.ToString();
        presentDescription.GetComponent<UILabel>().text = string.Empty;
        CreatedData.GetComponent<UILabel>().text = Util.Timestamp.ToString(Data.Present[currentIndex].Created);
    }


	void PrintGuildStuff()
    {
        iconIllust.GetComponent<UITexture>().mainTexture = guildStuffTexture;
        iconIllust.GetComponent<UITexture>().depth = 3;
        iconIllust.GetComponent<UITexture>().MakePixelPerfect();
        iconIllust.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        presentName.GetComponent<UILabel>().text = "Guild Material";
        presentCount.GetComponent<UILabel>().text = "x" + Data.Present[currentIndex].ItemCount.ToString();
        presentDescription.GetComponent<UILabel>().text = string.Empty;
        CreatedData.GetComponent<UILabel>().text = Util.Timestamp.ToString(Data.Present[currentIndex].Created);
    }



    void PrintCard()
    {
        ilust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, Data.Present[currentIndex].ItemCode.ToString());

        // If the card is not found, the art, count and date are still set, but the name, frame and
        // description keep whatever the row showed before. A found card shows its Class as, for
        // example, "4 Grade".
        CardData monsInfo = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, Data.Present[currentIndex].ItemCode);
        if (monsInfo != null)
        {
            SetGradeFrame(monsInfo.Class);
            presentName.GetComponent<UILabel>().text = monsInfo.Name;
            presentDescription.GetComponent<UILabel>().text = monsInfo.Class.ToString() + " Grade";

        }
        
        presentCount.GetComponent<UILabel>().text = "x" + Data.Present[currentIndex].ItemCount.ToString();
        CreatedData.GetComponent<UILabel>().text = Util.Timestamp.ToString(Data.Present[currentIndex].Created);
    }

    void PrintMonster()
    {

        ilust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, Data.Present[currentIndex].ItemCode.ToString());

        PetData monsInfo = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, Data.Present[currentIndex].ItemCode);
        if (monsInfo != null)
        {
            SetGradeFrame(monsInfo.Class);
                // The gift's ItemValue is written into the looked-up PetData's Size before
                // SizeTypeStr is read for the description.
                monsInfo.Size = Data.Present[currentIndex].ItemValue;
            presentName.GetComponent<UILabel>().text = monsInfo.Name;
            presentDescription.GetComponent<UILabel>().text = monsInfo.SizeTypeStr;

        }

        presentCount.GetComponent<UILabel>().text = "x" + Data.Present[currentIndex].ItemCount.ToString();
        CreatedData.GetComponent<UILabel>().text = Util.Timestamp.ToString(Data.Present[currentIndex].Created);
    }

    void PrintRune()
    {
        // The icon texture is looked up by ItemCode. The description below shows ItemValue as the
        // rune power.
        iconIllust.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.Present[currentIndex].ItemCode.ToString());

        iconIllust.GetComponent<UITexture>().depth = 3;
        iconIllust.GetComponent<UITexture>().MakePixelPerfect();
        iconIllust.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        RuneData monsInfo = LocalDataManager.Instance.TryGetData<RuneData>(LocalDataManager.Type.Rune, Data.Present[currentIndex].ItemCode);
        if (monsInfo != null)
        {
            presentName.GetComponent<UILabel>().text = monsInfo.Name;
        }

        presentCount.GetComponent<UILabel>().text = "x" + Data.Present[currentIndex].ItemCount.ToString();
        presentDescription.GetComponent<UILabel>().text = "Rune Power : " + Data.Present[currentIndex].ItemValue;
        CreatedData.GetComponent<UILabel>().text = Util.Timestamp.ToString(Data.Present[currentIndex].Created);
    }

    void PrintUpgradeStone()
    {
        iconIllust.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.Present[currentIndex].ItemCode.ToString());

        iconIllust.GetComponent<UITexture>().depth = 3;
        iconIllust.GetComponent<UITexture>().MakePixelPerfect();
        iconIllust.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        UpgradeStoneData monsInfo = LocalDataManager.Instance.TryGetData<UpgradeStoneData>(LocalDataManager.Type.UpgradeStone, Data.Present[currentIndex].ItemCode);
        if (monsInfo != null)
        {
            presentName.GetComponent<UILabel>().text = monsInfo.Name;
        }

        presentCount.GetComponent<UILabel>().text = "x" + Data.Present[currentIndex].ItemCount.ToString();
        presentDescription.GetComponent<UILabel>().text = string.Empty;
        CreatedData.GetComponent<UILabel>().text = Util.Timestamp.ToString(Data.Present[currentIndex].Created);
    }

    private void SetGradeFrame(int grade)
    { 
        // The frame texture name is "thumbnail" plus the grade, so grade 3 loads "thumbnail3".
        frame.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "thumbnail" + (int)grade);
    }

    public void Touched_GetButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // The button stays disabled against repeat taps until the next ShowPresent. The broadcast
        // carries the GiftId of the gift on show, cast to int, to the whole hierarchy.
        getButton.GetComponent<BoxCollider>().enabled = false;
        transform.root.BroadcastMessage(MessageID.PresentMsg.ReceiveGift.ToString(), (int)Data.Present[currentIndex].GiftId);
    }

}
