/*
 * Singleton that holds a public list of scene name strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneHistory : Singleton<SceneHistory>
{
	public List<string> history;
}
