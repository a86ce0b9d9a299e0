/*
 * Runs an in-app purchase. Purchase shows the loading overlay, stores the caller's result
 * delegate, and asks the Android side to buy the product for the current server and user. A failed
 * Android reply reports false at once. A success is reported later, when server message 110 or 111
 * reaches RecvMsg, which updates the user's diamonds and monthly-card data. Only one result
 * delegate is held, and it is cleared after its first call, so each purchase reports at most once.
 */
#define DISPLAY_GAME_OBJECT_NAME
#define CHECK_EXIST_ERROR_LOG
#define LETTERS_LOWER_CASE
#define NO_USE_PROCESSEDBY_ATTR
#define NO_CACHE_METHOD_AND_TYPE

#define PURCHASE_ON_IN_APPSTORE_TEST
#define RELEASE__ON_IN_APPSTORE
#define RELEASE_LIVE__REAL_PURCHASE
#define RELEASE_QA__TEST_PURCHASE

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class PurchaseManager
{
	public static readonly PurchaseManager Instance = new PurchaseManager();
	
	public enum PurchaseType
	{
		Normal,
		MonthlyCard,
	}

	public delegate void PurchaseResultDelegate(bool succeed);

	private bool _init = false;

	private PurchaseResultDelegate _purchaseResultDelegate;

	private PurchaseType _purchaseType;
	public bool IsPurchasedMonthlyCard 
	{
		get 
		{
			// True unless the card expired more than one day before the current server time; for
			// example, expiry 12 hours ago gives TotalDays -0.5, which is true, and 2 days ago
			// gives -2, which is false.
			TimeSpan time = Singleton<UserManager>.Instance.UserData.ExpireMcDateTime - ServerTimeManager.Instance.GetServerDateTime();

			if (time.TotalDays < -1)
			{
				return false;
			}

			return true;
		}
	}

	/// <summary>
	/// 구매 요청
	/// </summary>
	/// <param name="itemId">구매할 itemId</param>
	public void Purchase(PurchaseType purchaseType, string itemId, PurchaseResultDelegate purchaseResultDelegate)
	{
		Singleton<LoadingAnimationManager>.Instance.Show(-1f, true);

		// A new purchase replaces any delegate still pending from an earlier one.
		_purchaseType = purchaseType;
		_purchaseResultDelegate = purchaseResultDelegate;

		AndroidCallPurchase androidCall = new AndroidCallPurchase();
		androidCall.Send.ServerName = Singleton<UserManager>.Instance.CurrentServerInfo.Name;
		androidCall.Send.UserId = Singleton<UserManager>.Instance.UserId.ToString();
		androidCall.Send.ProductId = itemId;
		androidCall.ResponseDelegate = AndroidResponsePurcharse;
		Singleton<AndroidManager>.Instance.Call(androidCall);
	}

	void AndroidResponsePurcharse (AndroidCallBase androidCall)
	{
		AndroidCallPurchase androidPurchase = androidCall as AndroidCallPurchase;
		// Only failures are handled here; on success the overlay stays up and the result waits for
		// RecvMsg. A reply that is not an AndroidCallPurchase is ignored.
		if(androidPurchase!=null)
		{
			if(!androidPurchase.Recv.Succeed)
			{
				SendDelegate(false);
				Singleton<LoadingAnimationManager>.Instance.Hide(true);
			}
		}
	}

	void TempPurchase(string itemId)
	{
		Dictionary<int, BaseData> cashShopItemDic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.CashShopItem);

		Dictionary<int, BaseData>.ValueCollection.Enumerator cashShopItemDicEnum = cashShopItemDic.Values.GetEnumerator();

		CashShopItemData data = null;
		while (cashShopItemDicEnum.MoveNext())
		{
			data = cashShopItemDicEnum.Current as CashShopItemData;
			if (null == data)
			{
				break;
			}
			
			if (data.ItemId == itemId)
			{
				break;
			}
			data = null;
		}

		if (null != data)
		{
			StringBuilder url = new StringBuilder ();
			string loginUrl = Singleton<NetworkManager>.Instance.LoginUrl;
			url.Append (loginUrl.Substring (0, loginUrl.LastIndexOf ("/")));
			url.Append("/OperatingToolServer/charge.php");
			url.Append("?sn=");
			url.Append(System.Guid.NewGuid().ToString() + "-" + Singleton<UserManager>.Instance.UserId + "-" + Singleton<UserManager>.Instance.UserData.BuyCount);//UUID-UserID-Buyoffset
			url.Append("&iggid=");
			url.Append(Singleton<UserManager>.Instance.UUID);
			url.Append("&pc_id=");
			url.Append(data.ItemId);
			url.Append("&coin_num=");
			url.Append(data.ItemCount);

			Singleton<NetworkManager>.Instance.WWW(url.ToString(), null, WWWReceiveMessage, true);
		}
		else
		{
			Singleton<LoadingAnimationManager>.Instance.Hide(true);
			
			SendDelegate(false);
		}
	}

	
	void WWWReceiveMessage(string text)
	{
		if (string.Empty == text)
		{
			Singleton<LoadingAnimationManager>.Instance.Hide(true);
			
			SendDelegate(false);
		}
		else if (0 <= text.IndexOf("ERROR"))
		{
			Singleton<LoadingAnimationManager>.Instance.Hide(true);
			
			SendDelegate(false);
		}
	}

	public void RecvMsg(PacketBase packet)
	{
		PacketRecvMsg packetRecvMsg = packet as PacketRecvMsg;
		// Message ids other than 110 and 111 are ignored and leave the overlay and the pending
		// delegate untouched.
		switch (packetRecvMsg.Recv.MsgId)
		{
		case 110: // Charge
			{
				Singleton<LoadingAnimationManager>.Instance.Hide(true);
				
				// A non-zero Result reports failure without changing any user data.
				if (0 != packetRecvMsg.Recv.Result)
				{
					SendDelegate(false);
					return;
				}

				PacketRecvMsg.RecvData.Data_Charge recvDataCharge = packetRecvMsg.Recv.GetData<PacketRecvMsg.RecvData.Data_Charge>();
				if (null != recvDataCharge)
				{
					Singleton<UserManager>.Instance.UserData.Diamond = recvDataCharge.UserDiamond;
					// BuyCount rises only for normal charges; success is reported only when the
					// charge payload could be read.
					Singleton<UserManager>.Instance.UserData.BuyCount++;
				}

				SendDelegate((null != recvDataCharge) ? true : false);
			}
			break;

		case 111: // ChargeMonthlyCard
			{
				Singleton<LoadingAnimationManager>.Instance.Hide(true);
				
				if (0 != packetRecvMsg.Recv.Result)
				{
					SendDelegate(false);
					return;
				}

				PacketRecvMsg.RecvData.Data_ChargeMonthlyCard recvDataChargeMonthlyCard = packetRecvMsg.Recv.GetData<PacketRecvMsg.RecvData.Data_ChargeMonthlyCard>();
				if (null != recvDataChargeMonthlyCard)
				{
					Singleton<UserManager>.Instance.UserData.Diamond = recvDataChargeMonthlyCard.UserDiamond;
					// The monthly card stores LastMc and ExpireMc along with the new diamond
					// total, and does not change BuyCount.
					Singleton<UserManager>.Instance.UserData.LastMc = recvDataChargeMonthlyCard.LastMc;
					Singleton<UserManager>.Instance.UserData.ExpireMc = recvDataChargeMonthlyCard.ExpireMc;
				}

				SendDelegate((null != recvDataChargeMonthlyCard) ? true : false);
			}
			break;
		}
	}

	private void SendDelegate(bool purcharseSucceed)
	{
		if (null != _purchaseResultDelegate)
		{
			_purchaseResultDelegate(purcharseSucceed);
			// Clearing the delegate after the call means later messages for the same purchase
			// report nothing.
			_purchaseResultDelegate = null;
		}
	}
}
