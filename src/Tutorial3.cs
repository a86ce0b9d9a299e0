/*
 * Runs the third tutorial scene. Dialogue function codes arrive at FunctionTypeCatcher: code 1
 * opens name entry, 20 builds a scout result from the player's initial card list, and 21 advances
 * the dialogue. A name entered by Return or the buttons passes CheckNameAvailability and
 * CheckNameRule and reaches the confirm panel, and namePanel_okButton then sends a sign-up
 * request. On success the user's data list is fetched, and ResultNameCheck closes the popup and
 * advances. On failure the player returns to entry, and _isNameCheck blocks a second request while
 * one is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

public class Tutorial3 : MonoBehaviour
{
    public GameObject BG1;
    public GameObject BG2;
    public GameObject NamePopup;
    public GameObject inputPanel;
    public GameObject inputfield;
    public GameObject confirmPanel;
    public GameObject nameLabel;
    public GameObject AlertNameIsInvalid;
    /// <summary>
    /// Set while a sign-up request is pending and cleared only when it fails, so after a success
    /// any further request is ignored.
    /// </summary>
    bool _isNameCheck = false;
    bool _resultNameCheck;

    private void Awake()
    {
        // The scene starts on the first background; StartScout switches to the second.
        BG1.SetActive(true);
        BG2.SetActive(false);
    }

    private void Start()
    {
        Singleton<SceneManager>.Instance.StartCurrentTutorialDialogue();
    }

	public void FunctionTypeCatcher(int type)
	{
		switch( type )
		{
		case 1:
            // In replay mode, where the pref is nonzero, this case does nothing and no name popup
            // opens.
            if (PlayerPrefs.GetInt("CurrentDialogueSceneIsReplayMode", 0) == 0)
            {
                // Sends false to SpecialFunctionToggle while the name popup is open; CheckUserName
                // sends true again.
                this.transform.root.BroadcastMessage("SpecialFunctionToggle", false);
                NamePopup.SetActive(true);
                // Started by name so that StopCoroutine("waitForEnter") in CheckNameAvailability
                // can stop it.
                StartCoroutine("waitForEnter");
            }
			break;
        case 20:
            Debug.Log("function 20");
            StartCoroutine(StartScout());
            break;
        case 21:
            Debug.Log("function 21");
            this.transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.NextFunction.ToString());
            break;
		}
	}

    private IEnumerator StartScout()
    {
        // Waits one frame before hiding the dialogue and swapping the backgrounds.
        yield return null;
        Singleton<SceneManager>.Instance.SetActiveTutorialDialog(false);
        BG1.SetActive(false);
        BG2.SetActive(true);

        // The packet's Recv data is filled here from local PlayerInitData; no request is sent in
        // this method.
        PacketScout packetScout = new PacketScout();

        packetScout.Recv.CardIndexList = new List<int>();
        PlayerInitData initData = LocalDataManager.Instance.TryGetData<PlayerInitData>(LocalDataManager.Type.PlayerInitData, 0);
        // Without PlayerInitData the index list stays empty, and both result lists are broadcast
        // empty.
        if (initData != null)
        {
            for (int i = 0; i < initData.CardList.Count; i++)
            {
                packetScout.Recv.CardIndexList.Add(initData.CardList[i]);
            }
        }

        packetScout.Recv.ScoutCardInfoList = new List<List<int>>();
        List<int> setCardInfo = null;
        for (int i = 0; i < packetScout.Recv.CardIndexList.Count; i++)
        {
            // Each entry is [card index, 0, 1]. Index 1 is written into UltimateCount when
            // positive, and index 2 equal to 0 marks an upgrade.
            setCardInfo = new List<int>();
            setCardInfo.Add(packetScout.Recv.CardIndexList[i]);
            setCardInfo.Add(0);
            setCardInfo.Add(1);

            packetScout.Recv.ScoutCardInfoList.Add(setCardInfo);
        }

        scoutResultData resultData = new scoutResultData();
        resultData.resultCard = new List<ResultScoutCard>();
        resultData.resultAnimation = new List<ScoutAnimData>();

        CardData cardData = null;

        ResultScoutCard resultScoutCard = null;
        int pastAwakenLevel = 0;
        for (int i = 0; i < packetScout.Recv.ScoutCardInfoList.Count; i++)
        {
            resultScoutCard = new ResultScoutCard();

            resultScoutCard.isUpgradedCard = false;

            List<int> cardInfo = packetScout.Recv.ScoutCardInfoList[i];

            pastAwakenLevel = 0;
            // Cards missing from local data are skipped, so resultCard can be shorter than the
            // index list.
            cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, cardInfo[0]);
            if (cardData != null)
            {
                pastAwakenLevel = cardData.UltimateCount;
                // Only a positive value replaces UltimateCount; [7, 2, 0], for instance, would set
                // it to 2 and flag the card upgraded.
                if (0 < cardInfo[1])
                {
                    cardData.UltimateCount = cardInfo[1];

                    //upgrade
                    if (cardInfo[2] == 0)
                    {
                        resultScoutCard.isUpgradedCard = true;
                    }
                }

                resultScoutCard.uniqueCardId = cardData.Index.ToString();
                resultScoutCard.cardIllustId = cardData.Index.ToString();
                resultScoutCard.cardName = cardData.Name;
                resultScoutCard.cardAttribute = cardData.Attribute;
                resultScoutCard.currentMaxLevel = cardData.MaxLevel;
                resultScoutCard.currentRuneSlot = cardData.MaxRuneSlot;
                resultScoutCard.currentAwakenLevel = cardData.UltimateCount;
                resultScoutCard.mpBonus = cardData.BonusMp;
                resultScoutCard.grade = cardData.Class;

                // Past stats come from the level read before the overwrite, so before and after
                // values can both be shown.
                if (resultScoutCard.isUpgradedCard)
                {
                    resultScoutCard.pastAwakenLevel = pastAwakenLevel;

                    resultScoutCard.pastMpBonus = FormulaManager.GetCardBonusMp(cardData.Class, pastAwakenLevel);
                    resultScoutCard.pastMaxLevel = FormulaManager.GetCardMaxLevel(cardData.Class, pastAwakenLevel);
                    resultScoutCard.pastRuneSlot = FormulaManager.GetCardMaxRuneSlot(cardData.Class, pastAwakenLevel);
                }

                resultData.resultCard.Add(resultScoutCard);
            }
        }

        // Builds one animation entry per index, including indexes with no card data; those keep
        // grade 1, no upgrade and an unset attribute.
        for (int i = 0; i < packetScout.Recv.CardIndexList.Count; i++)
        {
            ScoutAnimData scoutAnimData = new ScoutAnimData();
            scoutAnimData.illustId = packetScout.Recv.CardIndexList[i].ToString();
            scoutAnimData.grade = 1;
            scoutAnimData.isUpgradedCard = false;

            for (int z = 0; z < packetScout.Recv.ScoutCardInfoList.Count; z++)
            {
                List<int> cardInfo = packetScout.Recv.ScoutCardInfoList[z];

                // The first info entry with a matching index wins; duplicate indexes each get
                // their own animation entry built from that same match.
                if (packetScout.Recv.CardIndexList[i] == cardInfo[0])
                {
                    cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, cardInfo[0]);

                    if (cardData != null)
                    {
                        scoutAnimData.grade = cardData.Class;

                        // Uses the same upgrade rule as the result cards: a positive second value
                        // and a third value of 0.
                        scoutAnimData.isUpgradedCard = (0 < cardInfo[1] && 0 == cardInfo[2]) ? true : false;

                        scoutAnimData.attribute = cardData.Attribute;
                        break;
                    }
                }
            }

            resultData.resultAnimation.Add(scoutAnimData);
        }

        // Hands both lists to the scout scene handlers; OpenResultPopup, reached by message,
        // restores the dialogue and advances it.
        transform.root.BroadcastMessage(MessageID.ScoutSceneMsg.SetSelectedCardList.ToString(), resultData);
    }

    private void OpenResultPopup()
    {
        Singleton<SceneManager>.Instance.SetActiveTutorialDialog(true);
        this.transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.NextFunction.ToString());        
    }

    /// <summary>
    /// Rejecting the confirmed name returns to the input panel and listens for Return again.
    /// </summary>
    public void namePanel_noButton()
    {
        inputPanel.SetActive(true);
        StartCoroutine("waitForEnter");
        confirmPanel.SetActive(false);
    }

    public void namePanel_okButton()
    {
        // Signs up with the confirmed label text, which CheckNameAvailability copied from the
        // input field.
        CheckUserName(nameLabel.GetComponent<UILabel>().text);

        inputPanel.SetActive(true);
        confirmPanel.SetActive(true);
    }

    public void CheckUserName(string username)
    {
        // Turns back on the special function that was switched off when the name popup opened,
        // before requesting sign-up.
        transform.root.BroadcastMessage("SpecialFunctionToggle", true);
        InputUserName(username);
    }

    public void ResultNameCheck(bool succeed)
    {
        if (succeed == true)
        {
            NamePopup.SetActive(false);
            this.transform.root.BroadcastMessage("NextFunction");
        }
        else
        {
            confirmPanel.SetActive(false);
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.NameCheck_AlreadyUse);
            // The Return poll restarts one second later through enterReceiver.
            Invoke("enterReceiver", 1);
        }
    }

    void InputUserName(string name)
    {
        // Repeat calls are ignored until RecvSignup reports a failure.
        if (!_isNameCheck)
        {
            Singleton<UserManager>.Instance.RequestSignUp(name, RecvSignup);
            _isNameCheck = true;
        }
    }

    private void RecvSignup(bool succeed)
    {
        if (succeed == true)
        {
            // The loading animation stays until ResulRequsetDataList hides it once the data list
            // arrives.
            Singleton<LoadingAnimationManager>.Instance.Show(-1f, true);
            Singleton<UserManager>.Instance.RequsetDataList(ResulRequsetDataList);
        }
        else
        {
            // A failure reaches ResultNameCheck through the root broadcast, and clearing the flag
            // lets the player submit again.
            this.transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.ResultNameCheck.ToString(), false);
            _isNameCheck = false;
        }
    }

    private void ResulRequsetDataList()
    {
        List<List<int>> partyList = Singleton<UserManager>.Instance.UserData.PartyList;
        // Needs PartyList to already hold an entry at index 0; that first party is replaced with
        // play card group 0 and written back.
        partyList[0] = Singleton<UserManager>.Instance.GetPlayCardGroupList(0);
        Singleton<UserManager>.Instance.UserData.PartyList = partyList;

        this.transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.ResultNameCheck.ToString(), true);
        Singleton<LoadingAnimationManager>.Instance.Hide(true);
    }

    IEnumerator waitForEnter()
    {
        // Polls once per frame while the input panel is active; the loop ends when the panel hides
        // or on the first frame Return is held.
        while (inputPanel.activeInHierarchy)
        {
            if (Input.GetKey(KeyCode.Return))
            {
                CheckNameAvailability();
                break;
            }
            yield return null;
        }

        yield break;
    }

    void enterReceiver()
    {
        StartCoroutine("waitForEnter");
    }

    public void CheckNameAvailability()
    {
        // Stops the Return poll so it doesn't submit again while this check runs or after a button
        // press.
        StopCoroutine("waitForEnter");

        string inputName = inputfield.GetComponent<UILabel>().text;

        // Accepts 1 to 18 characters that also pass CheckNameRule. A 19-character name shows only
        // the invalid alert, since the rule check is skipped, while a rule failure shows its own
        // popup plus this alert.
        if (inputName.Length > 0 && inputName.Length < 19 && CheckNameRule(inputName))
        {
            nameLabel.GetComponent<UILabel>().text = inputName;
            inputPanel.SetActive(false);
            confirmPanel.SetActive(true);
        }
        else
        {
            AlertNameIsInvalid.GetComponent<TweenScale>().ResetToBeginning();
            AlertNameIsInvalid.GetComponent<TweenScale>().PlayForward();
        }
    }

    bool CheckNameRule(string name)
    {
        // All-digit names are rejected first; the pattern also matches an empty string, but the
        // length check ahead of this call excludes it.
        string strRegex = @"^[0-9]*$";
        Regex re = new Regex(strRegex);
        if (re.IsMatch(name))
        {
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.NameCheck_OnlyNumber);
            // Each rule failure shows its own popup and restarts the Return poll one second later.
            Invoke("enterReceiver", 1);
            return false;
        }

        // Only ASCII letters and digits pass, so spaces, symbols and non-Latin characters fail
        // here.
        strRegex = @"^[a-zA-Z0-9]*$";
        re = new Regex(strRegex);
        if (!re.IsMatch(name))
        {
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.NameCheck_SpecialSymbols);
            Invoke("enterReceiver", 1);
            return false;
        }

        // The prohibited-word check runs last, on names already limited to letters and digits.
        if (Util.Chat.CheckProhibitedWords(name))
        {
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.NameCheck_InappropriateWords);
            Invoke("enterReceiver", 1);
            return false;
        }

        return true;
    }
}
