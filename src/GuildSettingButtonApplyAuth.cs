/*
 * At Start asks the root for the user's authority, passing this object; when the reply's rank is
 * NormalUser, the button hides itself.
 */
using UnityEngine;

public class GuildSettingButtonApplyAuth : MonoBehaviour 
{
	void Start()
	{
		transform.root.BroadcastMessage("GetAuthority", gameObject);
	}

	void SetAuthority(GuildScene.AuthorityData data)
	{
		if(data.authRank == GuildAuthority.Type_UserGuildAuthority.NormalUser)
		{
			gameObject.SetActive(false);
		}
	}
}
