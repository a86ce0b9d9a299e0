/*
 * Wraps a LogManager.LogData record for display. It exposes the record's fields and adds a
 * formatted date and a box type derived from the message type.
 */
using UnityEngine;
using Util;

public class LogUIData
{
	public enum UIType
	{
		My,
		Other,
		System,
		Support
	};

	/// <summary>
	/// The pass-through properties read the wrapped record, so LogData must be assigned before they
	/// are used.
	/// </summary>
	int _timestamp;
	LogManager.LogData _logManagerLogData { get; set; }

	public LogUIData() { }

	public LogUIData(LogManager.LogData logData)
	{
		LogData = logData;
	}

	/// <summary>
	/// Write-only. Setting it copies the timestamp, which also formats Date, and picks the box
	/// type. Chat and guild chat become My when the sender's name equals the current user's name,
	/// and Other when it does not. Both support request types become Support, and everything else
	/// falls back to System.
	/// </summary>
	public LogManager.LogData LogData
	{
		set
		{
			_logManagerLogData = value;

			Timestamp = value.Timestamp;
			
			BoxType = UIType.System;
			switch(value.MessageType)
			{
			case LogManager.LogType.Chat:
			case LogManager.LogType.GChat:
				BoxType = ((Name == Singleton<UserManager>.Instance.UserData.Name) ? UIType.My : UIType.Other);
				break;
			case LogManager.LogType.Support_Request:
				BoxType = UIType.Support;
				break;
			case LogManager.LogType.GSupport_Request:
				BoxType = UIType.Support;
				break;
			}
		}
	}
	
	public ulong					MessageId				{ get { return _logManagerLogData.MessageId; } }
	public LogManager.LogType		MessageType				{ get { return _logManagerLogData.MessageType; } }
	public UIType					BoxType					{ get; set; }
	public int						UserId					{ get { return _logManagerLogData.UserId; } }
	public int						TargetUserId			{ get { return _logManagerLogData.TargetUserId; } }
	public int						StageIndex				{ get { return _logManagerLogData.StageIndex; } }
	public int						SupportLeftSeconds		{ get { return _logManagerLogData.SupportLeftSeconds; } }
	public string					IllustrationId			{ get { return _logManagerLogData.IllustrationId; } }
	public string					Name					{ get { return _logManagerLogData.Name; } }
	public string					Text					{ get { return _logManagerLogData.Text; } }
	public string					Date					{ get; set; }
	/// <summary>
	/// The setter formats Date from the same value, so the two always change together.
	/// </summary>
	public int						Timestamp				
	{
		get { return _timestamp; }
		set
		{
			Date = Util.Timestamp.ToString(value);
			_timestamp = value;
		}
	}

	public void EndSupport ()
	{
		_logManagerLogData.EndSupport();
	}

	/// <summary>
	/// Only Support boxes refresh their remaining time; other box types do nothing.
	/// </summary>
	public void UpdateTime()
	{
		switch( BoxType )
		{
		case UIType.Support:
			_logManagerLogData.UpdateLeftTime();
			break;
		}
	}
}
