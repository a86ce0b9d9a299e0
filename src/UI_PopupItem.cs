/*
 * Registers this popup with AddPopup receivers under the root when it is enabled, and unregisters
 * it when it is disabled. CloseFunction closes it with a PopupEnableTween fade if one exists,
 * otherwise by deactivating it, destroying it, or broadcasting Touched_BackButton.
 */
using UnityEngine;

public class UI_PopupItem : MonoBehaviour {
	
	public GameObject ManagerClass;
	public BackButtonFunctionType backFunctionType;

	void OnEnable()
	{
		// Registration runs 0.01 s after enable rather than inside OnEnable itself.
		Invoke("DelayedAddPopup", 0.01f);
	}
	
	void DelayedAddPopup()
	{
		transform.root.BroadcastMessage("AddPopup", gameObject);
	}
	
	void OnDisable()
	{
		transform.root.BroadcastMessage("RemovePopup", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	public void CloseFunction()
	{
		if(ManagerClass != null)
		{
			PopupEnableTween getPopupEnableTween = ManagerClass.GetComponent<PopupEnableTween>();
			
			if(getPopupEnableTween != null)
			{
				ManagerClass.SendMessage("ClosePopup");
			}
			else
			{
				// When ManagerClass is set, a type other than OnOffPopup destroys ManagerClass,
				// not this object.
				if(backFunctionType == BackButtonFunctionType.OnOffPopup)
					gameObject.SetActive(false);
				else
					Destroy(ManagerClass);
			}
		}
		else
		{
			PopupEnableTween getPopupEnableTween = GetComponent<PopupEnableTween>();
			
			if(getPopupEnableTween != null)
			{
				SendMessage("ClosePopup");
			}
			else
			{
				if(backFunctionType == BackButtonFunctionType.OnOffPopup)
				{
					gameObject.SetActive(false);
				}
				else
			  	{
				if(backFunctionType == BackButtonFunctionType.ProvinceMap)
			  		transform.root.BroadcastMessage("Touched_BackButton", SendMessageOptions.DontRequireReceiver);
				else
			  		Destroy(gameObject);
			  	}
			}
		}
	}
}
