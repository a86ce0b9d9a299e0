/*
 * A hidden debug panel with two developer shortcuts. One clears stages in a loop: ask for the next
 * stage after the last cleared one, send a stage-start packet, then a stage-clear packet, record
 * the clear locally, and repeat until no next stage is returned. If the server reports too little
 * Bp, a charge packet is sent first and the loop retries. The other sends gift requests for every
 * card in a fixed index range and every listed pet the user does not already own.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using JsonFx.Json;

public class DebugPanel : MonoBehaviour {
    /// <summary>
    /// Unity fills these public references from the inspector; Start and the click handlers
    /// dereference the panels without null checks.
    /// </summary>
    public UITextList TextList;
    public GameObject ListPanel;
    public GameObject ButtonPanel;
    /// <summary>
    /// Counts debug-button taps; ClickDebug resets it to 0 each time the list opens.
    /// </summary>
    private int checkCount = 0;

    /// <summary>
    /// The stage index of the start request in flight. NetRecvStageClear reads it to mark that
    /// stage cleared, so one clear chain must run at a time, because a second request would
    /// overwrite it.
    /// </summary>
    private int _lastClearStageIndex;

    // Use this for initialization
    void Start () {
	    // The panel always starts collapsed, with only the button showing.
	    ListPanel.SetActive(false);
        ButtonPanel.SetActive(true);
    }

    public void Add(string text) {
        TextList.Add(text);
    }
    public void ClickClosePanel() {
        ListPanel.SetActive(false);
        ButtonPanel.SetActive(true);
    }
    /// <summary>
    /// The list opens on the third tap: checkCount goes 1 and 2 (2 &lt; 1 and 2 &lt; 2 are false),
    /// then 3 (2 &lt; 3), which resets it to 0 and swaps the panels.
    /// </summary>
    public void ClickDebug() {
        checkCount++;
        if( 2 < checkCount) {
            checkCount = 0;
            ListPanel.SetActive(true);
            ButtonPanel.SetActive(false);
        }
    }

    public void ClickAllStageClear() {
        ClearNextStage();
    }
    /// <summary>
    /// Works out the stage after the last cleared one and starts it. This is the entry point and
    /// re-entry point of the clear loop; the loop ends when no next stage is found or a request
    /// does not succeed.
    /// </summary>
    void ClearNextStage() {
        // These defaults hold when nothing is cleared yet (chapterNo stays at or below 0), so the
        // loop then begins at chapter 1, stage 1, round 1.
        int nextChapterNo = 1;
        int nextStageNo = 1;
        int nextRoundIndex = 1;

        int chapterNo = 0;
        int stageNo = 0;
        int roundIndex = 0;
        Singleton<UserManager>.Instance.GetLastCleardStageInfo(out chapterNo, out stageNo, out roundIndex);
        if (0 < chapterNo) {
            StageInfoManager.Instance.GetNextStage(chapterNo, stageNo, roundIndex, out nextChapterNo, out nextStageNo, out nextRoundIndex);
        }
        
        // A nextChapterNo of 0 from GetNextStage means there is no further stage, and the loop
        // stops here.
        if (nextChapterNo != 0) {
            int selectedStageIndex = StageInfoManager.Instance.GetStageIndex(nextChapterNo, nextStageNo, nextRoundIndex, 1);
            RequestStageStart(selectedStageIndex);
        }
        return;
    }
    void RequestStageStart(int selectedIndex) {
        // An index of 0 or less is ignored, which also ends the loop.
        if (0 < selectedIndex) {
            _lastClearStageIndex = selectedIndex;
            PacketStageStart packet = new PacketStageStart();
            // Sends the user's currently selected card group with the start request.
            packet.Send.CardIndexList = Singleton<UserManager>.Instance.GetPlayCardGroupList(StageInfoManager.Instance.SelectedUserCardGroupIndex);
            packet.Send.StageIndex = selectedIndex;
            Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvStageStart, true);
        }
    }
    void NetRecvStageStart(PacketBase packet) {
        PacketStageStart recvPacket = (PacketStageStart)packet;
        // On success, the values the server returned replace the local Bp, Gp and ChargeBp. The
        // clear packet is sent only after that, so the stage is started before it is cleared.
        if( recvPacket.Recv.Result == 0) {
            Singleton<UserManager>.Instance.UserData.Bp = recvPacket.Recv.UserBp;
            Singleton<UserManager>.Instance.UserData.Gp = recvPacket.Recv.UserGp;
            Singleton<UserManager>.Instance.UserData.ChargeBp = recvPacket.Recv.ChargeBp;

            PacketStageClear sendPacket = new PacketStageClear();
            Singleton<NetworkManager>.Instance.SendPacket(sendPacket, this.NetRecvStageClear);
        }
        // This check reads the base result as a ResultID. Any other non-zero result leaves the
        // loop stopped with no message.
        if( (ResultID)packet.RecvBase.Result == ResultID.Error_NotEnough_Bp) {
            PacketBpCharge chargePacket = new PacketBpCharge();
            Singleton<NetworkManager>.Instance.SendPacket(chargePacket, this.NetRecvChargeBp);
        }
    }
    /// <summary>
    /// Completes one step of the loop. It updates Bp and MaxBp from the reply, marks the stored
    /// stage cleared, and calls ClearNextStage. Because the stage is now cleared, the next call
    /// moves on to the following stage.
    /// </summary>
    void NetRecvStageClear(PacketBase packet) {
        PacketStageClear recvPacket = packet as PacketStageClear;
        if( recvPacket.Recv.Result == 0) {
            Singleton<UserManager>.Instance.UserData.Bp = recvPacket.Recv.UserBp;
            Singleton<UserManager>.Instance.UserData.MaxBp = recvPacket.Recv.UserMaxBp;
            Singleton<UserManager>.Instance.ClearStage(_lastClearStageIndex);
            ClearNextStage();
        }
    }
    /// <summary>
    /// After a successful charge it stores the new Bp and Diamond. It then calls ClearNextStage
    /// again; since nothing was cleared, that call retries the same stage.
    /// </summary>
    void NetRecvChargeBp(PacketBase packet) {
        PacketBpCharge recvPacket = packet as PacketBpCharge;
        if( recvPacket.Recv.Result == 0) {
            Singleton<UserManager>.Instance.UserData.Bp = recvPacket.Recv.UserBp;
            Singleton<UserManager>.Instance.UserData.Diamond = recvPacket.Recv.UserDiamond;
            ClearNextStage();
        }
    }

    /// <summary>
    /// Callback for packet-style replies; it shows a success popup and ignores the packet's
    /// contents.
    /// </summary>
    void RecvGetCard(PacketBase packet) {
        Singleton<PopupManager>.Instance.ShowMessage("Succeed !!");
    }
    /// <summary>
    /// Builds gift requests against the operating tool server for cards and pets the user lacks.
    /// Each request is sent on its own with no waiting, so many run at once and each reply comes to
    /// a RecvGetCard callback.
    /// </summary>
    public void RequestGetAllCard() {
        string url = Singleton<NetworkManager>.Instance.LoginUrl;
        // Drops the last path segment of the login URL, for example "a/b/login" becomes "a/b". A
        // URL with no "/" makes LastIndexOf return -1, and Substring then throws.
        url = url.Substring(0, url.LastIndexOf("/"));

        // Covers 200 card indices, 11000001 through 11000200; the upper bound is exclusive.
        for(int cardIndex = 11000001; cardIndex < 11000201; cardIndex++) {

            // Cards the user already has are skipped, so running this again only requests the ones
            // still missing.
            if (Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(cardIndex)) != null) {
                continue;
            }

            string sendUrl = url + "/OperatingToolServer/send_gift.php?iggid=<iggid>&gifttype=3&itemtype=4&itemcode=<itemcode>&itemvalue=0&itemcount=1";
            // Both placeholders are filled by plain string replacement; the UUID and index are
            // inserted without URL encoding.
            sendUrl = sendUrl.Replace("<iggid>", Singleton<UserManager>.Instance.UUID);
            sendUrl = sendUrl.Replace("<itemcode>", cardIndex.ToString());
            // Two RecvGetCard overloads exist, and the one bound here is chosen by the callback
            // type that WWW expects.
            Singleton<NetworkManager>.Instance.WWW(sendUrl, null, RecvGetCard);
        }

         List<PetData> petCards = Singleton<UserManager>.Instance.GetPetList();
         // Builds a set of owned pet indices. The ContainsKey guard is needed because
         // Dictionary.Add throws on a duplicate key, and the pet list may hold the same index more
         // than once.
         Dictionary<int, bool> contains = new Dictionary<int, bool>();
         for (int i = 0; i < petCards.Count; i++) {
             if (!contains.ContainsKey(petCards[i].Index)) {
                 contains.Add(petCards[i].Index, true);
             }
         }
         // A hand-written list of pet indices. It does not run in one unbroken sequence, so
         // requests go only to the indices listed here.
         List<int> fullPetIndex = new List<int>();
         fullPetIndex.Add(12000001);
         fullPetIndex.Add(12000002);
         fullPetIndex.Add(12000003);
         fullPetIndex.Add(12000004);
         fullPetIndex.Add(12000005);
         fullPetIndex.Add(12000006);
         fullPetIndex.Add(12000007);
         fullPetIndex.Add(12000008);
         fullPetIndex.Add(12000009);
         fullPetIndex.Add(12000010);
         fullPetIndex.Add(12000011);
         fullPetIndex.Add(12000012);
         fullPetIndex.Add(12000013);
         fullPetIndex.Add(12000014);
         fullPetIndex.Add(12000015);
         fullPetIndex.Add(12000016);
         fullPetIndex.Add(12000017);
         fullPetIndex.Add(12000018);
         fullPetIndex.Add(12000019);
         fullPetIndex.Add(12000020);
         fullPetIndex.Add(12000021);
         fullPetIndex.Add(12000022);
         fullPetIndex.Add(12000023);
         fullPetIndex.Add(12000024);
         fullPetIndex.Add(12000025);
         fullPetIndex.Add(12000026);
         fullPetIndex.Add(12000027);
         fullPetIndex.Add(12000028);
         fullPetIndex.Add(12000029);
         fullPetIndex.Add(12000030);
         fullPetIndex.Add(12000031);
         fullPetIndex.Add(12000032);
         fullPetIndex.Add(12000033);
         fullPetIndex.Add(12000034);
         fullPetIndex.Add(12000035);
         fullPetIndex.Add(12000036);
         fullPetIndex.Add(12000037);
         fullPetIndex.Add(12000038);
         fullPetIndex.Add(12000039);
         fullPetIndex.Add(12000040);
         fullPetIndex.Add(12000041);
         fullPetIndex.Add(12000042);
         fullPetIndex.Add(12000043);
         fullPetIndex.Add(12000044);
         fullPetIndex.Add(12000045);
         fullPetIndex.Add(12000046);
         fullPetIndex.Add(12000047);
         fullPetIndex.Add(12000048);
         fullPetIndex.Add(12000049);
         fullPetIndex.Add(12000050);
         fullPetIndex.Add(12000051);
         fullPetIndex.Add(12000052);
         fullPetIndex.Add(12000053);
         fullPetIndex.Add(12000054);
         fullPetIndex.Add(12000055);
         fullPetIndex.Add(12000056);
         fullPetIndex.Add(12000057);
         fullPetIndex.Add(12000058);
         fullPetIndex.Add(12000059);
         fullPetIndex.Add(12000060);
         fullPetIndex.Add(12000061);
         fullPetIndex.Add(12000062);
         fullPetIndex.Add(12000063);
         fullPetIndex.Add(12000064);
         fullPetIndex.Add(12000065);
         fullPetIndex.Add(12000066);
         fullPetIndex.Add(12000067);
         fullPetIndex.Add(12000068);
         fullPetIndex.Add(12000069);
         fullPetIndex.Add(12000070);
         fullPetIndex.Add(12000071);
         fullPetIndex.Add(12000072);
         fullPetIndex.Add(12000073);
         fullPetIndex.Add(12000074);
         fullPetIndex.Add(12000075);
         fullPetIndex.Add(12000076);
         fullPetIndex.Add(12000077);
         fullPetIndex.Add(12000078);
         fullPetIndex.Add(12000079);
         fullPetIndex.Add(12000080);
         fullPetIndex.Add(12000081);
         fullPetIndex.Add(12000082);
         fullPetIndex.Add(12000083);
         fullPetIndex.Add(12000084);
         fullPetIndex.Add(12000085);
         fullPetIndex.Add(12000086);
         fullPetIndex.Add(12000087);
         fullPetIndex.Add(12000088);
         fullPetIndex.Add(12000089);
         fullPetIndex.Add(12000090);
         fullPetIndex.Add(12000091);
         fullPetIndex.Add(12000092);
         fullPetIndex.Add(12000093);

         fullPetIndex.Add(12000099);
         fullPetIndex.Add(12000100);
         fullPetIndex.Add(12000101);
         fullPetIndex.Add(12000102);
         fullPetIndex.Add(12000103);
         fullPetIndex.Add(12000104);
         fullPetIndex.Add(12000105);
         fullPetIndex.Add(12000106);
         fullPetIndex.Add(12000107);
         fullPetIndex.Add(12000108);
         fullPetIndex.Add(12000109);
         fullPetIndex.Add(12000110);
         fullPetIndex.Add(12000111);
         fullPetIndex.Add(12000112);
         fullPetIndex.Add(12000113);
         fullPetIndex.Add(12000114);
         fullPetIndex.Add(12000115);
         fullPetIndex.Add(12000116);
         fullPetIndex.Add(12000117);
         fullPetIndex.Add(12000118);
         fullPetIndex.Add(12000119);
         fullPetIndex.Add(12000120);
         fullPetIndex.Add(12000121);
         fullPetIndex.Add(12000122);
         fullPetIndex.Add(12000123);
         fullPetIndex.Add(12000124);
         fullPetIndex.Add(12000125);
         fullPetIndex.Add(12000126);
         fullPetIndex.Add(12000127);
         fullPetIndex.Add(12000128);
         fullPetIndex.Add(12000129);
         fullPetIndex.Add(12000130);
         fullPetIndex.Add(12000131);
         fullPetIndex.Add(12000142);
         fullPetIndex.Add(12000143);
         fullPetIndex.Add(12000144);
         fullPetIndex.Add(12000145);
         fullPetIndex.Add(12000146);
         fullPetIndex.Add(12000147);
         fullPetIndex.Add(12000148);
         fullPetIndex.Add(12000149);
         fullPetIndex.Add(12000150);

         fullPetIndex.Add(12000151);
         fullPetIndex.Add(12000152);
         fullPetIndex.Add(12000153);
         fullPetIndex.Add(12000154);
         fullPetIndex.Add(12000155);
         fullPetIndex.Add(12000156);
         fullPetIndex.Add(12000157);
         fullPetIndex.Add(12000158);
         fullPetIndex.Add(12000159);
         fullPetIndex.Add(12000160);
         fullPetIndex.Add(12000161);
         fullPetIndex.Add(12000162);
         fullPetIndex.Add(12000163);
         fullPetIndex.Add(12000164);
         fullPetIndex.Add(12000165);
         fullPetIndex.Add(12000166);
         fullPetIndex.Add(12000167);
         fullPetIndex.Add(12000168);
         fullPetIndex.Add(12000169);
         fullPetIndex.Add(12000170);
         fullPetIndex.Add(12000171);
         fullPetIndex.Add(12000172);
         fullPetIndex.Add(12000173);
         for (int i = 0; i < fullPetIndex.Count; i++) {
             // Pets already owned are skipped, just as cards are above.
             if (contains.ContainsKey(fullPetIndex[i])) {
                 continue;
             }

             // Same request shape as the card loop, but with different gifttype, itemtype and
             // itemvalue parameters.
             string sendUrl = url + "/OperatingToolServer/send_gift.php?iggid=<iggid>&gifttype=2&itemtype=5&itemcode=<itemcode>&itemvalue=1340&itemcount=1";
             sendUrl = sendUrl.Replace("<iggid>", Singleton<UserManager>.Instance.UUID);
             sendUrl = sendUrl.Replace("<itemcode>", fullPetIndex[i].ToString());
             Singleton<NetworkManager>.Instance.WWW(sendUrl, null, RecvGetCard);
         }
    }
    /// <summary>
    /// Callback for raw-text replies; it only logs the response body.
    /// </summary>
    void RecvGetCard(string json) {
        Debug.Log(json);
    }
}
