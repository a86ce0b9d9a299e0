/*
 * Uses the same paging as rewardRuneGrid, for upgrade stones: one rewardUpgradePage per five
 * stones, all five slots reset and the first rewardUpgradeStone.Count filled. The child list then
 * goes upward through setUpgradeGridChildList, and pages are destroyed on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class rewardUpgradeGrid : MonoBehaviour {

	List<GameObject> iconList = new List<GameObject>();

	public void MakeUpgradeIllust(RewardPage data){

		List <GameObject> runeIllust = new List <GameObject>();

		for (int pageCount = 0; pageCount <= data.rewardUpgradeStone.Count; pageCount += 5) {
			if(data.rewardUpgradeStone.Count == pageCount && pageCount != 0){
				break;
			}
			GameObject prefab = Resources.Load("UI/Prefab/rewardUpgradePage") as GameObject;
			
			GameObject temp = (GameObject)Instantiate(prefab);
			iconList.Add(temp);
			
			temp.transform.localPosition = new Vector3(0, 0, 0);
			// Pages start at scale 0.01 here, while the rune grid uses scale one.
			temp.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			
			gameObject.GetComponent<UIGrid>().AddChild(temp.transform,true);

			temp.name = "rewardUpgradePage" + pageCount;

			if(data.rewardUpgradeStone.Count == 0){
				break;
			}

			for(int i = 0; i < 5; i++){
				runeIllust.Add(temp.transform.GetChild(i).gameObject);
				// Slots are reached by SendMessage, so whatever component on the illust child
				// defines resetIllust and setIllust receives the call.
				runeIllust[pageCount + i].transform.FindChild("illust").SendMessage("resetIllust");
			}
		}
		for (int rewardRuneCount = 0; rewardRuneCount < data.rewardUpgradeStone.Count; rewardRuneCount++) {
			runeIllust[rewardRuneCount].transform.FindChild("illust").SendMessage("setIllust",data.rewardUpgradeStone[rewardRuneCount]);
		}
		UpgradeGridChildList ();
	}

	public void UpgradeGridChildList (){
		List<Transform> childList = new List<Transform>();
		childList = gameObject.GetComponent<UIGrid>().GetChildList();
		SendMessageUpwards("setUpgradeGridChildList",childList);
	}

	void OnDisable(){
		iconList.ForEach(obj =>
		                 {
			Destroy(obj);
		}); 
	}
}
