/*
 * Editor panel for one card. It receives the card data and its spawned character by broadcast from
 * the bottom panel, and Apply, Save and Revert rebroadcast both to its children so they redraw.
 * Revert dereferences both fields, so they must be set first.
 */
using System;
using UnityEngine;

public class ToolCardDetailPanel : TooUI_Panel
{
    CardData _cardData;
    CardCharacter _cardCharacter;

    void SetCardData(CardData card)
    {
        _cardData = card;
    }

    void SetCardCharacter(CardCharacter cardCharacter)
    {
        _cardCharacter = cardCharacter;
    }

    public void ClickBack()
    {
        gameObject.SetActive(false);
    }

    public void ClickApply()
    {
        BroadcastMessage(MessageID.ToolMsg.ApplyData.ToString());
        BroadcastMessage(MessageID.ToolMsg.SetCardData.ToString(), _cardData);
        BroadcastMessage(MessageID.ToolMsg.SetCardCharacter.ToString(), _cardCharacter);
    }

    public void ClickSave()
    {
        ClickApply();
    }

    public void ClickRevert()
    {
        // The card's stored data is reloaded and guts set back to 1 before the refresh.
        LocalDataManager.Instance.Reload<CardData>(LocalDataManager.Type.Card, _cardData.Index);
        _cardCharacter.Guts = 1;

        BroadcastMessage(MessageID.ToolMsg.SetCardData.ToString(), _cardData);
        BroadcastMessage(MessageID.ToolMsg.SetCardCharacter.ToString(), _cardCharacter);
    }
}
