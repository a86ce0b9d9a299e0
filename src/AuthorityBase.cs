/*
 * Base for guild UI parts that adapt to the user's rank. On enable it broadcasts GetAuthority with
 * its own object, and takes rank and ids back through SetAuthority.
 */
using UnityEngine;

public abstract class AuthorityBase : MonoBehaviour {

    //user権限値
    GuildAuthority.Type_UserGuildAuthority userAuthority;
	public GuildAuthority.Type_UserGuildAuthority UserAuthority
    {
        get { return userAuthority; }
        set { userAuthority = value; }
    }

    //マスターid, マネージャーid
    public int MasterId { get; set; }
    public int ManagerId { get; set; }

    void OnEnable()
    {
		transform.root.BroadcastMessage("GetAuthority", gameObject);

	}
	
	void SetAuthority(GuildScene.AuthorityData data)
    {
        userAuthority = data.authRank;
        MasterId = data.MasterId;
        ManagerId = data.ManagerId;
        
		// Calling through Invoke with a 0.001 s delay runs ApplyAuthority on a later frame, not
		// inside this message call.
		Invoke ("ApplyAuthority", 0.001f);
	}
    
	public abstract void ApplyAuthority ();
}
