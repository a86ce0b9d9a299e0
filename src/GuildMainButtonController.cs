/*
 * Holds a reference to an applicant button and a user guild authority value.
 */
using UnityEngine;

public class GuildMainButtonController : MonoBehaviour
{
    public GameObject ApplicantButton;

    GuildAuthority.Type_UserGuildAuthority auth;

    void SetGuildMainData(GuildMainData data)
    {

    }

    void SetAuthority(GuildAuthority.Type_UserGuildAuthority auth)
    {

    }

    void SetApplicantButtonState()
    {
    }   
}
