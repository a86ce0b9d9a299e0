/*
 * Holds the rune page data for a card in the host scene and answers the rune page's requests.
 * SetRuneEquipPage stores the data first, then either loads the Hero_runeEquip scene additively,
 * whose page asks for the data on Start, or pushes the data straight into an already loaded page.
 * It also turns the card's current data from UserManager into stat and rune slot messages for the
 * detail view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RunePageDataReceiver : MonoBehaviour
{
	private RuneChangePageData Data;

	private GameObject runeChangePage;
	public GameObject RuneChangePageObject
	{
		get
		{
			return runeChangePage;
		}
		set
		{
			runeChangePage = value;
		}
	}

	void SetRuneChangePageObj(GameObject obj)
	{
		runeChangePage = obj;
	}

	public void SetRuneEquipPage(RuneChangePageData data)
	{
		Data = data;

		// Data must be set before this point, since both paths end in GetRuneChangePageData
		// reading it.
		runeChangePage = GameObject.Find("Hero_runeEquip");

		if (runeChangePage == null)
		{
			Application.LoadLevelAdditive("Hero_runeEquip");
		}
		else
		{
			GetRuneChangePageData(runeChangePage);
		}
	}

	void DestroyRuneChangePage(string serial)
	{
		Destroy(runeChangePage);
		// Clearing the reference makes the next SetRuneEquipPage look the page up or load it
		// again.
		runeChangePage = null;
		
		transform.root.BroadcastMessage("RequestDetailViewInfoDataOnly", serial);
	}

	void GetRuneChangePageData(GameObject obj)
	{
		obj.BroadcastMessage("RuneDataIs", Data);
	}
	
	// 갱신해준다.
	void RefreshCardStat(string serial)
	{
		CardData data = Singleton<UserManager>.Instance.GetCardData(System.Convert.ToInt32(serial));
		if(data != null)
		{
			CardDetailInformation info = new CardDetailInformation();
			info.Attack = data.Attack;
			info.AttackRate = data.AttackSpeed;
			info.HP = data.Hp;
			// Speeds and ranges are scaled by 100 and truncated, for example 1.234 becomes 123.
			info.MoveSpeed = (int)(data.MoveSpeed * 100);
			info.AttackReach = (int)(data.AttackRange * 100);
			info.Toughness = data.Toughness;
			// Only indices 1 to 5 are read, so AttributeCorrection needs at least six entries.
			info.VersusFire = data.AttributeCorrection[1];
			info.VersusWater = data.AttributeCorrection[2];
			info.VersusWind = data.AttributeCorrection[3];
			info.VersusLight = data.AttributeCorrection[4];
			info.VersusDark = data.AttributeCorrection[5];

			transform.root.BroadcastMessage("ChangeStatValue", info);
		}
	}
	
	void RefreshRuneSlot(string serial)
	{
		CardData data = Singleton<UserManager>.Instance.GetCardData(System.Convert.ToInt32(serial));

		if (data != null)
		{
			CardDetailInformation info = new CardDetailInformation();

			List<string> runeList = new List<string>();

			for(int i = 0; i < data.RuneList.Count; i++)
			{
				RuneData temp = Singleton<UserManager>.Instance.GetRuneData(data.RuneList[i]);

				if (temp != null)
				{
					runeList.Add(temp.Index.ToString());
				}
				else
				{
					// A null placeholder keeps list index i matched to slot i when a rune id has
					// no data.
					runeList.Add(null);
				}
			}

			DetailViewManagement.Rune_Equipped runeEquipped = new DetailViewManagement.Rune_Equipped();
			runeEquipped.runeList = runeList;
			runeEquipped.maxRuneSlot = data.MaxRuneSlot;

			transform.root.BroadcastMessage("ChangeRuneSlotState", runeEquipped);
		}
	}
}
