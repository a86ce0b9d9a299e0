/*
 * Static helpers that read the locally loaded game tables held by LocalDataManager. Item turns an
 * item type and code into a display name, reading a table row for typed items and using a fixed or
 * enum-derived label for currencies. User reads the UserGrowth table to turn a level into
 * experience bounds: a level's MinExp is its floor and the next level's MinExp is its ceiling.
 * When a level has no row, the bounds of the last entry in the table's value order are used
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Util{
	class Item{
		public static string GetItemName ( Type_ItemType itemType, int itemCode )
		{
			// Types not handled below, and typed items whose row lookup returns null, yield this
			// empty string.
			string name = string.Empty;
			switch( itemType )
			{
			case Type_ItemType.Diamond:
				name = "Gem";
				break;
			case Type_ItemType.Gold:
			case Type_ItemType.Medal:
			case Type_ItemType.GuildStuff:
				// Uses the enum member's own name, so Gold gives "Gold".
				name = itemType.ToString();
				break;
			case Type_ItemType.Card:
			case Type_ItemType.Monster:
			case Type_ItemType.Rune:
			case Type_ItemType.UpgradeStone:
			case Type_ItemType.UltimateBook:
				// Picks the table that matches the item type, converts itemCode to the row key,
				// and reads Name only when the row exists.
				switch( itemType )
				{
				case Type_ItemType.Card:
					CardData cardData = LocalDataManager.Instance.TryGetData<CardData>( LocalDataManager.Type.Card, System.Convert.ToInt32( itemCode ) );
					if( cardData != null )
					{
						name = cardData.Name;
					}
					break;
				case Type_ItemType.Monster:
					PetData petData = LocalDataManager.Instance.TryGetData<PetData>( LocalDataManager.Type.Pet, System.Convert.ToInt32( itemCode ) );
					if( petData != null )
					{
						name = petData.Name;
					}
					break;
				case Type_ItemType.Rune:
					RuneData runeData = LocalDataManager.Instance.TryGetData<RuneData>( LocalDataManager.Type.Rune, System.Convert.ToInt32( itemCode ) );
					if( runeData != null  )
					{
						name = runeData.Name;
					}
					break;
				case Type_ItemType.UpgradeStone:
					UpgradeStoneData upgradeStoneData = LocalDataManager.Instance.TryGetData<UpgradeStoneData>( LocalDataManager.Type.UpgradeStone , System.Convert.ToInt32( itemCode ) );
					if( upgradeStoneData != null )
					{
						name = upgradeStoneData.Name;
					}
					break;
				case Type_ItemType.UltimateBook:
					UltimateBookData ultimateBookData = LocalDataManager.Instance.TryGetData<UltimateBookData>( LocalDataManager.Type.UltimateBook , System.Convert.ToInt32( itemCode ) );
					if( ultimateBookData != null )
					{
						name = ultimateBookData.Name;
					}
					break;
				}
				break;
			}
			return name;
		}
	}

	class User{
		public static void GetExpData( int checkLevel, int currentExp, out int minExp, out int maxExp, out float rate ){
			minExp = 0;
			maxExp = 0;
			rate = 0.0f;
			// Level N's row gives the lower bound and level N+1's row gives the upper bound.
			UserGrowthData GetData = LocalDataManager.Instance.TryGetData<UserGrowthData> ( LocalDataManager.Type.UserGrowth, checkLevel ); 
			UserGrowthData GetNextData = LocalDataManager.Instance.TryGetData<UserGrowthData> ( LocalDataManager.Type.UserGrowth, checkLevel + 1 );
			
			Dictionary<int, BaseData> dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.UserGrowth);
			List<BaseData> list = new List<BaseData>(dic.Values);		

			// Fallback bounds come from the last entry in the dictionary's value order and are
			// used when a level has no row, such as the level after the top one.
			minExp = (list[list.Count-1] as UserGrowthData).MinExp;
			maxExp = (list[list.Count-1] as UserGrowthData).MaxExp;

			if(GetData != null){
				minExp = GetData.MinExp;
			}
			if(GetNextData != null){
				maxExp = GetNextData.MinExp;
			}
			
			// Progress through the level: a level MinExp of 100, a next-level MinExp of 250 and
			// currentExp of 175 give (175-100)/(250-100) = 0.5.
			rate = (float)(currentExp - minExp) / (float)(maxExp - minExp);
		}


		/// <summary>
		/// Computes the same bounds twice, the pre pair for the user's current level from
		/// UserManager and the plain pair for checkLevel.
		/// </summary>
		public static void GetExpData(int checkLevel, out int preMinExp, out int preNextMinExp, out int minExp, out int nextMinExp){
			preMinExp = 0;
			preNextMinExp = 0;
			minExp = 0;
			nextMinExp = 0;

			Dictionary<int, BaseData> dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.UserGrowth);
			List<BaseData> list = new List<BaseData>(dic.Values);		
			
			int MaxExp = (list[list.Count-1] as UserGrowthData).MaxExp;
			int MinExp = (list[list.Count-1] as UserGrowthData).MinExp;


			preMinExp = MinExp;
			preNextMinExp = MaxExp;
			minExp = MinExp;
			nextMinExp = MaxExp;


			UserGrowthData PreData = LocalDataManager.Instance.TryGetData<UserGrowthData> ( LocalDataManager.Type.UserGrowth, Singleton<UserManager>.Instance.UserData.Level ); 
			UserGrowthData PreNextData = LocalDataManager.Instance.TryGetData<UserGrowthData> ( LocalDataManager.Type.UserGrowth, Singleton<UserManager>.Instance.UserData.Level  + 1 );
			
			UserGrowthData GetData = LocalDataManager.Instance.TryGetData<UserGrowthData> ( LocalDataManager.Type.UserGrowth, checkLevel ); 
			UserGrowthData GetNextData = LocalDataManager.Instance.TryGetData<UserGrowthData> ( LocalDataManager.Type.UserGrowth, checkLevel + 1 );

			if(PreData != null){
				preMinExp = PreData.MinExp;
			}			
			if(PreNextData != null){
				preNextMinExp = PreNextData.MinExp;
			}

			if(GetData != null){
				minExp = GetData.MinExp;
			}			
			if(GetNextData != null){
				nextMinExp = GetNextData.MinExp;
			}
		}
	}

}
