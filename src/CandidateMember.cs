/*
 * Candidate party member that also keeps a reference to its card object.
 */
using JsonFx.Json;

using UnityEngine;

public class CandidateMember : PartyMember_ForPartyManager
{
    public GameObject CardObject;
}
