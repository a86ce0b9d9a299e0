/*
 * Builds the three scrollable card lists of the medal shop from one MedalShopData.
 * MedalShopRightDataIs first stops any running builders and destroys the cards from the previous
 * data, then starts one coroutine per list. Each coroutine turns a data entry into a wrapper that
 * also holds its card, creates the matching prefab under its scroll view, stacks it downward and
 * has the card print the entry, at one card per frame. The three wrapper lists are the state that
 * the builders and ClearList share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Medal shop tab card generator.
/// 
/// Attached Object: CardStackObject
/// </summary>
public class MedalShopCardGenerator : MonoBehaviour {
	public GameObject tomePrefab;
	public GameObject itemPrefab;
	public GameObject heroPrefab;
	/// <summary>
	/// Parents of the three lists by index: 0 takes tome cards, 1 item cards and 2 hero cards.
	/// </summary>
	public GameObject[] ScrollViewObjects;

	/// <summary>
	/// Each wrapper keeps the card object made for it, so ClearList can destroy those cards when
	/// new data arrives.
	/// </summary>
	List<MedalShopTomeOfAwakening_withObj> tomeData = new List<MedalShopTomeOfAwakening_withObj>();
	List<MedalShopEnhanceItem_withObj> itemData = new List<MedalShopEnhanceItem_withObj>();
	List<MedalShopCharacterCard_withObj> heroData = new List<MedalShopCharacterCard_withObj>();
	
	public MedalShopData CardsData{get;set;}
	
	public void MedalShopRightDataIs( MedalShopData data ) {
		StopCoroutine("TomeGenerater");
		StopCoroutine("ItemGenerater");
		StopCoroutine("HeroGenerater");
		// Clearing after the stops matters: a stopped builder adds no more entries, so ClearList
		// removes every card built so far and leaves the lists empty, which the builders need
		// because they index the list by their loop counter.
		ClearList ();
		
		// Coroutines are started by name so StopCoroutine("TomeGenerater") and the like can target
		// them; a second call stops any copy still running before starting a new one.
		StartCoroutine("TomeGenerater", data);
		StartCoroutine("ItemGenerater", data);
		StartCoroutine("HeroGenerater", data);
	}
	
	IEnumerator TomeGenerater( MedalShopData data ) {
		for( int i = 0; i < data.MedalShopBookList.Count; i ++ ) {
			// The list was emptied by ClearList, so after this Add the new wrapper sits at index
			// i. Yielding once per pass spreads the work over frames, and cards are spaced 120
			// units apart downward, so the third tome (i = 2) sits at y = -240.
			tomeData.Add( TypeConverter(data.MedalShopBookList[i])as MedalShopTomeOfAwakening_withObj);
			tomeData[i].cardObject = Instantiate(tomePrefab) as GameObject;
			tomeData[i].cardObject.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			tomeData[i].cardObject.transform.parent = ScrollViewObjects[0].transform;
			tomeData[i].cardObject.transform.localPosition = new Vector2 (0, i * -120);
			tomeData[i].cardObject.GetComponent<TomeCard_forMedalShop>().PrintItemCardLabel(data.MedalShopBookList[i]);
			yield return null;
		}
	}
	
	IEnumerator ItemGenerater( MedalShopData data ) {
		for( int i = 0; i < data.MedalShopItemList.Count; i ++ ) {
			itemData.Add( TypeConverter (data.MedalShopItemList[i])as MedalShopEnhanceItem_withObj);
			itemData[i].cardObject = Instantiate( itemPrefab) as GameObject;
			itemData[i].cardObject.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			itemData[i].cardObject.transform.parent = ScrollViewObjects[1].transform;
			itemData[i].cardObject.transform.localPosition = new Vector2(0, i * -120);
			itemData[i].cardObject.GetComponent<ItemCard_forMedalShop>().PrintItemCardLabel(data.MedalShopItemList[i]);
			yield return null;
		}
	}
	
	IEnumerator HeroGenerater( MedalShopData data ) {
		for( int i = 0; i < data.MedalShopCardList.Count; i ++ ) {
			heroData.Add( TypeConverter(data.MedalShopCardList[i]) as MedalShopCharacterCard_withObj);
			heroData[i].cardObject = Instantiate(heroPrefab) as GameObject;
			heroData[i].cardObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			heroData[i].cardObject.transform.parent = ScrollViewObjects[2].transform;
			// Hero cards are spaced 210 units apart instead, so i = 2 gives y = -420.
			heroData[i].cardObject.transform.localPosition = new Vector2 (0, (i * -210));
			heroData[i].cardObject.GetComponent<HeroCard_forMedalShop>().PrintCardLabel(data.MedalShopCardList[i]);
			yield return null;
		}
	}

	void ClearList() {
		if( tomeData != null && tomeData.Count > 0 ) {
			for( int i = 0; i < tomeData.Count; i ++ ) {
				Destroy (tomeData[i].cardObject);
			}
			tomeData.Clear(); 
		}
		
		if( itemData != null && itemData.Count > 0 ) {
			for( int i = 0; i < itemData.Count; i ++ ) {
				Destroy (itemData[i].cardObject);
			}
			itemData.Clear();
		}
		
		if( heroData != null && heroData.Count > 0 ) {
			for( int i = 0; i < heroData.Count; i ++ ) {
				Destroy (heroData[i].cardObject);
			}
			heroData.Clear();
		}
	}

	/// <summary>
	/// Matches on the exact runtime type, so an instance of a subclass, such as one of the wrappers
	/// below, falls through to null. Each branch makes a new wrapper and copies the listed fields
	/// into it, leaving cardObject unset for the caller to fill.
	/// </summary>
	object TypeConverter( object data ) {
		if (data.GetType () == typeof(MedalShopTomeOfAwakening)) {
			var typeChangeData = (MedalShopTomeOfAwakening)data;
			var target = new MedalShopTomeOfAwakening_withObj (){ price = typeChangeData.price, bookIllustId = typeChangeData.bookIllustId, bookName = typeChangeData.bookName, bookContent = typeChangeData.bookContent };
			
			return target;
		} else if (data.GetType () == typeof(MedalShopEnhanceItem)) {
			var typeChangeData = (MedalShopEnhanceItem)data;
			var target = new MedalShopEnhanceItem_withObj (){ price = typeChangeData.price, itemIllustId = typeChangeData.itemIllustId, itemName = typeChangeData.itemName, itemContent = typeChangeData.itemContent };
			
			return target;
		} else if (data.GetType () == typeof(MedalShopCharacterCard)) {
			var typeChangeData = (MedalShopCharacterCard)data;
			var target = new MedalShopCharacterCard_withObj (){ price = typeChangeData.price, cardIllustId = typeChangeData.cardIllustId, cardName = typeChangeData.cardName, attribute = typeChangeData.attribute, growthType = typeChangeData.growthType, MaxAttack = typeChangeData.MaxAttack, MaxHp = typeChangeData.MaxHp, multipleAttack = typeChangeData.multipleAttack};
			
			return target;
		} else {
			return null;
		}
	}

	#region Defined Class
	class MedalShopTomeOfAwakening_withObj : MedalShopTomeOfAwakening { public GameObject cardObject; }
	class MedalShopEnhanceItem_withObj : MedalShopEnhanceItem { public GameObject cardObject; }
	class MedalShopCharacterCard_withObj : MedalShopCharacterCard { public GameObject cardObject; }

	#endregion
}
