/*
 * Picks the current quest's story entry, places its story prefab under this object, parses the
 * matching CSV script into cartridges and broadcasts the result so DialogueManager can start
 * playback. The quest id comes from TestNumber when that is set, otherwise from the saved
 * CurrentQuest preference. When DialogueManager later broadcasts DialogueSceneEnd, the receiver
 * either loads the Stage scene or, in replay mode, restores the saved quest and goes back a page,
 * at most once per instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogueDataReceiver : MonoBehaviour
{
	/// <summary>
	/// Any non-zero value overrides the saved quest id in Start.
	/// </summary>
	public int TestNumber = 0;

	StoryInfoData _currentStoryInfo;
	/// <summary>
	/// Guards DialogueSceneEnd, which DialogueManager can broadcast from several paths, so the
	/// scene transition runs only once.
	/// </summary>
	bool _dialogueSceneEnd = false;

	// Use this for initialization
	void Start () {
		// if user don't set TestNumber just use cross-script value
		int currentQuestId = 0;
		if (TestNumber == 0) {
			currentQuestId = PlayerPrefs.GetInt (StringConst.CurrentQuest, 0);
		}
		else {
			currentQuestId = TestNumber;
		}

		_currentStoryInfo = LocalDataManager.Instance.TryGetData<StoryInfoData>(LocalDataManager.Type.StoryInfo, currentQuestId);

        // Quest 1 removes PassedPrologue and any other quest sets it. DialogueManager only checks
        // whether the key exists, to block back at some cartridges and to hide the skip button.
        if(currentQuestId == 1)
        {
            PlayerPrefs.DeleteKey("PassedPrologue");
        }
        else
        {
            PlayerPrefs.SetInt("PassedPrologue", 1);
        }

		// If no story entry exists for the id, nothing is loaded or broadcast and no dialogue
		// starts.
		if (_currentStoryInfo != null)
		{
			GameObject newGo = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.Story, _currentStoryInfo.ResourceName);
			newGo.transform.parent = gameObject.transform;
			newGo.transform.localPosition = new Vector3(0, 5000, 0); // for calc pos(START_POS)
			newGo.transform.localScale = Vector3.one;
            DialogueData dData = CSVtoList (_currentStoryInfo.ResourceName);
			dData.startLine = 0;
			// The broadcast from the root reaches DialogueManager.DialogueDataIs, which starts
			// playback at cartridge 0.
			transform.root.BroadcastMessage("DialogueDataIs", dData);
		}
	}

	void DialogueSceneEnd()
	{
		// During these three tutorial steps the end message is ignored and the flag stays unset,
		// so a later end message can still run.
		switch (Singleton<SceneManager>.Instance.CurrentTutorialIndex)
		{
			case TutorialManager.Index.Tutorial_Main_1:
			case TutorialManager.Index.Tutorial_Main_2:
			case TutorialManager.Index.Tutorial_Main_3:
				return;
		}
		if (_dialogueSceneEnd == false)
		{
			_dialogueSceneEnd = true;

			// if currentDialogueSceneIsReplayMode is 0 value, proceed with default mode
            if (PlayerPrefs.GetInt("CurrentDialogueSceneIsReplayMode") == 0)
            {
                // Story index 1 ends here without loading Stage.
                if(_currentStoryInfo.Index != 1)
                {
                    StartCoroutine(NextScene());
                }
            }
            else  // x value is replay mode, bring back that scene
            {
                PlayerPrefs.SetInt(StringConst.CurrentQuest, PlayerPrefs.GetInt("CurrentDialogueSceneIsReplayMode"));
                Singleton<SceneManager>.Instance.GoBackPage();   
            }
		}
	}

	/// <summary>
	/// Waits one frame, so the Stage load starts outside the broadcast call that triggered it.
	/// </summary>
	IEnumerator NextScene()
    {
        yield return null;

        Singleton<SceneManager>.Instance.LoadScene("Stage", null, false);
    }

    /// <summary>
    /// Groups CSV rows into cartridges. A row with a non-empty first cell starts a new cartridge,
    /// and each following row adds one entry to every list of that cartridge. Rows before the first
    /// numbered row are dropped because plusIndex is still -1. Example: rows "1,...", ",...",
    /// "2,..." give two cartridges, with Index [1, 0] and [2].
    /// </summary>
    public DialogueData CSVtoList(string DialogueFileName)
	{
		DialogueData Data = new DialogueData();
		List<DialogueCartridge> cartridgeList = new List<DialogueCartridge>();
		Data.Cartridge = cartridgeList;

		// Text Asset
		TextAsset textAsset = Singleton<ResourceManager>.Instance.GetTextAsset(ResourceType.TextAsset.Story_Script, DialogueFileName);

		using (CsvFileReader csvReader = new CsvFileReader(textAsset, EmptyLineBehavior.NoColumns))
		{
            int plusIndex = -1;
			List<string> row = new List<string>();
			while(csvReader.ReadRow(row))
			{
				if(row.Count == 0) { continue; }
				if(row[0].Length > 0)
				{
                    DialogueCartridge eachCart = new DialogueCartridge();
                    Data.Cartridge.Add(eachCart);
					plusIndex ++;
                    Data.Cartridge[plusIndex].Index = new List<int>();
                    Data.Cartridge[plusIndex].CharacterName = new List<string>();
                    Data.Cartridge[plusIndex].CharacterIllustID = new List<int>();
                    Data.Cartridge[plusIndex].BackgroundID = new List<int>();
                    Data.Cartridge[plusIndex].Text = new List<string>();
                    Data.Cartridge[plusIndex].Screen = new List<string>();
                    Data.Cartridge[plusIndex].AppearType = new List<string>();
                    Data.Cartridge[plusIndex].Effect = new List<string>();
                    Data.Cartridge[plusIndex].Gesture = new List<string>();
                    Data.Cartridge[plusIndex].Expression = new List<string>();
                    Data.Cartridge[plusIndex].Emotion = new List<string>();
                    Data.Cartridge[plusIndex].Function = new List<int>();
				}
				if(plusIndex >= 0)
				{
					// Rows need at least eleven cells, or indexing throws. Numeric cells go
					// through Convert.ToInt32, which throws on non-numeric text, and empty cells
					// become 0 or an empty string.
					if(!row[0].Equals(string.Empty)) { Data.Cartridge[plusIndex].Index.Add(System.Convert.ToInt32(row[0])); }
					else { Data.Cartridge[plusIndex].Index.Add(0); }
					if(!row[1].Equals(string.Empty)) { Data.Cartridge[plusIndex].CharacterName.Add(row[1]); }
					else { Data.Cartridge[plusIndex].CharacterName.Add(string.Empty); }
					if(!row[2].Equals(string.Empty)) { Data.Cartridge[plusIndex].CharacterIllustID.Add(System.Convert.ToInt32(row[2])); }
					else { Data.Cartridge[plusIndex].CharacterIllustID.Add(0); }
					if(!row[3].Equals(string.Empty)) { Data.Cartridge[plusIndex].BackgroundID.Add(System.Convert.ToInt32(row[3])); }
					else { Data.Cartridge[plusIndex].BackgroundID.Add(0); }
					if(!row[4].Equals(string.Empty)) { Data.Cartridge[plusIndex].Text.Add(row[4]); }
                    else { Data.Cartridge[plusIndex].Text.Add(string.Empty); }
                    if (!row[5].Equals(string.Empty)) { Data.Cartridge[plusIndex].Screen.Add(row[5]); }
                    else { Data.Cartridge[plusIndex].Screen.Add(string.Empty); }
                    if (!row[6].Equals(string.Empty)) { Data.Cartridge[plusIndex].AppearType.Add(row[6]); }
                    else { Data.Cartridge[plusIndex].AppearType.Add(string.Empty); }
                    if (!row[7].Equals(string.Empty)) { Data.Cartridge[plusIndex].Effect.Add(row[7]); }
                    else { Data.Cartridge[plusIndex].Effect.Add(string.Empty); }
                    if (!row[8].Equals(string.Empty)) { Data.Cartridge[plusIndex].Gesture.Add(row[8]); }
                    else { Data.Cartridge[plusIndex].Gesture.Add(string.Empty); }
                    if (!row[9].Equals(string.Empty)) { Data.Cartridge[plusIndex].Expression.Add(row[9]); }
                    else { Data.Cartridge[plusIndex].Expression.Add(string.Empty); }
                    if (!row[10].Equals(string.Empty)) { Data.Cartridge[plusIndex].Emotion.Add(row[10]); }
                    else { Data.Cartridge[plusIndex].Emotion.Add(string.Empty); }
                    // Function is filled only while every row so far has a twelfth cell. One
                    // shorter row sets it to null, and the null check keeps it null for the rest
                    // of the cartridge; for example, rows with 12, 11 and 12 cells end with
                    // Function null.
                    if (!(row.Count < 12) && Data.Cartridge[plusIndex].Function != null)
                    {
                        if (!row[11].Equals(string.Empty)) { Data.Cartridge[plusIndex].Function.Add(System.Convert.ToInt32(row[11])); }
                        else { Data.Cartridge[plusIndex].Function.Add(0); }
                    }
                    else
                    {
                        Data.Cartridge[plusIndex].Function = null;
                    }
				}
			}
		}
		return Data;
	}
}
