/*
 * Builds story backgrounds and plays screen transitions described by short effect codes, then lets
 * the dialogue continue. ScreenChangeReceiver creates the current background and layers the fader
 * above it. ScreenEffectReceiver reads a code's leading letters and dispatches to fade, overlay,
 * slide or fog, each of which ends by broadcasting NextLineTrigger "screen" after its duration. An
 * unrecognised code sends that broadcast at once. CurrentBG, NextBG and FadeTime are shared
 * between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenChanger : MonoBehaviour
{
	public GameObject BackgroundPrefab;
	private GameObject NextBG;
	public GameObject CenterAnchor, CurrentBG, ScreenFader;
	public bool fading;
	public float StandardAnimSecond = 1f;
	
	private float FadeTime;

	public int fogID = 11000001;

#region Screen Event
	/// <summary>
	/// Depth 31 keeps the fader above backgrounds at depth 10. The TweenAlpha added here is the one
	/// ScreenFade later fetches without adding, so this must run before any fade.
	/// </summary>
	public void ScreenChangeReceiver(int data)
	{
		CurrentBG = BackgroundSetup(data);
		CurrentBG.name = "background";
		
		ScreenFader.GetComponent<UITexture>().depth = 31;
		ScreenFader.AddComponent<TweenAlpha>().enabled = false;
		ScreenFader.transform.parent = CenterAnchor.transform;
	}
	
	/// <summary>
	/// The texture is looked up by the id as a string; for example, id 11 loads Story_Background
	/// "11".
	/// </summary>
	private GameObject BackgroundSetup(int id)
	{
		GameObject BG = Instantiate(BackgroundPrefab) as GameObject;
		BG.transform.localPosition = new Vector3(0,0,0);
		BG.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		BG.GetComponent<UITexture>().depth = 10;
		
		BG.transform.parent = CenterAnchor.transform;

		BG.GetComponent<UITexture>().mainTexture = ResourceManager.Instance.GetTexture(ResourceType.Texture.Story_Background, id.ToString());	

		return BG;
	}
	
	
	public void ScreenEffectReceiver(string effect)
	{
		// An empty code does nothing and sends no NextLineTrigger. Any code starting with F is
		// treated as a fade, so "SF" is reached only through its S.
		if(effect.Length > 0)
		{
			if(effect.Substring(0, 1).ToUpper().Equals("F"))
			{
				//페이드 인 or 아웃
				ScreenFade(effect);
				
			}
			else if(effect.Substring(0, 2).ToUpper().Equals("OL"))
			{
				// Overlay and slide always load background id 11 and do not parse an id from the
				// code.
				ScreenOverlay(effect, 11);
			}
			else if(effect.Substring(0, 2).ToUpper().Equals("SR") || effect.Substring(0, 2).ToUpper().Equals("SL"))
			{
				ScreenSlide(effect, 11);
			}
			else if(effect.Substring(0, 2).ToUpper().Equals("SF"))
			{
				ScreenFog(effect);
			} 
			else
			{
				transform.root.BroadcastMessage("NextLineTrigger", "screen");
			}
		}
	}
	
	private void ScreenFade(string FadeEffect)
	{
		// 페이드 속도 구하기
		int animationSpeed = 0;
		switch(FadeEffect.Length)
		{
		case 4://네자리
			animationSpeed = System.Convert.ToInt32(FadeEffect.Substring(2, 2));
			break;
		case 5://세자리
			animationSpeed = System.Convert.ToInt32(FadeEffect.Substring(2, 3));
			break;
		}
		FadeTime = (float)animationSpeed / 100;
		
		ScreenFader.SetActive(true);
		// Starting from the fader's current alpha lets a new fade continue smoothly from wherever
		// the last one stopped.
		ScreenFader.GetComponent<TweenAlpha>().from = ScreenFader.GetComponent<UITexture>().color.a;
		
		if(FadeEffect.Substring(1, 1).ToUpper() == "O")
		{
			// Fading out sets the target alpha to full and fading in sets it to zero.
			ScreenFader.GetComponent<TweenAlpha>().to = 1;
			// fading stays true until FadeOutFinished runs at the end of the full tween.
			StartCoroutine("FadeOutFinished");
			fading = true;
			
		}
		else if (FadeEffect.Substring(1, 1).ToUpper() == "I")
		{
			ScreenFader.GetComponent<TweenAlpha>().to = 0;
		}
		
		ScreenFader.GetComponent<TweenAlpha>().duration = FadeTime*3;
		ScreenFader.GetComponent<TweenAlpha>().ResetToBeginning();
		ScreenFader.GetComponent<TweenAlpha>().PlayForward();
		
		// The string names this class's own WaitForSeconds coroutine, which broadcasts
		// NextLineTrigger.
		StartCoroutine("WaitForSeconds", FadeTime);
	}
	
	public void CancelFadeOutInvoke()
	{
	}
	
	/// <summary>
	/// This needs a DialogueManager on the same GameObject.
	/// </summary>
	IEnumerator FadeOutFinished()
	{
		yield return new WaitForSeconds(FadeTime*3);
		fading = false;
		GetComponent<DialogueManager>().Touched_Normal();
	}
	
	private void ScreenOverlay(string OverlayEffect, int nextBgId)
	{
		// 오버랩
		float fadeSecond = 0f;
		
		// The third character sets the overlay speed: F is 0.5 s, N is 1 s and S is 2 s. Any other
		// letter leaves 0.
		string rest = OverlayEffect.Substring(2, 1).ToUpper();
		if(rest.Equals("F"))
		{
			fadeSecond = 0.5f;
		}
		else if(rest.Equals("N"))
		{
			fadeSecond = 1f;
		}
		else if(rest.Equals("S"))
		{
			fadeSecond = 2f;
		}
		
		NextBG = BackgroundSetup(nextBgId);
		NextBG.AddComponent<TweenAlpha>();
		NextBG.GetComponent<TweenAlpha>().from = 0;
		NextBG.GetComponent<TweenAlpha>().to = 1;
		NextBG.GetComponent<TweenAlpha>().duration = fadeSecond;
		NextBG.GetComponent<TweenAlpha>().ResetToBeginning();
		NextBG.GetComponent<TweenAlpha>().PlayForward();
		
		CurrentBG = NextBG;

		StartCoroutine("WaitForSeconds", fadeSecond);
		
	}
	
	private void ScreenSlide(string SlideEffect, int nextBgId)
	{
		// 슬라이딩
		float SlideSpeed = 0.5f;
		Vector3 startPosition;
		
		// L slides the new background in from -1280; any other letter slides it from +1280. Either
		// way it reaches the centre in 0.5 s.
		string left_right = SlideEffect.Substring(1, 1).ToUpper();
		if(left_right.Equals("L"))
		{
			startPosition = new Vector3(-1280, 0, 0);
		}
		else
		{
			startPosition = new Vector3(1280, 0, 0);
		}
		
		NextBG = BackgroundSetup(nextBgId);
		NextBG.AddComponent<TweenPosition>();
		NextBG.GetComponent<TweenPosition>().from = startPosition;
		NextBG.GetComponent<TweenPosition>().to = new Vector3(0, 0, 0);
		NextBG.GetComponent<TweenPosition>().duration = SlideSpeed;
		NextBG.GetComponent<TweenPosition>().ResetToBeginning();
		NextBG.GetComponent<TweenPosition>().PlayForward();
		
		CurrentBG = NextBG;
		
		StartCoroutine("WaitForSeconds", SlideSpeed);

	}
	
	/// <summary>
	/// This ignores the rest of the code and fades the fader from opaque to clear over one second,
	/// adding a TweenAlpha if none exists.
	/// </summary>
	private void ScreenFog(string FogEffect)
	{
		float FogFadeTime = 1f;
		
		if(ScreenFader.GetComponent<TweenAlpha>() == null)
			ScreenFader.AddComponent<TweenAlpha>();
		ScreenFader.GetComponent<TweenAlpha>().from = 1;
		ScreenFader.GetComponent<TweenAlpha>().to = 0;
		ScreenFader.GetComponent<TweenAlpha>().duration = FogFadeTime;
		ScreenFader.GetComponent<TweenAlpha>().ResetToBeginning();
		ScreenFader.GetComponent<TweenAlpha>().PlayForward();
		
		StartCoroutine("WaitForSeconds", FogFadeTime);
		
	}
	
	/// <summary>
	/// Every effect path ends here, telling the dialogue to advance once the effect's time has
	/// passed.
	/// </summary>
	IEnumerator WaitForSeconds(float expiredTime)
	{
		yield return new WaitForSeconds(expiredTime);
		transform.root.BroadcastMessage("NextLineTrigger", "screen");
	}
	#endregion
}
