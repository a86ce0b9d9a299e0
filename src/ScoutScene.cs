/*
 * Serves the scouting scene. It answers UI requests with prices and candidate card lists built
 * from local data tables, then sends a scout request and turns the reply into result cards and
 * draw animation data. Every answer goes back to the UI through BroadcastMessage on the root
 * object. RequestRouletteConfirmed picks a price row and sends the packet with NetRecvScout as the
 * callback. NetRecvScout updates the user's cards and currency from the reply before broadcasting
 * the results.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutScene : MonoBehaviour
{
    /// <summary>
    /// Rows with this count fill the ten-draw prices, and ten-draw requests search rows up to it.
    /// </summary>
    private const int MaxPullCount = 10;

    private void
    Start()
    {
        Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_5);
    }

    private void
    RequestMenuData()
    {
        ScoutDataList scoutDataList = new ScoutDataList();
        scoutDataList.userGold        = Singleton<UserManager>.Instance.UserData.Gold;
        scoutDataList.userDiamond     = Singleton<UserManager>.Instance.UserData.Diamond;
        Dictionary<int, BaseData> PriceDic     = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.ScoutPricePerCount);
        // Each price row is matched on scout type and count. Rows with other counts or types are
        // ignored, and a later row with the same type and count overwrites an earlier one.
        Dictionary<int, BaseData>.ValueCollection.Enumerator enumerator = PriceDic.Values.GetEnumerator();
        ScoutPricePerCountData ScoutPriceData = null;

        while (enumerator.MoveNext())
        {
            ScoutPriceData = enumerator.Current as ScoutPricePerCountData;    

            // Rows of Diamond_Normal fill the diamond prices; other types, such as Error, leave
            // the menu data untouched.
            switch(ScoutPriceData.ScoutType)
            {
            case Type_Scout.Gold_Normal:
                if(ScoutPriceData.Count == 1)
                    scoutDataList.goldScoutPrice    = ScoutPriceData.Price;
                else if(ScoutPriceData.Count == MaxPullCount)
                    scoutDataList.goldScout10Price  = ScoutPriceData.Price;
                break;

            case Type_Scout.Gold_Rare:
                if(ScoutPriceData.Count == 1)
                    scoutDataList.rareScoutPrice    = ScoutPriceData.Price;
                else if(ScoutPriceData.Count == MaxPullCount)
                    scoutDataList.rareScout10Price  = ScoutPriceData.Price;
                break;

            case Type_Scout.Diamond_Normal:
                if(ScoutPriceData.Count == 1)
                    scoutDataList.diamondScoutPrice    = ScoutPriceData.Price;
                else if(ScoutPriceData.Count == MaxPullCount)
                    scoutDataList.diamond10ScoutPrice  = ScoutPriceData.Price;
                break;

            }
        }

        transform.root.BroadcastMessage(MessageID.ScoutSceneMsg.SetMenuData.ToString(), scoutDataList);
    }

    private void
    RequestScoutCardList(int roulette)
    {
        ScoutCard scoutCard = null;
        List<ScoutCard> scoutCardList = new List<ScoutCard>();
        Type_Scout scoutType = Type_Scout.Error;

        // A roulette of 0, 1 or 2 maps to Diamond_Normal, Gold_Rare or Gold_Normal respectively;
        // any other value yields Gold_Normal.
        GetScoutType(roulette, out scoutType);

        // Used as a set: each card index from every scout row of the chosen type is kept once, and
        // the values stay 0.
        Dictionary<int, int>  dicCardType  = new Dictionary<int, int>();
        Dictionary<int, BaseData>  ScoutCardDic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Scout);
        foreach(KeyValuePair<int, BaseData> _object in ScoutCardDic)
        {
            ScoutData data = (ScoutData)_object.Value;

            // Scout rows of other types contribute no cards.
            if (scoutType != data.ScoutType) {
                continue;
            }

            for (int i = 0; i < data.CardList.Count; i++ )
            {
                if(!dicCardType.ContainsKey(data.CardList[i]))
                    dicCardType.Add(data.CardList[i], 0);
            }
        }

        List<int> cardKeyList = new List<int>();
        CardData cardData = null;

        foreach(KeyValuePair<int,int> _card in dicCardType) {
            cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, _card.Key);

            // Card indices with no card data are left out of the list.
            if (cardData == null) {
                continue;
            }
            
            scoutCard = new ScoutCard();
            // Owned cards get the up mark and unowned cards the new mark, so exactly one of the
            // two is set.
            scoutCard.isUpMarkEnabled       = (null == Singleton<UserManager>.Instance.GetCardData(cardData.Index)) ? false : true;
            scoutCard.isNewMarkEnabled          = !(scoutCard.isUpMarkEnabled);
            scoutCard.cardIllustId      = cardData.Index.ToString();
            scoutCard.cardAttribute     = cardData.Attribute;
            scoutCard.cardName          = cardData.Name;
            // The numeric class is cast to Type_CardClass, and its enum name becomes rareGrade.
            Type_CardClass class_temp   = (Type_CardClass)cardData.Class;
            scoutCard.rareGrade         = class_temp.ToString();
            scoutCard.grade             = cardData.Class;
            scoutCard.hp                = cardData.Hp;
            scoutCard.attack            = cardData.Attack;
            scoutCard.mpBonus           = cardData.BonusMp;
            scoutCard.multipleAttackCount  = cardData.MultipleAttackCount;
            scoutCard.growthType        = cardData.GrowthType;

            scoutCardList.Add(scoutCard);
        }

        transform.root.BroadcastMessage(MessageID.ScoutSceneMsg.SetScoutCardList.ToString(), scoutCardList);
    }

    private void
    RequestRouletteConfirmed(UI_RequestParameter.TryRoulette roulette)
    {
        int    scoutCount= 0;
        Type_Scout _type = Type_Scout.Error;

        GetScoutTypeAndCount(roulette, out _type, out scoutCount);

        Dictionary<int, BaseData> PriceDic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.ScoutPricePerCount);
        ScoutPricePerCountData _ScoutPriceData         = null;
        ScoutPricePerCountData _selectedScoutPriceData = null;

        // For ten draws the row chosen is the one with the largest count whose price is at or
        // below the user's balance, which may be fewer than ten cards; gold balances serve every
        // type but Diamond_Normal.
        if(scoutCount == MaxPullCount) {
            int maxPullCount = 0;
            long userPayment = 0;

            switch(_type) {
                case Type_Scout.Diamond_Normal:
                    userPayment = Singleton<UserManager>.Instance.UserData.Diamond;
                    break;
                default:
                    userPayment = Singleton<UserManager>.Instance.UserData.Gold;
                    break;
            }

            foreach(KeyValuePair<int, BaseData> _object in PriceDic) {
                // Every row of the chosen type is scanned; a later affordable row replaces the
                // current pick only if its count is strictly higher.
                _ScoutPriceData = _object.Value as ScoutPricePerCountData;

                // A balance equal to the price qualifies.
                if(_type == _ScoutPriceData.ScoutType && userPayment >= _ScoutPriceData.Price && maxPullCount < _ScoutPriceData.Count) {
                    _selectedScoutPriceData = _ScoutPriceData;
                    maxPullCount            = _ScoutPriceData.Count;
                }
            }
        } else {
            foreach(KeyValuePair<int, BaseData> _object in PriceDic) {    
                _ScoutPriceData = _object.Value as ScoutPricePerCountData;

                // A single draw takes the first count-1 row of the type without checking the
                // balance.
                if(_type == _ScoutPriceData.ScoutType && 1 == _ScoutPriceData.Count) {
                    _selectedScoutPriceData = _ScoutPriceData;
                    break;
                }
            }
        }
        
        // If no row matched, for example because the balance is below every ten-draw price, no
        // packet is sent.
        if(_selectedScoutPriceData != null) {
            PacketScout packetScout   = new PacketScout();
            packetScout.Send.ScoutIndex = _selectedScoutPriceData.Index;
            
            Singleton<NetworkManager>.Instance.SendPacket(packetScout, NetRecvScout, false);
        }
    }

    private void 
    NetRecvScout(PacketBase packet) 
    {
        PacketScout packetScout = (PacketScout)packet;
        CardData     cardData = null;
        ResultScoutCard resultScoutCard;

        // A nonzero Result returns here, leaving user data and the UI unchanged.
        if (packetScout.Recv.Result != 0) {
            return;
        }
        
        // Positions read from each ScoutCardInfoList entry: the card index, DRAW_OVERLAP_COUNT and
        // DRAW_NEW.
        int SCOUT_CARD_INFO_CARD_INDEX          = 0;
        int SCOUT_CARD_INFO_DRAW_OVERLAP_COUNT  = 1;
        int SCOUT_CARD_INFO_DRAW_NEW            = 2;
        scoutResultData scoutResultData = new scoutResultData();
        scoutResultData.resultCard      = new List<ResultScoutCard>();
        scoutResultData.resultAnimation = new List<ScoutAnimData>();

        for(int i = 0; i < packetScout.Recv.ScoutCardInfoList.Count; ++i) {

            // data setup for last scene
            resultScoutCard                     = new ResultScoutCard();
            resultScoutCard.isUpgradedCard      = false;

            List<int> ScoutCard = packetScout.Recv.ScoutCardInfoList[i];

            int beforeAwakenLevel   = 0;
            // A card the user lacks is created and flagged new; if creation also yields null, the
            // entry is skipped.
            cardData = Singleton<UserManager>.Instance.GetCardData(ScoutCard[SCOUT_CARD_INFO_CARD_INDEX]);
            if(null == cardData) {
                cardData = Singleton<UserManager>.Instance.CreateNewCard(ScoutCard[SCOUT_CARD_INFO_CARD_INDEX]);
                resultScoutCard.isNewCard = true;
            } else {
                cardData = Singleton<UserManager>.Instance.GetCardData(ScoutCard[SCOUT_CARD_INFO_CARD_INDEX]);
            }
            if(cardData == null) {
                continue;
            }

            // Awaken level before this draw, kept for the past fields.
            beforeAwakenLevel = cardData.UltimateCount;

            // A positive overlap count replaces UltimateCount outright. The card counts as
            // upgraded if that raised the level or the level now equals MaxUltimate. For example,
            // before 1 and reply 2 is upgraded, and before 3 and reply 3 with MaxUltimate 3 is
            // also upgraded.
            if( 0 < ScoutCard[SCOUT_CARD_INFO_DRAW_OVERLAP_COUNT]) {
                cardData.UltimateCount = ScoutCard[SCOUT_CARD_INFO_DRAW_OVERLAP_COUNT] ;
                
                if(beforeAwakenLevel < cardData.UltimateCount || cardData.MaxUltimate == cardData.UltimateCount) {
                    resultScoutCard.isUpgradedCard = true;
                }
            }
            
            resultScoutCard.uniqueCardId        = cardData.Index.ToString();
            resultScoutCard.cardIllustId        = cardData.Index.ToString();
            resultScoutCard.cardName            = cardData.Name;
            resultScoutCard.cardAttribute       = cardData.Attribute;
            resultScoutCard.currentMaxLevel     = cardData.MaxLevel;
            resultScoutCard.currentRuneSlot     = cardData.MaxRuneSlot;
            resultScoutCard.currentAwakenLevel  = cardData.UltimateCount;

            resultScoutCard.mpBonus             = cardData.BonusMp;
            resultScoutCard.grade               = cardData.Class;


            // Past stats are recomputed from the class and the old awaken level through
            // FormulaManager.
            if(resultScoutCard.isUpgradedCard) {
                resultScoutCard.pastAwakenLevel  = beforeAwakenLevel;
                resultScoutCard.pastMpBonus      = FormulaManager.GetCardBonusMp(cardData.Class, beforeAwakenLevel);
                resultScoutCard.pastMaxLevel     = FormulaManager.GetCardMaxLevel(cardData.Class, beforeAwakenLevel);
                resultScoutCard.pastRuneSlot     = FormulaManager.GetCardMaxRuneSlot(cardData.Class, beforeAwakenLevel);
            }

            //cardInformation
            resultScoutCard.cardIllustId    = cardData.Index.ToString();
            resultScoutCard.cardAttribute   = cardData.Attribute;
            resultScoutCard.cardName        = cardData.Name;
            Type_CardClass class_temp       = (Type_CardClass)cardData.Class;
            resultScoutCard.rareGrade       = class_temp.ToString();
            resultScoutCard.grade           = cardData.Class;
            resultScoutCard.hp              = cardData.Hp;
            resultScoutCard.attack          = cardData.Attack;
            resultScoutCard.mpBonus         = cardData.BonusMp;
            resultScoutCard.multipleAttackCount = cardData.MultipleAttackCount;
            resultScoutCard.growthType      = cardData.GrowthType;

            scoutResultData.resultCard.Add(resultScoutCard);

            // Log
            if(resultScoutCard.isUpgradedCard == false
                && resultScoutCard.grade > 2) {
                SendScoutLog(resultScoutCard.grade, resultScoutCard.cardName);
            }
        }

        // Builds one animation entry for each CardIndexList item, in that order. Each item is
        // matched to the first ScoutCardInfoList entry with the same card index. An unmatched
        // index keeps grade 1, stays not upgraded and gets no attribute.
        for(int i = 0; i < packetScout.Recv.CardIndexList.Count; ++i)
        {
            ScoutAnimData scoutAnimData = new ScoutAnimData();
            scoutAnimData.illustId = packetScout.Recv.CardIndexList[i].ToString();
            scoutAnimData.grade    = 1;
            scoutAnimData.isUpgradedCard = false;
        

            for(int j = 0; j < packetScout.Recv.ScoutCardInfoList.Count; ++j)
            {
                List<int> ScoutCardInfo = new List<int>();
                ScoutCardInfo = packetScout.Recv.ScoutCardInfoList[j];
                
                if(packetScout.Recv.CardIndexList[i] == ScoutCardInfo[SCOUT_CARD_INFO_CARD_INDEX])
                {
                    scoutAnimData.grade   = Singleton<UserManager>.Instance.GetCardData(ScoutCardInfo[SCOUT_CARD_INFO_CARD_INDEX]).Class;
                    // Here upgraded means a positive overlap count with a DRAW_NEW value of 0,
                    // which is a different test from the one used for result cards.
                    scoutAnimData.isUpgradedCard = ( 0 < ScoutCardInfo[SCOUT_CARD_INFO_DRAW_OVERLAP_COUNT] && 0 == ScoutCardInfo[SCOUT_CARD_INFO_DRAW_NEW]) ? true : false;
                        scoutAnimData.attribute = Singleton<UserManager>.Instance.GetCardData(ScoutCardInfo[SCOUT_CARD_INFO_CARD_INDEX]).Attribute;
                    break;
                }
            }

            scoutResultData.resultAnimation.Add(scoutAnimData);
        }

        // Balances are overwritten with the server's values only after every card has been
        // processed.
        Singleton<UserManager>.Instance.UserData.Gold       = packetScout.Recv.UserGold;
        Singleton<UserManager>.Instance.UserData.Diamond    = packetScout.Recv.UserDiamond;
        Singleton<UserManager>.Instance.UserData.Medal      = packetScout.Recv.UserMedal;

        transform.root.BroadcastMessage(MessageID.ScoutSceneMsg.SetSelectedCardList.ToString(), scoutResultData);
    }

    private void
    GetScoutType(int type, out Type_Scout scoutType) {
        // Gold_Normal is the default, so unknown values behave like 2.
        scoutType = Type_Scout.Gold_Normal;

        switch(type) {
        case 0:
            scoutType = Type_Scout.Diamond_Normal;
            break;

        case 1:
            scoutType = Type_Scout.Gold_Rare;
            break;

        case 2:
            scoutType = Type_Scout.Gold_Normal;
            break;
        
        }
    }

    private void
    GetScoutTypeAndCount(UI_RequestParameter.TryRoulette rouletteType, out Type_Scout scoutType, out int scoutCount)
    {
        // An unlisted roulette value leaves count 0 with Gold_Normal, which takes the single-draw
        // branch of RequestRouletteConfirmed.
        scoutCount = 0;
        scoutType  = Type_Scout.Gold_Normal;

        switch(rouletteType)
        {
        case UI_RequestParameter.TryRoulette.Gold_01:
            scoutCount = 1;
            scoutType  = Type_Scout.Gold_Normal;
            break;

        case UI_RequestParameter.TryRoulette.Gold_10:
            scoutCount = MaxPullCount;
            scoutType  = Type_Scout.Gold_Normal;
            break;

        case UI_RequestParameter.TryRoulette.Rare_01:
            scoutCount = 1;
            scoutType  = Type_Scout.Gold_Rare;
            break;

        case UI_RequestParameter.TryRoulette.Rare_10:
            scoutCount = MaxPullCount;
            scoutType  = Type_Scout.Gold_Rare;
            break;

        case UI_RequestParameter.TryRoulette.Diamond_01:
            scoutCount = 1;
            scoutType  = Type_Scout.Diamond_Normal;
            break;

        case UI_RequestParameter.TryRoulette.Diamond_10:
            scoutCount = MaxPullCount;
            scoutType  = Type_Scout.Diamond_Normal;
            break;
        }        
    }

    private void
    SendScoutLog(int cardClass, string cardName) {
        // Records a local message with the card's class and name.
        LogManager.Instance.AddLocalMsg(LogText.My_Hero_Hired, cardClass, cardName);
    }
}
