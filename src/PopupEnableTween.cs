/*
 * Fades a popup's UIPanel in from near-zero alpha each time it appears, and fades it out on
 * ClosePopup before deactivating it. The _isTweenComplete flag blocks a close while a fade runs.
 * Awake handles the first showing and OnEnable handles later ones, with firstRun choosing between
 * them. The end of each fade is announced by SendMessage as EnableTweenEnd or CloseTweenEnd.
 */
using UnityEngine;
using DG.Tweening;

public class PopupEnableTween : MonoBehaviour {
	
	private UIPanel popupRootPanel;
	private float tweenTime = 0.25f;
	public bool _isTweenComplete = true;
	private bool firstRun = true;
		
	void Awake()
	{
		popupRootPanel = GetComponent<UIPanel>();
		
		if(popupRootPanel && firstRun)
		{
			popupRootPanel.alpha = 0.01f;
			TweenCoroutine();
		}
	}
	
	void OnEnable()
	{		
		// firstRun skips the first OnEnable, which follows Awake, so the opening fade starts only
		// once.
		if(popupRootPanel && !firstRun)
		{
			popupRootPanel.alpha = 0.01f;
			TweenCoroutine();
		}
		firstRun = false;
	}
		
	void OnDisable()
	{
		if(popupRootPanel)
		{
			popupRootPanel.alpha = 1.0f;
		}
	}
	
	void OnDestroy()
	{
		transform.root.BroadcastMessage("RemovePopup", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	private void changeAlpha(float value)
	{
		if(popupRootPanel != null)
		{
			popupRootPanel.alpha = value;
		}
	}
	
	private void completeAlpha()
	{
		_isTweenComplete = true;		
		SendMessage("EnableTweenEnd", SendMessageOptions.DontRequireReceiver);
	}

	private void completeCloseAlpha()
	{
		_isTweenComplete = true;
		SendMessage("CloseTweenEnd", SendMessageOptions.DontRequireReceiver);
		gameObject.SetActive(false);
	}
	
	void TweenCoroutine()
	{
		_isTweenComplete = false;
		// SetUpdate(true) keeps the fade running when Time.timeScale is zero.
		DOTween.To(changeAlpha, 0, 1, tweenTime).SetUpdate(true).OnComplete(completeAlpha).SetEase(Ease.Linear);
	}
	
	public void ClosePopup()
	{
		if(_isTweenComplete)
		{
			CloseTweenOn();
		}
	}
	
	void CloseTweenOn()
	{
		_isTweenComplete = false;
		DOTween.To(changeAlpha, 1, 0, tweenTime).SetUpdate(true).OnComplete(completeCloseAlpha).SetEase(Ease.Linear);
	}
}
