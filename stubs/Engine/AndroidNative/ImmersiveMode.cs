// Stand-in for Stan's Assets Android Native (ImmersiveMode): there are no system bars here to hide, so it records that the mode is on.
using UnityEngine;

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public bool enabledMode;

	public void EnableImmersiveMode()
	{
		enabledMode = true;
		Debug.Log("ImmersiveMode: on");
	}
}
