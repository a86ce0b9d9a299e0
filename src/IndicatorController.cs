/*
 * Hides every indicator, then shows the one at the index parsed from the page string.
 */
using UnityEngine;

public class IndicatorController : MonoBehaviour {
	
	public GameObject[] indicators;
	
	public void IndicatorChange(string page){
		
		for(int i=0;i<indicators.Length;i++){
			indicators[i].SetActive(false);
		}
		
		indicators[System.Convert.ToInt32(page)].SetActive(true);
		
	}
}
