/*
 * A login trigger that takes effect at most once, and only while IsEnable is true.
 */
using UnityEngine;

public class LoginButton : MonoBehaviour
{
	public bool IsEnable;

	private bool _login;

	public void Start()
	{

	}

	/// <summary>
	/// Repeated calls, or calls made while disabled, return without doing anything.
	/// </summary>
	public void Login()
	{
		if(_login ||		
			IsEnable == false)
			return;

		_login = true;
	}

}
