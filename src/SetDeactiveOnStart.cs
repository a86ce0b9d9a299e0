using UnityEngine;

public class SetDeactiveOnStart : MonoBehaviour {
	
	void Start () 
	{
		// active :: deactive Popup(because has PopupEnableTween component)
		if (this.gameObject.activeInHierarchy && this.gameObject.GetComponent<PopupEnableTween>() != null)
		{
			gameObject.SetActive(false);
			return;
		}
	}
}
