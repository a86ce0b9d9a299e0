/*
 * Runs the popup shown after a failed stage. SetData fills up to five reward slots from a
 * RootingData and shows the gem price of continuing. Continue checks the diamond balance, asks for
 * confirmation and sends the continue request that matches the stage type; a successful reply
 * updates diamonds and broadcasts ContinueStage one frame later. LoadAnotherScene leaves instead,
 * but only after Complete has been called: it reports the failure and returns to the world map or
 * to the scene a dungeon began from.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class NormalStageFailedPopup : MonoBehaviour
{
    public GameObject[] itemIcon;
    public GameObject[] itemImage;
    public GameObject[] itemLabel;
    public UILabel failedMessage;
    private RootingData Data;
    /// <summary>
    /// Gates LoadAnotherScene. Complete sets it, and it is cleared again after one scene load.
    /// </summary>
    private bool animationComplete = false;

    public Texture goldTexture;
    public Texture guildMaterial;

    public void SetData(RootingData data)
    {
        // The gem cost comes from the StageContinueGemValue constant, the same value Continue
        // checks the balance against.
        failedMessage.text = "You can start again from the time failed to Continue. " + Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.StageContinueGemValue).ToString() + " gem is used.";
        Data = data;
        ApplyData();
    }

    private void ApplyData()
    {
        // Index of the next free reward slot. Slots fill in a fixed order: gold, monster card,
        // rune, each upgrade stone, then guild material.
        int i = 0;

        if(Data.Gold > 0)
        {
            itemIcon[i].SetActive(true);
            itemImage[i].AddComponent<UITexture>();
            itemImage[i].GetComponent<UITexture>().mainTexture = goldTexture;
            itemImage[i].GetComponent<UITexture>().depth = 3;
            itemImage[i].GetComponent<UITexture>().MakePixelPerfect();
            itemImage[i].transform.localScale = new Vector2(1.5f, 1.5f);
            itemLabel[i].GetComponent<UILabel>().text = "x" + Data.Gold.ToString();
            i++;
        }

        // An id of "0" means no card, and the id must not be null. Monster card and rune slots
        // show no count, so their labels are destroyed.
        if(Data.EarnMonsterCardId.Equals("0") == false)
        {
            itemIcon[i].SetActive(true);
            itemImage[i].AddComponent<UI2DSprite>();
            itemImage[i].GetComponent<UI2DSprite>().sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, Data.EarnMonsterCardId);
            itemImage[i].GetComponent<UI2DSprite>().depth = 3;
            Destroy(itemLabel[i]);
            i++;
        }

        if(Data.EarnRuneId.Equals("0") == false)
        {
            itemIcon[i].SetActive(true);
            itemImage[i].AddComponent<UITexture>();
            itemImage[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.EarnRuneId);
            itemImage[i].GetComponent<UITexture>().depth = 3;
            itemImage[i].GetComponent<UITexture>().MakePixelPerfect();
            itemImage[i].transform.localScale = new Vector2(0.6f, 0.6f);
            Destroy(itemLabel[i]);
            i++;
        }

        if(Data.EarnedUpgradeStone != null)
        {
            for(int j = 0; j < Data.EarnedUpgradeStone.Count; j++)
            {
                // Each stone with an index other than "0" takes its own slot. Stones with index
                // "0" are skipped and use no slot.
                if(Data.EarnedUpgradeStone[j].upgradeStoneIndex.Equals("0") == false)
                {
                    itemIcon[i].SetActive(true);
                    itemImage[i].AddComponent<UITexture>();
                    itemImage[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.EarnedUpgradeStone[j].upgradeStoneIndex);
                    itemImage[i].GetComponent<UITexture>().depth = 3;
                    itemImage[i].GetComponent<UITexture>().MakePixelPerfect();
                    itemImage[i].transform.localScale = new Vector2(0.9f, 0.9f);
                    itemLabel[i].GetComponent<UILabel>().text = "x" + Data.EarnedUpgradeStone[j].upgradeStoneCount.ToString();
                    i++;
                }
            }
        }

        if(Data.guildMaterialCount > 0)
        {
            itemIcon[i].SetActive(true);
            itemImage[i].AddComponent<UITexture>();
            itemImage[i].GetComponent<UITexture>().mainTexture = guildMaterial;
            itemImage[i].GetComponent<UITexture>().depth = 3;
            itemImage[i].GetComponent<UITexture>().MakePixelPerfect();
            itemImage[i].transform.localScale = new Vector2(1.3f, 1.3f);
            itemLabel[i].GetComponent<UILabel>().text = "x" + Data.guildMaterialCount.ToString();
            i++;
        }

        // Slots from i to 4 are destroyed. The code assumes five entries per array and at most
        // five rewards. Example: gold plus one upgrade stone fills slots 0 and 1, and slots 2, 3
        // and 4 are removed.
        for(int j = i; j < 5; j++)
        {
            Destroy(itemIcon[j]);
            Destroy(itemImage[j]);
            Destroy(itemLabel[j]);
        }
    }

    public void Complete()
    {
        animationComplete = true;
    }

    public void LoadAnotherScene()
    {
        if(animationComplete)
        {
            // The failure is broadcast before the scene change starts.
            transform.root.BroadcastMessage(MessageID.StageMsg.NetSendStageFail.ToString());
            switch (StageInfoManager.Instance.CurrentStageType)
            {
                case StageInfoManager.StageType.DailyDungeon:
                case StageInfoManager.StageType.EventDungeon:
                    // Daily and event dungeons return to the scene they began from, opening its
                    // stage view when that scene is the world map. Normal stages reopen the world
                    // map's stage view at the selected local index.
                    if ("Worldmap" == StageInfoManager.Instance.DungeonBeginScene)
                    {
                        WorldmapScene.StageView = true;
                    }
                    Singleton<SceneManager>.Instance.LoadScene(StageInfoManager.Instance.DungeonBeginScene);
                    break;
                default:
                    WorldmapScene.StageView = true;
                    WorldmapScene.LocalIndex = StageInfoManager.Instance.StageNormal.SelectedLocalIndex;
                    Singleton<SceneManager>.Instance.LoadScene("Worldmap");
                    break;
            }
            // Cleared so repeated taps start no second load until Complete is called again.
            animationComplete = false;
        }
    }

    public void Continue()
    {
        int needDiamond = Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.StageContinueGemValue);
        // Example: 30 diamonds against a cost of 50 gives -20, so the not-enough message is shown.
        // With exactly 50, the balance would reach 0 and the confirmation is shown.
        if (0 > Singleton<UserManager>.Instance.UserData.Diamond - needDiamond)
        {
            Singleton<PopupManager>.Instance.ShowMessage(
                "not enough Diamond",
                PopupTitle.None,
                PopupType.OK,
                null);
        }
        else
        {
            Singleton<PopupManager>.Instance.ShowMessage(
                PopupNumber.Stage_Filed,
                PopupDelegateStageContinue);
        }
    }

    void PopupDelegateStageContinue(bool yes)
    {
        if (yes)
        {
            // Only normal, event dungeon and daily dungeon stages send a continue request; other
            // stage types ignore the confirmation.
            switch (StageInfoManager.Instance.CurrentStageType)
            {
                case StageInfoManager.StageType.Normal:
                    Singleton<NetworkManager>.Instance.SendPacket(new PacketStageContinue(), NetRecvStageContinue);
                    break;
                case StageInfoManager.StageType.EventDungeon:
                    Singleton<NetworkManager>.Instance.SendPacket(new PacketEventDungeonContinue(), NetRecvEventDungeonContinue);
                    break;
                case StageInfoManager.StageType.DailyDungeon:
                    Singleton<NetworkManager>.Instance.SendPacket(new PacketDailyDungeonContinue(), NetDailyDungeonContinue);
                    break;
                default:
                    break;
            }
        }
    }

    void NetRecvStageContinue(PacketBase packet)
    {
        PacketStageContinue startPacket = packet as PacketStageContinue;
        // Result 0 takes the server's diamond total and counts one more continue. A nonzero result
        // does nothing here.
        if (startPacket.Recv.Result == 0)
        {
            Singleton<UserManager>.Instance.UserData.Diamond = startPacket.Recv.UserDiamond;
            Singleton<UserManager>.Instance.CountinueCount++;
            StartCoroutine(CoroutineContinueStage());
        }
    }

    void NetRecvEventDungeonContinue(PacketBase packet)
    {
        PacketEventDungeonContinue startPacket = packet as PacketEventDungeonContinue;
        if (startPacket.Recv.Result == 0)
        {
            Singleton<UserManager>.Instance.UserData.Diamond = startPacket.Recv.UserDiamond;
            Singleton<UserManager>.Instance.CountinueCount++;
            StartCoroutine(CoroutineContinueStage());
        }
    }

    void NetDailyDungeonContinue(PacketBase packet)
    {
        PacketDailyDungeonContinue startPacket = packet as PacketDailyDungeonContinue;
        if (startPacket.Recv.Result == 0)
        {
            Singleton<UserManager>.Instance.UserData.Diamond = startPacket.Recv.UserDiamond;
            Singleton<UserManager>.Instance.CountinueCount++;
            StartCoroutine(CoroutineContinueStage());
        }
    }

    IEnumerator CoroutineContinueStage()
    {
        // Waits one frame, so ContinueStage is broadcast outside the network callback.
        yield return null;
        transform.root.BroadcastMessage(MessageID.StageMsg.ContinueStage.ToString());
    }
}
