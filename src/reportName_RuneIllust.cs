/*
 * Shows a UI image texture whose resource name is the index, sizes the widget to the texture's
 * pixel size and then scales the transform to 35 percent. resetIllust hides it by setting alpha to
 * zero.
 */
using UnityEngine;

public class reportName_RuneIllust : MonoBehaviour {
	
	public void setIllust (int illustIndex) {
		gameObject.GetComponent<UITexture>().alpha = 1;
		gameObject.GetComponent<UITexture>().mainTexture = ResourceManager.Instance.GetTexture(ResourceType.Texture.UI_Image, illustIndex.ToString());
		gameObject.GetComponent<UITexture>().MakePixelPerfect();
		transform.localScale = new Vector3 (0.35f,0.35f,1);
	}
	
	public void resetIllust()
	{
		gameObject.GetComponent<UITexture>().alpha = 0;
	}
}
