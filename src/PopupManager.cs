/*
 * Creates, tracks and closes UI popups and toast messages under this object or the scene's "UI
 * Root". Named popups from the Popup enum are cached one object per kind in _popupDic and built by
 * CreatePopup on demand. Every shown popup, message boxes included, is also appended to
 * _allPopupList, which CloseFrontPopup walks from newest to oldest. Text popups are looked up by
 * PopupNumber in local data, formatted, and routed either to a CommonPopup prefab or to the
 * three-slot toast list. Each new object is moved onto the UI root's layer.
 */
#define DISPLAY_GAME_OBJECT_NAME
#define CHECK_EXIST_ERROR_LOG
#define LETTERS_LOWER_CASE
#define NO_USE_PROCESSEDBY_ATTR
#define NO_CACHE_METHOD_AND_TYPE
#define POPUP_TEXT_TEST
#define LOGIN_ERROR_POPUP_TEST

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class PopupManager : Singleton<PopupManager>
{
	public delegate void LogCloseDelegate();

	public enum Popup
	{
		Log,
		Setting,
		BottomMenu,
		DailyLoginEvent,
		Notice,
		Appraisal,
		NoticeView,
	}


	private Dictionary<Popup, GameObject>.ValueCollection.Enumerator _popupDicValueEnumerator;

	private Dictionary<Popup, GameObject> _popupDic = new Dictionary<Popup, GameObject>();

	private List<GameObject> _allPopupList = new List<GameObject>();
	private List<GameObject> _toastList = new List<GameObject>();

	public int PopupCount
	{
		get
		{
			// Counts cached popups whose objects are still alive; a destroyed GameObject compares
			// equal to null in Unity, so it drops out of the count even though its key remains.
			int popupCount = 0;
			_popupDicValueEnumerator = _popupDic.Values.GetEnumerator();
			while (_popupDicValueEnumerator.MoveNext())
			{
				if (null != _popupDicValueEnumerator.Current)
				{
					popupCount += 1;
				}
			}

			return popupCount;
		}
	}

	void Update()
	{
	}

	public void ShowErrorMessage(string message, CommonPopup.PopupResponseDelegate popupResponseDelegate = null)
	{
		Singleton<DebugManager>.Instance.SendBug("error", -1, message);
		Singleton<DebugManager>.Instance.LogError(message);

		ShowMessage(PopupNumber.CommonError, popupResponseDelegate, message);
	}

	public void ShowErrorMessage(PacketID paketID, int resultID, CommonPopup.PopupResponseDelegate popupResponseDelegate = null)
	{
		// Example: resultID 5 and packet id 12 give the ResultID name for 5 followed by "(5_12)".
		string message = ((ResultID)resultID).ToString() + "(" + resultID + "_" + (int)paketID + ")";
		Singleton<DebugManager>.Instance.SendBug(paketID.ToString(), (int)paketID, message);
		Singleton<DebugManager>.Instance.LogError(paketID.ToString() + "-" + message);

		ShowMessage(PopupNumber.CommonError, popupResponseDelegate, message);
	}

	public void ShowMessage(PopupNumber popupNumber, CommonPopup.PopupResponseDelegate response = null, params object[] args)
	{
		PopupTextData popupTextData = LocalDataManager.Instance.TryGetData<PopupTextData>(LocalDataManager.Type.PopupText, (int)popupNumber);
		
		// No popup appears when the number has no entry in the PopupText data.
		if (null != popupTextData)
		{
			string popupText = Util.String.Format(popupTextData.Text, args);

			// The title defaults to Inbox; only Friend_Register gets AddFriend.
			PopupTitle title = PopupTitle.Inbox;

			switch (popupNumber)
			{
			case PopupNumber.Friend_Register:
				{
					title = PopupTitle.AddFriend;

				}
				break;
			}

			switch (popupTextData.Type)
			{
			case PopupType.Toast:
				ShowToast(popupText);
				break;
			default:
				ShowMessage(popupText, title, popupTextData.Type, response, args);
				break;
			}
		}
	}

	public void ShowMessage(string popupText, PopupTitle title = PopupTitle.None, PopupType popupType = PopupType.OK, CommonPopup.PopupResponseDelegate response = null, params object[] args)
	{
		if (popupType == PopupType.Toast)
		{
			ShowToast(popupText);
			return;
		}

		// Message boxes are parented to this object, scaled to 0.01, and given the response
		// delegate through CommonPopup.Set.
		GameObject popup = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, "CommonPopup");
		popup.transform.parent = transform;
		popup.transform.localScale = Vector3.one * 0.01f;

		ChangeLayer(popup.transform, GetUIRootLayer());
		CommonPopup commonPopup = popup.GetComponent<CommonPopup>();
		commonPopup.Set(popupText, popupType, title, response);

		_allPopupList.Add(popup);
	}

	public void ShowLoginDelayedPopup()
	{
		GameObject popup = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, "CommonPopup_LoginDelayed");
		popup.transform.parent = transform;
		popup.transform.localScale = Vector3.one * 0.01f;

		ChangeLayer(popup.transform, GetUIRootLayer());

		_allPopupList.Add(popup);
	}

	public GameObject ShowPopup(Popup popup, Transform parent = null)
	{
		GameObject popupObject = null;
		// A kind seen for the first time gets a null entry; a cached object is reused only while
		// it is still alive, otherwise a new one is created and replaces it.
		if (false == _popupDic.TryGetValue(popup, out popupObject))
		{
			_popupDic.Add(popup, null);
		}

		if (null == popupObject)
		{
			popupObject = CreatePopup(popup, parent);
		}
		
		if (null != popupObject)
		{
			// The object is appended on every call, whether reused or new, so it can be listed
			// more than once.
			_allPopupList.Add(popupObject);
		}
		
		return popupObject;
	}

	private GameObject CreatePopup(Popup popup, Transform parent = null)
	{
		GameObject popupObject = null;

		// Popup values with no case here leave popupObject null, so nothing is cached and null is
		// returned.
		switch (popup)
		{
		case Popup.Log:
		{
			popupObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.Log.ToString());
			popupObject.transform.parent = GameObject.Find("UI Root").transform;
			popupObject.transform.localScale = Vector3.one;
			ChangeLayer(popupObject.transform, GetUIRootLayer());
		}
		break;

		case Popup.Setting:
		{
			popupObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.SettingPanel.ToString());
			popupObject.transform.parent = transform.root;
			popupObject.transform.localScale = Vector3.one;
			ChangeLayer(popupObject.transform, GetUIRootLayer());
		}
		break;

		case Popup.BottomMenu:
		{
			popupObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.BottomMenuPanel.ToString());
			// BottomMenu needs a non-null parent, because the parent's world position times -100
			// becomes the local position; for example, a parent at (0.01, 0, 0) gives (-1, 0, 0).
			popupObject.transform.parent = parent;
			popupObject.transform.localPosition = parent.position * -100;
			popupObject.transform.localScale = Vector3.one;
		}
		break;
		case Popup.DailyLoginEvent:
		{
			popupObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.DailyLoginEventPopup.ToString());
			popupObject.transform.parent = parent;
			popupObject.transform.localPosition = Vector3.one;
			popupObject.transform.localScale = Vector3.one;
		}
		break;
		case Popup.Notice:
		{
			popupObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.NoticePanel.ToString());
			popupObject.transform.parent = GameObject.Find("UI Root").transform;
			popupObject.transform.localPosition = Vector3.one;
			popupObject.transform.localScale = Vector3.one;
		}
		break;
		case Popup.Appraisal:
		{
			popupObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.AppraisalPopup.ToString());
			// Passing false to SetParent keeps the prefab's local position, rotation and scale
			// instead of preserving its world placement.
			popupObject.transform.SetParent(GameObject.Find("UI Root").transform, false);
			ChangeLayer(popupObject.transform, GetUIRootLayer());
		}
		break;
		case Popup.NoticeView:
		{
			popupObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.NoticeView.ToString());
			popupObject.transform.SetParent(GameObject.Find("UI Root").transform, false);
			ChangeLayer(popupObject.transform, GetUIRootLayer());
		}
		break;
		}

		if (null != popupObject)
		{
			_popupDic[popup] = popupObject;
		}

		return popupObject;
	}

	public void HidePopup(Popup popup)
	{
		GameObject popupObject = null;
		if (true == _popupDic.TryGetValue(popup, out popupObject))
		{
			if (null != popupObject)
			{
				// Closing is left to the popup's own ClosePopup handler; the cache entry stays and
				// reads as null once the object is destroyed.
				popupObject.SendMessage("ClosePopup");
			}
		}
	}

	private void ChangeLayer(Transform node, int layer)
	{
		// Sets the layer on this node and then recursively, depth-first, on every descendant.
		node.gameObject.layer = layer;
		for (int i = 0; i < node.childCount; ++i)
		{
			ChangeLayer(node.GetChild(i), layer);
		}
	}

	private int GetUIRootLayer()
	{
		GameObject uiRoute = GameObject.Find("UI Root");

		if(null == uiRoute)
		{
			// Falls back to "MessageRoot", then to layer 0 when neither root object exists.
			uiRoute = GameObject.Find("MessageRoot");
		}

		if (null == uiRoute)
		{
			return 0;
		}

		return uiRoute.layer;
	}

	public bool CloseFrontPopup()
	{
		bool hasPopup = false;

		// Walks from the most recently added popup and handles only the first one that is alive
		// and active, so each call closes at most one layer; the result is true whenever such a
		// popup was found, even if it stayed open.
		for (int i = _allPopupList.Count - 1; 0 <= i; i--)
		{
			if (null != _allPopupList[i] && true == _allPopupList[i].activeInHierarchy)
			{
				hasPopup = true;
				// A popup with SubPopupClosedCheck first gets the chance to close its own sub
				// popup, and it is destroyed only when CloseSubPopup returns false.
				if (null == _allPopupList[i].GetComponent<SubPopupClosedCheck>())
				{
					Destroy(_allPopupList[i]);
				}
				else if (false == _allPopupList[i].GetComponent<SubPopupClosedCheck>().CloseSubPopup())
				{
					Destroy(_allPopupList[i]);
				}
				break;
			}
		}
		return hasPopup;
	}

	public void CloseAllPopup()
	{
		// Objects are destroyed but both collections keep their entries, which then read as null
		// and are skipped or replaced later.
		for (int i = 0; i < _allPopupList.Count; ++i)
		{
			if (null != _allPopupList[i])
			{
				Destroy(_allPopupList[i]);
			}
		}

		foreach (KeyValuePair<Popup, GameObject> popup in _popupDic)
		{
			if (null != popup.Value)
			{
				Destroy(popup.Value);
			}
		}
	}

	public void ShowToast(string message)
	{
		// Three empty slots are created on first use, so at most three toasts show at once.
		if (0 == _toastList.Count)
		{
			for (int i = 0; i < 3; i++)
			{
				_toastList.Add(null);
			}
		}
		

		GameObject toast = Instantiate(Resources.Load("UI/Prefab/CommonToastMessage")) as GameObject;
		toast.transform.parent = transform;
		toast.transform.localScale = new Vector3(0.01f, 0.01f, 1);

		ChangeLayer(toast.transform, GetUIRootLayer());


		// index is the slot number plus one; for example, slots [A, null, null] put the toast in
		// slot 1 and make index 2, and with all three slots filled index stays 0.
		int index = 0;
		for (int i = 0; i < _toastList.Count; i++)
		{
			if (_toastList[i] == null)
			{
				_toastList[i] = toast;
				index = i + 1;
				break;
			}
		}

		if (index == 0)
		{
			// With every slot taken, the new toast is discarded without being shown.
			Destroy(toast);
			return;
		}

		CommonToastMessage commonToastMessage = toast.GetComponent<CommonToastMessage>();
		commonToastMessage.Set(message);
		commonToastMessage.SetPosition(index);
	}

	public void DestroyedToast(int index)
	{
		// Here index is the 0-based slot; setting it to null lets ShowToast reuse the slot.
		Destroy(_toastList[index]);
		_toastList[index] = null;
	}

	public void DestroyAllToast()
	{
		for (int i = 0; i < _toastList.Count; i++)
		{
			Destroy(_toastList[i]);
		}
		// Clearing the list makes the next ShowToast build three fresh slots.
		_toastList.Clear();
	}

	public void ShowPopupApplicationQuit()
	{
		Singleton<PopupManager>.Instance.ShowMessage("Are you sure you want to quit?", PopupTitle.None, PopupType.YesOrNo, delegate(bool yes)
		{
			if (yes)
			{
				Application.Quit();
			}
		});
	}

	public void ShowAppraisalPopup(bool force = false)
	{
		// A per-user PlayerPrefs flag or the user's GoogleAppraisal flag stops the popup on every
		// call, and IsOpenedPopup is set so the non-forced path returns early as well.
		if (PlayerPrefs.GetInt("Appraisal"+Singleton<UserManager>.Instance.UserId, 0) == 1 || Singleton<UserManager>.Instance.UserData.GoogleAppraisal)
		{
			AppraisalPopup.IsOpenedPopup = true;
			return;
		}

		// Without force, the popup appears only while IsOpenedPopup is false and when the stored
		// GamePlayTime is at least ten minutes in the past; for example, 7 minutes elapsed gives
		// TotalMinutes 7, which is below 10, so it returns.
		if (!force)
		{
			if (AppraisalPopup.IsOpenedPopup)
			{
				return;
			}

			string gamePlayTimeStr = PlayerPrefs.GetString("GamePlayTime", string.Empty);
			if (string.IsNullOrEmpty(gamePlayTimeStr))
			{
				return;
			}

			TimeSpan time;
			try
			{
				DateTime gamePlayTime = System.DateTime.Parse(gamePlayTimeStr);
				time = System.DateTime.Now - gamePlayTime;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}

			if (10 > time.TotalMinutes)
			{
				return;
			}
		}

		// The stored rate flag must be non-null and non-empty, and its string form becomes the
		// popup's URL; forced calls do not set IsOpenedPopup.
		object JALVEDOR_RateShowFlag = DataStorageManager.Instance.GetData(DataStorageManager.DataType.JALVEDOR_RateShowFlag);
		if (JALVEDOR_RateShowFlag == null)
		{
			return;
		}

		if (string.IsNullOrEmpty(Convert.ToString(JALVEDOR_RateShowFlag)))
		{
			return;
		}

		if (!force)
		{
			AppraisalPopup.IsOpenedPopup = true;
		}

		GameObject appraisalPopup = ShowPopup(Popup.Appraisal);
		appraisalPopup.GetComponent<AppraisalPopup>().SetUrl(Convert.ToString(JALVEDOR_RateShowFlag));
	}
}
