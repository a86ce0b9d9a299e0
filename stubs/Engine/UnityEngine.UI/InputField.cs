// Stand-in for uGUI (UnityEngine.UI.InputField): a text field; the text in it, shown by its text component.
namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		string mText = "";

		public Text textComponent;

		public string text
		{
			get { return mText; }
			set
			{
				mText = value ?? "";
				if (textComponent != null)
				{
					textComponent.text = mText;
				}
			}
		}
	}
}
