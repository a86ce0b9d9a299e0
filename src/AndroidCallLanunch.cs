/*
 * Launch request with no send data; ResponseReadAccessKey puts the returned key, even an empty
 * one, into SignedKey.
 */
using UnityEngine;

public class AndroidCallLanunch : AndroidCallBase
{
	public AndroidCallLanunch()
	{
		Recv = new RecvData();
		Function = AndroidManager.Funtion.JALVEDORLanunch;
	}

	public RecvData Recv { get; set; }

	public class RecvData
	{
		public string SignedKey = string.Empty;
	}
}
