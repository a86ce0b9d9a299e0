/*
 * Cycles a gift image every 0.1 seconds and shows receive progress as a gauge plus an "(n/total)"
 * label. SetTotalGiftCount sets the divisor that SetReceivedGiftIndex uses, so it must be called
 * first. Once the gauge reaches 1, a coroutine waits each frame for the popup tween to complete
 * and then sends ClosePopup. CloseTweenEnd destroys the object.
 */
using UnityEngine;
using System.Collections;

public class PresentLoadingBar : MonoBehaviour 
{
	public UITexture giftImage;
	public Texture[] giftTexture;

	public UITexture receiveProgressGauge;	//get present progress bar
	public UILabel receiveProgressLabel;	//get present progress rate label

	int TotalCount;
	int ReceivedCount;

	int imageIndex;

	void Start()
	{
		imageIndex = 0;
		InvokeRepeating ("ChangeGiftImage", 0.1f, 0.1f);
	}

	void ChangeGiftImage()
	{
		imageIndex += 1;
		if (imageIndex >= giftTexture.Length)
			imageIndex = 0;

		giftImage.mainTexture = giftTexture [imageIndex];
	}

	public void SetTotalGiftCount(int count)
	{
		TotalCount = count;
		receiveProgressLabel.text = "(0/" + TotalCount + ")";
	}

	void SetReceivedGiftIndex(int giftIndex)
	{
		ReceivedCount = giftIndex;

		// For example, 3 received of 4 gives a fill of 0.75 and the label "(3/4)".
		receiveProgressGauge.fillAmount = (float)ReceivedCount / TotalCount;
		receiveProgressLabel.text = "(" + ReceivedCount + "/" + TotalCount + ")";

		if (receiveProgressGauge.fillAmount >= 1) {
			StartCoroutine("CloseLoadingGauge");
		}
	}

	IEnumerator CloseLoadingGauge()
	{
		while(true){
			yield return null;
			PopupEnableTween popupComponent = GetComponent<PopupEnableTween>();
			if(popupComponent != null && popupComponent._isTweenComplete)
			{ 
				SendMessage("ClosePopup");break;
			}
			
		}
	}
	
	void CloseTweenEnd() {
		Destroy(this.gameObject);
	}

}
