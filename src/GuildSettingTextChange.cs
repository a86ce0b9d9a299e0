/*
 * At Start asks the root for authority and, for a NormalUser, changes this label's text to "View".
 */
using UnityEngine;

public class GuildSettingTextChange : MonoBehaviour 
{
	void Start()
	{
		transform.root.BroadcastMessage("GetAuthority", gameObject);
	}

	void SetAuthority(GuildScene.AuthorityData data)
	{
		if(data.authRank == GuildAuthority.Type_UserGuildAuthority.NormalUser)
		{
			GetComponent<UILabel>().text = "View";
		}
	}
}
