// Stand-in for uGUI (UnityEngine.UI.Image): an image element; its sprite and fill amount.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		float mFillAmount = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return mFillAmount; }
			set { mFillAmount = Mathf.Clamp01(value); }
		}
	}
}
