/*
 * Builds reward rune pages under a UIGrid, with one rewardRunePage prefab per five runes. Each
 * page's first five children are reset, then the first rewardRune.Count of them are filled in
 * order, and the grid's child list is sent upward. Pages created here are destroyed on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class rewardRuneGrid : MonoBehaviour {

	List<GameObject> iconList = new List<GameObject>();

	public void MakeRuneIllust(RewardPage data){

		List <GameObject> runeIllust = new List <GameObject>();

		for (int pageCount = 0; pageCount <= data.rewardRune.Count; pageCount += 5) {
			// The loop stops only when the count is an exact multiple of five that is already
			// covered. So 0 runes make one empty page, 5 make one page, and 7 make two pages with
			// three slots left reset.
			if(data.rewardRune.Count == pageCount && pageCount != 0){
				break;
			}

			GameObject prefab = Resources.Load("UI/Prefab/rewardRunePage") as GameObject;
			
			GameObject temp = (GameObject)Instantiate(prefab);
			iconList.Add(temp);
			
			temp.transform.parent = transform;
			temp.transform.localScale = Vector3.one;
			
			gameObject.GetComponent<UIGrid>().AddChild(temp.transform,true);
			
			temp.name = "rewardRunePage" + pageCount;


			if(data.rewardRune.Count == 0){
				break;
			}
			for(int i = 0; i < 5; i++){
				runeIllust.Add(temp.transform.GetChild(i).gameObject);
				runeIllust[pageCount + i].transform.FindChild("illust").GetComponent<reportName_RuneIllust>().resetIllust();
			}
		}
		for (int rewardRuneCount = 0; rewardRuneCount < data.rewardRune.Count; rewardRuneCount++) {
			runeIllust[rewardRuneCount].transform.FindChild("illust").GetComponent<reportName_RuneIllust>().setIllust(data.rewardRune[rewardRuneCount]);
		}
		RuneGridChildList ();
	}
	public void RuneGridChildList (){
		List<Transform> childList = new List<Transform>();
		childList = gameObject.GetComponent<UIGrid>().GetChildList();
		SendMessageUpwards("setRuneGridChildList",childList);
	}

	void OnDisable(){
		iconList.ForEach(obj =>
		                 {
							Destroy(obj);
						 }); 
	}
}
