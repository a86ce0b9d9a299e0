/*
 * Plays a parsed dialogue one cartridge at a time. DialogueDataIs takes the broadcast data, swaps
 * in the player's name and announces the background and characters. Each advance then runs
 * StatChecker, which either hands a non-zero Function code to FunctionTypeCatcher or plays the
 * screen effect, the text and up to three character appear steps. Progress waits on isReady and on
 * flags set by callbacks (NextLineTrigger, TypingComplete, OutputComplete, SpecialFunctionToggle).
 * After the last cartridge, Touched_Normal broadcasts DialogueSceneEnd once per loaded dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
	private string UserName;
	/// <summary>
	/// The script name that is replaced by the player's name in CharacterName, and that is used for
	/// "U.N" when no player name is known.
	/// </summary>
	public string OriginalUserName = "May";

	private DialogueData Data;
    /// <summary>
    /// Index of the cartridge to play next. StatChecker and GoToFunction move it forward, and
    /// CurrentIndexModifierMinus moves it back.
    /// </summary>
    private int CurrentCartridge;
    /// <summary>
    /// Never assigned in this class, so ThrowText always starts from Text[0]; StatChecker and
    /// GoToFunction use locals of the same name.
    /// </summary>
    private int CurrentLine;
    
	private float AnimTimer = 0.2f;
    private float OutputAnimationTime = 0.2f;

    /// <summary>
    /// Number of appear steps done for the current cartridge (0 to 3), raised by StatChecker and by
    /// the OutputComplete callback.
    /// </summary>
    private int isOutputComplete = 0;
    private bool isScreenComplete = true;
    private bool isTextComplete = true;
    /// <summary>
    /// False while StatChecker is playing a cartridge, so a touch cannot start a second one.
    /// </summary>
    private bool isReady = true;
    /// <summary>
    /// Set through SpecialFunctionToggle; while it is false, touches neither finish the text nor
    /// advance.
    /// </summary>
    private bool _isFunctionComplete = true;

    private string message;
	public bool IsPressSkip = true;
	public bool _isTutorialScene;
	public bool _forTestBuild;

	public BoxCollider SpeechCollider;
	public BoxCollider left;
	public BoxCollider right;
	public BoxCollider skipbutton;
    private Coroutine _statCheckerCoroutine;
    private Character characterCS;


    /// <summary>
    /// Never reset here, so the skip button ends the scene at most once per instance.
    /// </summary>
    private bool _clickedSkipButton; 
    private bool _sceneEndSent;
	
	void Awake()
	{
		characterCS = GetComponent<Character>();
	}

    /// <summary>
    /// SetUserName runs before the broadcasts so that receivers see the replaced names. The first
    /// row of the start cartridge supplies the initial background, so that cartridge must exist.
    /// </summary>
    public void DialogueDataIs(DialogueData data)
    {
        Data = data;
        _sceneEndSent = false;
		SetUserName ();
        CurrentCartridge = Data.startLine;
        transform.root.BroadcastMessage("ScreenChangeReceiver", Data.Cartridge[CurrentCartridge].BackgroundID[0]);
        transform.root.BroadcastMessage("CharacterReceiver", Data);
        StartCoroutine("colliderOn");
        Touched_Normal();
    }
	/// <summary>
	/// After half a second, enables the speech and side colliders, then tweens a value from 0 to 1
	/// over two seconds and passes it to skipButtonChangeAlpha on each update.
	/// </summary>
	IEnumerator colliderOn()
	{
		yield return new WaitForSeconds(0.5f);
		SpeechCollider.enabled = true;
		right.enabled = true;
		left.enabled = true;
		Hashtable hash = new Hashtable ();
		hash.Add ("from", 0.0f);
		hash.Add ("to", 1.0f);
		hash.Add ("time", 2.0f);
		hash.Add ("onupdate", "skipButtonChangeAlpha");
		iTween.ValueTo (gameObject, hash);
	}
	void skipButtonChangeAlpha(float value)
	{
	}
	/// <summary>
	/// Keeps the previous UserName when UserData is null. Only exact matches of OriginalUserName
	/// are replaced, and each cartridge is walked by its Index count because the lists run in
	/// parallel.
	/// </summary>
	public void SetUserName()
	{
		if(Singleton<UserManager>.Instance.UserData != null)
		{
			UserName = Singleton<UserManager>.Instance.UserData.Name;
		}
		if(UserName != null && UserName != string.Empty)
		{
			for(int i = 0; i < Data.Cartridge.Count; i++)
			{
				for(int j = 0; j < Data.Cartridge[i].Index.Count; j ++)
				{
					if(Data.Cartridge[i].CharacterName[j] == OriginalUserName) 
						Data.Cartridge[i].CharacterName[j] = UserName;
				}
			}
			transform.root.BroadcastMessage("forTutorialNameChanger" , UserName, SendMessageOptions.DontRequireReceiver);
		}
		transform.root.BroadcastMessage("CharacterReceiver", Data);
		Debug.Log ("User name set");
	}
	/// <summary>
	/// Before the prologue is passed, back is blocked at cartridges 8, 25, 33 and 41. When idle and
	/// past the first cartridge it broadcasts BackButtonTouched; while a cartridge is still playing
	/// it acts like a normal touch.
	/// </summary>
	public void Touched_Back()
    {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (!PlayerPrefs.HasKey("PassedPrologue"))
        {
            if (CurrentCartridge == 8 || CurrentCartridge == 25 || CurrentCartridge == 33 || CurrentCartridge == 41)
            {
                return;
            }
        }

        if (isReady && CurrentCartridge > 0)
        {
            transform.root.BroadcastMessage("BackButtonTouched");
        }
        else if (isReady == false)
        {
            Touched_Normal();
        }
    }

    public void Touched_textBox()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Touched_Normal();
    }

    /// <summary>
    /// A touch during typing first calls ThrowText while isTextComplete is false, which sends
    /// TypeInstant and shows the whole text. Then, if idle, it starts StatChecker for
    /// CurrentCartridge. Once past the last cartridge it sends DialogueSceneEnd only once, until
    /// DialogueDataIs clears the flag.
    /// </summary>
    public void Touched_Normal()
    {
        if (isTextComplete == false && _isFunctionComplete == true)
        {
            ThrowText();
        }

        if(_isFunctionComplete == true && isReady == true && Data.Cartridge.Count > CurrentCartridge)
        {
            _statCheckerCoroutine = StartCoroutine(StatChecker());
        }
        else if(_isFunctionComplete == true && Data.Cartridge.Count <= CurrentCartridge && !_sceneEndSent)
           {
				_sceneEndSent = true;
				if (_forTestBuild){
					transform.root.BroadcastMessage (MessageID.DialogMsg.DialogueSceneEnd.ToString());
					Debug.Log ("Tutorial end");
				} else {
            transform.root.BroadcastMessage(MessageID.DialogMsg.DialogueSceneEnd.ToString());
					Debug.Log ("Dialogue scene end");
				}
             //////////////////////////////////////////////Dialogue를 마치는 부분
            }
    }

    /// <summary>
    /// Hold-to-skip: shortens the animation waits to 0.01 s and auto-advances until
    /// SkipButton_Release.
    /// </summary>
    public void Touched_Skip()
    {
        transform.root.BroadcastMessage("StandardAnimDurationManipulate", true);
        OutputAnimationTime = 0.01f;
        StartCoroutine("Skipped");
    }

    public void SkipButton_Release()
    {
        transform.root.BroadcastMessage("StandardAnimDurationManipulate", false);
        OutputAnimationTime = AnimTimer;
        StopCoroutine("Skipped");
    }

	/// <summary>
	/// Advances every 0.1 s while IsPressSkip is true; when it is false, it advances once and
	/// stops.
	/// </summary>
	IEnumerator Skipped()
	{
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        while (true)
		{
			Touched_Normal();
			if (IsPressSkip)
			{
				yield return new WaitForSeconds(0.1f);
			}
			else
				break;
		}
	}

    public void SpecialFunctionToggle(bool onoff)
    {
        _isFunctionComplete = onoff;
    }

    /// <summary>
    /// Marks the manager busy, then plays CurrentCartridge. Only the first row's Function is
    /// checked: a non-zero code goes to FunctionTypeCatcher and the screen, text and appear steps
    /// are skipped, as they also are while _isFunctionComplete is false. In every case the message
    /// is logged and the index is advanced at the end.
    /// </summary>
    IEnumerator StatChecker()
    {
        Debug.Log("++ StatChecker:" + CurrentCartridge);
        isReady = false;

        int CurrentLine = 0;
        bool TextThrow = false;
        isOutputComplete = 0;
        
        DialogueCartridge CurrentCart = Data.Cartridge[CurrentCartridge];

        Debug.Log("This line number is " + CurrentCartridge + "/" + Data.Cartridge.Count);
        
        bool isFunction = false;
        if(CurrentCart.Function != null)
            if (CurrentCart.Function[CurrentLine] != 0)
            {
                transform.root.BroadcastMessage("FunctionTypeCatcher", CurrentCart.Function[CurrentLine]);
                isFunction = true;
            }

        if(! isFunction)
            
            if(_isFunctionComplete == true)
            {
                // A Screen value of two or more characters counts as an effect, and the loop below
                // then holds the text and characters until NextLineTrigger("screen") sets
                // isScreenComplete.
                if(CurrentCart.Screen[0].ToString().Length > 1)
                {
                    isScreenComplete = false;
                    
                    transform.root.BroadcastMessage("ScreenEffectReceiver", CurrentCart.Screen[0]);
                }

                // Loops until the screen effect is done, isTextComplete is true and the appear
                // steps reach AppearType.Count. Example with two AppearType rows: the first pass
                // throws the text and plays AppearType[0] (step 1), and the second pass plays
                // AppearType[1] (step 2).
                while(isScreenComplete == false || isTextComplete == false || isOutputComplete < CurrentCart.AppearType.Count)
                {
                    if(isScreenComplete == true)
                    {

                        if(TextThrow == false)
                        {
                            ThrowText();
                            TextThrow = true;
                        }

                        if (isOutputComplete == 0)
                        {
                            if (CurrentCart.AppearType.Count >= 1)
                            {
                                int temp = 0;
                                characterCS.CurrentLineModifier(temp);
                                characterCS.characterAppearTypeReceiver(CurrentCart.AppearType[0]);
                                yield return new WaitForSeconds(OutputAnimationTime);
                            }                           
                            isOutputComplete = 1;
							if (CurrentCart.Emotion.Count >= 1)
							{
								characterCS.characterAppearTypeReceiver (CurrentCart.Emotion [0]);
							}
                            if (CurrentCart.Expression.Count >= 1)
                            {
                                characterCS.characterAppearTypeReceiver(CurrentCart.Expression[0]);
                            }
                            if (CurrentCart.Gesture.Count >= 1)
                            {
                                characterCS.characterAppearTypeReceiver(CurrentCart.Gesture[0]);
                            }
                        }
                        else if (isOutputComplete == 1)
                        {
                            if (CurrentCart.AppearType.Count >= 2)
                            {
                                int temp = 1;
                                transform.root.BroadcastMessage("CurrentLineModifier", temp);
                                characterCS.characterAppearTypeReceiver(CurrentCart.AppearType[1]);
                                yield return new WaitForSeconds(OutputAnimationTime);
                            }
                            isOutputComplete = 2;
                            if (CurrentCart.Emotion.Count >= 2)
                            {
                                characterCS.characterAppearTypeReceiver(CurrentCart.Emotion[1]);
                            }
                            if (CurrentCart.Expression.Count >= 2)
                            {
                                characterCS.characterAppearTypeReceiver(CurrentCart.Expression[1]);
                            }
                            if (CurrentCart.Gesture.Count >= 2)
                            {
                                characterCS.characterAppearTypeReceiver(CurrentCart.Gesture[1]);
                            }
                        }
                        else if (isOutputComplete == 2)
                        {
                            if (CurrentCart.AppearType.Count == 3)
                            {
                                int temp = 2;
                                transform.root.BroadcastMessage("CurrentLineModifier", temp);
                                characterCS.characterAppearTypeReceiver(CurrentCart.AppearType[2]);
                                yield return new WaitForSeconds(OutputAnimationTime);
                            }
                            isOutputComplete = 3;
                            if (CurrentCart.Emotion.Count == 3)
                            {
                                characterCS.characterAppearTypeReceiver(CurrentCart.Emotion[2]);
                            }
                            if (CurrentCart.Expression.Count >= 3)
                            {
                                characterCS.characterAppearTypeReceiver(CurrentCart.Expression[2]);
                            }
                            if (CurrentCart.Gesture.Count >= 3)
                            {
                                characterCS.characterAppearTypeReceiver(CurrentCart.Gesture[2]);
                            }
                        }
                    }
                    yield return new WaitForSeconds(OutputAnimationTime);
                }
            }

        isOutputComplete = 0;
        transform.root.BroadcastMessage("WriteLog", message);
        // Advanced before the broadcast, so receivers get the index of the next cartridge.
        CurrentCartridge ++;
        
        Debug.Log("-- CurrentIndexModifier:" + CurrentCartridge);
        transform.root.BroadcastMessage("CurrentIndexModifier", CurrentCartridge);

        isReady = true;
    }

    /// <summary>
    /// Joins all Text rows of the current cartridge with no separator, so "Hi " and "there" give
    /// "Hi there". A count other than 1 to 3 gives an empty message.
    /// </summary>
    private void ThrowText()
    {
        message = string.Empty;
        switch(Data.Cartridge[CurrentCartridge].Text.Count)
        {
            case 1:
                message = Data.Cartridge[CurrentCartridge].Text[CurrentLine];
            break;
            
            case 2:
                message = Data.Cartridge[CurrentCartridge].Text[CurrentLine] + Data.Cartridge[CurrentCartridge].Text[CurrentLine + 1];
            break;
            
            case 3:
                message = Data.Cartridge[CurrentCartridge].Text[CurrentLine] + Data.Cartridge[CurrentCartridge].Text[CurrentLine + 1] + Data.Cartridge[CurrentCartridge].Text[CurrentLine + 2];
            break;
        }
        
		// The "U.N" placeholder becomes the player's name, re-read from UserData, or
		// OriginalUserName when no name was set.
		if(message.Contains("U.N"))
        {
			if(UserName != null && string.Empty != UserName)
			{
				UserName = Singleton<UserManager>.Instance.UserData.Name;
				message = message.Replace("U.N", UserName);
			}
			else
			{
				message = message.Replace("U.N", OriginalUserName);
			}
        }
        
        // If typing is still running, the text is shown at once instead of being typed again.
        if(isTextComplete == true)
        {
            transform.root.BroadcastMessage("TypeText", message);
        }
        else
        {
            transform.root.BroadcastMessage("TypeInstant", message);
        }

    }

    public void OutputComplete(bool isComplete)
    {
        if(isComplete == true)
        {
            isOutputComplete ++;
        }
    }  


    public void TypingComplete(bool isComplete)
    {
        isTextComplete = isComplete;
    }

    /// <summary>
    /// Only "screen" is handled; it releases the screen wait and advances.
    /// </summary>
    public void NextLineTrigger(string type)
    {
        if(type.Equals("screen"))
        {
            isScreenComplete = true;
            Touched_Normal();
        }

    }

    /// <summary>
    /// Jumps from CurrentCartridge to the first cartridge whose first row has a non-zero Function,
    /// and restarts StatChecker there. With none left, it broadcasts DialogueSceneEnd without
    /// setting _sceneEndSent. Example: at 3, with Function null at 3, 0 at 4 and 7 at 5, it moves
    /// to 5 and StatChecker sends 7.
    /// </summary>
    public void GoToFunction()
    {
        int CurrentLine = 0;
        bool SkipErr = false;

        if(Data.Cartridge.Count <= CurrentCartridge)
            SkipErr = true;
        else   
            while(Data.Cartridge[CurrentCartridge].Function == null || Data.Cartridge[CurrentCartridge].Function[CurrentLine] == 0)
                {
                    CurrentCartridge ++;
                    if(Data.Cartridge.Count <= CurrentCartridge)
                    {
                        SkipErr = true;
                        break;
                    }
                }
        Debug.Log("GoToFunction:" + CurrentCartridge);
       if(SkipErr == true)
            transform.root.BroadcastMessage(MessageID.DialogMsg.DialogueSceneEnd.ToString());
        else
        {
            if(_statCheckerCoroutine != null)
                StopCoroutine(_statCheckerCoroutine);
            _statCheckerCoroutine = StartCoroutine(StatChecker());
        }
    }

    /// <summary>
    /// Steps back one cartridge without any check against zero.
    /// </summary>
    public void CurrentIndexModifierMinus()
    {
        CurrentCartridge --;
    }

    /// <summary>
    /// Hides the skip button while PassedPrologue is absent, which DialogueDataReceiver arranges
    /// for quest 1.
    /// </summary>
    void SkipButtonOnOff()
    {
			if (!PlayerPrefs.HasKey("PassedPrologue"))
			{
				skipbutton.gameObject.SetActive (false);
			}

    }

    public void Touched_SkipButton()
    {
        if (_clickedSkipButton)
        {
            return;
        }
        _clickedSkipButton = true;
        
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        transform.root.BroadcastMessage(MessageID.DialogMsg.DialogueSceneEnd.ToString());

    }
}
