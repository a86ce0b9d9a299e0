// Stand-in for uGUI (UnityEngine.UI.ToggleGroup): the toggles of which at most one is on.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class ToggleGroup : MonoBehaviour
	{
		readonly List<Toggle> mToggles = new List<Toggle>();

		internal void RegisterToggle(Toggle toggle)
		{
			if (!mToggles.Contains(toggle))
			{
				mToggles.Add(toggle);
			}
		}

		public void UnregisterToggle(Toggle toggle)
		{
			mToggles.Remove(toggle);
		}

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in mToggles)
			{
				if (t != toggle)
				{
					t.isOn = false;
				}
			}
		}
	}
}
