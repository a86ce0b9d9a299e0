/*
 * Counts down from a given number of seconds, updating the hour, minute and second labels once per
 * second until zero.
 */
using UnityEngine;
using System.Collections;

public class GemStoreLimitedTimer : MonoBehaviour
{
	const int HOUR_TO_SECOND = 3600; 	//時間から秒への変換
	const int MINUTE_TO_SECOND = 60; 	//分から秒への変換
	
	public UILabel hourText;	//残り時間を表示させる数値
	public UILabel minuteText;
	public UILabel secondText;

	public void SetTimer(int timestamp)
	{
		changeTimeText( timestamp );
		StartCoroutine( "clock", timestamp );
	}

	IEnumerator clock(int timestamp)
	{
		// For a timestamp of 3, the labels show 3 at once, then 2, 1 and 0 one second apart.
		for (int i=timestamp; i>0; i--)
		{
			yield return new WaitForSeconds(1f);
			changeTimeText(i - 1);
		}
	}

	void changeTimeText(int timestamp)
	{
		// Splits the seconds with integer division; 3725 gives 1 hour with 125 left, then 2
		// minutes and 5 seconds.
		var hour = timestamp / HOUR_TO_SECOND;
		timestamp -= hour * HOUR_TO_SECOND;
		var minute = timestamp / MINUTE_TO_SECOND;
		timestamp -= minute * MINUTE_TO_SECOND;
		int second = timestamp;

		hourText.text	 = hour.ToString();
		minuteText.text  = minute.ToString();
		secondText.text  = second.ToString();
	}
}
