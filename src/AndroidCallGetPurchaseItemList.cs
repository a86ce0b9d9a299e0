/*
 * Request and reply types for the purchase item list call. ResponseGetPurchaseItemList appends one
 * PurchaseItem per native reply to PurchaseItemList, and queues the request for its delegate only
 * when a reply marks the last item.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidCallGetPurchaseItemList : AndroidCallBase
{
	public AndroidCallGetPurchaseItemList()
	{
		Send = new SendData();
		Recv = new RecvData();
		Function = AndroidManager.Funtion.GetPurchaseItemList;
	}

	public SendData Send { get; set; }
	public RecvData Recv { get; set; }

	public class SendData
	{

	}

	public class RecvData
	{
		/// <summary>
		/// Initialised here because replies add to this list item by item rather than replacing it.
		/// </summary>
		public List<PurchaseItem> PurchaseItemList = new List<PurchaseItem>();
	}

	public class PurchaseItem
	{
		public enum PurchaseFlag
		{ 
			NORMAL = 1,
			DISCOUNTED = 2,
			HOT = 3,
			NEW = 4,
		}

		public string Id;
		public string Title;
		public string Flag;
		public string Point;
		public string Price;
	}
}
