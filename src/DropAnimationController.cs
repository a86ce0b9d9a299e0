/*
 * Turns one reward described by a DropInfo into a staggered burst of pooled drop items.
 * PlayDropItem splits gold, guild stuff and mp into at most five equal pieces, then calls Drop
 * once per category in a fixed order. Drop schedules one CreateDropItem coroutine per piece, and
 * that coroutine spawns the object and hands it to DropAnimation. A single checkIndex is shared
 * across all Drop calls, so every piece gets its own delay, alternating side and depth step. Start
 * must run first to load the icon sprites.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class DropAnimationController : MonoBehaviour
{

	/// <summary>
	/// The numeric values matter: CreateDropItem uses them as child indices of this transform, so
	/// the children must be ordered to match.
	/// </summary>
	public enum DropItmeType
	{
		Monster = 0,
		UpgradeStone = 1,
		Rune = 2,
		GuildStuff = 3,
		Coin = 4,
		Mp = 5, 
	}

	public enum DropPool
	{
		DropItem 		= 0,
		DropItemEffect 	= 1,
	}

	public enum DropPoolObject
	{
		DropItem 		= 0,
		ItemGetEffect	= 1,
	}

	/// <summary>
	/// The ToString names serve both as the sprite lookup keys in Start and as the names passed to
	/// the drop animation.
	/// </summary>
	public enum ItemName
	{
		coin		= 0,	
		mp			= 1,	
		guildStuff	= 2,	
	}

	public class DropInfo
	{
		public int 				Gold { get; set; }
		public int 				GuildStuff { get; set; }
		public int 				Mp { get; set; }
		public int 				RuneId { get; set; }
		public int 				MonsterId { get; set; }
		public int 				MonsterClass { get; set; }
		public Type_Attribute 	MonsterAttribute{ get; set; }
		public int 				UpgradeId { get; set; }
		public Vector3 			StartPos { get; set; }
	}

	public WaveManager 				WaveManager { get; set; }
	private Sprite 					_coin;
	private Sprite 					_guildStuff;
	private Sprite 					_mp;

	void Start()
	{
		_coin 			= Singleton<ResourceManager>.Instance.GetSprite( ResourceType.Sprite.UI_Image , ItemName.coin.ToString() );
		_guildStuff  	= Singleton<ResourceManager>.Instance.GetSprite( ResourceType.Sprite.UI_Image , ItemName.guildStuff.ToString() );
		_mp  			= Singleton<ResourceManager>.Instance.GetSprite( ResourceType.Sprite.UI_Image , ItemName.mp.ToString() );
	}

	/// <summary>
	/// Returns null for Rune, Monster and UpgradeStone, and for every type before Start has run.
	/// </summary>
	public Sprite GetIconSprite( DropItmeType type)
	{
		Sprite spr = null;

		switch( type )
		{
			case DropItmeType.Coin:
				spr = _coin;
				break;

			case DropItmeType.GuildStuff:
				spr = _guildStuff;
				break;

			case DropItmeType.Mp:
				spr = _mp;
				break;
		}

		return spr;
	}

	public void PlayDropItem( DropInfo dropInfo )
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Item_drop);

		int 			checkIndex 			= 0;

		// These defaults survive only when the divisor loop does not run. For example, Gold = 1
		// gives checkCount 0, so the count is 1 / 10 = 0, which the check below resets to one
		// piece worth 1.
		int 			goldValue			= 10;
		int 			stuffValue			= 10;
		int 			mpValue				= 20;

		DropItmeType 	supportDropItmeType	= DropItmeType.Coin;

		int 			goldCount			= 0;
		if( 0 < dropInfo.Gold )
		{
			// Finds the largest divisor no greater than half the amount. For Gold = 100 the loop
			// starts at 50 and stops there, giving two coins of 50.
			int	checkCount	= dropInfo.Gold / 2;

			for( int index = checkCount ; index > 0 ; index-- )
			{
				if( dropInfo.Gold % index == 0 )
				{
					goldValue = index;
					break;
				}
			}

			// For a prime such as 7 the divisor found is 1, which is replaced here by a single
			// coin of 7. Guild stuff has no such step: 5 becomes five pieces of 1.
			if( goldValue == 1 )
			{
				goldValue = dropInfo.Gold;
			}

			goldCount	= dropInfo.Gold / goldValue;
			// More than five pieces collapses to one. For example, 49 splits as 7 × 7, so it
			// becomes one piece of 49.
			if( 5 < goldCount ||goldCount == 0 )
			{
				goldCount = 1;
				goldValue = dropInfo.Gold;
			}

			supportDropItmeType	= DropItmeType.Coin;
		}

		int 		stuffCount			= 0;
		if( 0 < dropInfo.GuildStuff )
		{
			int	checkCount	= dropInfo.GuildStuff / 2;

			for( int index = checkCount ; index > 0 ; index-- )
			{
				if( dropInfo.GuildStuff % index == 0 )
				{
					stuffValue = index;
					break;
				}
			}

			stuffCount	= dropInfo.GuildStuff / stuffValue;
			if( 5 < stuffCount ||stuffCount == 0 )
			{
				stuffCount = 1;
				stuffValue	 = dropInfo.GuildStuff;
			}

			supportDropItmeType	= DropItmeType.GuildStuff;
		}

		int 		mpCount			= 0;
		if( 0 < dropInfo.Mp )
		{
			int checkMp	= dropInfo.Mp;

			// Large amounts start the search at a third instead. For Mp = 1500 the loop starts at
			// 500, giving three pieces of 500.
			if( 1000 < checkMp)
			{
				checkMp = dropInfo.Mp / 3;
			}
			else
			{
				checkMp = dropInfo.Mp / 2;
			}

			for( int index = checkMp ; index > 0 ; index-- )
			{
				if( dropInfo.Mp % index == 0 )
				{
					mpValue = index;
					break;
				}
			}

			mpCount	= dropInfo.Mp / mpValue;
			if( 5 < mpCount ||mpCount == 0 )
			{
				mpCount = 1;
				mpValue	 = dropInfo.Mp;
			}

			supportDropItmeType	= DropItmeType.Mp;
		}

		int 		runeCount 		= 0;
		if( 0 < dropInfo.RuneId )
		{
			runeCount = 1;
			supportDropItmeType	= DropItmeType.Rune;
		}

		int 		monsterCount 	= 0;
		int 		monsterClass	= 0;
		if( 0 < dropInfo.MonsterId )
		{
			monsterCount = 1;
			monsterClass = dropInfo.MonsterClass;
			// The last category set wins the sound flag, so the priority runs UpgradeStone,
			// Monster, Rune, Mp, GuildStuff, Coin, which differs from the spawn order below.
			supportDropItmeType	= DropItmeType.Monster;
		}

		int 		upgradeCount 	= 0;
		if( 0 < dropInfo.UpgradeId )
		{
			upgradeCount = 1;
			supportDropItmeType	= DropItmeType.UpgradeStone;
		}

		// The position is passed by ref, so the z offset keeps accumulating across all six
		// categories.
		Vector3 startPos	 = dropInfo.StartPos;

		Drop( ref startPos, DropItmeType.Coin, ItemName.coin.ToString(), goldCount, goldValue, 0, ref checkIndex, ( supportDropItmeType == DropItmeType.Coin ) ? true : false );
		Drop( ref startPos, DropItmeType.GuildStuff, ItemName.guildStuff.ToString(), stuffCount, stuffValue, 0, ref checkIndex, ( supportDropItmeType == DropItmeType.GuildStuff ) ? true : false );
		Drop( ref startPos, DropItmeType.Mp, ItemName.mp.ToString(), mpCount, mpValue, 0, ref checkIndex, ( supportDropItmeType == DropItmeType.Mp ) ? true : false );
		Drop( ref startPos, DropItmeType.Rune, dropInfo.RuneId.ToString(), runeCount, dropInfo.RuneId, 0, ref checkIndex, ( supportDropItmeType == DropItmeType.Rune ) ? true : false );
		Drop( ref startPos, DropItmeType.UpgradeStone, dropInfo.UpgradeId.ToString(), upgradeCount, dropInfo.UpgradeId, 0, ref checkIndex, ( supportDropItmeType == DropItmeType.UpgradeStone ) ? true : false );
		Drop( ref startPos, DropItmeType.Monster, dropInfo.MonsterId.ToString(), monsterCount, dropInfo.MonsterId, monsterClass, ref checkIndex, ( supportDropItmeType == DropItmeType.Monster ) ? true : false );
	}
	
	private void Drop( ref Vector3 startPos, DropItmeType DropItmeType, string name, int count, int value, int subValue, ref int checkIndex, bool checkSound )
	{
		bool effectPlayTime	= false;
		bool lastDrop		= false;
		// Only the final piece of a category can carry the sound flag, and then only in the chosen
		// category. lastDrop marks the final piece of every category.
		for( int index = 0 ; index < count ; index++ )
		{
			if ( index == count - 1 )
			{
				if ( checkSound )
				{
					effectPlayTime = true;
				}

				lastDrop	= true;
			}
			startPos.z -= 0.02f;
			// Each piece is delayed 0.02 s more than the one before. For example, the fourth piece
			// overall, with checkIndex 3, waits 0.06 s.
			StartCoroutine( CreateDropItem( checkIndex % 2 , startPos , DropItmeType , name , value , subValue , checkIndex * 0.02f , effectPlayTime , lastDrop ) );
			checkIndex++;
		}
	}

	private IEnumerator CreateDropItem( int checkIndex, Vector3 startPos, DropItmeType dropItemType, string name, int value, int subValue , float delayTime , bool soundPlay , bool effectPlay )
	{
		yield return new WaitForSeconds( delayTime );

		Transform 	dropItem = PoolManager.Pools[DropPool.DropItem.ToString()].Spawn(DropPoolObject.DropItem.ToString());
		dropItem.GetComponent<DropAnimation>().DropAnimationController 	= this;
		dropItem.GetComponent<DropAnimation>().WaveManager 				= WaveManager;
		// The target is the local position of the child whose index equals the item type, so this
		// transform needs at least six children.
		dropItem.GetComponent<DropAnimation>().Action( checkIndex % 2 , startPos , transform.GetChild((int)dropItemType).localPosition , transform , name , dropItemType , value , subValue , soundPlay , effectPlay );
	}

	void Update () {
		
	}
}
