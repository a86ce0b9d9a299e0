#define DISPLAY_GAME_OBJECT_NAME
#define CHECK_EXIST_ERROR_LOG
#define LETTERS_LOWER_CASE
#define NOT_USE_PROCESSEDBY_ATTR
#define NOT_CACHE_METHOD_AND_TYPE

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

#region JsonFx.Json
using JsonFx.Json;
#endregion JsonFx.Json

public class NoticeData
{
	public string	Title;
	public string	Text;
	public string	Date;
	
	public NoticeData()
	{
	}
}

public class NoticeManager : Singleton<NoticeManager>
{
	public delegate void UpdateNoticeDelegate();

	private bool _new = false;
	private string _noticeUrl;

	private string _JsonChecksum;

	List<NoticeData> _noticeDataList = new List<NoticeData>();

	private string _filePath { get { return Application.persistentDataPath + "/noticeInfo"; } }

	MD5 _md5 = MD5.Create();

	private UpdateNoticeDelegate _updateNoticeDelegate;

	public void GetNoticeInfo(string noticeUrl)
	{
		_noticeUrl = noticeUrl;
		
		try
		{
			_JsonChecksum = File.ReadAllText(_filePath);
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
		
		UpdateNotice(null);
	}

	public void UpdateNotice(UpdateNoticeDelegate updateNoticeDelegate)
	{
		_noticeDataList.Clear();
		
		_updateNoticeDelegate = updateNoticeDelegate;

		if (string.Empty != _noticeUrl)
		{
			Singleton<NetworkManager>.Instance.WWW(_noticeUrl, CryptographyKey.WebJson, RecvNoticeInfo);
		}
		else
		{
			if (null != _updateNoticeDelegate)
			{
				_updateNoticeDelegate();
			}
		}
	}

	void RecvNoticeInfo(string json)
	{
		if (string.Empty != json)
		{
			try
			{
				byte[] data = System.Text.Encoding.Default.GetBytes (json);
				string newJsonChecksum = ToHex (_md5.ComputeHash (data), false);
				

				Dictionary<string, object>[] serverJsonDataList = JsonReader.Deserialize(json) as Dictionary<string, object>[];
				
#if DISPLAY_GAME_OBJECT_NAME
				if (null != serverJsonDataList)
				{
					NoticeData noticeData = null;
					object dataObject;
					for (int i = 0; i < serverJsonDataList.Length; i++)
					{
						noticeData = new NoticeData();

						serverJsonDataList[i].TryGetValue("title", out dataObject);
						if (null != dataObject)
						{
							noticeData.Title = dataObject.ToString();
						}

						serverJsonDataList[i].TryGetValue("text", out dataObject);
						if (null != dataObject)
						{
							noticeData.Text = dataObject.ToString();
						}

						serverJsonDataList[i].TryGetValue("date", out dataObject);
						if (null != dataObject)
						{
							noticeData.Date = dataObject.ToString();
						}

						_noticeDataList.Add(noticeData);
					}
				}
#endif
				if(0 < _noticeDataList.Count)
				{
					if(_JsonChecksum != newJsonChecksum)
					{
						_new = true;
					}

					File.WriteAllText(_filePath, newJsonChecksum);
				}
			}
			catch (Exception)
			{
			}
			
			if (null != _updateNoticeDelegate)
			{
				_updateNoticeDelegate();
			}
		}
		else
		{
			StartCoroutine(RequestUpdateNotice());
		}
	}

	private IEnumerator RequestUpdateNotice()
	{
		yield return new WaitForSeconds(1.0f);
		UpdateNotice(_updateNoticeDelegate);
	}

	public bool IsNew()
	{
		return _new;
	}

	public List<NoticeData> GetDataList()
	{
		_new = false;
		return _noticeDataList;
	}

	private string ToHex(byte[] bytes, bool upperCase)
	{ 
		StringBuilder result = new StringBuilder(bytes.Length * 2); 
		
		for (int i = 0; i < bytes.Length; i++) 
			result.Append(bytes[i].ToString(upperCase ? "X2" : "x2")); 
		
		return result.ToString(); 
	} 
}
