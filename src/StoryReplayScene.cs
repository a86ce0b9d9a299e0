/*
 * Builds the story replay list and starts a chosen story. RequestStoryListData lists stories from
 * the StoryInfo master data and broadcasts them as StoryCard objects to the root. PlayStory,
 * reached by the message a StoryCard sends, stores replay settings in PlayerPrefs and loads the
 * Dialogue scene.
 */
using UnityEngine;
public class StoryReplayScene : MonoBehaviour {
	void RequestStoryListData() {
		System.Collections.Generic.List<StoryCard> story = new System.Collections.Generic.List<StoryCard>();

		System.Collections.Generic.List<StoryInfoData> storyInfoDataList = LocalDataManager.Instance.TryGetList<StoryInfoData>(LocalDataManager.Type.StoryInfo);

		string storyFlag = StringConst.CurrentQuest;
		int storyIndex = 0;
		// The first story is listed without checking its flag, so the blank-list toast appears
		// only when no story data exists.
		if(0 < storyInfoDataList.Count) {
			StoryInfoData info = LocalDataManager.Instance.TryGetData<StoryInfoData>(LocalDataManager.Type.StoryInfo, storyInfoDataList[0].Index);
			StoryCard card = new StoryCard();
			card.title = storyInfoDataList[0].StoryName;
			card.storyIndex = storyInfoDataList[0].Index;
			
			story.Add(card);
			for(int i = 0; i < storyInfoDataList.Count; i++) {
				// A story is unlocked when PlayerPrefs holds a nonzero int under the CurrentQuest
				// constant followed by its index; a missing key reads as 0.
				if(PlayerPrefs.GetInt(storyFlag + storyInfoDataList[i].Index, 0) != 0) {
					storyIndex = storyInfoDataList[i].Index;
					info = LocalDataManager.Instance.TryGetData<StoryInfoData>(LocalDataManager.Type.StoryInfo, storyIndex);
					card = new StoryCard();
					card.title = info.StoryName;
					card.storyIndex = storyIndex;

					story.Add(card);
				}
			}
		}

		if(story.Count > 0) {
			transform.root.BroadcastMessage(MessageID.ReplayStoryMsg.SetStoryListData.ToString(), story);
		} else {
		    Singleton<PopupManager>.Instance.ShowMessage("Replay list is blank", PopupTitle.None, PopupType.Toast);
		}
	}

	void PlayStory(int index) {
		// Both values are written before the scene load; here the CurrentQuest constant is the
		// whole key, while RequestStoryListData uses it as a prefix of the per-story flags.
		PlayerPrefs.SetInt("CurrentDialogueSceneIsReplayMode", 1);
		PlayerPrefs.SetInt(StringConst.CurrentQuest, index);
        
        Singleton<SceneManager>.Instance.LoadScene("Dialogue");
	}
}

public class StoryListData {
	public System.Collections.Generic.List<StoryCard> cards;
}
