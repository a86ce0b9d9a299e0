/// <summary>
/// Holds a story's title and index; on replay it plays a button sound and, given a Transform,
/// broadcasts PlayStory with storyIndex from its root.
/// </summary>
public class StoryCard : StoryCardInterface {
	public string title;
	public int storyIndex;

	public void ReplayStoryScene(object obj) {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(obj is UnityEngine.Transform) {
			((UnityEngine.Transform)obj).root.BroadcastMessage(MessageID.ReplayStoryMsg.PlayStory.ToString(), storyIndex);
		}
	}
}
