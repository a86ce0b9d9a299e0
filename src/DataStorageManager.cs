/*
 * Holds one object per DataType in a single shared instance so that data can pass between screens.
 * PushData adds a value only when the type has none, GetData reads without removing, and PopData
 * reads and removes. Both readers return null when nothing is stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataStorageManager {
    public enum DataType
    {
        ChatServer_ChangeChannel = 0,   // チャットチャンネル変更
        JALVEDOR_RateShowFlag = 1,
        JALVEDOR_ShowNotice = 2,             // ショーで詠唱に表示するかどうか
		PresentTap_Events = 3,          // プレゼントボックスをどのタブから来たか
		TutorialLevel20 = 4,			// 後続チュートリアル
    }

	Dictionary<DataType, object> _storage = new Dictionary<DataType, object>();

	public static readonly DataStorageManager Instance = new DataStorageManager();

	/// <summary>
	/// A duplicate push returns false and leaves the stored value unchanged.
	/// </summary>
	public bool PushData(DataType type, object data)
	{
		if (!_storage.ContainsKey(type))
		{
			_storage.Add(type, data);
			return true;
		}

		return false;
	}

	public object PopData(DataType type)
	{
		object data = null;
		if (_storage.TryGetValue(type, out data))
		{
			_storage.Remove(type);
		}

		return data;
	}

	public object GetData(DataType type)
	{
		object data = null;
		_storage.TryGetValue(type, out data);
		return data;
	}
}
