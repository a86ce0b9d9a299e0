using UnityEngine;

/// <summary>
/// Copies the parent's texture color into this texture every frame so tints and fades on the parent
/// apply here too.
/// </summary>
public class faceTone : MonoBehaviour {
	
	private UITexture parentTexture;
	// Use this for initialization
	void Start () {
		
		parentTexture = transform.parent.gameObject.GetComponent<UITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		Color32 parentColor = (Color32)parentTexture.color;
		
		gameObject.GetComponent<UITexture>().color = (Color)parentColor;
	}
}
