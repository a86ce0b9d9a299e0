/*
 * Switches between the guild monster screens and routes incoming monster lists to them. Each Set
 * method takes a list of GuildDefenceMonster, hides the panels that should not be visible and
 * shows the target panel. It then hands over the list by a broadcast under the root, a direct call
 * on the list panel, or a message to the change panel. Disabling this object brings the main guild
 * view back.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildMonsterSettingReceiver : MonoBehaviour
{
	public GameObject ReceiverObject;

	public GameObject GuildMain;

	public GameObject GuildMonsterMainPanel;

	public GameObject GuildMyMonsterListPanel;

	public GameObject GuildMonsterChangePanel;

	/// <summary>
	/// Slot number chosen by a card's edit button, stored here before the monster list is
	/// requested.
	/// </summary>
	public int SelectedMonster
	{
		get;
		set;
	}

	private void Awake()
	{
		// Requires an object named DataReceiver with a GuildPrefabManager to exist when this
		// component wakes.
		this.GuildMain = GameObject.Find("DataReceiver").GetComponent<GuildPrefabManager>().GuildMain;
	}

	private void OnDisable()
	{
		if (this.GuildMain != null)
		{
			this.GuildMain.SetActive(true);
		}
	}

	private void SetSharedMonsterList(List<GuildDefenceMonster> data)
	{
		if (this.GuildMain.activeInHierarchy)
		{
			this.GuildMain.SetActive(false);
		}
		if (this.GuildMyMonsterListPanel.activeInHierarchy)
		{
			this.GuildMyMonsterListPanel.SetActive(false);
		}
		if (this.GuildMonsterChangePanel.activeInHierarchy)
		{
			this.GuildMonsterChangePanel.SetActive(false);
		}
		// The panel is activated before the broadcast because Unity does not deliver messages to
		// inactive objects.
		this.GuildMonsterMainPanel.SetActive(true);
		base.transform.root.BroadcastMessage("SharedMonsterDataIs", data);
	}

	private void SetDefenceMonsterList(List<GuildDefenceMonster> data)
	{
		if (this.GuildMain.activeInHierarchy)
		{
			this.GuildMain.SetActive(false);
		}
		if (this.GuildMyMonsterListPanel.activeInHierarchy)
		{
			this.GuildMyMonsterListPanel.SetActive(false);
		}
		if (this.GuildMonsterChangePanel.activeInHierarchy)
		{
			this.GuildMonsterChangePanel.SetActive(false);
		}
		this.GuildMonsterMainPanel.SetActive(true);
		base.transform.root.BroadcastMessage("DefenceMonsterDataIs", data);
	}

	private void SetMyMonstersList(List<GuildDefenceMonster> monsters)
	{
		if (this.GuildMonsterMainPanel.activeInHierarchy)
		{
			this.GuildMonsterMainPanel.SetActive(false);
		}
		this.GuildMyMonsterListPanel.SetActive(true);
		this.GuildMyMonsterListPanel.GetComponent<GuildDefenceCandidateMonsterManager>().CandidateMonsterDataIs(monsters);
	}

	private void SetGuildMonsterDataList(List<GuildDefenceMonster> monsters)
	{
		if (this.GuildMonsterMainPanel.activeInHierarchy)
		{
			this.GuildMonsterMainPanel.SetActive(false);
		}
		// Activated first so that the SendMessage below reaches an active panel.
		this.GuildMonsterChangePanel.SetActive(true);
		this.GuildMonsterChangePanel.SendMessage("GuildMonsterDataIs", monsters);
	}

	private void SetGuildMonsterParty(List<GuildDefenceMonster> monsters)
	{
		// DontRequireReceiver avoids an error when nothing under the change panel handles the
		// message.
		this.GuildMonsterChangePanel.BroadcastMessage("GuildDefenceMonsterIs", monsters, SendMessageOptions.DontRequireReceiver);
	}
}
