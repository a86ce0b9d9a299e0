// Stand-in for uGUI (UnityEngine.UI.Toggle): an on/off element; turning one on turns the others in
// its group off.
namespace UnityEngine.UI
{
	public class Toggle : MonoBehaviour
	{
		ToggleGroup mGroup;
		bool mIsOn;

		public ToggleGroup group
		{
			get { return mGroup; }
			set
			{
				if (mGroup != null)
				{
					mGroup.UnregisterToggle(this);
				}
				mGroup = value;
				if (mGroup != null)
				{
					mGroup.RegisterToggle(this);
					if (mIsOn)
					{
						mGroup.NotifyToggleOn(this);
					}
				}
			}
		}

		public bool isOn
		{
			get { return mIsOn; }
			set
			{
				mIsOn = value;
				if (mIsOn && mGroup != null)
				{
					mGroup.NotifyToggleOn(this);
				}
			}
		}
	}
}
