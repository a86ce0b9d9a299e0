/*
 * Keeps one dungeon-info component for each dungeon kind (daily and event) on this GameObject and
 * sends each request to whichever one is current. Every request method first makes its kind
 * current, which disables the previous component and enables the chosen one. It then forwards the
 * call through the shared BaseDungeonInfo methods. RefreshPartyPage rebuilds a party page from the
 * user's saved party layout and card data. Start must run before any request method, because the
 * lookup table is filled only there.
 */
using System.Collections.Generic;

using UnityEngine;

public class DungeonController : MonoBehaviour {

    private enum DungeonType {
        Daily,
        Event
    }
    
    /// <summary>
    /// Kind of the component last made current; it is set together with _currentDungeonInfo.
    /// </summary>
    private DungeonType                                         _currentDungeonType;
    private BaseDungeonInfo                                     _currentDungeonInfo;
    /// <summary>
    /// Filled in Start with one entry per DungeonType; an indexer lookup before then throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<DungeonType, BaseDungeonInfo>            _dungeonInfo               = new Dictionary<DungeonType, BaseDungeonInfo>();

    private void Start() {
        _dungeonInfo.Add(DungeonType.Daily, gameObject.AddComponent<DailyDungeonInfo>() as BaseDungeonInfo);
        _dungeonInfo.Add(DungeonType.Event, gameObject.AddComponent<EventDungeonInfo>() as BaseDungeonInfo);

        // Both start disabled, so a component is enabled only once ChangeDungeonInfo selects it.
        _dungeonInfo[DungeonType.Daily].enabled = false;
        _dungeonInfo[DungeonType.Event].enabled = false;
    }

    /// <summary>
    /// Disables the old current component before enabling the new one. Choosing the type that is
    /// already current disables and then re-enables that same component.
    /// </summary>
    private void ChangeDungeonInfo(DungeonType type) {
        if (null != _currentDungeonInfo) {
            _currentDungeonInfo.enabled = false;
        }
        _currentDungeonInfo = _dungeonInfo[type];
        _currentDungeonInfo.enabled = true;
        _currentDungeonType = type;
    }
    
    private void RequestDailyDungeon() {
        ChangeDungeonInfo(DungeonType.Daily);

        // The daily path always requests with the value 1, while the event path passes its
        // caller's local index.
        _currentDungeonInfo.RequestDungeon(1);
    }
    
    private void RequestDailyDungeonStageData(int dungeonId) {
        ChangeDungeonInfo(DungeonType.Daily);

        _currentDungeonInfo.RequestDungeonStageData(dungeonId);
    }

    private void StartDailyDungeon(int difficult) {
        ChangeDungeonInfo(DungeonType.Daily);

        _currentDungeonInfo.StartDungeon();
    }
    
    private void RequestEventDungeon(int localIndex) {
        ChangeDungeonInfo(DungeonType.Event);

        _currentDungeonInfo.RequestDungeon(localIndex);
    }
    
    private void RequestEventDungeonStageData(int dungeonId) {
        ChangeDungeonInfo(DungeonType.Event);

        _currentDungeonInfo.RequestDungeonStageData(dungeonId);
    }

    private void StartEventDungeon(EventDungeonStartData eventDungeonStartData) {
        ChangeDungeonInfo(DungeonType.Event);

        _currentDungeonInfo.StartDungeon();
    }

    private void RequestSelectPartyDataRefresh(PartyPage data) {
        // Builds the page from a fresh StageData, then tells every object under the root to redraw
        // the selection popup.
        RefreshPartyPage(new StageData(), data);
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SelectPopupDataRefresh.ToString());
    }

    /// <summary>
    /// Clears every slot first, so a slot with no card, a non-positive id or an unknown card ends
    /// up null instead of keeping a stale member.
    /// </summary>
    public void RefreshPartyPage(StageData stageData, PartyPage pPage) {
        for (int i = 0; i < pPage.PartyPageList.Count; i++) {
            for (int j = 0; j < pPage.PartyPageList[i].PartyMemberList.Count; j++) {
                pPage.PartyPageList[i].PartyMemberList[j] = null;
            }
        }

        int cardId = 0;
        // PartyPageList and each PartyMemberList must be at least as large as the user's party
        // list and its rows, and CardGroupBonusMpList needs one entry per party, or the indexing
        // throws.
        for (int i = 0; i < Singleton<UserManager>.Instance.UserData.PartyList.Count; i++) {
            for (int j = 0; j < Singleton<UserManager>.Instance.UserData.PartyList[i].Count; j++) {
                cardId = Singleton<UserManager>.Instance.UserData.PartyList[i][j];
                
                // Ids of 0 or below mark empty slots; a row {12, 0, 7} fills slots 0 and 2 and
                // leaves slot 1 null.
                if (0 < cardId) {
                    CardData cardData = Singleton<UserManager>.Instance.GetCardData(cardId);
                    if (null != cardData) {
                        pPage.PartyPageList[i].PartyMemberList[j]           = new PartyMember();
                        pPage.PartyPageList[i].PartyMemberList[j].illustId  = cardData.Index.ToString();
                        pPage.PartyPageList[i].PartyMemberList[j].attribute = cardData.Attribute;
                        pPage.PartyPageList[i].PartyMemberList[j].job       = cardData.AttackType;
                        pPage.PartyPageList[i].PartyMemberList[j].level     = cardData.Level;
                        pPage.PartyPageList[i].PartyMemberList[j].grade     = cardData.Class;
                        pPage.PartyPageList[i].PartyMemberList[j].hp        = cardData.Hp;
                        pPage.PartyPageList[i].PartyMemberList[j].attack    = cardData.Attack;
                    }
                }
            }
            
            // Each party's bonus MP is copied from the entry at the same party index.
            pPage.PartyPageList[i].bonusMP = Singleton<UserManager>.Instance.UserData.CardGroupBonusMpList[i];
        }
    }
}
