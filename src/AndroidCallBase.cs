/*
 * Base request type: Function picks the native method, and ResponseDelegate receives the answered
 * request.
 */
using UnityEngine;

public class AndroidCallBase
{
	public AndroidManager.Funtion Function { get; protected set; }

	public AndroidManager.ResponseDelegate ResponseDelegate { get; set; }

}
