/*
 * Creates guild UI panels on demand from Resources prefabs, parents them under UIRoot and caches
 * each one in a field. A later open call reactivates the cached object instead of loading again.
 * Being private, the open and close methods are reached by name through Unity messaging. OnDisable
 * destroys four of the cached panels, so their next open loads fresh copies.
 */
using UnityEngine;

public class GuildPrefabManager : MonoBehaviour 
{
	public GameObject UIRoot;
	public GameObject GuildMain;

	GameObject monsterSettingPanel;
	GameObject guildCreatePanel;
	GameObject guildSettingPanel;
	GameObject facilityPanel;
	GameObject applicantPanel;
	GameObject guildMemberPanel;

	/// <summary>
	/// Destroys and clears the monster setting, facility, applicant and member panels; the create
	/// and setting panels are left as they are.
	/// </summary>
	void OnDisable()
	{
		if(null != monsterSettingPanel)
		{
			Destroy(monsterSettingPanel);
			monsterSettingPanel = null;
		}

		if(null != facilityPanel)
		{	
			Destroy(facilityPanel);
			facilityPanel = null;
		}

		if(null != applicantPanel)
		{
			Destroy(applicantPanel);
			applicantPanel = null;
		}

		if(null != guildMemberPanel)
		{
			Destroy(guildMemberPanel);
			guildMemberPanel = null;
		}
	}

	void OpenGuildMainPanel()
	{
		// The field is not cleared, but Unity's == treats a destroyed object as null, so a later
		// OpenGuildCreateContainer still builds a new one.
		if(guildCreatePanel != null)
		{
			Destroy(guildCreatePanel);
		}

		if(GuildMain == null)
		{
			// The main container gets UIRoot as its root and this manager as ReceiverObject, so
			// its receiver can message back here.
			Object target = Resources.Load("UI/Prefab/GuildMainContainer");
			GuildMain = Instantiate(target) as GameObject;
			GuildMain.GetComponent<GuildBattleDataReceiver>().root = UIRoot;
			GuildMain.transform.parent = UIRoot.transform;
			GuildMain.transform.localPosition = Vector3.zero;
			GuildMain.transform.localScale = Vector3.one;
			GuildMain.GetComponent<GuildBattleDataReceiver>().ReceiverObject = this.gameObject;
		}
		else
		{
			GuildMain.SetActive(true);
		}
	}

	private void SetGilldBattleNonOpen()
	{
		// Retries every 0.1 s because GuildMain may not exist yet.
		InvokeRepeating("SetGuildBattleBanner", 0.1f, 0.1f);
	}

	private void SetGuildBattleBanner()
	{
		if(null != GuildMain)
		{
			// DontRequireReceiver avoids an error when nothing under GuildMain handles the
			// message; the repeat is cancelled only after a send.
			GuildMain.BroadcastMessage("GilldBattleNonOpen", SendMessageOptions.DontRequireReceiver);
			CancelInvoke("SetGuildBattleBanner");
		}
	}

	void OpenMonsterSettingPanel()
	{
		if(monsterSettingPanel == null)
		{
			Object target = Resources.Load("UI/Prefab/GuildMonsterSettingContainer");
			monsterSettingPanel = Instantiate(target) as GameObject;
			monsterSettingPanel.transform.parent = UIRoot.transform;
			monsterSettingPanel.transform.localScale = Vector3.one;
			monsterSettingPanel.GetComponent<GuildMonsterSettingReceiver>().ReceiverObject = this.gameObject;
		}
		else
		{
			monsterSettingPanel.SetActive(true);
		}
	}

	void OpenGuildCreateContainer()
	{
		// No reactivate branch: if the container already exists this call does nothing.
		if(guildCreatePanel == null)
		{
			Object target = Resources.Load("UI/Prefab/NewbieGuildContainer");
			guildCreatePanel = Instantiate(target) as GameObject;
			guildCreatePanel.transform.parent = UIRoot.transform;
			guildCreatePanel.transform.localScale = Vector3.one;
			// openNoGuildMain is handled by GuildSearchDataReceiver, which activates the no-guild
			// panel.
			guildCreatePanel.SendMessage("openNoGuildMain");
			guildCreatePanel.GetComponent<GuildSearchDataReceiver>().UIRoot = UIRoot;
		}
	}

	void CloseGuildCreateContainer()
	{
		if(guildCreatePanel != null)
		{
			Destroy(guildCreatePanel);
		}

	}

	void OpenGuildSettingPanel()
	{
		if(guildSettingPanel == null)
		{
			Object target = Resources.Load("UI/Prefab/GuildSetting");
			guildSettingPanel = Instantiate(target) as GameObject;
			guildSettingPanel.transform.parent = UIRoot.transform;
			guildSettingPanel.transform.localScale = Vector3.one;
			guildSettingPanel.transform.localPosition = Vector3.zero;
			// Each settings-type panel gets GuildMain so it can reach the main panel.
			guildSettingPanel.GetComponent<GuildSettingDataReceiver>().mainPanel = GuildMain;
		}
		else
		{
			guildSettingPanel.SetActive(true);
		}
	}
	
	void OpenGuildFacilityPanel()
	{
		if(facilityPanel == null)
		{
			Object target = Resources.Load("UI/Prefab/GuildFacility");
			facilityPanel = Instantiate(target) as GameObject;
			facilityPanel.transform.parent = UIRoot.transform;
			facilityPanel.transform.localScale = Vector3.one;
			facilityPanel.transform.localPosition = Vector3.zero;
			facilityPanel.GetComponent<GuildFacilityDataReceiver>().mainPanel = GuildMain;
		}
		else
		{
			facilityPanel.SetActive(true);
		}
	}

	void OpenApplicantPanel()
	{
		if(applicantPanel == null)
		{
			Object target = Resources.Load("UI/Prefab/ApplicantsManagement");
			applicantPanel = Instantiate(target) as GameObject;
			applicantPanel.transform.parent = UIRoot.transform;
			applicantPanel.transform.localScale = Vector3.one;
			applicantPanel.transform.localPosition = Vector3.zero;
			applicantPanel.GetComponent<GuildApplicantDataReceiver>().mainPanel = GuildMain;
		}
		else
		{
			applicantPanel.SetActive(true);
		}
	}

	void OpenMemberPanel()
	{
		if(guildMemberPanel == null)
		{
			Object target = Resources.Load("UI/Prefab/GuildMember");
			guildMemberPanel = Instantiate(target) as GameObject;
			guildMemberPanel.transform.parent = UIRoot.transform;
			guildMemberPanel.transform.localScale = Vector3.one;
			guildMemberPanel.transform.localPosition = Vector3.zero;
			guildMemberPanel.GetComponent<GuildMemberDataReceiver>().GuildMainPanel = GuildMain;
		}
		else
		{
			guildMemberPanel.SetActive(true);
		}
	}

	void CloseMemberPanel()
	{
		// Only hides the member panel, keeping the cached object for OpenMemberPanel to
		// reactivate.
		if(guildMemberPanel != null)
		{
			guildMemberPanel.SetActive(false);
		}
	}
}
