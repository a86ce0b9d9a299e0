/*
 * Shows a shaking exclamation mark when a big monster appears. It hides this object's skill icons,
 * using a broadcast message, until the shake ends. InitIcon must run first, because it creates the
 * parent that the icon is attached to.
 */
using UnityEngine;

public class ExclamationIconController : MonoBehaviour {

	GameObject _exclamationIconParent;
	ExclamationIcon _exclamationIcon;

	bool _apper;

	public void InitIcon(Vector3 pos)
	{
		_exclamationIconParent = new GameObject();
		_exclamationIconParent.name = "ExclamationIcon";
		_exclamationIconParent.transform.parent = transform;
		_exclamationIconParent.transform.localPosition = pos;
		_exclamationIconParent.SetActive (true);
	}
	
	public void AppearBigMonster()
	{
		// A call made while the icon is still shaking is ignored, and _apper is cleared again only
		// in EndAnimation.
		if (_apper == true) return;

		_apper = true;

		if (null == _exclamationIcon)
		{
			// The icon comes from ResourceManager only on the first call, and later calls reuse
			// it.
			GameObject iconPrefab = null;
			iconPrefab = Singleton<ResourceManager>.Instance.GetGameObject (ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.ExclamationMark.ToString ());
		
			iconPrefab.transform.parent = _exclamationIconParent.transform;
			iconPrefab.transform.localPosition = Vector3.zero;

			if (null != iconPrefab)
				_exclamationIcon = iconPrefab.GetComponent<ExclamationIcon> ();
		}

		_exclamationIcon.gameObject.SetActive (true);
		_exclamationIcon.StartAnimation(EndAnimation);

		// Sends false to every component below this object that handles the message; EndAnimation
		// later sends true.
		transform.BroadcastMessage (MessageID.StageMsg.SetVisibleSkillIcon.ToString(), false);
	}

	void EndAnimation()
	{
		_exclamationIcon.gameObject.SetActive (false);
		transform.BroadcastMessage (MessageID.StageMsg.SetVisibleSkillIcon.ToString(), true);

		_apper = false;
	}
}
