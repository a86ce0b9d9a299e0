/*
 * Drives the character portraits of a dialogue scene from short command strings, with up to three
 * slots (left, center, right), each holding a prefab instance parented under CenterAnchor and
 * named after its character. CharacterReceiver must supply the DialogueData first, because nearly
 * every method indexes Data.Cartridge[CurrentIndex] without a check. CurrentIndex picks the
 * dialogue entry and CurrentLine picks which name and illustration within it a command applies to;
 * both are set from outside. characterAppearTypeReceiver dispatches each command to a fade, slide,
 * tone, overlay, emoticon, face or gesture routine, then refreshes the speaker's name tag and
 * depth. When the index changes, SaveLog snapshots the slots into the entry being left, and
 * BackButtonTouched later rebuilds the slots from that snapshot in showLog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Character : MonoBehaviour {
    /// <summary>
    /// Returns the stored user name when both the user data and its Name are non-null, otherwise
    /// SCRIPT_USER_NAME. Name tags show this value wherever the script names the placeholder
    /// character.
    /// </summary>
    public string UserName {
        get {
            if(Singleton<UserManager>.Instance.UserData != null &&
               Singleton<UserManager>.Instance.UserData.Name != null)
                  return Singleton<UserManager>.Instance.UserData.Name;
            return SCRIPT_USER_NAME;
        }
    }
    /// <summary>
    /// Instantiated per slot by CharacterSetup and showLog. It needs a UITexture and a direct child
    /// named "Face" that also has a UITexture, because the depth and expression code look that
    /// child up without a null check.
    /// </summary>
    public GameObject CharacterPrefab;
    /// <summary>
    /// Must carry a SkeletonAnimation component, which ShowEmotion reads right after instantiating
    /// it.
    /// </summary>
    public GameObject EmoticonPrefab;
    public Vector3 emoticonPos;
    /// <summary>
    /// Duration of every fade, slide and tone tween, and the delay of most scheduled destroys.
    /// Start turns an inspector value of 0 into 0.3, and StandardAnimDurationManipulate switches it
    /// between 0.1 and 0.3.
    /// </summary>
    public float StandardAnimSecond;
    /// <summary>
    /// The slot positions are local to CenterAnchor, because all character objects are parented
    /// there before these are applied.
    /// </summary>
    public Vector3 leftPosition;
    public Vector3 centerPosition;
    public Vector3 rightPosition;
    /// <summary>
    /// Off-screen end points for slides: the left one serves slides on the left and the
    /// center-from-left cases, the right one serves the right-hand cases.
    /// </summary>
    public Vector3 LeftSlideStartPos;
    public Vector3 RightSlideStartPos;
    /// <summary>
    /// Null until CharacterReceiver runs.
    /// </summary>
    private DialogueData Data;
    private int CurrentIndex;
    /// <summary>
    /// Also indexes RenderCamera and RenderTexturePrefab in ShowEmotion, so emoticon commands need
    /// it in the range 0 to 2.
    /// </summary>
    private int CurrentLine;
    /// <summary>
    /// Indexed by CurrentLine in ShowEmotion, so it needs an entry for every line that can show an
    /// emoticon.
    /// </summary>
    public List<GameObject> RenderTexturePrefab = new List<GameObject>();

    /// <summary>
    /// Parent of every character object. CharacterToneChange and forTutorialNameChanger find
    /// characters as its direct children by name, so this relies on each object being named after
    /// its character.
    /// </summary>
    private GameObject CenterAnchor;
    private GameObject leftName;
    private GameObject centerName;
    private GameObject rightName;

    /// <summary>
    /// Current slot occupants. Their object names are compared with cartridge names to find the
    /// speaker. A destroyed occupant compares equal to null under Unity's equality, so the null
    /// checks skip it.
    /// </summary>
    private GameObject LeftChar;
    private GameObject CenterChar;
    private GameObject RightChar;
    /// <summary>
    /// The previous occupant of each slot, which CharacterOverlay fades out. Fade-in and slide-in
    /// set it; overlays do not.
    /// </summary>
    private GameObject PastLeftChar;
    private GameObject PastCenterChar;
    private GameObject PastRightChar;
    /// <summary>
    /// RenderCamera holds the three emoticon cameras in index order 0 to 2. RenderTexture holds the
    /// per-line emoticon display object so that ClearEmotion can destroy it; null means none.
    /// </summary>
    private List<GameObject> RenderCamera = new List<GameObject>();
    private List<GameObject> RenderTexture = new List<GameObject>();

    /// <summary>
    /// Placeholder name used in script data. A cartridge naming it gets UserName on the tag, and
    /// forTutorialNameChanger renames the object that carries it.
    /// </summary>
    private string SCRIPT_USER_NAME = "May";

    /// <summary>
    /// False between a back press and the next forward command; see BackButtonTouched and
    /// characterAppearTypeReceiver.
    /// </summary>
    private bool SpeechForward;

    // 뒤로가기 리버스에 따른 객체값들. 스피치 Forward가 True 일 경우는 null.
    private GameObject TempLeft;
    private GameObject TempCenter;
    private GameObject TempRight;

    // Use this for initialization
    void Start() {
        SpeechForward = true;
        CurrentIndex = 0;
        // These lookups need scene objects with exactly these names. If a tag object is missing,
        // the SetActive calls below throw NullReferenceException.
        CenterAnchor = GameObject.Find("CenterAnchor");

        leftName = GameObject.Find("leftName");
        centerName = GameObject.Find("centerName");
        rightName = GameObject.Find("rightName");
        leftName.SetActive(false);
        centerName.SetActive(false);
        rightName.SetActive(false);

        // The order of the Adds fixes indexes 0 to 2, which must match the CurrentLine values used
        // for emoticons.
        RenderCamera.Add(GameObject.Find("RenderCamera0"));
        RenderCamera.Add(GameObject.Find("RenderCamera1"));
        RenderCamera.Add(GameObject.Find("RenderCamera2"));

        // Leaves the list at three null entries, so ShowEmotion can assign
        // RenderTexture[CurrentLine] by index without growing it.
        for(int i=0; i<3; i++)
        {
            RenderTexture.Add(new GameObject());
            RenderTexture[i] = null;
        }

        // A zero duration is treated as unset.
        if(this.StandardAnimSecond == 0)
            this.StandardAnimSecond = 0.3f;
    }


    /// <summary>
    /// Keeps the reference; every later command reads entries through it.
    /// </summary>
    public void CharacterReceiver(DialogueData data) {
        Data = data;
    }

    /// <summary>
    /// Renames the direct child of CenterAnchor that is named SCRIPT_USER_NAME to uname. Nothing
    /// happens if the anchor or that child is missing. Afterwards, name comparisons against
    /// cartridge names see the new name.
    /// </summary>
    public void forTutorialNameChanger(string uname) {
        if(null != CenterAnchor) {
            Transform t = CenterAnchor.transform.FindChild(SCRIPT_USER_NAME);
            if(null != t) {
                GameObject trnamed = t.gameObject;
                trnamed.name = uname;
            }
        }
    }
    /// <summary>
    /// Commands start with a two-letter action (OF, OS, OG, OC, OO, GS) or a one-letter action (E,
    /// F), followed by a digit. For example, "OF2" takes Substring(0,2) = "OF" and fades a new
    /// character into the center slot. Any non-empty command must be at least two characters long,
    /// because Substring(0,2) is evaluated first.
    /// </summary>
    public void characterAppearTypeReceiver(string output) {
        Debug.Log("  [character] characterAppearTypeReceiver:" + output + " idx:" + CurrentIndex);

        // The first command after back navigation leaves reverse mode and puts back into the slots
        // any reference saved by BackButtonTouched that is non-null.
        if(SpeechForward == false) {
            SpeechForward = true;
            if(TempLeft != null)
                LeftChar = TempLeft;
            if(TempCenter != null)
                CenterChar = TempCenter;
            if(TempRight != null)
                RightChar = TempRight;
        }

        // The two-letter prefixes are tested before the single letters E and F. None of them begin
        // with E or F, so the order only matters for new prefixes. An unknown prefix does nothing
        // here, and only the tag and depth refresh below runs.
        if(output.Length > 0) {
            if(output.Substring(0, 2).Equals("OF")) {
                CharacterFade(output);
            } else if(output.Substring(0, 2).Equals("OS")) {
                CharacterSlide(output);
            } else if(output.Substring(0, 2).Equals("OG") || (output.Substring(0, 2).Equals("OC"))) {
                CharacterToneChange(output);
            } else if(output.Substring(0, 2).Equals("OO")) {
                CharacterOverlay(output);
            } else if(output.Substring(0, 1).Equals("E")) {
                ShowEmotion(output);
            } else if(output.Substring(0, 1).Equals("F")) {
                ShowExpression(output);
            } else if(output.Substring(0, 2).Equals("GS")) {
                ShowGesture(output);
            }
        }
        // Runs for every command, including an empty one, so the tag and depth always follow the
        // current entry.
        CharacterTrigger();
    }

    public void CharacterTrigger() {
        ChangeNameAndDepth();
    }

    /// <summary>
    /// Hides all tags and resets every occupied slot to depth 20 with its face at 21. It then
    /// checks left, center and right in that order for the first slot whose name equals
    /// CharacterName[0], and raises it to 22/23. The face always sits one step above its body. Name
    /// index 0 is used regardless of CurrentLine.
    /// </summary>
    private void ChangeNameAndDepth() {
        this.leftName.SetActive(false);
        this.centerName.SetActive(false);
        this.rightName.SetActive(false);

        if(this.LeftChar != null) {
            this.LeftChar.GetComponent<UITexture>().depth = 20;
            this.LeftChar.transform.FindChild("Face").GetComponent<UITexture>().depth = 21;
        }
        if(this.CenterChar != null) {
            this.CenterChar.GetComponent<UITexture>().depth = 20;
            this.CenterChar.transform.FindChild("Face").GetComponent<UITexture>().depth = 21;
        }
        if(this.RightChar != null) {
            this.RightChar.GetComponent<UITexture>().depth = 20;
            this.RightChar.transform.FindChild("Face").GetComponent<UITexture>().depth = 21;
        }

        if(this.LeftChar != null && this.LeftChar.name == Data.Cartridge[CurrentIndex].CharacterName[0]) {
            // The placeholder name is shown as the player's name instead.
            if(Data.Cartridge[CurrentIndex].CharacterName[0] == SCRIPT_USER_NAME) {
                this.leftName.GetComponent<UILabel>().text = UserName;
            } else {
                this.leftName.GetComponent<UILabel>().text = Data.Cartridge[CurrentIndex].CharacterName[0];
            }
            this.leftName.SetActive(true);
            this.LeftChar.GetComponent<UITexture>().depth = 22;
            this.LeftChar.transform.FindChild("Face").GetComponent<UITexture>().depth = 23;
        } else if(this.CenterChar != null && this.CenterChar.name == Data.Cartridge[CurrentIndex].CharacterName[0]) {
            if(Data.Cartridge[CurrentIndex].CharacterName[0] == SCRIPT_USER_NAME) {
                this.centerName.GetComponent<UILabel>().text = UserName;
            } else {
                this.centerName.GetComponent<UILabel>().text = Data.Cartridge[CurrentIndex].CharacterName[0];
            }
            this.centerName.SetActive(true);
            this.CenterChar.GetComponent<UITexture>().depth = 22;
            this.CenterChar.transform.FindChild("Face").GetComponent<UITexture>().depth = 23;
        } else if(this.RightChar != null && this.RightChar.name == Data.Cartridge[CurrentIndex].CharacterName[0]) {
            if(Data.Cartridge[CurrentIndex].CharacterName[0] == SCRIPT_USER_NAME) {
                this.rightName.GetComponent<UILabel>().text = UserName;
            } else {
                this.rightName.GetComponent<UILabel>().text = Data.Cartridge[CurrentIndex].CharacterName[0];
            }
            this.rightName.SetActive(true);
            this.RightChar.GetComponent<UITexture>().depth = 22;
            this.RightChar.transform.FindChild("Face").GetComponent<UITexture>().depth = 23;
        }
    }

    /// <summary>
    /// Dims every occupied slot to grey (100,100,100), then restores full white to the slot named
    /// CharacterName[CurrentLine]. If two slots share that name, the left one wins. The grey
    /// matches the tone tweens and showLog.
    /// </summary>
    public void SpeakerColor() {
        string Speaker = Data.Cartridge[CurrentIndex].CharacterName[CurrentLine];

        if(this.LeftChar != null) {
            LeftChar.GetComponent<UITexture>().color = new Color32(100, 100, 100, 255);
        }
        if(this.CenterChar != null) {
            CenterChar.GetComponent<UITexture>().color = new Color32(100, 100, 100, 255);
        }
        if(this.RightChar != null) {
            RightChar.GetComponent<UITexture>().color = new Color32(100, 100, 100, 255);
        }

        if(this.LeftChar != null && this.LeftChar.name == Speaker) {
            LeftChar.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
        } else if(this.CenterChar != null && this.CenterChar.name == Speaker) {
            CenterChar.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
        } else if(this.RightChar != null && this.RightChar.name == Speaker) {
            RightChar.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Destroys any scene object already named for the current character, so the same character
    /// never appears twice. A slot still referencing that object then compares null once the
    /// destroy completes. It then builds a fresh instance named after the character, scaled by 0.01
    /// and parented to CenterAnchor. The illustration is loaded with id as the key string.
    /// </summary>
    private GameObject CharacterSetup(int id) {
        Debug.Log("ChangeNameAndDepth:" + CurrentIndex + " id:" + id + " CurrentLine:" + CurrentLine);
        GameObject Character = GameObject.Find(Data.Cartridge[CurrentIndex].CharacterName[CurrentLine]);
        // 현재 에니메이션에 등장하는 캐릭터가 기 존재할 경우,
        if(Character)
            Destroy(Character);

        GameObject Temp = Instantiate(CharacterPrefab) as GameObject;
        Temp.name = Data.Cartridge[CurrentIndex].CharacterName[CurrentLine];
        Temp.GetComponent<Transform>().localPosition = new Vector3(1500, 0, 0);
        Temp.GetComponent<Transform>().localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Temp.GetComponent<UITexture>().depth = 20;

        // Added disabled so nothing plays until a fade, slide or tone routine configures them;
        // those routines also re-add the component if it is missing.
        Temp.AddComponent<TweenColor>().enabled = false;
        Temp.AddComponent<TweenPosition>().enabled = false;
        Temp.AddComponent<TweenAlpha>().enabled = false;

        // Assigning transform.parent keeps the world position, so callers set localPosition
        // afterwards to place the object relative to the anchor.
        Temp.transform.parent = CenterAnchor.transform;
        Temp.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.Story_Illustration, id.ToString());

        return Temp;
    }

    /// <summary>
    /// The digit at index 2 selects the action. Digits 1 to 3 create and fade in the left, center
    /// or right slot and record it as the Past* occupant. Digits 4 to 6 fade out that slot's
    /// occupant; for example, "OF5" fades out the center. Other digits do nothing, and a non-digit
    /// makes Convert.ToInt32 throw FormatException.
    /// </summary>
    private void CharacterFade(string output) {

        int pos = System.Convert.ToInt32(output.Substring(2, 1));
        switch(pos) {
            case 1:
                LeftChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                LeftChar.GetComponent<Transform>().localPosition = leftPosition;
                FadeIn(LeftChar);
                PastLeftChar = LeftChar;
                break;
            case 2:
                CenterChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                CenterChar.GetComponent<Transform>().localPosition = centerPosition;
                FadeIn(CenterChar);
                PastCenterChar = CenterChar;
                break;
            case 3:
                RightChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                RightChar.GetComponent<Transform>().localPosition = rightPosition;
                FadeIn(RightChar);
                PastRightChar = RightChar;
                break;
            case 4:
                // The slot reference is left in place. Once FadeOut's delayed destroy runs, it
                // compares null and is skipped everywhere else.
                FadeOut(LeftChar);
                break;
            case 5:
                FadeOut(CenterChar);
                break;
            case 6:
                FadeOut(RightChar);
                break;
        }

    }

    /// <summary>
    /// Plays alpha from 0 to 1 over StandardAnimSecond. ResetToBeginning makes a reused tween
    /// restart from 0 rather than keep its last state.
    /// </summary>
    private void FadeIn(GameObject character) {
        if(character.GetComponent<TweenAlpha>() == null) {
            character.AddComponent<TweenAlpha>();
        }
        character.GetComponent<TweenAlpha>().enabled = true;
        character.GetComponent<TweenAlpha>().from = 0f;
        character.GetComponent<TweenAlpha>().to = 1f;
        character.GetComponent<TweenAlpha>().duration = StandardAnimSecond;
        character.GetComponent<TweenAlpha>().ResetToBeginning();
        character.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// Waits one StandardAnimSecond, then removes the character's TweenAlpha component.
    /// </summary>
    IEnumerator waitStandardAnimSecond(GameObject character) {
        yield return new WaitForSeconds(StandardAnimSecond);

        TweenAlpha temp = character.GetComponent<TweenAlpha>();

        Destroy(temp);
    }

    /// <summary>
    /// Does nothing for a null slot. The destroy is scheduled for the tween's duration, so the
    /// object is removed as its alpha reaches 0.
    /// </summary>
    private void FadeOut(GameObject character) {
        if(character == null) return;

        if(character.GetComponent<TweenAlpha>() == null) {
            character.AddComponent<TweenAlpha>();
        }
        character.GetComponent<TweenAlpha>().enabled = true;
        character.GetComponent<TweenAlpha>().from = 1f;
        character.GetComponent<TweenAlpha>().to = 0f;
        character.GetComponent<TweenAlpha>().duration = StandardAnimSecond;
        character.GetComponent<TweenAlpha>().ResetToBeginning();
        character.GetComponent<TweenAlpha>().PlayForward();
        Destroy(character, StandardAnimSecond);
    }

    /// <summary>
    /// The digit at index 2 selects the slide. 1 is left in from LeftSlideStartPos, 2 is center in
    /// from the left, 3 is left out, 4 is center out to the left side, 5 is right in from
    /// RightSlideStartPos, 6 is center in from the right, 7 is right out, and 8 is center out to
    /// the right. Slide-ins create a new object; slide-outs move the current occupant and destroy
    /// it after StandardAnimSecond, so they need the slot to be occupied.
    /// </summary>
    private void CharacterSlide(string output) {

        int pos = System.Convert.ToInt32(output.Substring(2, 1));

        switch(pos) {
            case 1:
                LeftChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                // from and to are set between SetSlideParam and SetSlideEndParam, because
                // ResetToBeginning snaps the object to from before playing.
                SetSlideParam(LeftChar);
                LeftChar.GetComponent<TweenPosition>().from = LeftSlideStartPos;
                LeftChar.GetComponent<TweenPosition>().to = leftPosition;
                SetSlideEndParam(LeftChar);
                PastLeftChar = LeftChar;
                break;
            case 2:
                CenterChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                SetSlideParam(CenterChar);
                CenterChar.GetComponent<TweenPosition>().from = LeftSlideStartPos;
                CenterChar.GetComponent<TweenPosition>().to = centerPosition;
                SetSlideEndParam(CenterChar);
                PastCenterChar = CenterChar;
                break;
            case 3:
                SetSlideParam(LeftChar);
                LeftChar.GetComponent<TweenPosition>().from = leftPosition;
                LeftChar.GetComponent<TweenPosition>().to = LeftSlideStartPos;
                SetSlideEndParam(LeftChar);
                Destroy(LeftChar, StandardAnimSecond);
                break;
            case 4:
                SetSlideParam(CenterChar);
                CenterChar.GetComponent<TweenPosition>().from = leftPosition;
                CenterChar.GetComponent<TweenPosition>().to = LeftSlideStartPos;
                SetSlideEndParam(CenterChar);
                Destroy(CenterChar, StandardAnimSecond);
                break;
            case 5:
                RightChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                SetSlideParam(RightChar);
                RightChar.GetComponent<TweenPosition>().from = RightSlideStartPos;
                RightChar.GetComponent<TweenPosition>().to = rightPosition;
                SetSlideEndParam(RightChar);
                PastRightChar = RightChar;
                break;
            case 6:
                CenterChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                SetSlideParam(CenterChar);
                CenterChar.GetComponent<TweenPosition>().from = RightSlideStartPos;
                CenterChar.GetComponent<TweenPosition>().to = centerPosition;
                SetSlideEndParam(CenterChar);
                PastCenterChar = CenterChar;
                break;
            case 7:
                SetSlideParam(RightChar);
                RightChar.GetComponent<TweenPosition>().from = rightPosition;
                RightChar.GetComponent<TweenPosition>().to = RightSlideStartPos;
                SetSlideEndParam(RightChar);
                Destroy(RightChar, StandardAnimSecond);
                break;
            case 8:
                SetSlideParam(CenterChar);
                CenterChar.GetComponent<TweenPosition>().from = centerPosition;
                CenterChar.GetComponent<TweenPosition>().to = RightSlideStartPos;
                SetSlideEndParam(CenterChar);
                Destroy(CenterChar, StandardAnimSecond);
                break;
        }
    }

    /// <summary>
    /// The first half of the slide setup: enables the position tween and sets its duration.
    /// SetSlideEndParam must follow once from and to are assigned.
    /// </summary>
    private void SetSlideParam(GameObject character) {
        //Setting Easing paramter
        if(character.GetComponent<TweenPosition>() == null) {
            character.AddComponent<TweenPosition>();
        }
        character.GetComponent<TweenPosition>().enabled = true;
        character.GetComponent<TweenPosition>().duration = StandardAnimSecond;
    }

    /// <summary>
    /// Rewinds to the from position and plays the slide forward.
    /// </summary>
    private void SetSlideEndParam(GameObject character) {

        //Setting Easing paramter
        if(character.GetComponent<TweenPosition>() == null) {
            character.AddComponent<TweenPosition>();
        }
        character.GetComponent<TweenPosition>().ResetToBeginning();
        character.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// The second character picks the direction: "OG" tweens to grey and "OC" back to colour. The
    /// target is the direct child of CenterAnchor named CharacterName[CurrentLine]; if there is
    /// none, nothing happens.
    /// </summary>
    private void CharacterToneChange(string output) {
        if(output.Substring(1, 1).ToUpper().Equals("G")) {
            Transform temp = CenterAnchor.transform.FindChild(Data.Cartridge[CurrentIndex].CharacterName[CurrentLine]);
            if(temp != null) {
                ToneChangeColorToGrey(temp.gameObject);
            }
        }
        if(output.Substring(1, 1).ToUpper().Equals("C")) {
            Transform temp = CenterAnchor.transform.FindChild(Data.Cartridge[CurrentIndex].CharacterName[CurrentLine]);
            if(temp != null) {
                ToneChangeGreyToColor(temp.gameObject);
            }
        }
    }

    /// <summary>
    /// Tweens from white to the same grey that SpeakerColor and showLog use for non-speakers, so
    /// the tones agree.
    /// </summary>
    private void ToneChangeColorToGrey(GameObject character) {
        if(character.GetComponent<TweenColor>() == null) {
            character.AddComponent<TweenColor>();
        }
        character.GetComponent<TweenColor>().enabled = true;
        character.GetComponent<TweenColor>().from = new Color32(255, 255, 255, 255);
        character.GetComponent<TweenColor>().to = new Color32(100, 100, 100, 255);
        character.GetComponent<TweenColor>().duration = StandardAnimSecond;
        character.GetComponent<TweenColor>().ResetToBeginning();
        character.GetComponent<TweenColor>().PlayForward();
    }

    /// <summary>
    /// The reverse of ToneChangeColorToGrey: from grey (100,100,100) back to full white over
    /// StandardAnimSecond.
    /// </summary>
    private void ToneChangeGreyToColor(GameObject character) {
        if(character.GetComponent<TweenColor>() == null) {
            character.AddComponent<TweenColor>();
        }
        character.GetComponent<TweenColor>().enabled = true;
        character.GetComponent<TweenColor>().from = new Color32(100, 100, 100, 255);
        character.GetComponent<TweenColor>().to = new Color32(255, 255, 255, 255);
        character.GetComponent<TweenColor>().duration = StandardAnimSecond;
        character.GetComponent<TweenColor>().ResetToBeginning();
        character.GetComponent<TweenColor>().PlayForward();
    }


    /// <summary>
    /// Only exactly three-character commands such as "OO2" are handled. A new instance takes the
    /// slot and fades in while the previous Past* occupant fades out. The old object is destroyed
    /// after a fixed 1 second rather than StandardAnimSecond.
    /// </summary>
    private void CharacterOverlay(string output) {
        if(output.Length == 3) {
            int pos = System.Convert.ToInt32(output.Substring(2, 1));

            switch(pos) {
                case 1:
                    LeftChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                    LeftChar.GetComponent<Transform>().localPosition = leftPosition;
                    OverlayOut(PastLeftChar);
                    Destroy(PastLeftChar, 1f);
                    OverlayIn(LeftChar);
                    break;
                case 2:
                    CenterChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                    CenterChar.GetComponent<Transform>().localPosition = centerPosition;
                    OverlayOut(PastCenterChar);
                    Destroy(PastCenterChar, 1f);
                    OverlayIn(CenterChar);
                    break;
                case 3:
                    RightChar = CharacterSetup(Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine]);
                    RightChar.GetComponent<Transform>().localPosition = rightPosition;
                    OverlayOut(PastRightChar);
                    Destroy(PastRightChar, 1f);
                    OverlayIn(RightChar);
                    break;
            }
        }
    }



    /// <summary>
    /// Unity's bool conversion skips a null or destroyed past occupant.
    /// </summary>
    private void OverlayOut(GameObject PastCharacter) {
        if(PastCharacter) {
            if(PastCharacter.GetComponent<TweenAlpha>() == null) {
                PastCharacter.AddComponent<TweenAlpha>();
            }
            PastCharacter.GetComponent<TweenAlpha>().enabled = true;
            PastCharacter.GetComponent<TweenAlpha>().from = 1f;
            PastCharacter.GetComponent<TweenAlpha>().to = 0f;
            PastCharacter.GetComponent<TweenAlpha>().duration = StandardAnimSecond;
            PastCharacter.GetComponent<TweenAlpha>().ResetToBeginning();
            PastCharacter.GetComponent<TweenAlpha>().PlayForward();

        }
    }

    /// <summary>
    /// Same 0 to 1 alpha tween as FadeIn, but it skips a null or destroyed object instead of
    /// touching it.
    /// </summary>
    private void OverlayIn(GameObject Character) {
        if(Character) {
            if(Character.GetComponent<TweenAlpha>() == null) {
                Character.AddComponent<TweenAlpha>();
            }
            Character.GetComponent<TweenAlpha>().enabled = true;
            Character.GetComponent<TweenAlpha>().from = 0f;
            Character.GetComponent<TweenAlpha>().to = 1f;
            Character.GetComponent<TweenAlpha>().duration = StandardAnimSecond;
            Character.GetComponent<TweenAlpha>().ResetToBeginning();
            Character.GetComponent<TweenAlpha>().PlayForward();
        }
    }

    /// <summary>
    /// The digit at index 1 picks a one-shot animation on track 0: 1 surprise, 2 angry, 3
    /// confusion, 4 exclamation, 5 question; other digits set none. The emoticon is rendered under
    /// the camera for CurrentLine. A display copy from RenderTexturePrefab[CurrentLine] is attached
    /// to the speaker at emoticonPos with depth 30, above the portraits' 20 to 23.
    /// </summary>
    public void ShowEmotion(string output) {
        int pos = System.Convert.ToInt32(output.Substring(1, 1));

        GameObject Temp = Instantiate(EmoticonPrefab) as GameObject;
        Temp.transform.parent = RenderCamera[CurrentLine].transform;
        Temp.transform.localPosition = new Vector3(-0.3f, -0.5f, 3f);
        Temp.transform.localScale = new Vector3(3f, 3f, 3f);

        SkeletonAnimation skeletonAnimation = Temp.GetComponent<SkeletonAnimation>();

        // RenderTexture
        GameObject TempRT = Instantiate(RenderTexturePrefab[CurrentLine]) as GameObject;
        TempRT.name = "Emoticon";

        GameObject speaker = null;
        if(Data.Cartridge[CurrentIndex] != null && Data.Cartridge[CurrentIndex].CharacterName[CurrentLine] != null) {
            speaker = GameObject.Find(Data.Cartridge[CurrentIndex].CharacterName[CurrentLine]);
        }

        // Without a matching speaker, this returns after both objects are created but before the
        // display object is stored or any animation is set.
        if(null != speaker) {
            TempRT.transform.parent = speaker.transform;
        } else {
            return;
        }

        TempRT.transform.localPosition = emoticonPos;
        TempRT.GetComponent<UITexture>().depth = 30;

        // Stored per line so ClearEmotion can destroy it; this replaces the earlier reference for
        // the same line.
        RenderTexture[CurrentLine] = TempRT;

        switch(pos) {
            case 1:
                skeletonAnimation.state.SetAnimation(0, "surprise", false);
                break;
            case 2:
                skeletonAnimation.state.SetAnimation(0, "angry", false);
                break;
            case 3:
                skeletonAnimation.state.SetAnimation(0, "confusion", false);
                break;
            case 4:
                skeletonAnimation.state.SetAnimation(0, "exclamation", false);
                break;
            case 5:
                skeletonAnimation.state.SetAnimation(0, "question", false);
                break;
        }
    }

    /// <summary>
    /// For each camera that has children, it destroys one child named "Story_Emoticon(Clone)", the
    /// name Unity gives an instance of a prefab called Story_Emoticon. Any child of a render camera
    /// is therefore expected to be such an emoticon. It then destroys every stored display object
    /// and nulls its entry.
    /// </summary>
    public void ClearEmotion() {
        for(int i=0; i<3; i++) {
            if(RenderCamera[i].transform.childCount>0) {
                GameObject temp = RenderCamera[i].transform.FindChild("Story_Emoticon(Clone)").gameObject;
                Destroy(temp);
            }
        }
        for(int i=0; i<RenderTexture.Count; i++) {
            if(RenderTexture[i] != null) {
                Destroy(RenderTexture[i]);
                RenderTexture[i] = null;
            }
        }

    }

    /// <summary>
    /// The digit at index 1 picks a face set from 1 to 8; for example, "F4" loads the angry face.
    /// Other digits keep the Normal default. The face texture is keyed by the same illustration id
    /// as the body and is placed on the character's "Face" child.
    /// </summary>
    public void ShowExpression(string output) {
        int pos = System.Convert.ToInt32(output.Substring(1, 1));
        GameObject Target = null;

        Target = GameObject.Find(Data.Cartridge[CurrentIndex].CharacterName[CurrentLine]);

        if(Target) {
            ResourceType.Texture resourceType = ResourceType.Texture.Story_Illustration_Face_Normal;
            switch(pos) {
                case 1:
                    resourceType = ResourceType.Texture.Story_Illustration_Face_Normal;
                    break;
                case 2:
                    resourceType = ResourceType.Texture.Story_Illustration_Face_Shyness;
                    break;
                case 3:
                    resourceType = ResourceType.Texture.Story_Illustration_Face_Sad;
                    break;
                case 4:
                    resourceType = ResourceType.Texture.Story_Illustration_Face_Angry;
                    break;
                case 5:
                    resourceType = ResourceType.Texture.Story_Illustration_Face_Happy;
                    break;
                case 6:
                    resourceType = ResourceType.Texture.Story_Illustration_Face_Surprise;
                    break;
                case 7:
                    resourceType = ResourceType.Texture.Story_Illustration_Face_Curiosity;
                    break;
                case 8:
                    resourceType = ResourceType.Texture.Story_Illustration_Face_Pledge;
                    break;
            }
            UITexture apideimiya = Target.transform.FindChild("Face").gameObject.GetComponent<UITexture>();
            apideimiya.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(resourceType,
                                                                                    Data.Cartridge[CurrentIndex].CharacterIllustID[CurrentLine].ToString());
        }
        Target = null;
    }

    /// <summary>
    /// Acts only when CurrentIndex is above 1. For each character named in the previous entry that
    /// still exists in the scene, it clears the face texture, leaving only the body illustration.
    /// </summary>
    public void ClearExpression() {
        // Clean up acting.
        if(CurrentIndex > 1) {
            for(int i = 0; i < Data.Cartridge[CurrentIndex - 1].CharacterName.Count; ++i) {
                GameObject Temp = null;
                Temp = GameObject.Find(Data.Cartridge[CurrentIndex - 1].CharacterName[i]);
                if(Temp) {
                    Temp.transform.FindChild("Face").GetComponent<UITexture>().mainTexture = null;
                }
            }
        }
    }

    /// <summary>
    /// "GS1" sends ShakeHorizontal and "GS2" sends ShakeVertical to the current character's object.
    /// SendMessage with its default options logs an error if no component on that object has the
    /// method.
    /// </summary>
    public void ShowGesture(string output) {
        int pos = System.Convert.ToInt32(output.Substring(2, 1));
        GameObject Target = null;

        Target = GameObject.Find(Data.Cartridge[CurrentIndex].CharacterName[CurrentLine]);

        switch(pos) {
            case 1:
                if(Target) {
                    Target.SendMessage("ShakeHorizontal");
                }
                break;
            case 2:

                if(Target) {
                    Target.SendMessage("ShakeVertical");
                }
                break;
        }
    }


    /// <summary>
    /// SaveLog runs before the index changes, so the snapshot is written into the entry being left.
    /// </summary>
    public void CurrentIndexModifier(int index) {
        SaveLog();
        CurrentIndex = index;
        Debug.Log("-- CurrentIndexModifier:" + CurrentIndex + " Character");
    }
    /// <summary>
    /// Has no lower bound of its own; BackButtonTouched refuses the tap at index 0.
    /// </summary>
    public void CurrentIndexModifierMinus() {
        CurrentIndex--;
    }
    /// <summary>
    /// Records the speaker (CharacterName[0]) and, for each occupied slot, its body texture and
    /// object name. It then sets SpeakerPos to 0, 1 or 2 for the first slot, checked left to right,
    /// whose name is that speaker. Fields for empty slots, and SpeakerPos when no slot matches,
    /// keep their earlier values. Face textures are not saved, so showLog restores bodies without
    /// expressions.
    /// </summary>
    private void SaveLog() {
        Debug.Log("SaveLog:" + CurrentIndex);
        Data.Cartridge[CurrentIndex].SpeakerName = Data.Cartridge[CurrentIndex].CharacterName[0];

        if(LeftChar != null) {
            Data.Cartridge[CurrentIndex].LeftCharTexture = LeftChar.GetComponent<UITexture>().mainTexture;
            Data.Cartridge[CurrentIndex].leftName = LeftChar.name;
        }
        if(CenterChar != null) {
            Data.Cartridge[CurrentIndex].CenterCharTexture = CenterChar.GetComponent<UITexture>().mainTexture;
            Data.Cartridge[CurrentIndex].centerName = CenterChar.name;
        }
        if(RightChar != null) {
            Data.Cartridge[CurrentIndex].RightCharTexture = RightChar.GetComponent<UITexture>().mainTexture;
            Data.Cartridge[CurrentIndex].rightName = RightChar.name;
        }

        if(this.LeftChar != null && this.LeftChar.name == Data.Cartridge[CurrentIndex].CharacterName[0]) {
            Data.Cartridge[CurrentIndex].SpeakerPos = 0;
        } else if(this.CenterChar != null && this.CenterChar.name == Data.Cartridge[CurrentIndex].CharacterName[0]) {
            Data.Cartridge[CurrentIndex].SpeakerPos = 1;
        } else if(this.RightChar != null && this.RightChar.name == Data.Cartridge[CurrentIndex].CharacterName[0]) {
            Data.Cartridge[CurrentIndex].SpeakerPos = 2;
        }
    }

    /// <summary>
    /// 캐릭터 출력시 필요한 번호를 받는 공간.
    /// </summary>
    public void CurrentLineModifier(int num) {
        // Used as the index into CharacterName, CharacterIllustID, RenderCamera and
        // RenderTexturePrefab.
        CurrentLine = num;
    }

    /// <summary>
    /// True selects 0.1 seconds, false 0.3. Durations are copied into tweens when they are
    /// configured, so tweens and destroys already started keep the old timing.
    /// </summary>
    public void StandardAnimDurationManipulate(bool UpAndDown) {
        if(UpAndDown) {
            StandardAnimSecond = 0.1f;
        } else {
            StandardAnimSecond = 0.3f;
        }
    }

    /// <summary>
    /// showLog replays this text through the TypeInstant broadcast when the player steps back to
    /// this entry.
    /// </summary>
    public void WriteLog(string log) {
        Data.Cartridge[CurrentIndex].Log = log;
    }

    /// <summary>
    /// Only the first back press after forward play saves the slot references into Temp*, and only
    /// non-null ones. Further presses keep the references saved before the first one.
    /// </summary>
    public void BackButtonTouched() {
        if(CurrentIndex <= 0) return;

        if(SpeechForward == true) {
            SpeechForward = false;
        
            if(LeftChar != null) {
                TempLeft = LeftChar;
            }
            if(CenterChar != null) {
                TempCenter = CenterChar;
            }
            if(RightChar != null) {
                TempRight = RightChar;
            }
        }

        // The broadcast also reaches this component's own CurrentIndexModifierMinus, so
        // CurrentIndex is already decremented when showLog reads it. At index 0 the tap is
        // ignored, since there is no earlier entry.
        transform.root.BroadcastMessage("CurrentIndexModifierMinus"); // 카운팅... Dialogue.cs에서
        
        showLog();
    }

    /// <summary>
    /// Destroys the current slot objects. It rebuilds each slot whose saved texture is non-null,
    /// with the saved name and all of them dimmed grey. A slot with no saved texture keeps its
    /// destroyed reference, which compares null. The rebuilt objects get no tween components; the
    /// fade and slide routines add them when needed.
    /// </summary>
    private void showLog() {
        Debug.Log("showLog:" + CurrentIndex);
        Destroy(LeftChar);
        Destroy(CenterChar);
        Destroy(RightChar);

        if(Data.Cartridge[CurrentIndex].LeftCharTexture != null) {
            LeftChar = Instantiate(CharacterPrefab) as GameObject;
            LeftChar.name = Data.Cartridge[CurrentIndex].leftName;
            LeftChar.GetComponent<Transform>().localScale = new Vector3(0.01f, 0.01f, 0.01f);
            LeftChar.transform.parent = CenterAnchor.transform;
            LeftChar.GetComponent<Transform>().localPosition = leftPosition;
            LeftChar.GetComponent<UITexture>().mainTexture = Data.Cartridge[CurrentIndex].LeftCharTexture;
            LeftChar.GetComponent<UITexture>().color = new Color32(100, 100, 100, 255);
        }
        if(Data.Cartridge[CurrentIndex].CenterCharTexture != null) {
            CenterChar = Instantiate(CharacterPrefab) as GameObject;
            CenterChar.name = Data.Cartridge[CurrentIndex].centerName;
            CenterChar.GetComponent<Transform>().localScale = new Vector3(0.01f, 0.01f, 0.01f);
            CenterChar.transform.parent = CenterAnchor.transform;
            CenterChar.GetComponent<Transform>().localPosition = centerPosition;
            CenterChar.GetComponent<UITexture>().mainTexture = Data.Cartridge[CurrentIndex].CenterCharTexture;
            CenterChar.GetComponent<UITexture>().color = new Color32(100, 100, 100, 255);
        }
        if(Data.Cartridge[CurrentIndex].RightCharTexture != null) {
            RightChar = Instantiate(CharacterPrefab) as GameObject;
            RightChar.name = Data.Cartridge[CurrentIndex].rightName;
            RightChar.GetComponent<Transform>().localScale = new Vector3(0.01f, 0.01f, 0.01f);
            RightChar.transform.parent = CenterAnchor.transform;
            RightChar.GetComponent<Transform>().localPosition = rightPosition;
            RightChar.GetComponent<UITexture>().mainTexture = Data.Cartridge[CurrentIndex].RightCharTexture;
            RightChar.GetComponent<UITexture>().color = new Color32(100, 100, 100, 255);
        }
        // Every component under the scene root that has a TypeInstant method receives the saved
        // text.
        transform.root.BroadcastMessage("TypeInstant", Data.Cartridge[CurrentIndex].Log);

        // 리버스시 네임택 처리
        leftName.SetActive(false);
        centerName.SetActive(false);
        rightName.SetActive(false);

        // SpeakerPos from SaveLog picks which rebuilt slot shows the tag and goes back to full
        // white. The tag shows SpeakerName as stored, with no UserName substitution here.
        switch(Data.Cartridge[CurrentIndex].SpeakerPos) {
            case 0:
                if(LeftChar) {
                    leftName.SetActive(true);
                    leftName.GetComponent<UILabel>().text = Data.Cartridge[CurrentIndex].SpeakerName;
                    LeftChar.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
                }
                break;

            case 1:
                if(CenterChar) {
                    centerName.SetActive(true);
                    centerName.GetComponent<UILabel>().text = Data.Cartridge[CurrentIndex].SpeakerName;
                    CenterChar.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
                }
                break;

            case 2:
                if(RightChar) {
                    rightName.SetActive(true);
                    rightName.GetComponent<UILabel>().text = Data.Cartridge[CurrentIndex].SpeakerName;
                    RightChar.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
                }
                break;
        }
    }
}
