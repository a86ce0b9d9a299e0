/*
 * Bridges game code to methods on the native Android activity. Call invokes the Java method named
 * after a request's Funtion and keeps the request in _delegateDic. A Response* method later parses
 * the reply string into that request and queues it in _responseList. Update then removes it from
 * the dictionary and runs its ResponseDelegate. Init must run first, since Call does nothing while
 * no activity is held.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class AndroidManager : Singleton<AndroidManager>
{
	/// <summary>
	/// Fetched by Init from UnityPlayer.currentActivity and kept for every later native call.
	/// </summary>
	private AndroidJavaObject _activity;

	/// <summary>
	/// Member names are sent as Java method names through ToString in Call, so renaming a member
	/// changes which native method is invoked.
	/// </summary>
	public enum Funtion
	{
		None = 0,
		JALVEDORLogin,
		JALVEDORGuestLogin,
		LinkGoogleAccount,
		SwitchGoogleAccount,
		SendEmail,
		GetPurchaseItemList,
		JALVEDORAppConfig,
		JALVEDORLanunch,
		Purchase,
	}

	private Funtion _currentFuntion;

	public delegate void ResponseDelegate(AndroidCallBase androidCall);

	/// <summary>
	/// Holds at most one pending request per function: calling again before the reply replaces the
	/// earlier object, and the reply then fills and answers only the newer one.
	/// </summary>
	private Dictionary<Funtion, AndroidCallBase> _delegateDic = new Dictionary<Funtion, AndroidCallBase>();

	private List<AndroidCallBase> _responseList = new List<AndroidCallBase>();

	/// <summary>
	/// Repeated calls do nothing once the activity is held.
	/// </summary>
	public void Init()
	{
		if (_activity == null)
		{
			Singleton<DebugManager>.Instance.Log("AndroidManager Init");

			var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			_activity = cls.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	private void Update()
	{
		if (0 < _responseList.Count)
		{
			// The entry is removed before the delegate runs, so a new Call of the same function
			// made by the delegate stays pending for its reply.
			for (int i = 0; i < _responseList.Count; ++i)
			{
				RemoveCallData(_responseList[i].Function);
				if (_responseList[i].ResponseDelegate != null)
				{
					_responseList[i].ResponseDelegate(_responseList[i]);
				}
			}
			_responseList.Clear();
		}
	}

	public void Call(AndroidCallBase androidCallBase)
	{
		if (_activity == null || androidCallBase == null)
		{
			return;
		}
		// Once a signed key is stored, a launch request is dropped along with its delegate;
		// ResponseReadAccessKey stores that key.
		if (androidCallBase.Function == Funtion.JALVEDORLanunch && !string.IsNullOrEmpty(PlayerSettingManager.Instance.JALVEDORSignedKey))
		{
			return;
		}
		_currentFuntion = androidCallBase.Function;
		// Purchase is the only function sent with arguments: server name, user id and product id,
		// in that order.
		if (androidCallBase.Function == Funtion.Purchase)
		{
			var pay = androidCallBase as AndroidCallPurchase;
			if (pay != null) {
				_activity.Call(androidCallBase.Function.ToString(), new object[] {pay.Send.ServerName, pay.Send.UserId, pay.Send.ProductId});
			}
		}
		else
		{
			_activity.Call(androidCallBase.Function.ToString());
		}

		// Registered after the native call; replacing keeps only the newest request per function.
		if (!_delegateDic.ContainsKey(androidCallBase.Function))
		{
			_delegateDic.Add(androidCallBase.Function, androidCallBase);
		}
		else
		{
			_delegateDic[androidCallBase.Function] = androidCallBase;
		}
	}

	/// <summary>
	/// Needs at least twelve '&amp;'-separated fields in a fixed order; extra fields are ignored,
	/// and with no pending login request the reply is only logged.
	/// </summary>
	public void ResponseLogin(string recvData)
	{
		Singleton<DebugManager>.Instance.Log("ResponseLogin:" + recvData);
		var callLogin = GetCallData(Funtion.JALVEDORLogin) as AndroidCallLogin;
		var datas = recvData.Split('&');
		if (callLogin != null)
		{
			callLogin.Recv.AccessKey = datas[0];
			callLogin.Recv.JalvedorId = datas[1];
			// Case-insensitive: "TRUE" and "True" give true, and anything else gives false.
			callLogin.Recv.Bind = "true" == datas[2].ToLower();
			callLogin.Recv.LoginType = datas[3];
			callLogin.Recv.Email = datas[4];
			callLogin.Recv.Language = datas[5];
			callLogin.Recv.DeviceType = datas[6];
			callLogin.Recv.OSVersion = datas[7];
			callLogin.Recv.ForumURL = datas[8];
			callLogin.Recv.GameId = datas[9];
			callLogin.Recv.AndroidId = datas[10];
			callLogin.Recv.SendATicketURL = datas[11];

			_responseList.Add(callLogin);
		}
	}

	/// <summary>
	/// Uses the same twelve-field layout as ResponseLogin.
	/// </summary>
	public void ResponseGuestLogin(string recvData)
	{
		Singleton<DebugManager>.Instance.Log("ResponseGuestLogin:" + recvData);
		var callGuestLogin = GetCallData(Funtion.JALVEDORGuestLogin) as AndroidCallGuestLogin;
		var datas = recvData.Split('&');
		if (callGuestLogin != null)
		{
			callGuestLogin.Recv.AccessKey = datas[0];
			callGuestLogin.Recv.JalvedorId = datas[1];
			callGuestLogin.Recv.Bind = "true" == datas[2].ToLower();
			callGuestLogin.Recv.LoginType = datas[3];
			callGuestLogin.Recv.Email = datas[4];
			callGuestLogin.Recv.Language = datas[5];
			callGuestLogin.Recv.DeviceType = datas[6];
			callGuestLogin.Recv.OSVersion = datas[7];
			callGuestLogin.Recv.ForumURL = datas[8];
			callGuestLogin.Recv.GameId = datas[9];
			callGuestLogin.Recv.AndroidId = datas[10];
			callGuestLogin.Recv.SendATicketURL = datas[11];

			_responseList.Add(callGuestLogin);
		}
	}

	/// <summary>
	/// Field 0 is the login type and field 1 the email; ResponseSwitchGoogleAccount reads the same
	/// layout.
	/// </summary>
	public void ResponseLinkGoogleAccount(string recvData)
	{
		Singleton<DebugManager>.Instance.Log("ResponseLinkGoogleAccount:" + recvData);
		var callLinkGoogleAccount = GetCallData(Funtion.LinkGoogleAccount) as AndroidCallLinkGoogleAccount;
		var datas = recvData.Split('&');
		if(callLinkGoogleAccount != null)
		{
			callLinkGoogleAccount.Recv.LoginType = datas[0];
			callLinkGoogleAccount.Recv.Email = datas[1];
			_responseList.Add(callLinkGoogleAccount);
		}
	}

	public void ResponseSwitchGoogleAccount(string recvData)
	{
		Singleton<DebugManager>.Instance.Log("ResponseSwitchGoogleAccount:" + recvData);
		var callSwitchGoogleAccount = GetCallData(Funtion.SwitchGoogleAccount) as AndroidCallSwitchGoogleAccount;
		var datas = recvData.Split('&');
		if (callSwitchGoogleAccount != null)
		{
			callSwitchGoogleAccount.Recv.LoginType = datas[0];
			callSwitchGoogleAccount.Recv.Email = datas[1];
			_responseList.Add(callSwitchGoogleAccount);
		}
	}

	/// <summary>
	/// Receives one item per reply: fields 0 and 1 are compared as strings to mark the last item,
	/// and fields 2 to 6 fill the item.
	/// </summary>
	public void ResponseGetPurchaseItemList(string recvData)
	{
		Singleton<DebugManager>.Instance.Log("ResponseGetPurchaseItemList:" + recvData);
		var isEnd = false;
		var callGetPurchaseItemList = GetCallData(Funtion.GetPurchaseItemList) as AndroidCallGetPurchaseItemList;
		var datas = recvData.Split('&');
		if (callGetPurchaseItemList != null)
		{
			var purchaseItem = new AndroidCallGetPurchaseItemList.PurchaseItem();
			// For example "3&3&..." adds its item and queues the whole list, while "2&3&..." only
			// adds its item.
			isEnd = datas[0] == datas[1];
			purchaseItem.Id = datas[2];
			purchaseItem.Title = datas[3];
			purchaseItem.Flag = datas[4];
			purchaseItem.Point = datas[5];
			purchaseItem.Price = datas[6];
			callGetPurchaseItemList.Recv.PurchaseItemList.Add(purchaseItem);
		}
		if (isEnd) {
			_responseList.Add(callGetPurchaseItemList);
		}
	}

	/// <summary>
	/// Any reply other than exactly "Error" is parsed as JSON into a new RecvData that replaces
	/// Recv.
	/// </summary>
	public void ResponseAppConfig(string recvData)
	{
		Singleton<DebugManager>.Instance.Log("ResponseAppConfig:" + recvData);
		var callGetAppConfig = GetCallData(Funtion.JALVEDORAppConfig) as AndroidCallGetAppConfig;
		if ("Error" != recvData) {
			callGetAppConfig.Recv = JsonFx.Json.JsonReader.Deserialize<AndroidCallGetAppConfig.RecvData>(recvData);
			_responseList.Add(callGetAppConfig);
		} else  {
			// Yes reloads the Login scene and no quits; the pending request stays unanswered in
			// _delegateDic.
			Singleton<PopupManager>.Instance.ShowMessage("You've disconnected. Please login again.", PopupTitle.None, PopupType.YesOrNo, yes => {
				if (yes) {
					Singleton<SceneManager>.Instance.LoadScene("Login", null, true);
				} else {
					Application.Quit();
				}
			});
		}
	}

	public void ResponsePruchase(string recvData)
	{
		Singleton<DebugManager>.Instance.Log("ResponsePruchase:" + recvData);
		var callPruchase = GetCallData(Funtion.Purchase) as AndroidCallPurchase;
		if (callPruchase != null)
		{
			// Only the exact text "succeed" counts as success; "Succeed" does not.
			callPruchase.Recv.Succeed = recvData == "succeed";
			_responseList.Add(callPruchase);
		}
	}

	/// <summary>
	/// A non-empty key is stored in PlayerSettingManager, which stops later launch requests in
	/// Call; a pending launch request gets the key as received, even when it is empty.
	/// </summary>
	public void ResponseReadAccessKey(string readAccessKey)
	{
		Singleton<DebugManager>.Instance.Log("ResponseReadAccessKey:" + readAccessKey);
		var callLanunch = GetCallData(Funtion.JALVEDORLanunch) as AndroidCallLanunch;
		if (!string.IsNullOrEmpty(readAccessKey))
		{
			PlayerSettingManager.Instance.JALVEDORSignedKey = readAccessKey;
		}
		if (callLanunch != null)
		{
			callLanunch.Recv.SignedKey = readAccessKey;
			_responseList.Add(callLanunch);
		}
	}

	public void AndroidLog(string log)
	{
		Singleton<DebugManager>.Instance.Log(log);
	}

	/// <summary>
	/// Null when no request for the function is pending.
	/// </summary>
	private AndroidCallBase GetCallData(Funtion function)
	{
		AndroidCallBase androidCall = null;
		_delegateDic.TryGetValue(function, out androidCall);
		return androidCall;
	}

	private void RemoveCallData(Funtion function)
	{
		_delegateDic.Remove(function);
	}


}
