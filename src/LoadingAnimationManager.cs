/*
 * Shows and hides the scene's NetLoadingPanel, which is found by name on the first Show and then
 * cached. A forced Show locks the panel on: further Show calls and any Hide without force are
 * ignored until Hide(true) clears the lock.
 */
using UnityEngine;

public class LoadingAnimationManager : Singleton<LoadingAnimationManager>
{
    private NetLoadingPanel _loading;
	private bool _forceShow = false;

	/// <summary>
	/// Needs a panel found by an earlier Show.
	/// </summary>
	public void OffCollider()
	{
		_loading.OffCollider();
	}

	public void Show(float delay = 0f, bool force = false)
	{
		if (_forceShow)
		{
			return;
		}
		_forceShow = force;

        if (null == _loading)
        {
            var loadingObj = GameObject.Find("NetLoadingPanel");
            if (null != loadingObj)
            {
                _loading = loadingObj.GetComponent<NetLoadingPanel>();
            }
        }

        if (null != _loading)
        {
            _loading.gameObject.SetActive(true);
            _loading.StartLoadingCheck(delay);
        }
	}

	public void Hide(bool force = false)
	{
		if (_forceShow && !force)
		{
			return;
		}
		_forceShow = false;

        if (null == _loading)
        {
        }

        if (null != _loading)
        {
            _loading.gameObject.SetActive(false);
        }
	}
}
