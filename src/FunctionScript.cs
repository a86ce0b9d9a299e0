/*
 * Runs tutorial steps chosen by numeric function codes from the dialogue: fog transitions between
 * the ship and the hero room, the player name popup, and a five-result roulette display. While a
 * step runs, it broadcasts SpecialFunctionToggle false through the root hierarchy, and it
 * broadcasts true once the step finishes. A name is validated, shown in a confirm panel, and only
 * broadcast after the OK button. In the roulette, TextureOnCentered shows the first result, and
 * each closeRoulette shows the next one. RouletteCountt counts the results shown and indexes both
 * the star counts in starrrr and the card illustrations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FunctionScript : MonoBehaviour 
{
#region public GameObject

	private GameObject CenterAnchor;
	public GameObject TutorialHeroRoom;
	public GameObject Fog, TutorialShip;
	public string[] charID;
	public int[] starrrr;
	private int RouletteCountt;
	public GameObject resultImage, bigLight;
	public GameObject  NamePopup, inputPanel, inputfield, checkbutton, AlertNameIsInvalid, confirmPanel, nameLabel, noButton, okButton;
	
	public GameObject cloudCollider;
	public GameObject RoulettePopup, RouletteResult, TouchImage, touchRouletteCollider, closeRouletteCollider;
	public GameObject whiteBox, ultraRareTag;
	public GameObject[] gradeStars;
	public GameObject rareTag;
	public GameObject speechBG;
	public GameObject lname;
	public GameObject cname;
	public GameObject rname;
	
	public float RouletteTime, RouletteSpeed;
#endregion
	public GameObject closePopupMessage;

	public void FunctionReceiver(DialogueData data)
	{
		CenterAnchor = GameObject.Find("CenterAnchor");
	}

	/// <summary>
	/// Codes 99 and 98 run the fog transitions, 1 opens the name popup, and 2 only disables special
	/// functions. Any other code does nothing.
	/// </summary>
	public void FunctionTypeCatcher(int type)
	{
		switch(type)
		{
		case 99:
			OnTheShip();
			break;
		case 98:
			IntheVill();
			break;
		case 1:
			transform.root.BroadcastMessage("SpecialFunctionToggle", false);
			NamePopup.SetActive(true);
			break;
		case 2:
			transform.root.BroadcastMessage("SpecialFunctionToggle", false);
			break;
		}
	}
	
	/// <summary>
	/// When started as a coroutine, this enables the roulette touch collider after half a second.
	/// </summary>
	IEnumerator rouletteColliderOn()
	{
		
		yield return new WaitForSeconds(0.5f);
		touchRouletteCollider.SetActive(true);
		
	}

	/// <summary>
	/// The fog is queued to close, then OpenCloud changes the scene under it and reopens it.
	/// </summary>
	void OnTheShip()
	{
		transform.root.BroadcastMessage("SpecialFunctionToggle", false);
		Fog.SetActive(true);
		// AddAnimation queues "closed" on track 0 with no delay after whatever is playing there.
		Fog.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "closed", false, 0);
		StartCoroutine("OpenCloud");
	}

	void IntheVill()
	{
		transform.root.BroadcastMessage("SpecialFunctionToggle", false);
		Fog.SetActive(true);
		Fog.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "closed", false, 0);
		StartCoroutine("OpenCloud2");
	}

	/// <summary>
	/// cloudCollider stays active for the whole 6.4 seconds. The first 3.2 s wait lets the closed
	/// animation play before the hero room is hidden, and the second covers the open animation
	/// before special functions are restored.
	/// </summary>
	IEnumerator OpenCloud()
	{
		cloudCollider.SetActive(true);

		yield return new WaitForSeconds(3.2f);
		TutorialHeroRoom.SetActive(false);
		Fog.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "open", false, 0);

		yield return new WaitForSeconds(3.2f);
		cloudCollider.SetActive(false);
		transform.root.BroadcastMessage("SpecialFunctionToggle", true);
	}

	/// <summary>
	/// This follows the same timing as OpenCloud, but it swaps the ship out for the hero room.
	/// </summary>
	IEnumerator OpenCloud2()
	{
		cloudCollider.SetActive(true);

		yield return new WaitForSeconds(3.2f);
		TutorialShip.SetActive(false);
		TutorialHeroRoom.SetActive(true);
		Fog.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "open", false, 0);

		yield return new WaitForSeconds(3.2f);
		cloudCollider.SetActive(false);
		transform.root.BroadcastMessage("SpecialFunctionToggle", true);
	}

	// 이름 입력 창
	public void CheckNameAvailability()
	{
		string nameInput = inputfield.GetComponent<UILabel>().text;
		
		// A valid name has 1 to 18 characters and passes CheckNameRule. An empty name
		// short-circuits before CheckNameRule, so only the alert tween plays, while a rule failure
		// shows that rule's popup as well as the alert.
		if(nameInput.Length > 0 && nameInput.Length < 19 && CheckNameRule(nameInput))
		{
			nameLabel.GetComponent<UILabel>().text = nameInput;
			inputPanel.SetActive(false);
			confirmPanel.SetActive(true);
		}
		else
		{
			AlertNameIsInvalid.GetComponent<TweenScale>().ResetToBeginning();
			AlertNameIsInvalid.GetComponent<TweenScale>().PlayForward();
		}
		
	}
	/// <summary>
	/// Only the first failing rule shows its popup. For example, "123" fails as digits only, "ab!c"
	/// fails on symbols, and "abc1" continues on to the word filter. The digit pattern also matches
	/// an empty string, but the caller never passes one.
	/// </summary>
	private bool CheckNameRule(string name)
	{
		string tmp = @"^[0-9]*$";
		bool isMatch  = System.Text.RegularExpressions.Regex.IsMatch(name, tmp);
		if ( isMatch ) {
			Singleton<PopupManager>.Instance.ShowMessage( PopupNumber.NameCheck_OnlyNumber, null );			
			return false;
		}
		
		tmp = @"^[a-zA-Z0-9]*$";
		isMatch  = System.Text.RegularExpressions.Regex.IsMatch(name, tmp);
		if ( isMatch == false ) {
			Singleton<PopupManager>.Instance.ShowMessage( PopupNumber.NameCheck_SpecialSymbols, null );			
			return false;
		}
		// A true result means a prohibited word was found, so the name is rejected.
		bool isMatchCheckNameRule = Util.Chat.CheckProhibitedWords(name);
		if (isMatchCheckNameRule == true)
		{		
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.NameCheck_InappropriateWords, null);
			return 	false;
		}	
		
		return true;

	}
	
	/// <summary>
	/// Goes back to the input panel without clearing the typed field.
	/// </summary>
	public void namePanel_noButton() 
	{
		inputPanel.SetActive(true);
		confirmPanel.SetActive(false);
	}

	public void namePanel_okButton()
	{
		// nameLabel was filled by CheckNameAvailability, so the name sent is exactly the one that
		// passed validation.
		CheckUserName(nameLabel.GetComponent<UILabel>().text);
		NamePopup.SetActive(false);
	}

	public void CheckUserName(string username)
	{
		transform.root.BroadcastMessage("SpecialFunctionToggle", true);
		// DontRequireReceiver keeps the broadcast from logging an error when nothing handles the
		// message.
		transform.root.BroadcastMessage(MessageID.DialogMsg.InputUserName.ToString(), username, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The touch prompt and collider are hidden at once so a second touch cannot start another
	/// spin.
	/// </summary>
	public void touchRoulette()
	{
		transform.root.BroadcastMessage("spinRoulette");
		TouchImage.SetActive(false);
		touchRouletteCollider.SetActive(false);
	}
	
	public void closeRoulette()
	{
			
		// RouletteCountt starts at 0, and TextureOnCentered's run raises it to 1. Closing then
		// shows results 1 to 4, and once the count reaches 5 the close message appears instead.
		if(RouletteCountt < 5)
		{
			StartCoroutine("starAnim");
		}
		else
		{
				
			closePopupMessage.SetActive(true);
		}
	}
	
	public void dialogEnd()
	{
		transform.root.BroadcastMessage(MessageID.DialogMsg.DialogueSceneEnd.ToString(), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Switches from the spinning popup to the result view and shows the first result.
	/// </summary>
	public void TextureOnCentered()
	{
		RouletteResult.SetActive(true);
		RoulettePopup.SetActive(false);
		whiteBox.GetComponent<TweenAlpha>().ResetToBeginning();
		whiteBox.GetComponent<TweenAlpha>().PlayForward();

		StartCoroutine("starAnim");
	}

	/// <summary>
	/// This reveals one roulette result. It flashes the result, loads the illustration for the
	/// current count and hides all stars. It then reveals starrrr[RouletteCountt] stars 0.3 s apart
	/// and finally advances the count.
	/// </summary>
	IEnumerator starAnim(){
		Debug.Log("starAnim");
		whiteBox.GetComponent<TweenAlpha>().ResetToBeginning();
		whiteBox.GetComponent<TweenAlpha>().PlayForward();
		
		RouletteResult.GetComponent<TweenAlpha>().ResetToBeginning();
		RouletteResult.GetComponent<TweenAlpha>().PlayForward();
		
		bigLight.GetComponent<TweenAlpha>().ResetToBeginning();
		bigLight.GetComponent<TweenAlpha>().PlayForward();
		
		bigLight.GetComponent<TweenScale>().ResetToBeginning();
		bigLight.GetComponent<TweenScale>().PlayForward();
		
		// The close collider is off while the animation runs, so closeRoulette cannot start an
		// overlapping run.
		closeRouletteCollider.SetActive(false);
		string illustName = string.Empty;

		// Counts 0 to 4 each choose a texture name, and any other count leaves the name empty.
		switch(RouletteCountt)
		{
		case 0:
			illustName="11000001";
			break;
		case 1:
			illustName="11000002";
			break;
		case 2:
			illustName="11000003";
			break;
		case 3:
			illustName="11000004";
			break;
		case 4:
			illustName="11000005";
			break;
		}

		resultImage.GetComponent<UITexture>().mainTexture = ResourceManager.Instance.GetTexture(ResourceType.Texture.CardIllustration, illustName);

		// gradeStars needs at least five entries.
		for(int i = 0; i < 5; i++)
		{
			gradeStars[i].SetActive(false);
		}

		ultraRareTag.SetActive(false);

		yield return new WaitForSeconds(0.4f);

		#region 별 연출뿌리기
		// starrrr needs an entry for each count from 0 to 4, with values no larger than
		// gradeStars' length. For example, starrrr[2] = 3 reveals stars 0 to 2 over 0.9 s.
		for(int i = 0; i < starrrr[RouletteCountt]; i++)
		{
			Debug.Log("starAnimfor");
			gradeStars[i].GetComponent<TweenAlpha>().ResetToBeginning();
			gradeStars[i].GetComponent<TweenAlpha>().PlayForward();
			
			gradeStars[i].GetComponent<TweenScale>().ResetToBeginning();
			gradeStars[i].GetComponent<TweenScale>().PlayForward();
			
			gradeStars[i].SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}

		#endregion

		// Only a five-star result shows the ultra rare tag.
		if(starrrr[RouletteCountt] == 5)
		{
			ultraRareTag.SetActive(true);
			
			ultraRareTag.GetComponent<TweenAlpha>().ResetToBeginning();
			ultraRareTag.GetComponent<TweenAlpha>().PlayForward();
			
			ultraRareTag.GetComponent<TweenScale>().ResetToBeginning();
			ultraRareTag.GetComponent<TweenScale>().PlayForward();
		}

		yield return new WaitForSeconds(0.3f);
		
		closeRouletteCollider.SetActive(true);
		
		// The increment comes last, so the next closeRoulette reads the index of the following
		// result.
		RouletteCountt++;
	}
	
}
