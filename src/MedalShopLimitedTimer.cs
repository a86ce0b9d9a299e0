/*
 * Shows a countdown as hours:minutes:seconds, ticking once per second until it reaches zero and
 * then hiding its own object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Medal shop limited timer.
/// 
/// Attached Object: UpperFixedUI/LimitedTimer/bg
/// </summary>
public class MedalShopLimitedTimer : MonoBehaviour {
	public UILabel timeText;
	int remainSecond;

	public void SetTime( int time ) {
		remainSecond = time;
		StartCoroutine( limitedClock() );
	}

	IEnumerator limitedClock() { //= timer action
		while( remainSecond > 0 ) {
			// Splits the seconds into parts: 3725 gives 1 h, 2 min and 5 s and shows 01:02:05,
			// since "00" pads each part to two digits.
			int hour = remainSecond / 3600;
			int minute = ( remainSecond - (hour * 3600) ) / 60;
			int second = remainSecond - ( (hour * 3600) + (minute * 60) );
			timeText.text = hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
			remainSecond --;
			yield return new WaitForSeconds(1);
		}
		
		if( gameObject.activeInHierarchy ) {	
			gameObject.SetActive(false);
		}
	}
}
