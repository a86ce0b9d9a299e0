/*
 * Turns a downward drag on a hero list card into a thumbnail drag. Press records the pointer
 * position unless the card's HeroCard is in sell state, and Update watches the movement until it
 * passes the drag thresholds. StartCardDrag then broadcasts the card's data and disables
 * UIDragScrollView so the list stops scrolling. Release resets the flags, broadcasts the stop and
 * re-enables scrolling.
 */
using UnityEngine;

public class HeroListCardDrag : MonoBehaviour
{

    public PartyMember_ForPartyManager _partyMemberData;

    Vector3 _startPressPos;
    bool _startPress = false;

    bool _startCardDrag = false;

    public void CardGenerate(PartyMember_ForPartyManager data)
    {
        _partyMemberData = data;
        return;
    }

    public void Press()
    {
        if (GetComponent<HeroCard>().SellState != true)
        {
            _startPressPos = Input.mousePosition;
            transform.root.BroadcastMessage("TouchMenuOff", SendMessageOptions.DontRequireReceiver);
            _startPress = true;
        }

        return;
    }

    public void Release()
    {
        if (GetComponent<HeroCard>().SellState != true)
        {
            _startPress = false;
            _startCardDrag = false;

            transform.root.BroadcastMessage(MessageID.HeroManagement.StopThumbnailDrag.ToString());

            GetComponent<UIDragScrollView>().enabled = true;
        }

        return;
    }

    void Update()
    {
        if (_startPress && _startCardDrag != true)
        {
            float length = Vector3.Distance(_startPressPos, Input.mousePosition);
            float dot = Vector3.Dot((Input.mousePosition - _startPressPos), Vector3.down);

            // Input.mousePosition has y growing upward, so the dot product with Vector3.down is
            // the downward distance. Moving from (200, 400) to (210, 280) gives 120 downward and a
            // length of about 120.4, so the drag starts.
            if (80 < length && 100 < dot)
            {
                StartCardDrag();
            }
        }

        return;
    }

    public void StartCardDrag()
    {
        if (null == _partyMemberData || _startCardDrag)
        {
            return;
        }

        _startCardDrag = true;

        HeroListCardDragController.DragCardData dragCardData = new HeroListCardDragController.DragCardData()
            {
                IllustId   = _partyMemberData.IllustId,
                Attribute  = _partyMemberData.Attribute,
                CardClass  = _partyMemberData.Grade,
                Job        = _partyMemberData.Job,
                serial     = _partyMemberData.uniqueId,
                bonusMp    = _partyMemberData.BonusMP
        };

        transform.root.BroadcastMessage(MessageID.HeroManagement.StartThumbnailDrag.ToString(), dragCardData);

        GetComponent<UIDragScrollView>().enabled = false;

        return;
    }
}
